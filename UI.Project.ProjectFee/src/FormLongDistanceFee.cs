/*
 * Builds a grid of the project's materials and lets the user set each material group's
 * long-distance transport type, distance and unit weight, then shows the resulting freight unit
 * price and total. On load the columns are defined, the build and install quantity tables are
 * walked recursively while settlement-locked branches are skipped, and leaf materials are merged
 * into LongDistanceMaterial groups that become grid rows. Single-cell edits and the three batch
 * menu items all follow one path: record a ChangeValueCommand in the shared CommandManager, call
 * the fee calculator, mark the project edited, rebuild the grid from the group list kept in the
 * grid's Tag, and refresh the undo and redo buttons. BeforeEdit and AfterEdit share m_oldValue, so
 * the old value is only valid while that pair runs for the same cell.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseInterface;
using Base.BaseSetting;
using Base.CustomControls;
using Business.Command;
using Business.CalculateFeeTable;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using Model.ProjectModel;
using UI.Project.CommonForm;

namespace UI.Project.ProjectFee
{
    /// <summary>
    /// 设置超远距
    /// </summary>
    public class FormLongDistanceFee : BaseC1From
    {
        /// <summary>
        /// 项目
        /// </summary>
        private ProjectEntity m_project = null;
      
        /// <summary>
        /// 操作管理器
        /// </summary>
        private CommandManager m_manager = null;

        /// <summary>
        /// 超运距计算
        /// </summary>
        LongDistanceFeeCalculate m_longDistanceCalc;
     
        /// <summary>
        /// 旧值
        /// </summary>
       private object m_oldValue;

        /// <summary>
        /// 可编辑值：计算和数量
        /// </summary>
        private CommonChangeValueOperation m_changeValueOperation;

        /// <summary>
        /// Designer-created controls; the grid's rows carry their LongDistanceMaterial in UserData,
        /// and the grid's Tag holds the whole group list that every refresh redraws.
        /// </summary>
        private SplitContainer splitContainer1;
        private C0FlexGridExtend c0FlexGridExtend;
        private FlowLayoutPanel flowLayoutPanelMenu;
        private GradientButton c1ButtonUndo;
        private GradientButton c1ButtonRedo;
        private ToolStrip toolStripMenu;
        private ToolStripDropDownButton dropDownButtonBatchSet;
        private ToolStripMenuItem menuItemBatchSetType;
        private ToolStripMenuItem menuItemBatchSetWeight;
        private ToolStripMenuItem menuItemBatchSetLongDistance;

        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 设置超运距
        /// </summary>
        /// <param name="projectEntity">数据</param>
        /// <param name="manager">操作管理器</param>
        public FormLongDistanceFee(ProjectEntity projectEntity, CommandManager manager)
        {
            // Project and command manager are kept as given; the manager is shared, so its undo
            // and redo stacks are not owned by this form alone.
            this.m_project = projectEntity;
            this.m_manager = manager;
            // The calculator is built over the same project instance, and every change path below
            // calls its Calculate after the undo stack changes.
            m_longDistanceCalc = new LongDistanceFeeCalculate(m_project);
            // Controls exist only after InitializeComponent, so nothing that touches them may run
            // before this call.
            InitializeComponent();
            this.SetDoubleBuffered();
        }

        #region 加载Load
        /// <summary>
        /// Load
        /// </summary>
        private void FromLongDistanceFee_Load(object sender, EventArgs e)
        {
            // Both button images are looked up by key in the shared 16x16 image list.
            this.c1ButtonUndo.Image = SystemPath.ImageList1616.Images["16-16-撤销.png"];
            this.c1ButtonRedo.Image = SystemPath.ImageList1616.Images["16-16-重做.png"];
            // One operation object is created here and passed to every ChangeValueCommand this
            // form records, for single edits and batches alike.
            this.m_changeValueOperation = new CommonChangeValueOperation();
            // Columns must be defined before LoadData, because ShowMaterialData writes every cell
            // by column name.
            InitMaterialColumn(c0FlexGridExtend);
            LoadData();
            // Button state is set from the manager's current stacks right away, so commands
            // already recorded elsewhere enable undo at open.
            this.SetControlEnable();
        }

        /// <summary>
        /// 加载超运距综合单价材料表
        /// </summary>
        private void InitMaterialColumn(C1FlexGrid flexGrid)
        {
            // Fourteen columns are defined by name; the rest of the form reads and writes cells
            // through these names, so renaming one breaks those lookups.
            flexGrid.Cols.Count = 14;
            // iCol moves forward after each block, so the order of the blocks fixes the column
            // indexes; Select must stay at index 1 because ShowMaterialData clears the header
            // check box at cell (0, 1).
            int iCol = 0;
            // Row number column, filled in ShowMaterialData and never edited.
            flexGrid.Cols[iCol].Name = "Num";
            flexGrid.Cols[iCol].Caption = "";
            flexGrid.Cols[iCol].AllowEditing = false;
            flexGrid.Cols[iCol].Width = 30;
            flexGrid.Cols[iCol].DataType = typeof(decimal);
            flexGrid.Cols[iCol].AllowSorting = false;
            iCol++;
            // The only bool column; AfterEdit handles it apart from the value columns and records
            // no undo command for it.
            flexGrid.Cols[iCol].Name = "Select";
            flexGrid.Cols[iCol].Caption = "选择";
            flexGrid.Cols[iCol].AllowEditing = true;
            flexGrid.Cols[iCol].Width = 50;
            flexGrid.Cols[iCol].DataType = typeof(bool);
            flexGrid.Cols[iCol].AllowSorting = false;
            iCol++;
            flexGrid.Cols[iCol].Name = "Code";
            flexGrid.Cols[iCol].Caption = "编码";
            flexGrid.Cols[iCol].AllowEditing = false;
            flexGrid.Cols[iCol].Width = 100;
            flexGrid.Cols[iCol].DataType = typeof(string);
            flexGrid.Cols[iCol].AllowSorting = true;
            iCol++;
            flexGrid.Cols[iCol].Name = "Name";
            flexGrid.Cols[iCol].Caption = "名称";
            flexGrid.Cols[iCol].AllowEditing = false;
            flexGrid.Cols[iCol].Width = 200;
            flexGrid.Cols[iCol].DataType = typeof(string);
            flexGrid.Cols[iCol].AllowSorting = false;
            iCol++;
            flexGrid.Cols[iCol].Name = "Specification";
            flexGrid.Cols[iCol].Caption = "推荐规格型号";
            flexGrid.Cols[iCol].AllowEditing = false;
            flexGrid.Cols[iCol].Width = 200;
            flexGrid.Cols[iCol].DataType = typeof(string);
            flexGrid.Cols[iCol].AllowSorting = false;
            iCol++;
            flexGrid.Cols[iCol].Name = "Unit";
            flexGrid.Cols[iCol].Caption = "单位";
            flexGrid.Cols[iCol].AllowEditing = false;
            flexGrid.Cols[iCol].Width = 50;
            flexGrid.Cols[iCol].DataType = typeof(string);
            flexGrid.Cols[iCol].AllowSorting = false;
            iCol++;
            flexGrid.Cols[iCol].Name = "Amount";
            flexGrid.Cols[iCol].Caption = "数量";
            flexGrid.Cols[iCol].AllowEditing = false;
            flexGrid.Cols[iCol].Width = 70;
            flexGrid.Cols[iCol].DataType = typeof(decimal);
            flexGrid.Cols[iCol].AllowSorting = false;
            iCol++;
            // Transport type is editable in the grid as well as by batch; a blank value leaves the
            // price columns of that row empty.
            flexGrid.Cols[iCol].Name = "LongDistanceType";
            flexGrid.Cols[iCol].Caption = "超运距类型";
            flexGrid.Cols[iCol].AllowEditing = true;
            flexGrid.Cols[iCol].Width = 120;
            flexGrid.Cols[iCol].DataType = typeof(string);
            flexGrid.Cols[iCol].AllowSorting = true;
            // The transport type column shows values through a dictionary map, and its stored
            // value is the key used to look up LongDistanceBaseDataDic.
            flexGrid.Cols[iCol].DataMap =GlobalVariables.Instance().GetLongDistanceTypeDictionary();
            iCol++;
            // Editable distance; AfterEdit stores it as a whole number before recording it.
            flexGrid.Cols[iCol].Name = "LongDistance";
            flexGrid.Cols[iCol].Caption = "运距(km)";
            flexGrid.Cols[iCol].AllowEditing = true;
            flexGrid.Cols[iCol].Width = 80;
            flexGrid.Cols[iCol].DataType = typeof(decimal);
            flexGrid.Cols[iCol].AllowSorting = false;
            iCol++;
            // Editable unit weight in kilograms, used to turn the price per tonne into the row
            // total.
            flexGrid.Cols[iCol].Name = "Weight";
            flexGrid.Cols[iCol].Caption = "单重(kg)";
            flexGrid.Cols[iCol].AllowEditing = true;
            flexGrid.Cols[iCol].Width = 60;
            flexGrid.Cols[iCol].DataType = typeof(decimal);
            flexGrid.Cols[iCol].AllowSorting = false;
            iCol++;
            // Read-only base rate, taken from index 0 of the base data entry for the row's
            // transport type.
            flexGrid.Cols[iCol].Name = "BaseUintPrice";
            flexGrid.Cols[iCol].Caption = "汽车运输距离(50km)以内(元/t)";
            flexGrid.Cols[iCol].AllowEditing = false;
            flexGrid.Cols[iCol].Width = 200;
            flexGrid.Cols[iCol].DataType = typeof(decimal);
            flexGrid.Cols[iCol].AllowSorting = false;
            iCol++;
            // Read-only per-km rate, taken from index 1 of the same entry.
            flexGrid.Cols[iCol].Name = "AdvancePrice";
            flexGrid.Cols[iCol].Caption = "每增加1千米";
            flexGrid.Cols[iCol].AllowEditing = false;
            flexGrid.Cols[iCol].Width = 100;
            flexGrid.Cols[iCol].DataType = typeof(decimal);
            flexGrid.Cols[iCol].AllowSorting = false;
            iCol++;
            // Computed in ShowMaterialData from type and distance; it cannot be edited directly.
            flexGrid.Cols[iCol].Name = "UnitPrice";
            flexGrid.Cols[iCol].Caption = "运费单价(元/t)";
            flexGrid.Cols[iCol].AllowEditing = false;
            flexGrid.Cols[iCol].Width = 100;
            flexGrid.Cols[iCol].DataType = typeof(decimal);
            flexGrid.Cols[iCol].AllowSorting = false;
            iCol++;
            // Computed row total; read-only like the other price columns.
            flexGrid.Cols[iCol].Name = "TotalPrice";
            flexGrid.Cols[iCol].Caption = "合计(元)";
            flexGrid.Cols[iCol].AllowEditing = false;
            flexGrid.Cols[iCol].Width = 80;
            flexGrid.Cols[iCol].DataType = typeof(decimal);
            flexGrid.Cols[iCol].AllowSorting = false;
            iCol++;
            // The shared style is applied only after all fourteen columns are named and typed.
            C0FlexGridExtend.SetStyle(flexGrid);
            // The number, select, code and name columns stay fixed while the price columns scroll.
            flexGrid.Cols.Fixed = 4;
            // Freezing is limited to columns, matching the four fixed columns set just above.
            flexGrid.AllowFreezing = AllowFreezingEnum.Columns;
            C1FlexGridHelper.UnlockSorting(flexGrid);
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        private void LoadData()
        {
            //创建虚拟根，临时存放建筑工程和安装工程
            CatalogEntity catalog = new CatalogEntity();
            //加入建筑工程
            catalog.Children.Add(m_project.BuildQuantityTable);

            // The build table is added first and the install table second, so groups are created
            // in that order and the initial row order follows it.
            catalog.Children.Add(m_project.InstallQuantityTable);
            //获得材料
            List<LongDistanceMaterial> materialModels = this.GetMaterial(catalog);
            // The list built here is handed to the grid and kept in its Tag; later refreshes
            // redraw that same list and do not walk the project again.
            this.ShowMaterialData(materialModels);
        }

        #region 获取材料
        /// <summary>
        /// 得到工程中的材料
        /// </summary>
        private List<LongDistanceMaterial> GetMaterial(QuantityBaseEntity qtyBase)
        {
            // A fresh list for each call; LoadMaterial fills it through recursion.
            List<LongDistanceMaterial> lstMaterials = new List<LongDistanceMaterial>();
            // The root node is walked like any other node, so the lock check and the leaf test
            // apply to it too.
            LoadMaterial(qtyBase, lstMaterials);
            return lstMaterials;
        }

        /// <summary>
        /// 遍历已经加载了的项目
        /// </summary>
        /// <param name="qtyBase"></param>
        private void LoadMaterial(QuantityBaseEntity qtyBase, List<LongDistanceMaterial> lst)
        {
            // Settlement-locked items and everything beneath them are left out of the material
            // list.
            if (qtyBase.IsSettlementLock)
            {
                return;
            }
            //qty是材料（并且没有组成物）
            if (qtyBase.TypeID == DefineEnum.QuantityType.MATERIAL && qtyBase.Children.Count == 0)
            {
                // Only a material with no children counts as a leaf; a material with components
                // falls to the else branch and its children are searched instead.
                var material = qtyBase as MaterialEntity;
                this.InsertMaterial(lst, material);
            }
            else
            {
                // Any node that is not a leaf material is descended into, so materials are found
                // at any depth of the quantity tree.
                foreach (QuantityBaseEntity item in qtyBase.Children)
                {
                    if (item.IsSettlementLock)
                    {
                        continue;
                    }
                    else
                        LoadMaterial(item, lst);
                }
            }
        }

        /// <summary>
        /// 将材料分类
        /// </summary>
        /// <param name="lst"></param>
        /// <param name="material"></param>
        private void InsertMaterial(List<LongDistanceMaterial> lst, MaterialEntity material)
        {
            // Materials that match an existing group by Check are merged into it, so each grid row
            // may stand for several material entities of the project.
            foreach (LongDistanceMaterial item in lst)
            {
                // Groups are searched in list order and the first one whose Check accepts the
                // material takes it, so a material never lands in two groups.
                if (item.Check(material))
                {
                    // Returning here stops the search, which keeps each material in exactly one
                    // group.
                    item.Add(material);
                    return;
                }
            }

            // No existing group matched, so a new one is started with this material.
            LongDistanceMaterial materialModel = new LongDistanceMaterial();
            // The new group is seeded with this material, so later materials can match it through
            // Check.
            materialModel.Add(material);
            // Appended at the end, which gives groups their first-seen order in the grid.
            lst.Add(materialModel);
        }
        #endregion
        #endregion 

        #region 撤销恢复
        /// <summary>
        /// Undo
        /// </summary>
        private void c1ButtonUndo_Click(object sender, EventArgs e)
        {
            // Undo(1) reverts the latest command on the shared stack; if that is a batch command,
            // the whole batch is reverted at once.
            m_manager.Undo(1);
            // Undo changes the material models only; the fee calculation and grid must be
            // refreshed afterwards, and the buttons re-enabled from the new stack counts.
            m_longDistanceCalc.Calculate();
            // The list is taken back from the grid's Tag, the same instance the reverted commands
            // changed.
            this.ShowMaterialData(c0FlexGridExtend.Tag as List<LongDistanceMaterial>);
            this.SetControlEnable();
        }

        /// <summary>
        /// Redo
        /// </summary>
        private void c1ButtonRedo_Click(object sender, EventArgs e)
        {
            // Redo(1) reapplies the most recently undone command, batches included.
            m_manager.Redo(1);
            // Same refresh sequence as undo, for the same reason.
            m_longDistanceCalc.Calculate();
            this.ShowMaterialData(c0FlexGridExtend.Tag as List<LongDistanceMaterial>);
            this.SetControlEnable();
        }
        #endregion

        #region 选中
        /// <summary>
        /// 选中
        /// </summary>
        private void c0FlexGridExtend_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                //选中
                if (c0FlexGridExtend.Cols[e.Col].Name == "Select")
                {
                    // For the header row this reads the select-all check box; for a data row it
                    // reads that row's box.
                    bool blnCheck = c0FlexGridExtend.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked;
                    RowCollection rows = null;
                    //Check all
                    if (e.Row == 0)
                    {
                        // Clicking the header box applies its state to every row; the header
                        // itself is skipped in the loop.
                        rows = c0FlexGridExtend.Rows;
                    }
                    else
                    {
                        // The edited row is made current first, then the new check state is
                        // applied to every row in the grid's Selected collection, so one click can
                        // tick several highlighted rows.
                        c0FlexGridExtend.Row = e.Row;
                        rows = c0FlexGridExtend.Rows.Selected;
                    }
                    foreach (Row row in rows)
                    {
                        // The header row carries no material and is skipped in both cases.
                        if (row.Index == 0)
                        {
                            continue;
                        }
                        //设置材料表中的模型的选中值
                        var model = row.UserData;
                        // Each data row's UserData is the LongDistanceMaterial placed there by
                        // ShowMaterialData.
                        LongDistanceMaterial materialModel = model as LongDistanceMaterial;
                        // The selection is written to the material model as well, so it survives
                        // the grid rebuild in ShowMaterialData.
                        materialModel.Selected = blnCheck;
                        row["Select"] = blnCheck;
                    }
                    // Selection changes end here: they record no command, do not recalculate and
                    // do not mark the project edited.
                    return;
                }
                //修改值
                object value = c0FlexGridExtend.GetData(e.Row, e.Col);
                // An edit that leaves the value unchanged adds no undo command and triggers no
                // recalculation.
                if (object.Equals(value, m_oldValue))
                    return;
                // Only decimal columns are checked and normalized; the transport type column is a
                // string and goes straight to the command.
                if (c0FlexGridExtend.Cols[e.Col].DataType == typeof(decimal))
                {
                    // Values above 10^15 are rejected and the cell is restored to the value
                    // captured in BeforeEdit.
                    if (CommonFunctions.ToDecimal(value) > new decimal(1000000000000000))
                    {
                        PopMessage.PopupMessage("输入数字过大！");
                        c0FlexGridExtend.Rows[e.Row][e.Col] = m_oldValue;
                        return;
                    }
                    else
                    {
                        if (c0FlexGridExtend.Cols[e.Col].Name == "LongDistance")
                        {
                            // Distance is stored as a whole number: the fraction is truncated by
                            // the int cast, so 12.9 becomes 12. Other decimal columns are rounded
                            // to the configured unit digits.
                            value = (int)Convert.ToString(value).ToDecimal();
                        }
                        else
                        {
                            value = Convert.ToString(value).ToDecimal().RoundAs(SystemPathConfig.UnitDigit);
                        }
                        // The normalized value is written back to the cell and is also the value
                        // passed to the command below.
                        c0FlexGridExtend.Rows[e.Row][e.Col] = value;
                    }
                }
                //可编辑值：计算和数量
                m_manager.AddCommand(new ChangeValueCommand(m_changeValueOperation,
                    ((RowCol)c0FlexGridExtend.Rows[e.Row]).UserData, c0FlexGridExtend.Cols[e.Col].Name, m_oldValue, value));
                // Recalculation runs after the command is recorded, and the grid is then rebuilt
                // from the models, so the cells show what the models hold.
                m_longDistanceCalc.Calculate();
                // Marks the project as changed.
                m_project.IsEdit = true;
                this.ShowMaterialData(c0FlexGridExtend.Tag as List<LongDistanceMaterial>);
                this.SetControlEnable();
                
            }
            catch (Exception exc)
            {
                // Any failure in the edit path shows a message and is logged; the cell is not
                // restored here.
                PopMessage.PopupMessage("修改失败！");
                PopMessage.WriteLog(exc);
            }
        }
        /// <summary>
        /// 预备编辑
        /// </summary>
        private void c0FlexGridExtend_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Captured before editing so AfterEdit can detect no-op edits, restore rejected input
            // and record the old value for undo.
            m_oldValue = c0FlexGridExtend.GetData(e.Row, e.Col);
        }



        #endregion

        #region 批量设置
        /// <summary>
        /// 批量设置超运距类型
        /// </summary>
        private void menuItemBatchSetType_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog text is used as the new type key, unchanged.
                string value = UpdateBatchShowForm("超运距类型");
                // "cancel" is the sentinel returned by UpdateBatchShowForm for a closed dialog or
                // an error.
                if (value == "cancel") return;
                
                List<ICommand> cmdList = new List<ICommand>();
                // Only checked data rows are changed; rows whose value already equals the new one
                // add no command.
                foreach (Row row in c0FlexGridExtend.Rows)
                {
                    // Header row and unticked rows are skipped; the tick comes from the grid cell,
                    // which ShowMaterialData fills from the model.
                    if (row.Index == 0 || !Convert.ToBoolean(row["Select"]))
                    {
                        continue;
                    }
                    // Rows without a material model are skipped rather than failing the batch.
                    LongDistanceMaterial material = row.UserData as LongDistanceMaterial;
                    if (material == null)
                    {
                        continue;
                    }
                    //没有改变中止
                    if (material.LongDistanceType == value)
                    {
                        continue;
                    }
                    //可编辑值：计算和数量
                    cmdList.Add(new ChangeValueCommand(m_changeValueOperation, material, "LongDistanceType", material.LongDistanceType, value));
                    
                }
                // All changes of one batch are wrapped in a single command, so one undo reverts
                // the whole batch. An empty batch adds nothing to the undo stack and leaves the
                // project unmarked as edited.
                if (cmdList.Count > 0)
                {
                    // All commands of the batch go to the shared manager as one entry.
                    m_manager.AddCommand(new BatchOperationCommand(cmdList, true));
                    m_longDistanceCalc.Calculate();
                    m_project.IsEdit = true;
                }
                // The grid is rebuilt even for an empty batch, redrawing the current list from its
                // Tag.
                this.ShowMaterialData(c0FlexGridExtend.Tag as List<LongDistanceMaterial>);
                this.SetControlEnable();
            }
            catch (Exception exc)
            {
                // Any exception, including one from a failed recalculation, is reported and
                // logged; commands already added stay on the stack.
                PopMessage.PopupMessage("批量设置超运距类型出错");
                PopMessage.WriteLog(exc);
            }
        }

        /// <summary>
        /// 批量设置单重
        /// </summary>
        private void menuItemBatchSetWeight_Click(object sender, EventArgs e)
        {
            try
            {
      
                // Same flow as the type batch; the dialog text is converted with ToDecimal both
                // for the comparison and for the stored value.
                string value = UpdateBatchShowForm("单重");
                if (value == "cancel") return;
                
                List<ICommand> cmdList = new List<ICommand>();
                foreach (Row row in c0FlexGridExtend.Rows)
                {
                    if (row.Index == 0 || !Convert.ToBoolean(row["Select"]))
                    {
                        continue;
                    }
                    LongDistanceMaterial material = row.UserData as LongDistanceMaterial;
                    if (material == null)
                    {
                        continue;
                    }
                    //没有改变中止
                    if (material.Weight == value.ToDecimal())
                    {
                        continue;
                    }
                    //可编辑值：计算和数量
                    cmdList.Add(new ChangeValueCommand(m_changeValueOperation, material, "Weight", material.Weight, value.ToDecimal()));
                }
                // As in the type batch, nothing is recorded or recalculated when no selected row
                // changed.
                if (cmdList.Count > 0)
                {
                    m_manager.AddCommand(new BatchOperationCommand(cmdList, true));
                    m_longDistanceCalc.Calculate();
                    m_project.IsEdit = true;
                }
                this.ShowMaterialData(c0FlexGridExtend.Tag as List<LongDistanceMaterial>);
                this.SetControlEnable();
            }
            catch (Exception exc)
            {
                PopMessage.PopupMessage("批量设置单重出错");
                PopMessage.WriteLog(exc);
            }
        }

        /// <summary>
        /// 批量设置运距
        /// </summary>
        private void menuItemBatchSetLongDistance_Click(object sender, EventArgs e)
        {
            try
            {
                // Same flow again for distance, with the entered text converted to decimal.
                string value = UpdateBatchShowForm("运距");
                if (value == "cancel") return;
                
                List<ICommand> cmdList = new List<ICommand>();
                foreach (Row row in c0FlexGridExtend.Rows)
                {
                    if (row.Index == 0 || !Convert.ToBoolean(row["Select"]))
                    {
                        continue;
                    }
                    LongDistanceMaterial material = row.UserData as LongDistanceMaterial;
                    if (material == null)
                    {
                        continue;
                    }
                    //没有改变中止
                    if (material.LongDistance == value.ToDecimal())
                    {
                        continue;
                    }
                    //可编辑值：计算和数量
                    cmdList.Add(new ChangeValueCommand(m_changeValueOperation, material, "LongDistance", material.LongDistance, value.ToDecimal()));
                }
                // One batch command for all changed groups, so one undo reverts every distance set
                // here.
                if (cmdList.Count > 0)
                {
                    m_manager.AddCommand(new BatchOperationCommand(cmdList, true));
                    m_longDistanceCalc.Calculate();
                    m_project.IsEdit = true;
                }
                this.ShowMaterialData(c0FlexGridExtend.Tag as List<LongDistanceMaterial>);
                this.SetControlEnable();
            }
            catch (Exception exc)
            {
                PopMessage.PopupMessage("批量设置运距出错");
                PopMessage.WriteLog(exc);
            }
        }

        #endregion

        #region 展示
        /// <summary>
        /// 加载材料表
        /// </summary>
        /// <param name="lst"></param>
        private void ShowMaterialData(List<LongDistanceMaterial> lst)
        {
            // Tag is set first, so every later handler works on this same list instance.
            c0FlexGridExtend.Tag = lst;
            // The grid is rebuilt from scratch, so the current sort column and direction are saved
            // first and reapplied after the rows are filled; otherwise every edit would reset the
            // user's sort.
            SortFlags sortOrder = SortFlags.Ascending;
            // -1 means no sort column was active, in which case no sort is reapplied below.
            int sortType = -1;
            if (c0FlexGridExtend.SortColumn != null)
            {
                sortOrder = c0FlexGridExtend.SortColumn.Sort;
                sortType = c0FlexGridExtend.SortColumn.Index;
            }
            // Updates are suspended while rows are removed and inserted, and resumed at the end.
            c0FlexGridExtend.BeginUpdate();
            // Keeps only the header row; row 0 holds the "select all" check box, which is cleared
            // because the rows are rebuilt.
            c0FlexGridExtend.Rows.Count = 1;
            c0FlexGridExtend.SetCellCheck(0, 1, CheckEnum.Unchecked);
            foreach (LongDistanceMaterial material in lst)
            {
                // Each row is appended after the current last row, so rows follow the list order
                // until a saved sort is reapplied.
                Row r = c0FlexGridExtend.Rows.Insert(c0FlexGridExtend.Rows.Count);
                // UserData links the row to its group; AfterEdit and the batch handlers read it
                // back to find what to change.
                r.UserData = material;
                // Row number counts from 1 because row 0 is the header.
                r["Num"] = c0FlexGridExtend.Rows.Count - 1;
                r["Code"] = material.Code;
                r["Name"] = material.Name;
                r["Specification"] = material.Specification;
                r["Unit"] = material.Unit;
                r["Amount"] = material.Amount;
                r["Weight"] = material.Weight;
                // The tick comes from the model, so selections survive each rebuild.
                r["Select"] = material.Selected;
                r["LongDistanceType"] = material.LongDistanceType;
                // Distance is shown as stored on the model, before any price logic.
                r["LongDistance"] = material.LongDistance;
                // Rows without a transport type skip the price columns, so those cells stay empty
                // and no lookup into the base data dictionary is attempted for a blank key.
                if (material.LongDistanceType.IsBlank()) continue;
                // Index 0 of the base data entry is the base rate within 50 km, index 1 is the
                // per-km increment; the same order is used in the unit price formula below.
                r["BaseUintPrice"] = GlobalVariables.LongDistanceBaseDataDic[material.LongDistanceType][0];
                // The per-km rate shown here is the same value used for distances beyond 50 km
                // below.
                r["AdvancePrice"] = GlobalVariables.LongDistanceBaseDataDic[material.LongDistanceType][1];
                //运费单价
                decimal u = 0;
                // Freight unit price per tonne: up to 50 km only the base rate applies; beyond 50
                // km each extra km adds the per-km rate. E.g. base 20, per-km 0.5, distance 80
                // gives 20 + 30 × 0.5 = 35. A distance of zero or below leaves the price at 0.
                if (material.LongDistance <= 50 && material.LongDistance >0)
                {
                    // Any distance from just above 0 up to 50 km gets the flat base rate; for
                    // example 30 km with base 20 gives 20.
                    u = GlobalVariables.LongDistanceBaseDataDic[material.LongDistanceType][0];
                }
                else if (material.LongDistance > 50)
                {
                    u = GlobalVariables.LongDistanceBaseDataDic[material.LongDistanceType][0] + (material.LongDistance - 50) * GlobalVariables.LongDistanceBaseDataDic[material.LongDistanceType][1];
                }
                // The shown unit price is rounded, but the total below uses the unrounded u: total
                // = u × weight(kg) × amount / 1000, turning kilograms into tonnes, rounded to 2
                // places; for example u 35, weight 200 kg, amount 10 gives 35 × 200 × 10 / 1000 =
                // 70.00.
                r["UnitPrice"] = u.RoundAs(SystemPathConfig.UnitDigit);
                //运费合计
                r["TotalPrice"] = (u * material.Weight * material.Amount / 1000).RoundAs(2);
                
            }
            // The saved column and direction are reapplied only if a sort column was found before
            // the rows were cleared.
            if (sortType != -1)
            {
                //设置原来的排序状态
                c0FlexGridExtend.Sort(sortOrder, sortType);
            }
            // Pairs with BeginUpdate above; the grid repaints once with all rows in place.
            c0FlexGridExtend.EndUpdate();

        }

        /// <summary>
        /// 根据计算结果集设置控件可用性
        /// </summary>
        private void SetControlEnable()
        {
            // Buttons follow the shared command manager's stacks, which may also hold commands
            // from outside this form.
            this.c1ButtonUndo.Enabled = m_manager.UndoCount > 0;
            this.c1ButtonRedo.Enabled = m_manager.RedoCount > 0;
        }

        /// <summary>
        /// 批量设置
        /// </summary>
        /// <returns></returns>
        private string UpdateBatchShowForm(string strshowMode)
        {
            try
            {
                // Returns the entered text on OK; any other result, or an exception from the
                // dialog, yields "cancel", so callers only check for that string.
                FormMaterialUpdateBatch frmMaterialUpdateBatch = new FormMaterialUpdateBatch();
                // The same caption text picks the dialog's tab and builds its title, so the three
                // callers pass one of the three batch names.
                frmMaterialUpdateBatch.SelectTabToShow(strshowMode);
                frmMaterialUpdateBatch.Text = "批量设置" + strshowMode;
                // Shown modally with this form as owner; the caller waits until it closes.
                DialogResult result = frmMaterialUpdateBatch.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    // On OK the raw text is returned and each caller converts it as needed.
                    return frmMaterialUpdateBatch.UpdateValue;
                }
                else
                {
                    return "cancel";
                }
            }
            catch
            { 
                return "cancel"; 
            }
        }

        #endregion

        #region 窗体设计器生成的代码
        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only designer components are released here, and only on explicit disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base form then releases its own resources.
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLongDistanceFee));
            this.splitContainer1 = new SplitContainer();
            this.flowLayoutPanelMenu = new FlowLayoutPanel();
            this.c1ButtonUndo = new GradientButton();
            this.c1ButtonRedo = new GradientButton();
            this.toolStripMenu = new ToolStrip();
            this.dropDownButtonBatchSet = new ToolStripDropDownButton();
            this.menuItemBatchSetType = new ToolStripMenuItem();
            this.menuItemBatchSetWeight = new ToolStripMenuItem();
            this.c0FlexGridExtend = new C0FlexGridExtend();
            this.menuItemBatchSetLongDistance = new ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.flowLayoutPanelMenu.SuspendLayout();
            this.toolStripMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtend)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.flowLayoutPanelMenu);
            this.splitContainer1.Panel2.Controls.Add(this.c0FlexGridExtend);
            this.splitContainer1.Size = new Size(964, 675);
            this.splitContainer1.SplitterDistance = 25;
            this.splitContainer1.TabIndex = 0;
            // 
            // flowLayoutPanelMenu
            // 
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonUndo);
            this.flowLayoutPanelMenu.Controls.Add(this.c1ButtonRedo);
            this.flowLayoutPanelMenu.Controls.Add(this.toolStripMenu);
            this.flowLayoutPanelMenu.Dock = DockStyle.Top;
            this.flowLayoutPanelMenu.Location = new Point(0, 0);
            this.flowLayoutPanelMenu.Name = "flowLayoutPanelMenu";
            this.flowLayoutPanelMenu.Size = new Size(964, 29);
            this.flowLayoutPanelMenu.TabIndex = 1;
            // 
            // c1ButtonUndo
            // 
            this.c1ButtonUndo.Cursor = Cursors.Hand;
            this.c1ButtonUndo.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonUndo.GradientColor = Color.FromArgb(192, 211, 235);
            this.c1ButtonUndo.Location = new Point(3, 3);
            this.c1ButtonUndo.Name = "c1ButtonUndo";
            this.c1ButtonUndo.Size = new Size(23, 23);
            this.c1ButtonUndo.TabIndex = 42;
            this.c1ButtonUndo.Click += new EventHandler(this.c1ButtonUndo_Click);
            // 
            // c1ButtonRedo
            // 
            this.c1ButtonRedo.Cursor = Cursors.Hand;
            this.c1ButtonRedo.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonRedo.GradientColor = Color.FromArgb(192, 211, 235);
            this.c1ButtonRedo.Location = new Point(32, 3);
            this.c1ButtonRedo.Name = "c1ButtonRedo";
            this.c1ButtonRedo.Size = new Size(23, 23);
            this.c1ButtonRedo.TabIndex = 43;
            this.c1ButtonRedo.Click += new EventHandler(this.c1ButtonRedo_Click);
            // 
            // toolStripMenu
            // 
            this.toolStripMenu.BackColor = Color.FromArgb(200, 220, 241);
            this.toolStripMenu.Dock = DockStyle.None;
            this.toolStripMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStripMenu.Items.AddRange(new ToolStripItem[] {
            this.dropDownButtonBatchSet});
            this.toolStripMenu.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStripMenu.Location = new Point(61, 3);
            this.toolStripMenu.Margin = new Padding(3);
            this.toolStripMenu.Name = "toolStripMenu";
            this.toolStripMenu.Padding = new Padding(0);
            this.toolStripMenu.RenderMode = ToolStripRenderMode.System;
            this.toolStripMenu.Size = new Size(115, 23);
            this.toolStripMenu.TabIndex = 35;
            this.toolStripMenu.Text = "toolStrip1";
            // 
            // dropDownButtonBatchSet
            // 
            this.dropDownButtonBatchSet.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuItemBatchSetType,
            this.menuItemBatchSetWeight,
            this.menuItemBatchSetLongDistance});
            this.dropDownButtonBatchSet.Image = ((Image)(resources.GetObject("dropDownButtonBatchSet.Image")));
            this.dropDownButtonBatchSet.ImageTransparentColor = Color.Magenta;
            this.dropDownButtonBatchSet.Name = "dropDownButtonBatchSet";
            this.dropDownButtonBatchSet.Size = new Size(82, 20);
            this.dropDownButtonBatchSet.Text = "批量设置";
            // 
            // menuItemBatchSetType
            // 
            this.menuItemBatchSetType.Name = "menuItemBatchSetType";
            this.menuItemBatchSetType.Size = new Size(152, 22);
            this.menuItemBatchSetType.Text = "超运距类型";
            this.menuItemBatchSetType.Click += new EventHandler(this.menuItemBatchSetType_Click);
            // 
            // menuItemBatchSetWeight
            // 
            this.menuItemBatchSetWeight.Name = "menuItemBatchSetWeight";
            this.menuItemBatchSetWeight.Size = new Size(152, 22);
            this.menuItemBatchSetWeight.Text = "单重";
            this.menuItemBatchSetWeight.Click += new EventHandler(this.menuItemBatchSetWeight_Click);
            // 
            // c0FlexGridExtend
            // 
            this.c0FlexGridExtend.AllowDragging = AllowDraggingEnum.None;
            this.c0FlexGridExtend.BackColor = Color.White;
            this.c0FlexGridExtend.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtend.ColumnInfo = "5,1,0,0,0,100,Columns:0{Width:28;}\t";
            this.c0FlexGridExtend.Dock = DockStyle.Fill;
            this.c0FlexGridExtend.ExtendLastCol = true;
            this.c0FlexGridExtend.Font = new Font("宋体", 9F);
            this.c0FlexGridExtend.Location = new Point(0, 0);
            this.c0FlexGridExtend.Name = "c0FlexGridExtend";
            this.c0FlexGridExtend.Rows.Count = 1;
            this.c0FlexGridExtend.Rows.DefaultSize = 20;
            this.c0FlexGridExtend.SelectionMode = SelectionModeEnum.ListBox;
            this.c0FlexGridExtend.ShowCellLabels = true;
            this.c0FlexGridExtend.Size = new Size(964, 646);
            this.c0FlexGridExtend.StyleInfo = resources.GetString("c0FlexGridExtend.StyleInfo");
            this.c0FlexGridExtend.TabIndex = 1;
            this.c0FlexGridExtend.BeforeEdit += new RowColEventHandler(this.c0FlexGridExtend_BeforeEdit);
            this.c0FlexGridExtend.AfterEdit += new RowColEventHandler(this.c0FlexGridExtend_AfterEdit);
            // 
            // menuItemBatchSetLongDistance
            // 
            this.menuItemBatchSetLongDistance.Name = "menuItemBatchSetLongDistance";
            this.menuItemBatchSetLongDistance.Size = new Size(152, 22);
            this.menuItemBatchSetLongDistance.Text = "运距";
            this.menuItemBatchSetLongDistance.Click += new EventHandler(this.menuItemBatchSetLongDistance_Click);
            // 
            // FormLongDistanceFee
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(964, 675);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLongDistanceFee";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "设置超运距";
            this.Load += new EventHandler(this.FromLongDistanceFee_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.flowLayoutPanelMenu.ResumeLayout(false);
            this.flowLayoutPanelMenu.PerformLayout();
            this.toolStripMenu.ResumeLayout(false);
            this.toolStripMenu.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtend)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

    }
}
