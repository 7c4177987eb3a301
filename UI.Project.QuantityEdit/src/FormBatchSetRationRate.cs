/*
 * Lists ration quantities whose StatType is UNKNOW_TYPE, taken from the current catalog or the
 * whole project, in a grid with a Select column, and lets the user set labour, stuff and machine
 * rates one by one or give one base value for all three. LoadData fills the grid, and the catalog
 * radio button reruns it whenever the scope changes. On OK, each selected row gets a
 * ChangeValueCommand per chosen rate, and all of them go to the CommandManager as a single
 * BatchOperationCommand. The checkbox handlers keep base mode and per-field mode exclusive and
 * enable OK only while some box is ticked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Base.BaseInterface;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.BaseSetting;
using Base.CustomControls;

using Business.Command;

using Model.ProjectModel;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 批量调整人材机系数(“当前项目划分下的定额调整”或“整个工程的定额调整”)
    /// </summary>
    public partial class FormBatchSetRationRate : BaseC1From
    {
        /// <summary>
        /// One instance, created in the constructor and passed to every ChangeValueCommand built in
        /// the OK handler.
        /// </summary>
        private ChangeFormulaOperation m_changeValueOperation;

        private CatalogEntity m_catalog = null;
        private CommandManager m_commandManager = null;

        public FormBatchSetRationRate(CatalogEntity catalog, CommandManager manager)
        {
            this.InitializeComponent();

            // Must be assigned before the radio button is checked below, because that raises
            // CheckedChanged, whose handler calls LoadData and reads m_catalog.
            m_catalog = catalog;
            m_commandManager = manager;

            m_changeValueOperation = new ChangeFormulaOperation();
            // The designer leaves this radio unchecked, so this assignment fires
            // radioButtonCatalog_CheckedChanged and loads the grid once before the explicit
            // LoadData call; the row reset in LoadData keeps the second load from duplicating
            // rows.
            this.radioButtonCatalog.Checked = true;
            // Each of these raises its CheckedChanged handler, which disables the base editor,
            // enables the matching editor and turns the OK button on.
            this.checkBoxLabour.Checked = true;
            this.checkBoxStuff.Checked = true;
            this.checkBoxMachine.Checked = true;

            this.c1ButtonSelect.Image = SystemPath.ImageList1616.Images["16-16-全选.png"];
            this.c1ButtonUnSelect.Image = SystemPath.ImageList1616.Images["16-16-反选.png"];

            LoadData();
        }

        /// <summary>
        /// Rebuilds the grid for the current scope; with no catalog the grid is left as it was.
        /// </summary>
        private void LoadData()
        {
            if (m_catalog == null)
                return;

            List<QuantityBaseEntity> rations = new List<QuantityBaseEntity>();
            if (this.radioButtonCatalog.Checked)
            {
                // Catalog scope: the direct RATION children of the catalog, cast to RationEntity
                // in the filter, keeping only UNKNOW_TYPE ones.
                rations = m_catalog.GetChildrenByType(QuantityType.RATION).FindAll(p => (p as RationEntity).StatType == StatisticsType.UNKNOW_TYPE);
            }
            else
            {
                // Project scope: every quantity in the project, keeping only RationEntity items
                // with UNKNOW_TYPE.
                rations = m_catalog.Project.GetAllQuantity().FindAll(p => p is RationEntity && (p as RationEntity).StatType == StatisticsType.UNKNOW_TYPE);
            }

            this.c0FlexGridExtendRation.BeginUpdate();
            // Row 0 is the header, so setting the count to 1 drops every data row from a previous
            // load.
            this.c0FlexGridExtendRation.Rows.Count = 1;
            foreach (RationEntity ration in rations)
            {
                // Inserting at the current count appends the row; Num is read after insertion, so
                // with only the header present Count becomes 2 and the first ration is numbered 1.
                C1.Win.C1FlexGrid.Row row = this.c0FlexGridExtendRation.Rows.Insert(this.c0FlexGridExtendRation.Rows.Count);
                // The entity itself rides on the row so the OK handler can get it back without a
                // lookup.
                row.UserData = ration;
                row["Num"] = this.c0FlexGridExtendRation.Rows.Count - 1;//序号
                row["Select"] = true;//选择
                row["Catalog"] = ration.GetCatalogName();
                row["Code"] = ration.Code;
                row["Name"] = ration.Name;
                row["Unit"] = ration.Unit;
                row["Amount"] = ration.Amount;
                row["LaborRate"] = ration.LaborRate;
                row["StuffRate"] = ration.StuffRate;
                row["MachineRate"] = ration.MachineRate;
            }
            this.c0FlexGridExtendRation.EndUpdate();
        }

        /// <summary>
        /// Reads the four editors, rejects negatives, then builds a change command for each
        /// selected row and each chosen rate, and closes with OK only if at least one command was
        /// made.
        /// </summary>
        private void c1ButtonOK_Click(object sender, EventArgs e)
        {
            decimal laborModulus = 0.0M;
            decimal stuffModulus = 0.0M;
            decimal machineModulus = 0.0M;
            decimal baseModulus = 0.0M;

            bool isSetLabour = checkBoxLabour.Checked;
            bool isSetStuff = checkBoxStuff.Checked;
            bool isSetMachine = checkBoxMachine.Checked;
            bool isSetBase = checkBoxBase.Checked;

            // Blank text leaves the value at 0.
            if (this.c1NumericEditLabour.Text != "")
            {
                laborModulus = this.c1NumericEditLabour.Text.ToDecimal();
            }

            if (this.c1NumericEditStuff.Text != "")
            {
                stuffModulus = this.c1NumericEditStuff.Text.ToDecimal();
            }

            if (this.c1NumericEditMachine.Text != "")
            {
                machineModulus = this.c1NumericEditMachine.Text.ToDecimal();
            }

            if (this.c1NumericEditBase.Text != "")
            {
                baseModulus = this.c1NumericEditBase.Text.ToDecimal();
            }

            // All four values are checked, including those of disabled editors, so a negative
            // value in an unused field still blocks the whole update.
            if (laborModulus < 0.0M  || stuffModulus < 0.0M || machineModulus < 0.0M || baseModulus <0.0M)
            {
                PopMessage.PopupMessage("人材机系数不能为负数");
            }
            else
            {
                ProjectEntity project = m_catalog.Project;
                List<ICommand> commands = new List<ICommand>();
                foreach (C1.Win.C1FlexGrid.Row row in this.c0FlexGridExtendRation.Rows)
                {
                    if (row.Index == 0)
                        continue;
                    if (!Convert.ToBoolean(row["Select"]))
                        continue;

                    RationEntity ration = row.UserData as RationEntity;

                    decimal laborRate = 0.0M;  //人工费系数
                    decimal stuffRate = 0.0M;  //材料费系数
                    decimal machineRate = 0.0M;  //机械费系数（不包括定额附加调整系数D）
                    // In base mode one value seeds all three rates; otherwise each rate starts
                    // from its own editor.
                    if (isSetBase)
                    {
                        laborRate = stuffRate = machineRate = baseModulus;
                    }
                    else
                    {
                        laborRate = laborModulus;
                        stuffRate = stuffModulus;
                        machineRate = machineModulus;
                    }

                    // Each selected append rate adds its modulus to the new rate, but only for the
                    // fields being set. Example: labour editor 1.2 and one selected append rate
                    // with LabourModulus 0.1 give a new LaborRate of 1.3.
                    foreach (RationAppendRateEntity appendRate in ration.AppendRate)
                    {
                        if (appendRate.IsSelect == true)
                        {
                            if (isSetBase)
                            { 
                                laborRate += appendRate.LabourModulus;
                                stuffRate += appendRate.StuffModulus;
                                machineRate += appendRate.MachineModulus;
                            }
                            else
                            {
                                if (isSetLabour)
                                {
                                    laborRate += appendRate.LabourModulus;
                                }
                                if (isSetStuff)
                                {
                                    stuffRate += appendRate.StuffModulus;
                                }
                                if (isSetMachine)
                                {
                                    machineRate += appendRate.MachineModulus;
                                }
                            }
                        }
                    }

                    // Each command gets the property name, the ration's current value and the
                    // computed value; base mode always writes all three rates.
                    if (isSetBase)
                    {
                        commands.Add(new ChangeValueCommand(m_changeValueOperation, ration, "LaborRate", ration.LaborRate, laborRate));
                        commands.Add(new ChangeValueCommand(m_changeValueOperation, ration, "StuffRate", ration.StuffRate, stuffRate));
                        commands.Add(new ChangeValueCommand(m_changeValueOperation, ration, "MachineRate", ration.MachineRate, machineRate));
                    }
                    else
                    {
                        if (isSetLabour)
                        {
                            commands.Add(new ChangeValueCommand(m_changeValueOperation, ration, "LaborRate", ration.LaborRate, laborRate));
                        }
                        if (isSetStuff)
                        {
                            commands.Add(new ChangeValueCommand(m_changeValueOperation, ration, "StuffRate", ration.StuffRate, stuffRate));
                        }
                        if (isSetMachine)
                        {
                            commands.Add(new ChangeValueCommand(m_changeValueOperation, ration, "MachineRate", ration.MachineRate, machineRate));
                        }
                    }
                }
                // No commands means no row was selected (OK is disabled when no box is ticked), so
                // the form stays open after the message.
                if (commands.Count > 0)
                {
                    // All changes go in as one batch command, so every selected ration is updated
                    // through one entry in the manager.
                    BatchOperationCommand command = new BatchOperationCommand(commands, true);
                    m_commandManager.AddCommand(command);

                    project.IsEdit = true;
                }
                else
                {
                    PopMessage.PopupMessage("请勾选需要设置的定额！");
                    return;
                }

                // Reached only after the batch was added and the project flagged as edited.
                PopMessage.PopupMessage("批量设置系数成功！");
                this.DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Sets Select on every data row, skipping the header at index 0.
        /// </summary>
        private void c1ButtonExtendSelectAll_Click(object sender, EventArgs e)
        {
            foreach (C1.Win.C1FlexGrid.Row row in this.c0FlexGridExtendRation.Rows)
            {
                if (row.Index == 0)
                    continue;

                row["Select"] = true;
            }
        }

        /// <summary>
        /// Flips each data row's Select flag; the header row is skipped.
        /// </summary>
        private void c1ButtonExtendSelectInverse_Click(object sender, EventArgs e)
        {
            foreach (C1.Win.C1FlexGrid.Row row in this.c0FlexGridExtendRation.Rows)
            {
                if (row.Index == 0)
                    continue;

                row["Select"] = !Convert.ToBoolean(row["Select"]);
            }
        }

        /// <summary>
        /// The two radio buttons share a container, so choosing the project one unchecks this one
        /// and also arrives here; this handler alone reloads for both scopes.
        /// </summary>
        private void radioButtonCatalog_CheckedChanged(object sender, EventArgs e)
        {
            LoadData();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Ticking a single field leaves base mode; clearing checkBoxBase raises its handler, which
        /// re-enables the editors to match the three checkboxes.
        /// </summary>
        private void checkBoxLabour_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxLabour.Checked == true)
            {
                this.labelBase.Enabled = false;
                this.c1NumericEditBase.Enabled = false;
                this.checkBoxBase.Checked = false;

                this.labelLabour.Enabled = true;
                this.c1NumericEditLabour.Enabled = true;
            }
            else
            {
                this.labelLabour.Enabled = false;
                this.c1NumericEditLabour.Enabled = false;
            }

            this.SetOkButtonEnable();
        }

        private void checkBoxStuff_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxStuff.Checked == true)
            {
                this.labelBase.Enabled = false;
                this.c1NumericEditBase.Enabled = false;
                this.checkBoxBase.Checked = false;

                this.labelStuff.Enabled = true;
                this.c1NumericEditStuff.Enabled = true;
            }
            else
            {
                this.labelStuff.Enabled = false;
                this.c1NumericEditStuff.Enabled = false;
            }

            this.SetOkButtonEnable();
        }

        private void checkBoxMachine_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxMachine.Checked == true)
            {
                this.labelBase.Enabled = false;
                this.c1NumericEditBase.Enabled = false;
                this.checkBoxBase.Checked = false;

                this.labelMachine.Enabled = true;
                this.c1NumericEditMachine.Enabled = true;
            }
            else
            {
                this.labelMachine.Enabled = false;
                this.c1NumericEditMachine.Enabled = false;
            }

            this.SetOkButtonEnable();
        }

        /// <summary>
        /// Ticking base clears all three field boxes, each of which runs its own handler with
        /// Checked false; unticking base restores each editor's enabled state from its checkbox.
        /// </summary>
        private void checkBoxBase_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxBase.Checked == true)
            {
                this.labelBase.Enabled = true;
                this.c1NumericEditBase.Enabled = true;

                this.checkBoxLabour.Checked = this.checkBoxStuff.Checked = this.checkBoxMachine.Checked = false;
                this.labelLabour.Enabled = this.labelStuff.Enabled = this.labelMachine.Enabled = false;
                this.c1NumericEditLabour.Enabled = this.c1NumericEditStuff.Enabled = this.c1NumericEditMachine.Enabled = false;
            }
            else
            {
                this.labelBase.Enabled = false;
                this.c1NumericEditBase.Enabled = false;

                this.labelLabour.Enabled = this.c1NumericEditLabour.Enabled = this.checkBoxLabour.Checked;
                this.labelStuff.Enabled = this.c1NumericEditStuff.Enabled = this.checkBoxStuff.Checked;
                this.labelMachine.Enabled = this.c1NumericEditMachine.Enabled = this.checkBoxMachine.Checked;
            }

            this.SetOkButtonEnable();
        }

        /// <summary>
        /// OK stays enabled while any one of the four boxes is ticked. Example: with base unticked,
        /// clearing labour, stuff and machine disables OK.
        /// </summary>
        private void SetOkButtonEnable()
        {
            this.buttonOk.Enabled = checkBoxLabour.Checked == true || checkBoxStuff.Checked == true || checkBoxMachine.Checked == true || checkBoxBase.Checked == true;
        }
    }
}
