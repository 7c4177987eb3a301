/*
 * Shows a bill's work-content items one per grid row, and edits that list in place through cell
 * edits and a context menu. Each menu action changes m_currentBill.BillWorkContentList directly
 * and then calls ShowWorkContent to rebuild the whole grid from it. Each row carries its entity in
 * UserData. Grid row numbers are list indices plus one, because row 0 is the header.
 * ShowWorkContent must run before any menu action, since the actions read m_currentBill.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using Model.ResourceModel;

namespace UI.Resource.StandardDesignLib
{
    /// <summary>
    /// 标准设计清单的工作内容: 每行一条, 可编辑时右键菜单新增、删除、上移、下移, 改动直接写入清单的 BillWorkContentList
    /// </summary>
    public class UserControlWorkContent : UserControl
    {
        private C0FlexGridExtend c0FlexGridExtendWorkContent;
        private ContextMenuStrip contextMenuStripWorkContent;
        /// <summary>
        /// 是否能编辑
        /// </summary>
        private bool m_editable = false;
        /// <summary>
        /// 当前的清单
        /// </summary>
        private ResStandardDesignBillEntity m_currentBill = null;

        public UserControlWorkContent()
        {
            c0FlexGridExtendWorkContent = new C0FlexGridExtend();
            c0FlexGridExtendWorkContent.Name = "c0FlexGridExtendWorkContent";
            c0FlexGridExtendWorkContent.ColumnInfo = "2,1,0,0,0,100,Columns:0{Width:28;Visible:False;}\t1{AllowSorting:False;Name:\"Name\";Caption:\"工作内容\";Style:\"DataType:System.String;TextAlign:LeftCenter;\";}\t";
            c0FlexGridExtendWorkContent.Dock = DockStyle.Fill;
            c0FlexGridExtendWorkContent.ExtendLastCol = true;
            c0FlexGridExtendWorkContent.Rows.Count = 1;
            c0FlexGridExtendWorkContent.Rows.DefaultSize = 20;
            // ListBox mode selects whole rows, so the current row identifies the item that the
            // menu actions work on.
            c0FlexGridExtendWorkContent.SelectionMode = SelectionModeEnum.ListBox;
            c0FlexGridExtendWorkContent.AfterEdit += c0FlexGridExtendWorkContent_AfterEdit;
            contextMenuStripWorkContent = new ContextMenuStrip();
            contextMenuStripWorkContent.Items.Add("新增", null, ToolStripMenuItemAdd_Click).Name = "ToolStripMenuItemAdd";
            contextMenuStripWorkContent.Items.Add("删除", null, ToolStripMenuItemDelete_Click).Name = "ToolStripMenuItemDelete";
            // Up and down both go through Move, with the step as the direction.
            contextMenuStripWorkContent.Items.Add("上移", null, (s, e) => Move(-1)).Name = "ToolStripMenuItemMoveUp";
            contextMenuStripWorkContent.Items.Add("下移", null, (s, e) => Move(1)).Name = "ToolStripMenuItemMoveDown";
            c0FlexGridExtendWorkContent.ContextMenuStrip = contextMenuStripWorkContent;
            this.Controls.Add(c0FlexGridExtendWorkContent);
            this.Name = "UserControlWorkContent";
            this.Size = new System.Drawing.Size(556, 240);
        }

        /// <summary>
        /// 显示清单的工作内容; editable 同时控制单元格编辑和右键菜单
        /// </summary>
        public void ShowWorkContent(ResStandardDesignBillEntity billQuantity, bool editable = false)
        {
            this.m_currentBill = billQuantity;
            this.m_editable = editable;
            this.c0FlexGridExtendWorkContent.BeginUpdate();
            // Keeps only the header row before the list is added again.
            this.c0FlexGridExtendWorkContent.Rows.Count = 1;
            foreach (ResBillWorkContentEntity item in billQuantity.BillWorkContentList)
            {
                Row row = this.c0FlexGridExtendWorkContent.Rows.Add();
                row["Name"] = item.Name;
                row.UserData = item;
            }
            this.c0FlexGridExtendWorkContent.AllowEditing = editable;
            // Disabling the menu blocks add, delete and move, so a read-only view cannot change
            // the list.
            this.contextMenuStripWorkContent.Enabled = editable;
            this.c0FlexGridExtendWorkContent.EndUpdate();
        }

        /// <summary>
        /// 选中行的工作内容, 表头或无选中时为 null
        /// </summary>
        private ResBillWorkContentEntity SelectedContent
        {
            get
            {
                int row = this.c0FlexGridExtendWorkContent.Row;
                // Row 0 is the header, so it and any out-of-range row give null.
                return row > 0 && row < this.c0FlexGridExtendWorkContent.Rows.Count ? this.c0FlexGridExtendWorkContent.Rows[row].UserData as ResBillWorkContentEntity : null;
            }
        }

        /// <summary>
        /// 新增在选中行之后, 无选中时加在最后
        /// </summary>
        private void ToolStripMenuItemAdd_Click(object sender, EventArgs e)
        {
            List<ResBillWorkContentEntity> list = this.m_currentBill.BillWorkContentList;
            // With no selection, IndexOf(null) yields -1 and the new item goes at the end; with
            // the second item (index 1) selected, it goes at index 2.
            int index = list.IndexOf(SelectedContent);
            list.Insert(index < 0 ? list.Count : index + 1, new ResBillWorkContentEntity());
            // The rebuild does not move the selection to the new item.
            this.ShowWorkContent(this.m_currentBill, this.m_editable);
        }

        private void ToolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            if (SelectedContent == null) return;
            // The rebuild afterwards removes the deleted item's row along with it.
            this.m_currentBill.BillWorkContentList.Remove(SelectedContent);
            this.ShowWorkContent(this.m_currentBill, this.m_editable);
        }

        /// <summary>
        /// 上移(-1)或下移(1)一位, 已在首/末位的不动; 移动后仍选中它
        /// </summary>
        private void Move(int step)
        {
            ResBillWorkContentEntity item = SelectedContent;
            List<ResBillWorkContentEntity> list = this.m_currentBill.BillWorkContentList;
            int index = list.IndexOf(item);
            // At the ends nothing moves; for example, with 3 items, index 2 and step +1 gives 3,
            // which is past the end.
            if (index < 0 || index + step < 0 || index + step >= list.Count) return;
            list.RemoveAt(index);
            // Removing first shifts later items down, so inserting at index + step lands
            // correctly; for example, [a,b,c] with index 0 and step +1 becomes [b,a,c].
            list.Insert(index + step, item);
            this.ShowWorkContent(this.m_currentBill, this.m_editable);
            // Adding 1 for the header reselects the moved item after the rebuild.
            this.c0FlexGridExtendWorkContent.Row = index + step + 1;
        }

        private void c0FlexGridExtendWorkContent_AfterEdit(object sender, RowColEventArgs e)
        {
            ResBillWorkContentEntity item = this.c0FlexGridExtendWorkContent.Rows[e.Row].UserData as ResBillWorkContentEntity;
            if (item == null) return;
            // The displayed text is stored as the item's Name.
            item.Name = this.c0FlexGridExtendWorkContent.GetDataDisplay(e.Row, e.Col);
        }
    }
}
