/*
 * A user control that shows a module's typical installation fees in a C1FlexGrid, with three fixed
 * header rows of merged captions above one data row per TypicalFeeEntity. LoadInstallFeeData
 * stores the module and calls RefreshData, which sets editability from the library's ReadOnly
 * flag, rebuilds the header through InitTypicalInstallFeeHeadStyle, and appends rows whose
 * UserData holds each entity. BeforeEdit records the cell value in m_oldValue. AfterEdit then
 * hands the entity, the column name and the new value to the shared CommonChangeValueOperation,
 * adds an edited placeholder entity to the module's list, and raises a change note. m_enable is
 * state shared between RefreshData and the header setup, so it has to be set before the header is
 * rebuilt.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Base.BaseSetting;
using Model.ResourceModel;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using Business.Command;
using Model.CommonModel;

namespace UI.Resource.TypicalCostLib
{
    /// <summary>
    /// 典型安装费试算
    /// </summary>
    public partial class UserControlTypicalInstallFee : NoteBaseUserControl
    {
        /// <summary>
        /// 修改值变化的操作对象，返回是否修改了值
        /// </summary>
        private readonly CommonChangeValueOperation m_changeValueOperation = new CommonChangeValueOperation();

        /// <summary>
        /// 是否可编辑
        /// </summary>
        private bool m_enable = true;

        /// <summary>
        /// 改变前的值
        /// </summary>
        private object m_oldValue;

        /// <summary>
        /// 子模块
        /// </summary>
        private ModuleCommonEntity m_resSubModuleEntity;


        /// <summary>
        /// 初始化
        /// </summary>
        public UserControlTypicalInstallFee()
        {
            // The grid field is created in InitializeComponent, so that call must come first. The
            // header setup then replaces the designer's four rows and resource-loaded column
            // layout with three header rows and ten named columns.
            InitializeComponent();
            //初始化典型安装费试算头部样式
            InitTypicalInstallFeeHeadStyle();
        }

        /// <summary>
        /// 初始化典型安装费试算头部样式
        /// </summary>
        private void InitTypicalInstallFeeHeadStyle()
        {
            // This runs from the constructor and from both branches of RefreshData. It copies
            // m_enable into AllowEditing, so callers set m_enable first. Resetting Rows.Count to 3
            // drops every data row and leaves only the header. BeginUpdate and EndUpdate keep the
            // grid from redrawing between the many changes below.
            c0FlexGridExtendInstallFee.BeginUpdate();
            //设置样式
            C0FlexGridExtend.SetStyle(c0FlexGridExtendInstallFee);
            //设置只读状态
            c0FlexGridExtendInstallFee.AllowEditing = m_enable;
            //不可排序
            c0FlexGridExtendInstallFee.AllowSorting = AllowSortingEnum.None;
            //初始化行
            c0FlexGridExtendInstallFee.Rows.Count = 3;
            //初始化列
            c0FlexGridExtendInstallFee.Cols.Count = 10;
            //设置行冻结线
            c0FlexGridExtendInstallFee.Rows.Fixed = 3;
            //设置列冻结线
            c0FlexGridExtendInstallFee.Cols.Fixed = 0;
            //初始化列名
            c0FlexGridExtendInstallFee.Cols[0].Name = "Code";
            // These names are the keys RefreshData uses to fill cells and the strings AfterEdit
            // passes to ChangeValue. Renaming a column changes both which cells get filled and
            // what reaches ChangeValue.
            c0FlexGridExtendInstallFee.Cols[1].Name = "Key";
            c0FlexGridExtendInstallFee.Cols[2].Name = "EquipmentFee";
            c0FlexGridExtendInstallFee.Cols[3].Name = "SumMoney";
            c0FlexGridExtendInstallFee.Cols[4].Name = "MaterialFee";
            c0FlexGridExtendInstallFee.Cols[5].Name = "LaborFee";
            c0FlexGridExtendInstallFee.Cols[6].Name = "TotalFee";
            c0FlexGridExtendInstallFee.Cols[7].Name = "Unit";
            c0FlexGridExtendInstallFee.Cols[8].Name = "Amount";
            c0FlexGridExtendInstallFee.Cols[9].Name = "TechEconmicIndex";
            //列标题
            c0FlexGridExtendInstallFee.Cols["Code"].Caption = "序号";
            c0FlexGridExtendInstallFee.Cols["Key"].Caption = "工程项目名称";
            c0FlexGridExtendInstallFee.Cols["EquipmentFee"].Caption = "设备购置费";
            // The chained assignment gives SumMoney, MaterialFee and LaborFee the same caption.
            // The cells in rows 0 to 2 are then set one by one to build a three-level heading: the
            // group title in row 0, 金额 over column 3 and 其中 over columns 4 and 5 in row 1, and the
            // two sub-items in row 2.
            c0FlexGridExtendInstallFee.Cols["SumMoney"].Caption =
            c0FlexGridExtendInstallFee.Cols["MaterialFee"].Caption =
            c0FlexGridExtendInstallFee.Cols["LaborFee"].Caption = "安装工程费";
            c0FlexGridExtendInstallFee[0, 5] =
            c0FlexGridExtendInstallFee[0, 4] =
            c0FlexGridExtendInstallFee[0, 3] = "安装工程费";
            c0FlexGridExtendInstallFee[1, 3] = "金额";
            c0FlexGridExtendInstallFee[1, 4] =
            c0FlexGridExtendInstallFee[1, 5] = "其中";
            c0FlexGridExtendInstallFee[2, 4] = "主要材料费";
            c0FlexGridExtendInstallFee[2, 5] = "人工费";
            c0FlexGridExtendInstallFee.Cols["TotalFee"].Caption = "合计";
            c0FlexGridExtendInstallFee.Cols["Unit"].Caption =
            c0FlexGridExtendInstallFee.Cols["Amount"].Caption =
            c0FlexGridExtendInstallFee.Cols["TechEconmicIndex"].Caption = "技术经济指标";
            // Columns 7 to 9 follow the same pattern: a shared title in row 0 and one label per
            // column in row 1. Rows 1 and 2 of each of these columns are merged further below.
            c0FlexGridExtendInstallFee[0, 8] =
            c0FlexGridExtendInstallFee[0, 9] =
            c0FlexGridExtendInstallFee[0, 7] = "技术经济指标";
            c0FlexGridExtendInstallFee[1, 7] = "单位";
            c0FlexGridExtendInstallFee[1, 8] = "数量";
            c0FlexGridExtendInstallFee[1, 9] = "指标";
            //单元格合并
            c0FlexGridExtendInstallFee.AllowMerging = AllowMergingEnum.Custom;
            // With Custom merging, only the ranges added here merge. For example, the single-label
            // columns Code, Key, EquipmentFee and TotalFee each span rows 0 to 2. The installation
            // group spans row 0 over columns 3 to 5, 其中 spans row 1 over columns 4 and 5, and 金额
            // spans rows 1 and 2 of column 3.
            c0FlexGridExtendInstallFee.MergedRanges.Add(
                    c0FlexGridExtendInstallFee.GetCellRange(0,
                        c0FlexGridExtendInstallFee.Cols["Code"].Index, 2,
                        c0FlexGridExtendInstallFee.Cols["Code"].Index));
            c0FlexGridExtendInstallFee.MergedRanges.Add(
                    c0FlexGridExtendInstallFee.GetCellRange(0,
                        c0FlexGridExtendInstallFee.Cols["Key"].Index, 2,
                        c0FlexGridExtendInstallFee.Cols["Key"].Index));
            c0FlexGridExtendInstallFee.MergedRanges.Add(
                    c0FlexGridExtendInstallFee.GetCellRange(0,
                        c0FlexGridExtendInstallFee.Cols["EquipmentFee"].Index, 2,
                        c0FlexGridExtendInstallFee.Cols["EquipmentFee"].Index));
            c0FlexGridExtendInstallFee.MergedRanges.Add(
                    c0FlexGridExtendInstallFee.GetCellRange(0,
                        c0FlexGridExtendInstallFee.Cols["SumMoney"].Index, 0,
                        c0FlexGridExtendInstallFee.Cols["LaborFee"].Index));
            c0FlexGridExtendInstallFee.MergedRanges.Add(
                    c0FlexGridExtendInstallFee.GetCellRange(1,
                        c0FlexGridExtendInstallFee.Cols["MaterialFee"].Index, 1,
                        c0FlexGridExtendInstallFee.Cols["LaborFee"].Index));
            c0FlexGridExtendInstallFee.MergedRanges.Add(
                    c0FlexGridExtendInstallFee.GetCellRange(1,
                        c0FlexGridExtendInstallFee.Cols["SumMoney"].Index, 2,
                        c0FlexGridExtendInstallFee.Cols["SumMoney"].Index));
            c0FlexGridExtendInstallFee.MergedRanges.Add(
                    c0FlexGridExtendInstallFee.GetCellRange(0,
                        c0FlexGridExtendInstallFee.Cols["TotalFee"].Index, 2,
                        c0FlexGridExtendInstallFee.Cols["TotalFee"].Index));
            c0FlexGridExtendInstallFee.MergedRanges.Add(
                    c0FlexGridExtendInstallFee.GetCellRange(1,
                        c0FlexGridExtendInstallFee.Cols["Unit"].Index, 2,
                        c0FlexGridExtendInstallFee.Cols["Unit"].Index));
            c0FlexGridExtendInstallFee.MergedRanges.Add(
                    c0FlexGridExtendInstallFee.GetCellRange(1,
                        c0FlexGridExtendInstallFee.Cols["Amount"].Index, 2,
                        c0FlexGridExtendInstallFee.Cols["Amount"].Index));
            c0FlexGridExtendInstallFee.MergedRanges.Add(
                    c0FlexGridExtendInstallFee.GetCellRange(1,
                        c0FlexGridExtendInstallFee.Cols["TechEconmicIndex"].Index, 2,
                        c0FlexGridExtendInstallFee.Cols["TechEconmicIndex"].Index));
            // Row 0 over columns 7 to 9 carries the shared 技术经济指标 title, while each of those
            // columns merges its rows 1 and 2 beneath it.
            c0FlexGridExtendInstallFee.MergedRanges.Add(
                    c0FlexGridExtendInstallFee.GetCellRange(0,
                        c0FlexGridExtendInstallFee.Cols["Unit"].Index, 0,
                        c0FlexGridExtendInstallFee.Cols["TechEconmicIndex"].Index));
            //行标题文本布局为居中
            c0FlexGridExtendInstallFee.Rows[0].TextAlign = TextAlignEnum.CenterCenter;
            c0FlexGridExtendInstallFee.Rows[1].TextAlign = TextAlignEnum.CenterCenter;
            c0FlexGridExtendInstallFee.Rows[2].TextAlign = TextAlignEnum.CenterCenter;
            //循环列、设置单元格的合并，数据类型为字符串
            for (int i = 0; i < c0FlexGridExtendInstallFee.Cols.Count; i++)
            {
                c0FlexGridExtendInstallFee.Cols[i].AllowMerging = true;
                c0FlexGridExtendInstallFee.Cols[i].Width = 50;
                // Code, Key and Unit (indexes 0, 1 and 7) hold text; every other column is typed
                // decimal.
                c0FlexGridExtendInstallFee.Cols[i].DataType = (i == 0 || i == 1 || i == 7) ? typeof(string) : typeof(decimal);
                // This width overrides the 50 set just above: columns 1 to 6 get 130 and the rest
                // keep 50. Amount is then widened to 100 on the next line.
                c0FlexGridExtendInstallFee.Cols[i].Width = (i >= 1 && i <= 6) ? 130 : 50;
            }
            c0FlexGridExtendInstallFee.Cols["Amount"].Width = 100;
            c0FlexGridExtendInstallFee.ShowCellLabels = true;
            c0FlexGridExtendInstallFee.EndUpdate();
        }

        /// <summary>
        /// 加载父模块或子模块典型安装费
        /// </summary>
        /// <param name="resSubModuleEntity">子模块</param>
        public void LoadInstallFeeData(ModuleCommonEntity resSubModuleEntity)
        {
            //子模块
            m_resSubModuleEntity = resSubModuleEntity;
            //更新数据
            RefreshData();
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        public override void RefreshData()
        {
            // With no module loaded, the grid is reset to its header only and made read-only.
            // Users therefore cannot start an edit, so AfterEdit, which dereferences
            // m_resSubModuleEntity, is not reached through editing.
            if (null == m_resSubModuleEntity)
            {
                //冻结表格
                c0FlexGridExtendInstallFee.BeginUpdate();
                //设置只读状态
                m_enable = false;
                //重新初始化表格样式
                InitTypicalInstallFeeHeadStyle();
                //结束冻结
                c0FlexGridExtendInstallFee.EndUpdate();
                return;
            }
            //是否只读
            m_enable = !m_resSubModuleEntity.LibManager.ReadOnly;
            //冻结表格
            c0FlexGridExtendInstallFee.BeginUpdate();
            //重新初始化表格样式
            InitTypicalInstallFeeHeadStyle();
            //设置行数
            c0FlexGridExtendInstallFee.Rows.Count = 3;
            //典型安装费
            TypicalFeeList<TypicalFeeEntity> typicalInstallFee = m_resSubModuleEntity.InstallTypicalFee;
            Row row;
            // An empty fee list still gets one blank row that is backed by a new entity, so the
            // user has a cell to type into. AfterEdit adds that entity to InstallTypicalFee with
            // its first edit, so edits are kept.
            if (typicalInstallFee.Count == 0)
            {
                row = c0FlexGridExtendInstallFee.Rows.Insert(c0FlexGridExtendInstallFee.Rows.Count);
                row.UserData = new TypicalFeeEntity();
                // The early return has to end the update itself so the grid is not left frozen.
                c0FlexGridExtendInstallFee.EndUpdate();
                return;
            }
            // Each entity gets a row appended after the header, in list order, starting at index
            // 3. For a list of two entities, that gives rows 3 and 4. UserData keeps the same
            // entity object, so AfterEdit writes changes back into the module's list entries.
            foreach (TypicalFeeEntity installEntity in typicalInstallFee)
            {
                //插入行
                row = c0FlexGridExtendInstallFee.Rows.Insert(c0FlexGridExtendInstallFee.Rows.Count);
                //绑定值
                row.UserData = installEntity;
                //初始化行数据
                row["Code"] = installEntity.Code;
                row["Key"] = installEntity.Key;
                row["EquipmentFee"] = installEntity.EquipmentFee;
                row["SumMoney"] = installEntity.SumMoney;
                row["MaterialFee"] = installEntity.MaterialFee;
                row["LaborFee"] = installEntity.LaborFee;
                row["TotalFee"] = installEntity.TotalFee;
                row["Unit"] = installEntity.Unit;
                row["Amount"] = installEntity.Amount;
                row["TechEconmicIndex"] = installEntity.TechEconmicIndex;
            }
            //结束冻结
            c0FlexGridExtendInstallFee.EndUpdate();
        }
        #region 事件处理

        /// <summary>
        /// 在控件句柄被销毁之后发生
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The handlers are attached only in InitializeComponent, so once they are removed here
            // this class does not reattach them. Any exception from the removal is swallowed.
            base.OnHandleDestroyed(e);
            try
            {
                c0FlexGridExtendInstallFee.BeforeEdit -= c0FlexGridExtendInstallFee_BeforeEdit;
                c0FlexGridExtendInstallFee.AfterEdit -= c0FlexGridExtendInstallFee_AfterEdit;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 开始编辑前
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件参数</param>
        private void c0FlexGridExtendInstallFee_BeforeEdit(object sender, RowColEventArgs e)
        {
            //开始编辑之前记录下值
            m_oldValue = c0FlexGridExtendInstallFee.GetData(e.Row, e.Col);
        }

        /// <summary>
        /// 开始编辑后
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件参数</param>
        private void c0FlexGridExtendInstallFee_AfterEdit(object sender, RowColEventArgs e)
        {
            //获得修改后的值
            //同原来值没有改变则直接返回
            object newValue = c0FlexGridExtendInstallFee.GetData(e.Row, e.Col);
            // The == here compares object references, so it returns early only when both values
            // are null or are the same instance. Equal values held in separate boxes still go on
            // to ChangeValue, whose result decides whether a change is recorded.
            if (m_oldValue == newValue) return;
            // Header rows carry no UserData, so the cast yields null and edits there are ignored.
            var entity = c0FlexGridExtendInstallFee.Rows[e.Row].UserData as TypicalFeeEntity;
            if (null == entity) return;
            //列名
            string colName = c0FlexGridExtendInstallFee.Cols[e.Col].Name;
            //修改对应值
            if (m_changeValueOperation.ChangeValue(entity, colName, newValue))
            {
                // The blank row's entity is added to the fee list once it is edited; an unnamed
                // row is saved with an empty name.
                if (!m_resSubModuleEntity.InstallTypicalFee.Contains(entity))
                {
                    if (null == entity.Key)
                        entity.Key = "";
                    // The Contains check keeps rows loaded from the list from adding their entity
                    // a second time.
                    m_resSubModuleEntity.InstallTypicalFee.Add(entity);
                }
                // The note is raised only when ChangeValue returns true; edits for which it
                // returns false produce no note.
                ValueChangeNote("");
            }
        }

        #endregion
    }
}
