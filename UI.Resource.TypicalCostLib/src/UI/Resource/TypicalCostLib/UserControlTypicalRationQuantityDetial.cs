/*
 * A WinForms user control that displays one ResRationQuantityEntity in two C1FlexGrid grids: a
 * key/name/value grid with code, name, unit, rate coefficients and append-rate check rows, and a
 * grid listing the entity's LSM consumption rows. ShowRationQuantity stores the entity and a
 * read-only flag, then RefreshQuantity rebuilds both grids from that entity. The BeforeEdit
 * handlers store the cell's display text in a shared field, and the AfterEdit handlers compare
 * against it. On a change they write the rate, the append-rate toggle or the waste count back to
 * the entity, set NeedCalc, rebuild the grids and raise LsmValueChange. While any append rate is
 * checked, the four rate rows are locked; MouseMove decides cell by cell whether the check column
 * can be edited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Model.ResourceModel;
using C1.Win.C1FlexGrid;

namespace UI.Resource.TypicalCostLib
{
    public class UserControlTypicalRationQuantityDetial : UserControl
    {
        /// <summary>
        /// These keys go in the hidden "key" column of the info grid; AfterEdit and SetRate switch
        /// on them to choose which entity field an edit updates, and AppendRate also marks the
        /// check rows that MouseMove and AfterEdit treat specially.
        /// </summary>
        const string LaborRate = "LaborRate";
        const string AllRate = "AllRate";
        const string StuffRate = "StuffRate";
        const string MachineRate = "MachineRate";
        const string AppendRate = "AppendRate";

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendRationInfo;
        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendLSMList;
        /// <summary>
        /// Holds the display text captured by BeforeEdit of either grid, so each AfterEdit relies
        /// on its own grid's BeforeEdit having run just before it.
        /// </summary>
        private string m_oldValue;

        /// <summary>
        /// Row indices of the AllRate, LaborRate, StuffRate and MachineRate rows, rebuilt on every
        /// RefreshQuantity; with no append rates they are always [4, 5, 6, 7].
        /// </summary>
        List<int> RateIndex = new List<int>();
        /// <summary>
        /// Row indices of the append-rate check rows, read by SetRateEditable() to see whether any
        /// is checked.
        /// </summary>
        List<int> AppendRateIndex = new List<int>();

        /// <summary>
        /// Stays null until ShowRationQuantity runs; RefreshQuantity and the edit handlers
        /// dereference it without a null check.
        /// </summary>
        ResRationQuantityEntity m_resRationQuantityEntity = null;

        public UserControlTypicalRationQuantityDetial()
        {
            InitializeComponent();

            // The same LSM-type map is indexed by RefreshQuantity when filling the LsmType cells.
            c0FlexGridExtendLSMList.Cols["LsmType"].DataMap = Base.BaseSetting.GlobalVariables.Instance().GetLSMType();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlTypicalRationQuantityDetial));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.c0FlexGridExtendLSMList = new Base.CustomControls.C0FlexGridExtend();
            this.c0FlexGridExtendRationInfo = new Base.CustomControls.C0FlexGridExtend();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendLSMList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendRationInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.c0FlexGridExtendRationInfo);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.c0FlexGridExtendLSMList);
            this.splitContainer1.Size = new System.Drawing.Size(774, 288);
            this.splitContainer1.SplitterDistance = 208;
            this.splitContainer1.TabIndex = 0;
            // 
            // c0FlexGridExtendLSMList
            // 
            this.c0FlexGridExtendLSMList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtendLSMList.ColumnInfo = resources.GetString("c0FlexGridExtendLSMList.ColumnInfo");
            this.c0FlexGridExtendLSMList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendLSMList.ExtendLastCol = true;
            this.c0FlexGridExtendLSMList.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendLSMList.Name = "c0FlexGridExtendLSMList";
            this.c0FlexGridExtendLSMList.Rows.DefaultSize = 20;
            this.c0FlexGridExtendLSMList.Size = new System.Drawing.Size(562, 288);
            this.c0FlexGridExtendLSMList.StyleInfo = resources.GetString("c0FlexGridExtendLSMList.StyleInfo");
            this.c0FlexGridExtendLSMList.TabIndex = 12;
            this.c0FlexGridExtendLSMList.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Blue;
            this.c0FlexGridExtendLSMList.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendLSMList_BeforeEdit);
            this.c0FlexGridExtendLSMList.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendLSMList_AfterEdit);
            // 
            // c0FlexGridExtendRationInfo
            // 
            this.c0FlexGridExtendRationInfo.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtendRationInfo.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtendRationInfo.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendRationInfo.ColumnInfo = "3,1,0,0,0,100,Columns:0{Width:28;Name:\"key\";Visible:False;}\t1{AllowSorting:False;Name:\"name\";Caption:\"系数调整\";AllowMerging:True;}\t2{AllowSorting:False;Name:\"value\";Caption:\"系数调整\";AllowMerging:True;}\t";
            this.c0FlexGridExtendRationInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendRationInfo.ExtendLastCol = true;
            this.c0FlexGridExtendRationInfo.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtendRationInfo.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendRationInfo.Name = "c0FlexGridExtendRationInfo";
            this.c0FlexGridExtendRationInfo.Rows.Count = 10;
            this.c0FlexGridExtendRationInfo.Rows.DefaultSize = 20;
            this.c0FlexGridExtendRationInfo.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0FlexGridExtendRationInfo.Size = new System.Drawing.Size(208, 288);
            this.c0FlexGridExtendRationInfo.StyleInfo = resources.GetString("c0FlexGridExtendRationInfo.StyleInfo");
            this.c0FlexGridExtendRationInfo.TabIndex = 1;
            this.c0FlexGridExtendRationInfo.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendRationInfo_BeforeEdit);
            this.c0FlexGridExtendRationInfo.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendRationInfo_AfterEdit);
            this.c0FlexGridExtendRationInfo.MouseMove += new System.Windows.Forms.MouseEventHandler(this.c0FlexGridExtendRationInfo_MouseMove);
            // 
            // UserControlTypicalRationQuantityDetial
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "UserControlRationQuantityDetial";
            this.Size = new System.Drawing.Size(774, 288);
            this.Load += new System.EventHandler(this.UserControlRationQuantityDetial_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendLSMList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendRationInfo)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 刷新显示的消耗量信息
        /// </summary>
        private void RefreshQuantity()
        {
            // Setting Rows.Count to 1 keeps only the single fixed header row, dropping every data
            // row before they are rebuilt; BeginUpdate holds repainting until EndUpdate.
            c0FlexGridExtendRationInfo.BeginUpdate();
            c0FlexGridExtendRationInfo.Rows.Count = 1;
            RateIndex.Clear();
            AppendRateIndex.Clear();

            // Each block grows Rows.Count by one and fills row i: Code lands in row 1, Name in 2,
            // Unit in 3, AllRate in 4, LaborRate to MachineRate in 5 to 7, and an append header,
            // when present, in 8 with its items from 9.
            int i = c0FlexGridExtendRationInfo.Rows.Count;
            c0FlexGridExtendRationInfo.Rows.Count++;
            c0FlexGridExtendRationInfo.Rows[i]["key"] = "Code";
            c0FlexGridExtendRationInfo.Rows[i]["name"] = "项目编码";
            c0FlexGridExtendRationInfo.Rows[i]["value"] = m_resRationQuantityEntity.Code;
            c0FlexGridExtendRationInfo.Rows[i].AllowEditing = false;

            i++;
            c0FlexGridExtendRationInfo.Rows.Count++;
            c0FlexGridExtendRationInfo.Rows[i]["key"] = "Name";
            c0FlexGridExtendRationInfo.Rows[i]["name"] = "项目名称";
            c0FlexGridExtendRationInfo.Rows[i]["value"] = m_resRationQuantityEntity.Name;
            c0FlexGridExtendRationInfo.Rows[i].AllowEditing = false;

            i++;
            c0FlexGridExtendRationInfo.Rows.Count++;
            c0FlexGridExtendRationInfo.Rows[i]["key"] = "Unit";
            c0FlexGridExtendRationInfo.Rows[i]["name"] = "单位";
            c0FlexGridExtendRationInfo.Rows[i]["value"] = m_resRationQuantityEntity.Unit;
            c0FlexGridExtendRationInfo.Rows[i].AllowEditing = false;

            i++;
            c0FlexGridExtendRationInfo.Rows.Count++;
            c0FlexGridExtendRationInfo.Rows[i]["key"] = AllRate;
            c0FlexGridExtendRationInfo.Rows[i]["name"] = "综合系数";
            // The combined rate has no entity field, so it is blank after every refresh; editing
            // it sets all three rates through SetRate.
            c0FlexGridExtendRationInfo.Rows[i]["value"] = "";
            c0FlexGridExtendRationInfo.Rows[i].AllowEditing = true;
            RateIndex.Add(i);

            i++;
            c0FlexGridExtendRationInfo.Rows.Count++;
            c0FlexGridExtendRationInfo.Rows[i]["key"] = LaborRate;
            c0FlexGridExtendRationInfo.Rows[i]["name"] = "人工系数";
            c0FlexGridExtendRationInfo.Rows[i]["value"] = m_resRationQuantityEntity.LaborRate;
            c0FlexGridExtendRationInfo.Rows[i].AllowEditing = true;
            RateIndex.Add(i);

            i++;
            c0FlexGridExtendRationInfo.Rows.Count++;
            c0FlexGridExtendRationInfo.Rows[i]["key"] = StuffRate;
            c0FlexGridExtendRationInfo.Rows[i]["name"] = "材料系数";
            c0FlexGridExtendRationInfo.Rows[i]["value"] = m_resRationQuantityEntity.StuffRate;
            c0FlexGridExtendRationInfo.Rows[i].AllowEditing = true;
            RateIndex.Add(i);

            i++;
            c0FlexGridExtendRationInfo.Rows.Count++;
            c0FlexGridExtendRationInfo.Rows[i]["key"] = MachineRate;
            c0FlexGridExtendRationInfo.Rows[i]["name"] = "机械系数";
            c0FlexGridExtendRationInfo.Rows[i]["value"] = m_resRationQuantityEntity.MachineRate;
            c0FlexGridExtendRationInfo.Rows[i].AllowEditing = true;
            RateIndex.Add(i);

            i++;
            //附加系数
            if (m_resRationQuantityEntity.AppendRateItemList.Count > 0)
            {
                c0FlexGridExtendRationInfo.Rows.Count++;
                c0FlexGridExtendRationInfo.Rows[i]["key"] = "append";
                c0FlexGridExtendRationInfo.Rows[i]["name"] = "附加系数";
                c0FlexGridExtendRationInfo.Rows[i]["value"] = "";
                c0FlexGridExtendRationInfo.Rows[i].AllowEditing = false;
                i++;
                foreach (RateItem appendRate in m_resRationQuantityEntity.AppendRateItemList)
                {
                    c0FlexGridExtendRationInfo.Rows.Count++;
                    c0FlexGridExtendRationInfo.Rows[i]["key"] = AppendRate;
                    // The check box sits in column 1 (CheckCol, the "name" column) while ShowName
                    // goes in "value"; the row starts non-editable and MouseMove opens it when the
                    // pointer is over the check column.
                    c0FlexGridExtendRationInfo.SetCellCheck(i, CheckCol, appendRate.IsUsed ?CheckEnum.Checked:CheckEnum.Unchecked);
                    c0FlexGridExtendRationInfo.Rows[i].AllowEditing = false;
                    c0FlexGridExtendRationInfo.Rows[i]["value"] = appendRate.ShowName;
                    // The RateItem stored here is what AfterEdit toggles.
                    c0FlexGridExtendRationInfo.Rows[i].UserData = appendRate;
                    AppendRateIndex.Add(i);
                    i++;
                }
            }

            // Must follow the append rows, because it reads their check state back from the grid.
            SetRateEditable();


            c0FlexGridExtendRationInfo.EndUpdate();

            c0FlexGridExtendLSMList.BeginUpdate();
            
            //LSM处理
            c0FlexGridExtendLSMList.Rows.Count = 1;
            // The XH column shows the grid row index, so the first LSM shows 1.
            i = c0FlexGridExtendLSMList.Rows.Count;
            foreach (ResRationLsmQuantityEntity resLsm in m_resRationQuantityEntity.LsmList)
            {
                c0FlexGridExtendLSMList.Rows.Count++;
                c0FlexGridExtendLSMList.Rows[i]["XH"] = i;
                c0FlexGridExtendLSMList.Rows[i]["Code"] = resLsm.Code;
                c0FlexGridExtendLSMList.Rows[i]["Name"] = resLsm.Name;
                c0FlexGridExtendLSMList.Rows[i]["Unit"] = resLsm.Unit;
                c0FlexGridExtendLSMList.Rows[i]["Singleprice"] = resLsm.Singleprice;
                c0FlexGridExtendLSMList.Rows[i]["WasteCount"] = resLsm.WasteCount;
                c0FlexGridExtendLSMList.Rows[i]["LsmType"] = Base.BaseSetting.GlobalVariables.Instance().GetLSMType()[resLsm.LsmType];
                c0FlexGridExtendLSMList.Rows[i]["ComputeType"] = resLsm.ComputeType;
                // Links the row to its entity so GetSelectLSM and the LSM AfterEdit handler can
                // recover it.
                c0FlexGridExtendLSMList.Rows[i].UserData = resLsm;

                i++;
            }

            c0FlexGridExtendLSMList.EndUpdate();
        }
        /// <summary>
        /// Unsubscribes every handler wired in InitializeComponent after the base handling; any
        /// exception from this is ignored.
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
                this.Load -= UserControlRationQuantityDetial_Load;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// When true, both AfterEdit handlers show a message and return before writing anything,
        /// MouseMove does nothing, and SetRateEditable keeps the rate rows locked.
        /// </summary>
        private bool ReadOnly = false;
        public void ShowRationQuantity(ResRationQuantityEntity rationQuantity, bool readOnly)
        {
            ReadOnly = readOnly;
            // Only the WasteCount column follows the flag; other LSM columns keep their designer
            // settings.
            c0FlexGridExtendLSMList.Cols["WasteCount"].AllowEditing = !readOnly;

            m_resRationQuantityEntity = rationQuantity;
            RefreshQuantity();
        }
        /// <summary>
        /// RefreshQuantity resets the LSM rows, so the selected row index is read first and
        /// restored only if it still exists: row 5 with three LSMs left (Rows.Count 4) is not
        /// restored.
        /// </summary>
        public void RefreshRationQuantity()
        {
            int selectRow = c0FlexGridExtendLSMList.Row;
            RefreshQuantity();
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
            // Returns null when no row is selected or the row's UserData is not an LSM entity,
            // since "as" yields null on a type mismatch.
            Row onRow = Base.BaseSetting.C1FlexGridHelper.GetSelectedRow(c0FlexGridExtendLSMList);
            if (onRow == null)
                return null;
            ResRationLsmQuantityEntity resLsm = onRow.UserData as ResRationLsmQuantityEntity;
            return resLsm;
        }

        private void UserControlRationQuantityDetial_Load(object sender, EventArgs e)
        {

        }

        private void c0FlexGridExtendLSMList_AfterEdit(object sender, RowColEventArgs e)
        {
            if (ReadOnly)
            {
                Base.BaseSetting.PopMessage.PopupMessage("资源库属性为只读");
                return;
            }
            // Unchanged text is ignored, so simply leaving an editor does not trigger a
            // recalculation.
            string newValue = c0FlexGridExtendLSMList.GetDataDisplay(e.Row, e.Col);
            if (newValue.Equals(m_oldValue))
            {
                return;
            }
            Row onRow = Base.BaseSetting.C1FlexGridHelper.GetSelectedRow(c0FlexGridExtendLSMList);
            if (onRow == null)
            {
                return;
            }
            ResRationLsmQuantityEntity resLsm = onRow.UserData as ResRationLsmQuantityEntity;

            // Only WasteCount edits are written back to the entity; edits to other columns leave
            // it untouched.
            if (c0FlexGridExtendLSMList.Cols[e.Col].Name.Equals("WasteCount"))
            {
                resLsm.WasteCount = Base.BaseSetting.StringExtend.ToDecimal(newValue);
                m_resRationQuantityEntity.NeedCalc = true;
                // The rebuild shows the entity's stored values, replacing whatever text the editor
                // left.
                RefreshQuantity();
                // RationTag is set to its literal only when a handler is attached.
                if (LsmValueChange != null)
                {
                    m_resRationQuantityEntity.RationTag = "换";
                    LsmValueChange();
                }
            }
        }
        public event LsmValueChangeHnadle LsmValueChange;
        private void c0FlexGridExtendLSMList_BeforeEdit(object sender, RowColEventArgs e)
        {
            m_oldValue = c0FlexGridExtendLSMList.GetDataDisplay(e.Row, e.Col);
        }

        private void c0FlexGridExtendRationInfo_AfterEdit(object sender, RowColEventArgs e)
        {
            if (ReadOnly)
            {
                Base.BaseSetting.PopMessage.PopupMessage("资源库属性为只读");
                return;
            }
            // The grid's selected row, not e.Row, supplies the key and UserData; e.Row and e.Col
            // are only used to read the cell.
            Row onRow = Base.BaseSetting.C1FlexGridHelper.GetSelectedRow(c0FlexGridExtendRationInfo);
            if (onRow == null)
                return;
            string key = onRow["key"].ToString();
            // An append row's edit is its check cell: the new check state decides whether the
            // item's coefficients are added or subtracted.
            if (key.Equals(AppendRate))
            {
                RateItem appendRate = onRow.UserData as RateItem;
                if (appendRate == null)
                    return;
                CheckEnum check = c0FlexGridExtendRationInfo.GetCellCheck(e.Row, e.Col);
                bool IsUsed = check == CheckEnum.Checked;
                SetAppendRate(appendRate, IsUsed);
            }
            else
            {
                // SetRate ignores keys it does not know, yet NeedCalc, the refresh and the event
                // still follow for any changed text here.
                string newValue = c0FlexGridExtendRationInfo.GetDataDisplay(e.Row, e.Col);
                if (newValue.Equals(m_oldValue))
                {
                    return;
                }
                decimal rate = Base.BaseSetting.StringExtend.ToDecimal(newValue);
                SetRate(key, rate);
            }

            // Reached by both branches, so every accepted info edit marks the entity for
            // recalculation and rebuilds both grids.
            m_resRationQuantityEntity.NeedCalc = true;
            RefreshQuantity();
            if (LsmValueChange != null)
            {
                LsmValueChange();
            }
        }
        /// <summary>
        /// 设置附加系数
        /// </summary>
        /// <param name="appendRate"></param>
        /// <param name="IsUsed"></param>
        private void SetAppendRate(RateItem appendRate,bool IsUsed)
        {
            // Each call adds or subtracts the item's deltas according to IsUsed alone: with
            // LaborRate 1.0 and an item LaborRate of 0.2, checking gives 1.2 and unchecking
            // returns 1.0. The rates stay consistent only when IsUsed alternates.
            appendRate.IsUsed = IsUsed;
            if (appendRate.IsUsed)
            {
                m_resRationQuantityEntity.LaborRate += appendRate.LaborRate;
                m_resRationQuantityEntity.MachineRate += appendRate.MachineRate;
                m_resRationQuantityEntity.StuffRate += appendRate.StuffRate;
            }
            else
            {
                m_resRationQuantityEntity.LaborRate -= appendRate.LaborRate;
                m_resRationQuantityEntity.MachineRate -= appendRate.MachineRate;
                m_resRationQuantityEntity.StuffRate -= appendRate.StuffRate;
            }
        }

        private void SetRate(string key, decimal rate)
        {
            // AllRate copies one value to all three rates, e.g. 1.1 sets labor, machine and stuff
            // to 1.1; any other key leaves the entity unchanged.
            switch (key)
            {
                case AllRate:
                    m_resRationQuantityEntity.LaborRate = rate;
                    m_resRationQuantityEntity.MachineRate = rate;
                    m_resRationQuantityEntity.StuffRate = rate;
                    break;
                case LaborRate:
                    m_resRationQuantityEntity.LaborRate = rate;
                    break;
                case MachineRate:
                    m_resRationQuantityEntity.MachineRate = rate;
                    break;
                case StuffRate:
                    m_resRationQuantityEntity.StuffRate = rate;
                    break;
            }
        }
        /// <summary>
        /// While an append rate is checked, the stored rates include its deltas, so all four rate
        /// rows are locked; otherwise they are editable unless read-only.
        /// </summary>
        private void SetRateEditable()
        {
            CheckEnum check;
            foreach (int i in AppendRateIndex)
            {
                check = c0FlexGridExtendRationInfo.GetCellCheck(i, CheckCol);
                if (check == CheckEnum.Checked)
                {
                    SetRateEditable(false);
                    return;
                }
            }
            SetRateEditable(!ReadOnly);
        }
        /// <summary>
        /// Applies only to the rows recorded in RateIndex.
        /// </summary>
        private void SetRateEditable(bool editable)
        {
            foreach (int i in RateIndex)
            {
                c0FlexGridExtendRationInfo.Rows[i].AllowEditing = editable;
            }
        }
        /// <summary>
        /// Column 1 is the "name" column, where append rows carry their check box.
        /// </summary>
        const int CheckCol = 1;
        private void c0FlexGridExtendRationInfo_BeforeEdit(object sender, RowColEventArgs e)
        {
            m_oldValue = c0FlexGridExtendRationInfo.GetDataDisplay(e.Row, e.Col);
        }

        private void c0FlexGridExtendRationInfo_MouseMove(object sender, MouseEventArgs e)
        {
            int row = c0FlexGridExtendRationInfo.MouseRow;
            int col = c0FlexGridExtendRationInfo.MouseCol;
            // Row 0 is the header and row 1 the non-editable Code row, so neither needs adjusting.
            if (row < 2)
                return;
            if (ReadOnly)
                return;
            Row onRow = c0FlexGridExtendRationInfo.Rows[row];
            if (onRow == null)
                return;
            string key = onRow["key"].ToString();
            // Over the check column, only append rows make it editable; for rate rows the column
            // is closed so their labels in that column cannot be edited.
            if (col == CheckCol)
            {
                if (key.Equals(AppendRate))
                {
                    onRow.AllowEditing = true;
                    c0FlexGridExtendRationInfo.Cols[CheckCol].AllowEditing = true;
                }
                else
                {
                    c0FlexGridExtendRationInfo.Cols[CheckCol].AllowEditing = false;
                }
            }
            else
            {
                // Away from the check column, append rows are closed again, so their ShowName text
                // cannot be edited.
                if (key.Equals(AppendRate))
                {
                    c0FlexGridExtendRationInfo.Rows[row].AllowEditing = false;
                }
            }
        }
    }
}
