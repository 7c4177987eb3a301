/*
 * Lets the user edit a project's default soil-type percentages in a grid without touching the
 * project until OK is pressed. The constructor clones the project's list, and Load puts one grid
 * row per clone, with the clone as the row's UserData, so cell edits update the copies. BeforeEdit
 * saves the cell's text in m_oldText so AfterEdit can restore it when validation fails. When the
 * sum-to-100 box is checked, AfterEdit also recomputes row 1 as the remainder. OK swaps the copies
 * into the project only if m_bModified is set; the apply button instead copies nonzero entries
 * into every earthwork list it reaches and recalculates the project.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using Business.CalculateQuantity;
using C1.Win.C1FlexGrid;
using Model.ProjectModel;
using Base.BaseData;
namespace Tool.EarthSetTool
{
    public partial class FormDefaultSoilPercent : BaseC1From
    {
        /// <summary>
        /// The project whose earthwork root supplies the list on open and receives the edited list
        /// on OK.
        /// </summary>
        private ProjectEntity m_projectEntity;
        /// <summary>
        /// Working copies that are also the grid rows' UserData, so writing data.Percent in
        /// AfterEdit changes these objects directly.
        /// </summary>
        private List<SoilPercent> m_cloneSoilPercentList = new List<SoilPercent>();
        /// <summary>
        /// Display text of the cell captured by BeforeEdit, used to skip unchanged edits and to
        /// restore a rejected value.
        /// </summary>
        private string m_oldText = "";
        /// <summary>
        /// Set by AfterEdit after any accepted change; OK writes the list back only when it is
        /// true.
        /// </summary>
        private bool m_bModified = false;
        /// <summary>
        /// 土质阶类
        /// </summary>
        /// <param name="projectEntity"></param>
        public FormDefaultSoilPercent(ProjectEntity projectEntity)
        {
            // Must run before the project is stored, because the grid and checkbox it creates are
            // used by later steps.
            this.InitializeComponent();
            this.m_projectEntity = projectEntity;
            this.DialogResult = DialogResult.None;
            // An empty or missing list leaves the clone list empty, and LoadSoilTypeList then
            // shows no rows.
            if (projectEntity != null && projectEntity.EarthWorkEntityRoot != null && 0 < this.m_projectEntity.EarthWorkEntityRoot.SoilPercentList.Count)
            {
                foreach (SoilPercent entity in this.m_projectEntity.EarthWorkEntityRoot.SoilPercentList)
                {
                    // Each entry is cloned so that edits and a later Cancel leave the project's
                    // own entries unchanged.
                    SoilPercent Clone = entity.Clone() as SoilPercent;
                    m_cloneSoilPercentList.Add(Clone);
                }
            }

            // Subscribed after InitializeComponent, so the designer's Checked = true does not
            // raise the handler; the first change comes from LoadSoilTypeList.
            this.checkBoxTotalRatio.CheckedChanged += new EventHandler(checkBoxTotalRatio_CheckedChanged);

        }

        private void FormDefaultSoilPercent_Load(object sender, EventArgs e)
        {
            LoadSoilTypeList();
        }


        private void LoadSoilTypeList()
        {
            if (this.m_cloneSoilPercentList.Count > 0)
            {
                decimal totalValue = 0;
                this.c1FlexGridRate.BeginUpdate();
                // Resetting to one row keeps only the header row and drops any earlier data rows;
                // data rows therefore start at index 1.
                this.c1FlexGridRate.Rows.Count = 1;
                this.c1FlexGridRate.Cols.Fixed = 1;
                int rowIndex = this.c1FlexGridRate.Rows.Count;
                foreach (SoilPercent soil in this.m_cloneSoilPercentList)
                {

                    string name = soil.Name;
                    // An entry with a null name gets no row, so it can't be edited, yet it stays
                    // in the list that OK saves.
                    if (name == null) continue;
                    this.c1FlexGridRate.Rows.Count = rowIndex + 1;
                    this.c1FlexGridRate.Rows[rowIndex].UserData = soil;
                    this.c1FlexGridRate[rowIndex, 1] = name;
                    this.c1FlexGridRate[rowIndex, 2] = soil.Percent;
                    totalValue += soil.Percent;
                    // The row named 普通土 starts read-only here; checkBoxTotalRatio_CheckedChanged
                    // later switches its editability.
                    if (name.Equals("普通土"))
                    {
                        this.c1FlexGridRate.Rows[rowIndex].AllowEditing = false;

                    }
                    rowIndex++;

                }

                // The box is checked only when the loaded percentages add up to at least 100, e.g.
                // 40 + 30 = 70 unchecks it. That raises CheckedChanged, which makes the 普通土 row
                // editable.
                if (totalValue < 100)
                {
                    this.checkBoxTotalRatio.Checked = false;
                }
                else
                {
                    this.checkBoxTotalRatio.Checked = true;
                }
                this.c1FlexGridRate.EndUpdate();


            }
        }

        /// <summary>
        /// Detaches the handlers wired in InitializeComponent and the constructor once the window
        /// handle is gone; any exception while detaching is ignored.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            try
            {
                this.c1ButtonOK.Click -= new EventHandler(this.c1ButtonOK_Click);
                this.c1ButtonCancel.Click -= new EventHandler(this.c1ButtonCancel_Click);
                this.c1FlexGridRate.BeforeEdit -= new RowColEventHandler(this.c1FlexGridRate_BeforeEdit);
                this.c1FlexGridRate.AfterEdit -= new RowColEventHandler(this.c1FlexGridRate_AfterEdit);
                this.checkBoxTotalRatio.CheckedChanged -= new EventHandler(this.checkBoxTotalRatio_CheckedChanged);
                this.Load -= new EventHandler(this.FormDefaultSoilPercent_Load);
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// The grid has already stored the new value, so CheckInputValue checks the whole column
        /// including it.
        /// </summary>
        private void c1FlexGridRate_AfterEdit(object sender, RowColEventArgs e)
        {
            string text = this.c1FlexGridRate.GetDataDisplay(e.Row, e.Col);
            // Leaving a cell unchanged does not set m_bModified.
            if (this.m_oldText.Equals(text)) return;
            if (!CheckInputValue(false))
            {
                // On a failed check the saved text goes back into the cell, and the clone keeps
                // its previous percent.
                this.c1FlexGridRate[e.Row, e.Col] = this.m_oldText;
                return;
            }
            // A blank cell counts as 0. A negative value was already rejected by CheckInputValue.
            if ((text.IsBlank()) || Convert.ToDecimal(text) < 0)
            {
                text = "0";
            }
            decimal d = 0;
            // A zero is written back as the string "0"; any other value is written as a decimal.
            if (text.ToDouble() == 0)
            {
                this.c1FlexGridRate[e.Row, e.Col] = "0";
                d = 0;
            }
            else
            {
                d = text.ToDecimal();
                this.c1FlexGridRate[e.Row, e.Col] = d;
            }
            SoilPercent data = this.c1FlexGridRate.Rows[e.Row].UserData as SoilPercent;
            data.Percent = d;

            // Row 1 takes up the rest. If rows 2 and up hold 30 and 25, row 1 and its clone both
            // get 100 - 55 = 45.
            if (this.checkBoxTotalRatio.Checked)
            {
                decimal residualNum = GetResidualNum().ToDecimal();
                this.c1FlexGridRate[1, 2] = residualNum;
                SoilPercent data2 = this.c1FlexGridRate.Rows[1].UserData as SoilPercent;
                data2.Percent = residualNum;
            }
            

            m_bModified = true;        //调整了土质比例 
            return;       
        }

        /// <summary>
        /// Captures the text before the edit so AfterEdit can compare it and restore it.
        /// </summary>
        private void c1FlexGridRate_BeforeEdit(object sender, RowColEventArgs e)
        {
            this.m_oldText = this.c1FlexGridRate.GetDataDisplay(e.Row, e.Col);
        }

        /// <summary>
        /// Adds column 2 for rows 2 to the end, skipping blanks and negatives, and returns 100
        /// minus that sum as text. For example, 60 and 50 give "-10".
        /// </summary>
        private string GetResidualNum()
        {
            decimal totalValue = 0;
            for (int i = 2; i < this.c1FlexGridRate.Rows.Count; i++)
            {
                string text = this.c1FlexGridRate.GetDataDisplay(i, 2);
                if ((text.IsBlank()) || Convert.ToDecimal(text) < 0)
                {
                    continue;
                }
                totalValue += Convert.ToDecimal(text);
            }
            return ((100 - totalValue).ToString());
        }

        /// <summary>
        /// bOK is true for OK and apply, where a checked box requires the total to be exactly 100.
        /// When bOK is false, during a cell edit, the total may not exceed 100 while the box is
        /// unchecked.
        /// </summary>
        private bool CheckInputValue(bool bOK)
        {
            decimal totalValue = 0;
            // The total starts at row 1, while GetResidualNum starts at row 2.
            for (int i = 1; i < this.c1FlexGridRate.Rows.Count; i++)
            {
                string text = this.c1FlexGridRate.GetDataDisplay(i, 2);
                if (text.IsBlank())
                {
                    continue;
                }

                if (!text.IsNumeric())
                {
                    PopMessage.PopupMessage("请输入数字！");
                    return false;
                }
                else if (Convert.ToDecimal(text) < 0)
                {
                    PopMessage.PopupMessage("不能输入负数");
                    return false;
                }
                totalValue += Convert.ToDecimal(text);
            }
            if (bOK)
            {//确定
                if (totalValue != 100 && this.checkBoxTotalRatio.Checked)
                {
                    PopMessage.PopupMessage("各项比例之和不等于100！");
                    return false;
                }
            }
            else
            {
                if (!checkBoxTotalRatio.Checked)
                {
                    if (totalValue > 100)
                    {
                        PopMessage.PopupMessage("土质比例和超过了100！");
                        return false;
                    }
                }
            }

            // The final check fails without a message when rows 2 and up exceed 100, e.g. a
            // remainder of -10, whatever the checkbox state.
            string textNum = GetResidualNum();
            if (Convert.ToDecimal(textNum) < 0 || textNum.ToDouble() > 100)
                return false;
            return true;

        }

        private void c1ButtonOK_Click(object sender, EventArgs e)
        {
            if (CheckInputValue(true))
            {
                // If nothing was edited, the project's list is left as it was, even though OK
                // still closes with DialogResult.OK.
                if (m_bModified)
                {
                    m_bModified = false;
                    // The old list object is cleared before the clone list replaces it, so any
                    // other holder of that old list sees it empty.
                    this.m_projectEntity.EarthWorkEntityRoot.SoilPercentList.Clear();
                    // From here the project owns the same objects the grid rows point to.
                    this.m_projectEntity.EarthWorkEntityRoot.SoilPercentList = this.m_cloneSoilPercentList;
                    this.m_projectEntity.IsEdit = true;
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void c1ButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Only the first row named 普通土 is changed: read-only while the box is checked, editable
        /// otherwise.
        /// </summary>
        void checkBoxTotalRatio_CheckedChanged(object sender, EventArgs e)
        {
            string soilName = "";
            for (int i = 1; i < this.c1FlexGridRate.Rows.Count; i++)
            {
                soilName = this.c1FlexGridRate[i, 1].ToString();
                if (soilName.Equals("普通土"))
                {
                    if (this.checkBoxTotalRatio.Checked)
                    {
                        this.c1FlexGridRate.Rows[i].AllowEditing = false;
                    }
                    else
                    {
                        this.c1FlexGridRate.Rows[i].AllowEditing = true;
                    }
                    return;
                }
            }

        }

        private void c1ButtonExtendUpdateAll_Click(object sender, EventArgs e)
        {
            // Uses the same rules as OK, so a checked box requires the total to be exactly 100
            // before anything changes.
            if (!CheckInputValue(true))
            {
                return;
            }
            if (MessageBoxExtend.Show("此操作会修改工程中的所有土方数据（包括组件内的土方数据）。是否继续？", "批量修改提示", false) != DialogResult.Yes)
            {
                return;
            }

            // Top-level earthwork first, then combinations, bills and, with the feature on, the
            // earthwork lists of material and equipment entries.
            changeEarthWork(this.m_projectEntity.EarthWorkEntityRoot.Children);

            //组件
            foreach (CombinationEntity combEntity in this.m_projectEntity.GetAllCombination())
            {
                changeEarthWork(combEntity.EarthWorkList);
            }

            //单位工程
            foreach (BillEntity billEntity in this.m_projectEntity.GetAllBill(true))
            {
                changeEarthWork(billEntity.EarthWorkList);
            }

            //获取所有的材料机
            if (GlobalVariables.GetFeatures(DefineEnum.Features.EarthSelfProcess))
            {
                List<QuantityBaseEntity> buildMaterialList = new List<QuantityBaseEntity>();
                buildMaterialList.AddRange(this.m_projectEntity.BuildQuantityTable.GetChildrenByType(DefineEnum.QuantityType.MATERIAL));
                buildMaterialList.AddRange(this.m_projectEntity.InstallQuantityTable.GetChildrenByType(DefineEnum.QuantityType.MATERIAL));
                foreach (QuantityBaseEntity qty in buildMaterialList)
                {
                    // A direct cast is used, so every MATERIAL child is expected to be a
                    // MaterialEntity.
                    MaterialEntity materialEntity = (MaterialEntity)qty;
                    if (materialEntity != null)
                    {
                        changeEarthWork(materialEntity.EarthWorkList);
                    }
                }

                //机械台班
                List<QuantityBaseEntity> buildEquipmentList = new List<QuantityBaseEntity>();
                buildEquipmentList.AddRange(this.m_projectEntity.BuildQuantityTable.GetChildrenByType(DefineEnum.QuantityType.EQUIPMENT));
                buildEquipmentList.AddRange(this.m_projectEntity.InstallQuantityTable.GetChildrenByType(DefineEnum.QuantityType.EQUIPMENT));
                foreach (QuantityBaseEntity qty in buildEquipmentList)
                {
                    EquipmentEntity equipmentEntity = (EquipmentEntity)qty;
                    if (equipmentEntity != null)
                    {
                        changeEarthWork(equipmentEntity.EarthWorkList);
                    }
                }

            }

            // Quantities are re-totalled before the project is recalculated, so the calculation
            // uses the new soil split. The form's list is not saved to the project here and the
            // form stays open.
            QuantityEditCommon.StatProjectQuantity(m_projectEntity);
            this.m_projectEntity.CalculateProject();
            PopMessage.PopupMessage("批量修改成功");


        }




        /// <summary>
        /// Replaces each entity's soil list with fresh clones of the working entries, so later grid
        /// edits don't reach those entities.
        /// </summary>
        private void changeEarthWork(System.Collections.Generic.List<Model.ProjectModel.EarthWorkEntity> earthWorkList)
        {
            if (earthWorkList == null || earthWorkList.Count == 0)
                return;

            foreach (EarthWorkEntity entity in earthWorkList)
            {
                entity.SoilPercentList.Clear();
                foreach (SoilPercent soil in this.m_cloneSoilPercentList)
                {
                    // Zero entries are left out. From 普通土 100 and 坚土 0, each entity gets only the
                    // 普通土 entry.
                    if (soil.Percent != 0)
                    {
                        SoilPercent Clone = (SoilPercent)soil.Clone();
                        entity.SoilPercentList.Add(Clone);

                    }
                }

            }
        }


    }
}
