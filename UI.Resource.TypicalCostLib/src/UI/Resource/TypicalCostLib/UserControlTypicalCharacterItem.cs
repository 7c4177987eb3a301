/*
 * Shows the characteristic items of one bill as name/value rows in a grid, and lets the user add,
 * delete, reorder and edit them through a context menu and cell edits. ShowCharacter must run
 * first: it stores the bill and the editable flag, then rebuilds the grid from the bill's item
 * list and tags each row with its item. Every menu handler and the after-edit handler changes the
 * bill's list or item in place, then calls ShowCharacter again to redraw, so the list holds the
 * data and the grid is only a view of it.
 */
using System;
using System.Data;
using System.Windows.Forms;

using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using C1.Win.C1FlexGrid;

using Base.CustomControls;

using Model.ResourceModel;

using UI.Project.CommonForm;

namespace UI.Resource.TypicalCostLib
{
    /// <summary>
    /// 特征项UserControl
    /// </summary>
    public class UserControlTypicalCharacterItem : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Panel panelWorkContent;
        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendCharacterItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripCharacterItem;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAdd;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDelete;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemMoveUp;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemMoveDown;

        /// <summary>
        /// Bill whose item list the handlers edit in place; it stays null until ShowCharacter is
        /// called.
        /// </summary>
        Model.ResourceModel.ResStandardDesignBillEntity m_currentBill = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The components container owns the context menu, so disposing it releases the menu
            // too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlTypicalCharacterItem));
            this.panelWorkContent = new System.Windows.Forms.Panel();
            this.c0FlexGridExtendCharacterItem = new Base.CustomControls.C0FlexGridExtend();
            this.contextMenuStripCharacterItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.panelWorkContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendCharacterItem)).BeginInit();
            this.contextMenuStripCharacterItem.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelWorkContent
            // 
            this.panelWorkContent.Controls.Add(this.c0FlexGridExtendCharacterItem);
            this.panelWorkContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelWorkContent.Location = new System.Drawing.Point(0, 0);
            this.panelWorkContent.Name = "panelWorkContent";
            this.panelWorkContent.Size = new System.Drawing.Size(556, 240);
            this.panelWorkContent.TabIndex = 0;
            // 
            // c0FlexGridExtendCharacterItem
            // 
            this.c0FlexGridExtendCharacterItem.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtendCharacterItem.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtendCharacterItem.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendCharacterItem.ColumnInfo = resources.GetString("c0FlexGridExtendCharacterItem.ColumnInfo");
            this.c0FlexGridExtendCharacterItem.ContextMenuStrip = this.contextMenuStripCharacterItem;
            this.c0FlexGridExtendCharacterItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendCharacterItem.ExtendLastCol = true;
            this.c0FlexGridExtendCharacterItem.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtendCharacterItem.IgnoreDiacritics = true;
            this.c0FlexGridExtendCharacterItem.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendCharacterItem.Name = "c0FlexGridExtendCharacterItem";
            this.c0FlexGridExtendCharacterItem.Rows.Count = 1;
            this.c0FlexGridExtendCharacterItem.Rows.DefaultSize = 20;
            this.c0FlexGridExtendCharacterItem.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.c0FlexGridExtendCharacterItem.Size = new System.Drawing.Size(556, 240);
            this.c0FlexGridExtendCharacterItem.StyleInfo = resources.GetString("c0FlexGridExtendCharacterItem.StyleInfo");
            this.c0FlexGridExtendCharacterItem.TabIndex = 1;
            this.c0FlexGridExtendCharacterItem.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendCharacterItem_AfterEdit);
            // 
            // contextMenuStripCharacterItem
            // 
            this.contextMenuStripCharacterItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemAdd,
            this.ToolStripMenuItemDelete,
            this.ToolStripMenuItemMoveUp,
            this.ToolStripMenuItemMoveDown});
            this.contextMenuStripCharacterItem.Name = "contextMenuStripWorkContent";
            this.contextMenuStripCharacterItem.Size = new System.Drawing.Size(95, 92);
            // 
            // ToolStripMenuItemAdd
            // 
            this.ToolStripMenuItemAdd.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemAdd.Image")));
            this.ToolStripMenuItemAdd.Name = "ToolStripMenuItemAdd";
            this.ToolStripMenuItemAdd.Size = new System.Drawing.Size(94, 22);
            this.ToolStripMenuItemAdd.Text = "新增";
            this.ToolStripMenuItemAdd.Click += new System.EventHandler(this.ToolStripMenuItemAdd_Click);
            // 
            // ToolStripMenuItemDelete
            // 
            this.ToolStripMenuItemDelete.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemDelete.Image")));
            this.ToolStripMenuItemDelete.Name = "ToolStripMenuItemDelete";
            this.ToolStripMenuItemDelete.Size = new System.Drawing.Size(94, 22);
            this.ToolStripMenuItemDelete.Text = "删除";
            this.ToolStripMenuItemDelete.Click += new System.EventHandler(this.ToolStripMenuItemDelete_Click);
            // 
            // ToolStripMenuItemMoveUp
            // 
            this.ToolStripMenuItemMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemMoveUp.Image")));
            this.ToolStripMenuItemMoveUp.Name = "ToolStripMenuItemMoveUp";
            this.ToolStripMenuItemMoveUp.Size = new System.Drawing.Size(94, 22);
            this.ToolStripMenuItemMoveUp.Text = "上移";
            this.ToolStripMenuItemMoveUp.Click += new System.EventHandler(this.ToolStripMenuItemMoveUp_Click);
            // 
            // ToolStripMenuItemMoveDown
            // 
            this.ToolStripMenuItemMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemMoveDown.Image")));
            this.ToolStripMenuItemMoveDown.Name = "ToolStripMenuItemMoveDown";
            this.ToolStripMenuItemMoveDown.Size = new System.Drawing.Size(94, 22);
            this.ToolStripMenuItemMoveDown.Text = "下移";
            this.ToolStripMenuItemMoveDown.Click += new System.EventHandler(this.ToolStripMenuItemMoveDown_Click);
            // 
            // UserControlCharacterItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelWorkContent);
            this.Name = "UserControlCharacterItem";
            this.Size = new System.Drawing.Size(556, 240);
            this.panelWorkContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendCharacterItem)).EndInit();
            this.contextMenuStripCharacterItem.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 是否可编辑
        /// </summary>
        private bool m_editable = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        public UserControlTypicalCharacterItem()
        {
            InitializeComponent();
        }


        /// <summary>
        /// 销毁事件处理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            // A window handle is also destroyed when it is recreated, so the handlers stay wired
            // unless the control is really being disposed.
            if (!this.Disposing)
            {
                return;
            }

            try
            {
                // Handlers are unhooked once the control is being disposed, and any failure here is ignored.
                this.c0FlexGridExtendCharacterItem.AfterEdit -= c0FlexGridExtendCharacterItem_AfterEdit;
                this.ToolStripMenuItemAdd.Click -= new System.EventHandler(this.ToolStripMenuItemAdd_Click);

                this.ToolStripMenuItemDelete.Click -= new System.EventHandler(this.ToolStripMenuItemDelete_Click);

                this.ToolStripMenuItemMoveUp.Click -= new System.EventHandler(this.ToolStripMenuItemMoveUp_Click);

                this.ToolStripMenuItemMoveDown.Click -= new System.EventHandler(this.ToolStripMenuItemMoveDown_Click);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 显示特征项信息
        /// </summary>
        /// <param name="billQuantity"></param>
        /// <param name="editable"></param>
        public void ShowCharacter(ResStandardDesignBillEntity billQuantity, bool editable = false)
        {
            m_currentBill = billQuantity;
            m_editable = editable;

            // Redrawing is suspended until EndUpdate, so the full rebuild appears as a single
            // change.
            c0FlexGridExtendCharacterItem.BeginUpdate();

            // Count 1 keeps only the fixed header row; data rows always start at index 1.
            c0FlexGridExtendCharacterItem.Rows.Count = 1;

            // With the header kept, row starts at 1. For a list [A, B], A goes to grid row 1 and B
            // to row 2.
            int row = c0FlexGridExtendCharacterItem.Rows.Count;

            foreach (ResBillCharacterItemEntity charItem in billQuantity.BillCharacterItemList)
            {
                c0FlexGridExtendCharacterItem.Rows.Count++;

                c0FlexGridExtendCharacterItem.Rows[row]["Name"] = charItem.CharacterName;
                c0FlexGridExtendCharacterItem.Rows[row]["Value"] = charItem.CharacterValue;
                // The item is stored on its row so the handlers can map the selected grid row back
                // to its list entry.
                c0FlexGridExtendCharacterItem.Rows[row].UserData = charItem;

                row++;
            }

            // The one flag controls both cell editing and the add/delete/move menu.
            c0FlexGridExtendCharacterItem.AllowEditing = editable;
            c0FlexGridExtendCharacterItem.ContextMenuStrip.Enabled = editable;
            c0FlexGridExtendCharacterItem.EndUpdate();
        }

        /// <summary>
        /// 菜单新增点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemAdd_Click(object sender, EventArgs e)
        {
            int rowIndex = -1;

            // Works from the row selected in the grid, not from the row the menu was opened on.
            if (c0FlexGridExtendCharacterItem.Row >= 0)
            {
                ResBillCharacterItemEntity tempCharacterItem = c0FlexGridExtendCharacterItem.Rows[c0FlexGridExtendCharacterItem.Row].UserData as ResBillCharacterItemEntity;

                // IndexOf gives -1 when the row holds no item, as with the header row. The new
                // item then goes to the end of the list.
                rowIndex = m_currentBill.BillCharacterItemList.IndexOf(tempCharacterItem);
            }
            else
            {
                rowIndex = -1;
            }

            ResBillCharacterItemEntity item = new ResBillCharacterItemEntity();

            if (rowIndex < 0)
            {
                m_currentBill.BillCharacterItemList.Add(item);
            }
            else
            {
                // Inserts after the selection. For [A, B] with A selected, rowIndex is 0 and the
                // list becomes [A, new, B].
                m_currentBill.BillCharacterItemList.Insert(rowIndex + 1, item);
            }
            ShowCharacter(m_currentBill, m_editable);
        }

        /// <summary>
        /// 菜单删除点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            if (c0FlexGridExtendCharacterItem.Row < 0)
            {
                return;
            }

            ResBillCharacterItemEntity tempQuality = c0FlexGridExtendCharacterItem.Rows[c0FlexGridExtendCharacterItem.Row].UserData as ResBillCharacterItemEntity;

            // The grid is rebuilt from the list afterwards, so the row disappears only because the
            // item is removed here.
            m_currentBill.BillCharacterItemList.Remove(tempQuality);

            ShowCharacter(m_currentBill, m_editable);
        }

        /// <summary>
        /// 菜单上移点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemMoveUp_Click(object sender, EventArgs e)
        {
            if (c0FlexGridExtendCharacterItem.Row < 0)
            {
                return;
            }

            ResBillCharacterItemEntity tempCharacterItem = c0FlexGridExtendCharacterItem.Rows[c0FlexGridExtendCharacterItem.Row].UserData as ResBillCharacterItemEntity;

            int rowIndex = m_currentBill.BillCharacterItemList.IndexOf(tempCharacterItem);

            // The first item cannot move higher, so it is left in place.
            if (rowIndex != 0)
            {
                // Insert first, then remove the old copy, which has shifted one place down. For
                // [A, B, C] moving B: Insert(0, B) gives [B, A, B, C], then RemoveAt(2) gives [B,
                // A, C].
                m_currentBill.BillCharacterItemList.Insert(rowIndex - 1, tempCharacterItem);

                m_currentBill.BillCharacterItemList.RemoveAt(rowIndex + 1);
            }

            ShowCharacter(m_currentBill, m_editable);
        }

        /// <summary>
        /// 菜单下移点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemMoveDown_Click(object sender, EventArgs e)
        {
            if (c0FlexGridExtendCharacterItem.Row < 0)
            {
                return;
            }

            ResBillCharacterItemEntity tempCharacterItem = c0FlexGridExtendCharacterItem.Rows[c0FlexGridExtendCharacterItem.Row].UserData as ResBillCharacterItemEntity;

            int rowIndex = m_currentBill.BillCharacterItemList.IndexOf(tempCharacterItem);

            // Skips a last item, which cannot move lower, and an item not found in the list.
            if (rowIndex >= 0 && rowIndex != m_currentBill.BillCharacterItemList.Count - 1)
            {
                // Remove first, then insert one place further on. For [A, B, C] moving B:
                // RemoveAt(1) gives [A, C], then Insert(2, B) gives [A, C, B].
                m_currentBill.BillCharacterItemList.RemoveAt(rowIndex);

                m_currentBill.BillCharacterItemList.Insert(rowIndex + 1, tempCharacterItem);
            }

            ShowCharacter(m_currentBill, m_editable);
        }

        /// <summary>
        /// 单元格编辑后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c0FlexGridExtendCharacterItem_AfterEdit(object sender, RowColEventArgs e)
        {
            if (c0FlexGridExtendCharacterItem.Row < 0)
            {
                return;
            }
            ResBillCharacterItemEntity tempCharacterItem = c0FlexGridExtendCharacterItem.Rows[c0FlexGridExtendCharacterItem.Row].UserData as ResBillCharacterItemEntity;

            // Reads the edited cell's displayed text, so the item stores a string whatever the
            // cell holds.
            string strValue = c0FlexGridExtendCharacterItem.GetDataDisplay(e.Row, e.Col);

            // The column is picked by its caption: a cell under the 特征值 caption sets the value,
            // and a cell under any other column sets the name.
            if (c0FlexGridExtendCharacterItem.Cols[c0FlexGridExtendCharacterItem.Col].Caption == "特征值")
            {
                tempCharacterItem.CharacterValue = strValue;
            }
            else
            {
                tempCharacterItem.CharacterName = strValue;
            }

            // Rebuilding redraws the grid from the item just written, so the grid shows what was
            // stored.
            ShowCharacter(m_currentBill, m_editable);
        }
    }
}
