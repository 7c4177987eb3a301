/*
 * Shows the work-content items of one bill in a one-column grid and lets the user add, delete,
 * reorder and rename them through a context menu and in-cell editing. ShowWorkContent stores the
 * bill and edit flag in fields, then rebuilds the grid from the bill's list, keeping each entity
 * in its row's UserData. Each handler reads the selected row's entity, changes the bill's list or
 * the entity, then calls ShowWorkContent again, so the list holds the data and the grid is redrawn
 * after every change. ShowWorkContent must run before any handler, since all of them use the
 * stored bill.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Model.ResourceModel;
using C1.Win.C1FlexGrid;

namespace UI.Resource.TypicalCostLib
{
    public partial class UserControlTypicalWorkContent : UserControl
    {
        #region 自定义变量
        /// <summary>
        /// 是否能编辑
        /// </summary>
        private bool m_editable = false;
        /// <summary>
        /// 当前的清单
        /// </summary>
        private ResStandardDesignBillEntity m_currentBill = null;
        #endregion
        #region 构造函数
        public UserControlTypicalWorkContent()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Detaches the handlers wired in InitializeComponent once the window handle is gone; any
        /// exception from the removal is swallowed.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            try
            {
                this.c0FlexGridExtendWorkContent.AfterEdit -= c0FlexGridExtendWorkContent_AfterEdit;
                this.ToolStripMenuItemAdd.Click -= ToolStripMenuItemAdd_Click;
                this.ToolStripMenuItemDelete.Click -= ToolStripMenuItemDelete_Click;
                this.ToolStripMenuItemMoveUp.Click -= ToolStripMenuItemMoveUp_Click;
                this.ToolStripMenuItemMoveDown.Click -= ToolStripMenuItemMoveDown_Click;
            }
            catch (System.Exception){}
        }
        #endregion

        public void ShowWorkContent(ResStandardDesignBillEntity billQuantity, bool editable = false) {
            this.m_currentBill = billQuantity;
            this.m_editable = editable;
            this.c0FlexGridExtendWorkContent.BeginUpdate();

            // Row 0 is the header row holding the caption, so the count is reset to 1 to drop
            // every data row while keeping it; percent is the index of the next data row to fill,
            // starting at 1.
            this.c0FlexGridExtendWorkContent.Rows.Count = 1;
            int percent = this.c0FlexGridExtendWorkContent.Rows.Count;
            foreach (ResBillWorkContentEntity item in billQuantity.BillWorkContentList)
            {
                this.c0FlexGridExtendWorkContent.Rows.Count++;
                this.c0FlexGridExtendWorkContent.Rows[percent]["Name"] = item.Name;
                // The entity itself is kept on the row so the handlers can find it in the list
                // with IndexOf instead of relying on the row number.
                this.c0FlexGridExtendWorkContent.Rows[percent].UserData = item;
                percent++;
            }

            this.c0FlexGridExtendWorkContent.AllowEditing = editable;
            // Disabling the context menu along with editing keeps a read-only view from adding,
            // deleting or moving items.
            this.c0FlexGridExtendWorkContent.ContextMenuStrip.Enabled = editable;

            this.c0FlexGridExtendWorkContent.EndUpdate();
        }

        private void ToolStripMenuItemAdd_Click(object sender, EventArgs e) {
            int index = -1;
            if (this.c0FlexGridExtendWorkContent.Row >= 0)
            {
               ResBillWorkContentEntity bill= this.c0FlexGridExtendWorkContent.Rows[this.c0FlexGridExtendWorkContent.Row].UserData as ResBillWorkContentEntity;
               index = this.m_currentBill.BillWorkContentList.IndexOf(bill);
            }

            ResBillWorkContentEntity itemAdd = new ResBillWorkContentEntity();
            // With no match the new empty item goes to the end; otherwise it goes right after the
            // selected one, e.g. selecting the second of three items (index 1) inserts at 2.
            if (index < 0)
            {
                this.m_currentBill.BillWorkContentList.Add(itemAdd);
            }
            else
            {
                this.m_currentBill.BillWorkContentList.Insert(index + 1, itemAdd);
            }

            this.ShowWorkContent(this.m_currentBill, this.m_editable);
        }
        private void ToolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            if (this.c0FlexGridExtendWorkContent.Row >= 0)
            {
                ResBillWorkContentEntity bill = this.c0FlexGridExtendWorkContent.Rows[this.c0FlexGridExtendWorkContent.Row].UserData as ResBillWorkContentEntity;
                this.m_currentBill.BillWorkContentList.Remove(bill);

                this.ShowWorkContent(this.m_currentBill, this.m_editable);
            }
        }
        private void ToolStripMenuItemMoveUp_Click(object sender, EventArgs e)
        {
            if (this.c0FlexGridExtendWorkContent.Row >= 0)
            {
                ResBillWorkContentEntity bill = this.c0FlexGridExtendWorkContent.Rows[this.c0FlexGridExtendWorkContent.Row].UserData as ResBillWorkContentEntity;
                int index = this.m_currentBill.BillWorkContentList.IndexOf(bill);
                // The first item (index 0) stays where it is, but the grid is still rebuilt.
                if (index != 0)
                {
                    // The item is inserted one place earlier first, which pushes its old entry one
                    // place later, so that entry is removed at index + 1: for [A, B, C] with B at
                    // 1, Insert(0) gives [B, A, B, C] and RemoveAt(2) gives [B, A, C].
                    this.m_currentBill.BillWorkContentList.Insert(index - 1, bill);
                    this.m_currentBill.BillWorkContentList.RemoveAt(index + 1);
                }

                this.ShowWorkContent(this.m_currentBill, this.m_editable);
            }
        }
        private void ToolStripMenuItemMoveDown_Click(object sender, EventArgs e)
        {
            if (this.c0FlexGridExtendWorkContent.Row >= 0)
            {
                ResBillWorkContentEntity bill = this.c0FlexGridExtendWorkContent.Rows[this.c0FlexGridExtendWorkContent.Row].UserData as ResBillWorkContentEntity;
                int index = this.m_currentBill.BillWorkContentList.IndexOf(bill);
                // An item not in the list (-1) and the last item are left in place.
                if ((index >= 0) && (index != this.m_currentBill.BillWorkContentList.Count - 1))
                {
                    this.m_currentBill.BillWorkContentList.RemoveAt(index);
                    // Once the item is removed, index + 1 is just past its former next neighbour:
                    // for [A, B, C] with A at 0, RemoveAt(0) gives [B, C] and Insert(1) gives [B,
                    // A, C].
                    this.m_currentBill.BillWorkContentList.Insert(index + 1, bill);
                }
                this.ShowWorkContent(this.m_currentBill, this.m_editable);
            }
        }

        private void c0FlexGridExtendWorkContent_AfterEdit(object sender, RowColEventArgs e)
        {
            if (this.c0FlexGridExtendWorkContent.Row < 0)
            {
                return;
            }
            ResBillWorkContentEntity bill = this.c0FlexGridExtendWorkContent.Rows[this.c0FlexGridExtendWorkContent.Row].UserData as ResBillWorkContentEntity;
            // GetDataDisplay returns the cell's shown text, which becomes the entity's Name before
            // the grid is rebuilt from the list.
            string name = this.c0FlexGridExtendWorkContent.GetDataDisplay(e.Row, e.Col);
            bill.Name = name;
            this.ShowWorkContent(this.m_currentBill, this.m_editable);
        }
    }
}
