/*
 * Shows one ration entity in two grids and writes edits straight back into it: coefficients in the
 * info grid, consumption quantities in the LSM grid. ShowRationQuantity stores the entity and the
 * read-only flag, and RefreshQuantity rebuilds both grids from the entity. Each AfterEdit handler
 * compares against the text its BeforeEdit saved in m_oldValue, updates the entity, sets NeedCalc,
 * rebuilds, and then raises LsmValueChange. RateIndex and AppendRateIndex hold row numbers from
 * the latest rebuild; SetRateEditable and the mouse handler use them to lock or open rows, so they
 * are valid only until the next rebuild.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using Model.ResourceModel;

namespace UI.ResourceManager
{
    /// <summary>
    /// 组件明细中定额的调整面板: 左边为定额信息与系数(综合、人工、材料、机械、附加系数), 右边为工料机消耗量.
    /// 改动直接写入定额并置 NeedCalc, 重建两个表格后触发 LsmValueChange.
    /// (典型造价库的 UserControlTypicalRationQuantityDetial 是它的同类)
    /// </summary>
    public class UserControlRationQuantityDetial : UserControl
    {
        /// <summary>
        /// These strings go into each info row's hidden "key" column; AfterEdit and SetRate use
        /// them to tell which coefficient was edited.
        /// </summary>
        const string LaborRate = "LaborRate";
        const string AllRate = "AllRate";
        const string StuffRate = "StuffRate";
        const string MachineRate = "MachineRate";
        const string AppendRate = "AppendRate";

        /// <summary>
        /// 名称列兼作附加系数的勾选列
        /// </summary>
        const int CheckCol = 1;

        private SplitContainer splitContainer1;
        private C0FlexGridExtend c0FlexGridExtendRationInfo;
        private C0FlexGridExtend c0FlexGridExtendLSMList;
        /// <summary>
        /// The display text captured before an edit, shared by both grids because only one cell is
        /// edited at a time.
        /// </summary>
        private string m_oldValue;
        private bool ReadOnly = false;
        /// <summary>
        /// Info-grid row indices of the four coefficient rows, locked or unlocked together by
        /// SetRateEditable.
        /// </summary>
        private List<int> RateIndex = new List<int>();
        /// <summary>
        /// Info-grid row indices of the additional-coefficient rows, whose checkboxes
        /// SetRateEditable reads.
        /// </summary>
        private List<int> AppendRateIndex = new List<int>();
        private ResRationQuantityEntity m_resRationQuantityEntity = null;

        /// <summary>
        /// 系数或工料机消耗量改变
        /// </summary>
        public event LsmValueChangeHnadle LsmValueChange;

        public UserControlRationQuantityDetial()
        {
            InitializeComponent();
            // The category column shows LsmType values through the global LSM type map instead of
            // raw values.
            c0FlexGridExtendLSMList.Cols["LsmType"].DataMap = GlobalVariables.Instance().GetLSMType();
        }

        /// <summary>
        /// The column strings name the info columns key/name/value and the LSM columns XH through
        /// ComputeType. Only the LSM WasteCount column is left editable.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            this.c0FlexGridExtendRationInfo = new C0FlexGridExtend();
            this.c0FlexGridExtendLSMList = new C0FlexGridExtend();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.c0FlexGridExtendRationInfo);
            this.splitContainer1.Panel2.Controls.Add(this.c0FlexGridExtendLSMList);
            this.splitContainer1.Size = new System.Drawing.Size(774, 288);
            this.splitContainer1.SplitterDistance = 208;

            this.c0FlexGridExtendRationInfo.Name = "c0FlexGridExtendRationInfo";
            this.c0FlexGridExtendRationInfo.ColumnInfo = "3,1,0,0,0,100,Columns:0{Width:28;Name:\"key\";Visible:False;}\t1{AllowSorting:False;Name:\"name\";Caption:\"系数调整\";AllowMerging:True;}\t2{AllowSorting:False;Name:\"value\";Caption:\"系数调整\";AllowMerging:True;}\t";
            this.c0FlexGridExtendRationInfo.Dock = DockStyle.Fill;
            this.c0FlexGridExtendRationInfo.ExtendLastCol = true;
            this.c0FlexGridExtendRationInfo.Rows.DefaultSize = 20;
            this.c0FlexGridExtendRationInfo.BeforeEdit += new RowColEventHandler(this.c0FlexGridExtendRationInfo_BeforeEdit);
            this.c0FlexGridExtendRationInfo.AfterEdit += new RowColEventHandler(this.c0FlexGridExtendRationInfo_AfterEdit);
            this.c0FlexGridExtendRationInfo.MouseMove += new MouseEventHandler(this.c0FlexGridExtendRationInfo_MouseMove);

            this.c0FlexGridExtendLSMList.Name = "c0FlexGridExtendLSMList";
            this.c0FlexGridExtendLSMList.ColumnInfo = "9,1,0,0,0,100,Columns:0{Width:20;}\t1{Width:40;Name:\"XH\";Caption:\"序号\";AllowEditing:False;}\t2{Width:80;Name:\"Code\";Caption:\"编号\";AllowEditing:False;}\t3{Width:180;Name:\"Name\";Caption:\"名称\";AllowEditing:False;}\t4{Width:50;Name:\"Unit\";Caption:\"单位\";AllowEditing:False;}\t5{Width:80;Name:\"Singleprice\";Caption:\"单价\";AllowEditing:False;DataType:System.Decimal;}\t6{Width:80;Name:\"WasteCount\";Caption:\"消耗量\";DataType:System.Decimal;}\t7{Width:60;Name:\"LsmType\";Caption:\"类别\";AllowEditing:False;}\t8{Name:\"ComputeType\";Caption:\"计价方式\";AllowEditing:False;}\t";
            this.c0FlexGridExtendLSMList.Dock = DockStyle.Fill;
            this.c0FlexGridExtendLSMList.ExtendLastCol = true;
            this.c0FlexGridExtendLSMList.Rows.DefaultSize = 20;
            this.c0FlexGridExtendLSMList.BeforeEdit += new RowColEventHandler(this.c0FlexGridExtendLSMList_BeforeEdit);
            this.c0FlexGridExtendLSMList.AfterEdit += new RowColEventHandler(this.c0FlexGridExtendLSMList_AfterEdit);

            this.Controls.Add(this.splitContainer1);
            this.Name = "UserControlRationQuantityDetial";
            this.Size = new System.Drawing.Size(774, 288);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Once the handle is gone, the grid handlers are unhooked; any exception during unhooking
        /// is swallowed.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            try
            {
                c0FlexGridExtendLSMList.BeforeEdit -= c0FlexGridExtendLSMList_BeforeEdit;
                c0FlexGridExtendLSMList.AfterEdit -= c0FlexGridExtendLSMList_AfterEdit;
                c0FlexGridExtendRationInfo.BeforeEdit -= c0FlexGridExtendRationInfo_BeforeEdit;
                c0FlexGridExtendRationInfo.AfterEdit -= c0FlexGridExtendRationInfo_AfterEdit;
                c0FlexGridExtendRationInfo.MouseMove -= c0FlexGridExtendRationInfo_MouseMove;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 显示定额; readOnly 为真时系数和消耗量都不能改
        /// </summary>
        public void ShowRationQuantity(ResRationQuantityEntity rationQuantity, bool readOnly)
        {
            ReadOnly = readOnly;
            // The WasteCount column is the only editable LSM column, so this alone makes the right
            // grid read-only.
            c0FlexGridExtendLSMList.Cols["WasteCount"].AllowEditing = !readOnly;
            m_resRationQuantityEntity = rationQuantity;
            // rationQuantity must not be null, because RefreshQuantity reads its fields directly.
            RefreshQuantity();
        }

        /// <summary>
        /// 重建显示, 选中的工料机行仍在时保持选中
        /// </summary>
        public void RefreshRationQuantity()
        {
            int selectRow = c0FlexGridExtendLSMList.Row;
            RefreshQuantity();
            // The saved row is restored only if the rebuilt grid still has it; for example, row 5
            // is kept when 6 rows remain and dropped when only 4 do.
            if (selectRow > 0 && selectRow < c0FlexGridExtendLSMList.Rows.Count)
            {
                c0FlexGridExtendLSMList.Row = selectRow;
            }
        }

        /// <summary>
        /// 获取当前选中的LSM行
        /// </summary>
        /// <returns>资源消耗量对象，如果不存在，则返回null</returns>
        public ResRationLsmQuantityEntity GetSelectLSM()
        {
            Row onRow = C1FlexGridHelper.GetSelectedRow(c0FlexGridExtendLSMList);
            if (onRow == null)
                return null;
            return onRow.UserData as ResRationLsmQuantityEntity;
        }

        /// <summary>
        /// 刷新显示的系数和消耗量信息
        /// </summary>
        private void RefreshQuantity()
        {
            ResRationQuantityEntity ration = m_resRationQuantityEntity;
            c0FlexGridExtendRationInfo.BeginUpdate();
            // A count of 1 keeps only the header row before refilling.
            c0FlexGridExtendRationInfo.Rows.Count = 1;
            RateIndex.Clear();
            AppendRateIndex.Clear();
            AddInfoRow("Code", "项目编码", ration.Code, false);
            AddInfoRow("Name", "项目名称", ration.Name, false);
            AddInfoRow("Unit", "单位", ration.Unit, false);
            // The combined row always shows an empty value; editing it writes all three
            // coefficients through SetRate.
            RateIndex.Add(AddInfoRow(AllRate, "综合系数", "", true));
            RateIndex.Add(AddInfoRow(LaborRate, "人工系数", ration.LaborRate, true));
            RateIndex.Add(AddInfoRow(StuffRate, "材料系数", ration.StuffRate, true));
            RateIndex.Add(AddInfoRow(MachineRate, "机械系数", ration.MachineRate, true));
            //附加系数
            if (ration.AppendRateItemList.Count > 0)
            {
                // This caption row uses key "append", not AppendRate, so it stays locked and the
                // mouse handler never opens it.
                AddInfoRow("append", "附加系数", "", false);
                foreach (RateItem appendRate in ration.AppendRateItemList)
                {
                    // The name cell is left empty because that column holds the checkbox; the
                    // item's ShowName goes in the value column.
                    int i = AddInfoRow(AppendRate, null, appendRate.ShowName, false);
                    c0FlexGridExtendRationInfo.SetCellCheck(i, CheckCol, appendRate.IsUsed ? CheckEnum.Checked : CheckEnum.Unchecked);
                    // UserData lets AfterEdit find the RateItem behind a toggled checkbox.
                    c0FlexGridExtendRationInfo.Rows[i].UserData = appendRate;
                    AppendRateIndex.Add(i);
                }
            }
            // This must run after the checkboxes are set, since it reads their states to decide
            // whether the coefficient rows can be edited.
            SetRateEditable();
            c0FlexGridExtendRationInfo.EndUpdate();

            c0FlexGridExtendLSMList.BeginUpdate();
            c0FlexGridExtendLSMList.Rows.Count = 1;
            foreach (ResRationLsmQuantityEntity resLsm in ration.LsmList)
            {
                Row row = c0FlexGridExtendLSMList.Rows.Add();
                // Row 0 is the header, so the sequence number runs from 1.
                row["XH"] = row.Index;
                row["Code"] = resLsm.Code;
                row["Name"] = resLsm.Name;
                row["Unit"] = resLsm.Unit;
                row["Singleprice"] = resLsm.Singleprice;
                row["WasteCount"] = resLsm.WasteCount;
                row["LsmType"] = resLsm.LsmType;
                row["ComputeType"] = resLsm.ComputeType;
                row.UserData = resLsm;
            }
            c0FlexGridExtendLSMList.EndUpdate();
        }

        /// <summary>
        /// Returns the new row's index so callers can record it in RateIndex or AppendRateIndex.
        /// </summary>
        private int AddInfoRow(string key, string name, object value, bool editable)
        {
            Row row = c0FlexGridExtendRationInfo.Rows.Add();
            row["key"] = key;
            if (name != null) row["name"] = name;
            row["value"] = value;
            row.AllowEditing = editable;
            return row.Index;
        }

        private void c0FlexGridExtendLSMList_BeforeEdit(object sender, RowColEventArgs e)
        {
            m_oldValue = c0FlexGridExtendLSMList.GetDataDisplay(e.Row, e.Col);
        }

        /// <summary>
        /// 只有消耗量写回; 改动后定额标为“换”
        /// </summary>
        private void c0FlexGridExtendLSMList_AfterEdit(object sender, RowColEventArgs e)
        {
            // In read-only mode, a message is shown and nothing is written to the entity.
            if (ReadOnly)
            {
                PopMessage.PopupMessage("资源库属性为只读");
                return;
            }
            string newValue = c0FlexGridExtendLSMList.GetDataDisplay(e.Row, e.Col);
            ResRationLsmQuantityEntity resLsm = c0FlexGridExtendLSMList.Rows[e.Row].UserData as ResRationLsmQuantityEntity;
            // Unchanged text, rows without an entity, and any column other than WasteCount are all
            // ignored.
            if (newValue.Equals(m_oldValue) || resLsm == null || !c0FlexGridExtendLSMList.Cols[e.Col].Name.Equals("WasteCount"))
            {
                return;
            }
            resLsm.WasteCount = StringExtend.ToDecimal(newValue);
            m_resRationQuantityEntity.NeedCalc = true;
            // Marks the ration as changed with the "换" tag; coefficient edits do not set this tag.
            m_resRationQuantityEntity.RationTag = "换";
            // The grids are rebuilt before the event fires, so listeners see the grids in step
            // with the entity.
            RefreshQuantity();
            if (LsmValueChange != null)
            {
                LsmValueChange();
            }
        }

        private void c0FlexGridExtendRationInfo_BeforeEdit(object sender, RowColEventArgs e)
        {
            m_oldValue = c0FlexGridExtendRationInfo.GetDataDisplay(e.Row, e.Col);
        }

        private void c0FlexGridExtendRationInfo_AfterEdit(object sender, RowColEventArgs e)
        {
            if (ReadOnly)
            {
                PopMessage.PopupMessage("资源库属性为只读");
                return;
            }
            Row onRow = c0FlexGridExtendRationInfo.Rows[e.Row];
            string key = onRow["key"].ToString();
            if (key.Equals(AppendRate))
            {
                RateItem appendRate = onRow.UserData as RateItem;
                if (appendRate == null)
                    return;
                // Checkbox rows are compared by check state, not text; SetAppendRate itself
                // ignores a toggle that does not change IsUsed.
                SetAppendRate(appendRate, c0FlexGridExtendRationInfo.GetCellCheck(e.Row, CheckCol) == CheckEnum.Checked);
            }
            else
            {
                string newValue = c0FlexGridExtendRationInfo.GetDataDisplay(e.Row, e.Col);
                if (newValue.Equals(m_oldValue))
                {
                    return;
                }
                // Code, Name and Unit rows are created non-editable, so keys reaching this point
                // are coefficient keys; SetRate ignores any others.
                SetRate(key, StringExtend.ToDecimal(newValue));
            }
            m_resRationQuantityEntity.NeedCalc = true;
            RefreshQuantity();
            if (LsmValueChange != null)
            {
                LsmValueChange();
            }
        }

        /// <summary>
        /// 勾选附加系数时把它的三项系数加到定额系数上, 取消时减去
        /// </summary>
        private void SetAppendRate(RateItem appendRate, bool isUsed)
        {
            if (appendRate.IsUsed == isUsed)
                return;
            appendRate.IsUsed = isUsed;
            // The item's three coefficients are added when ticked and subtracted when unticked;
            // for example, LaborRate 1.0 with an item of 0.2 goes to 1.2, then back to 1.0.
            int sign = isUsed ? 1 : -1;
            m_resRationQuantityEntity.LaborRate += sign * appendRate.LaborRate;
            m_resRationQuantityEntity.MachineRate += sign * appendRate.MachineRate;
            m_resRationQuantityEntity.StuffRate += sign * appendRate.StuffRate;
        }

        /// <summary>
        /// 综合系数同时改写人工、材料、机械三项
        /// </summary>
        private void SetRate(string key, decimal rate)
        {
            // Editing the combined row to 1.1 sets labor, material and machine all to 1.1; after
            // the refresh the combined row shows empty again.
            if (key == AllRate || key == LaborRate) m_resRationQuantityEntity.LaborRate = rate;
            if (key == AllRate || key == StuffRate) m_resRationQuantityEntity.StuffRate = rate;
            if (key == AllRate || key == MachineRate) m_resRationQuantityEntity.MachineRate = rate;
        }

        /// <summary>
        /// 有附加系数勾选时系数行锁定(系数已含附加部分), 否则随只读状态
        /// </summary>
        private void SetRateEditable()
        {
            // One ticked item locks all four coefficient rows; otherwise, editing labor from 1.2
            // (1.0 plus 0.2) to 1.5 and then unticking would leave 1.3.
            bool editable = !ReadOnly;
            foreach (int i in AppendRateIndex)
            {
                if (c0FlexGridExtendRationInfo.GetCellCheck(i, CheckCol) == CheckEnum.Checked)
                {
                    editable = false;
                }
            }
            foreach (int i in RateIndex)
            {
                c0FlexGridExtendRationInfo.Rows[i].AllowEditing = editable;
            }
        }

        /// <summary>
        /// 鼠标所在行为附加系数时只开放勾选列, 其他行的名称列不可编辑
        /// </summary>
        private void c0FlexGridExtendRationInfo_MouseMove(object sender, MouseEventArgs e)
        {
            int row = c0FlexGridExtendRationInfo.MouseRow;
            // Rows below 2 are skipped because row 0 is the header and row 1 is the code row;
            // read-only mode skips everything.
            if (row < 2 || row >= c0FlexGridExtendRationInfo.Rows.Count || ReadOnly)
                return;
            Row onRow = c0FlexGridExtendRationInfo.Rows[row];
            bool isAppend = AppendRate.Equals(onRow["key"]);
            if (c0FlexGridExtendRationInfo.MouseCol == CheckCol)
            {
                // The checkbox column opens only while the mouse is over an additional-coefficient
                // row, and that row, created non-editable, is opened with it.
                c0FlexGridExtendRationInfo.Cols[CheckCol].AllowEditing = isAppend;
                if (isAppend) onRow.AllowEditing = true;
            }
            else if (isAppend)
            {
                // On the other columns of an additional-coefficient row the row stays locked, so
                // its ShowName text cannot be edited.
                onRow.AllowEditing = false;
            }
        }
    }
}
