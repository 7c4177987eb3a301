/*
 * Shows the character items of a bill or single-fee quantity in a flex grid and, when editable,
 * lets the user add, delete, reorder and edit them. ShowCharacter stores the quantity and
 * editability, then rebuilds every data row from the entity's item list and tags each row with its
 * item. The context-menu handlers and the after-edit handler change that same list in place, then
 * call ShowCharacter again to redraw. Handlers attached in InitializeComponent are detached when
 * the window handle is destroyed.
 */
using Base.BaseData;
using Model.ResourceModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace UI.Resource.StandardDesignLib
{
	public class UserControlCharacterItem : UserControl
	{
		/// <summary>
		/// Quantity currently shown; stays null until ShowCharacter accepts a bill or single-fee
		/// quantity, and every handler works on it.
		/// </summary>
		private ResQuantityBaseEntity m_currentQuantity = null;
		private Panel panelWorkContent;
		private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendCharacterItem;
		private ContextMenuStrip contextMenuStripCharacterItem;
		private ToolStripMenuItem ToolStripMenuItemAdd;
		private ToolStripMenuItem ToolStripMenuItemDelete;
		private ToolStripMenuItem ToolStripMenuItemMoveUp;
		private ToolStripMenuItem ToolStripMenuItemMoveDown;
		/// <summary>
		/// Returns the entity's own list, so Add, Insert and Remove change the quantity directly;
		/// with no quantity a new empty list is returned each call and changes to it are lost.
		/// </summary>
		private List<ResBillCharacterItemEntity> BillCharacterItemList
		{
			get
			{
				if(m_currentQuantity != null)
				{
					if (m_currentQuantity.GetQuantityType() == DefineEnum.QuantityType.BILL)
					{
						ResStandardDesignBillEntity sdBill = m_currentQuantity as ResStandardDesignBillEntity;
						return sdBill.BillCharacterItemList;
					}else if(m_currentQuantity.GetQuantityType() == DefineEnum.QuantityType.SINGLEFEE)
					{
						ResSingleFeeQuantityEntity  sf = m_currentQuantity as ResSingleFeeQuantityEntity;
						return sf.BillCharacterItemList;
					}
				}
				return new List<ResBillCharacterItemEntity>();
			}
		}
		/// <summary>
		/// Kept so the handlers can redraw with the same editability.
		/// </summary>
		private bool m_editable = false;
		private IContainer components = null;

		public UserControlCharacterItem()
		{
			InitializeComponent();
		}

		public void ShowCharacter( ResQuantityBaseEntity baseQuantity , bool editable = false)
		{
			// Null or any other quantity type returns early, leaving the previous quantity and
			// grid unchanged.
			if (baseQuantity == null)return;
			if (baseQuantity.GetQuantityType() != DefineEnum.QuantityType.SINGLEFEE
				&& baseQuantity.GetQuantityType() != DefineEnum.QuantityType.BILL)
			{
				return;
			}
			this.m_currentQuantity = baseQuantity;
			this.m_editable = editable;
			this.c0FlexGridExtendCharacterItem.BeginUpdate();
			// Keeping one row keeps the header and drops all data rows; items then fill rows from
			// 1, so three items use rows 1 to 3 and Count ends at 4.
			this.c0FlexGridExtendCharacterItem.Rows.Count = 1;
			int irow = this.c0FlexGridExtendCharacterItem.Rows.Count;
			foreach (var billCharacterItem in BillCharacterItemList)
			{
				this.c0FlexGridExtendCharacterItem.Rows.Count += 1;
				this.c0FlexGridExtendCharacterItem.Rows[irow]["Name"] = billCharacterItem.CharacterName;
				this.c0FlexGridExtendCharacterItem.Rows[irow]["Value"] = billCharacterItem.CharacterValue;
				// Links the row to its item; the handlers map the selected row back to a list
				// index through this.
				this.c0FlexGridExtendCharacterItem.Rows[irow].UserData = billCharacterItem;
				irow++;
			}
			this.c0FlexGridExtendCharacterItem.AllowEditing = editable;
			this.c0FlexGridExtendCharacterItem.ContextMenuStrip.Enabled = editable;

			this.c0FlexGridExtendCharacterItem.EndUpdate();
		}

		private void ToolStripMenuItemAdd_Click(object sender, EventArgs e)
		{
			int iIndex = -1;
			// A selected row with no item gives index -1 and the new item is appended; otherwise
			// it goes right after the selected item, so a selection at index 2 puts it at index 3.
			if (this.c0FlexGridExtendCharacterItem.Row >= 0)
			{ 
				var billCharacterItem = this.c0FlexGridExtendCharacterItem.Rows[this.c0FlexGridExtendCharacterItem.Row].UserData as ResBillCharacterItemEntity;
				iIndex = BillCharacterItemList.IndexOf(billCharacterItem);
			}
			ResBillCharacterItemEntity itemBill = new ResBillCharacterItemEntity();
			if (iIndex < 0)
			{
				BillCharacterItemList.Add(itemBill);
			}
			else
			{
				BillCharacterItemList.Insert(iIndex +1, itemBill);
			}
			this.ShowCharacter(m_currentQuantity, this.m_editable);
		}

		private void ToolStripMenuItemDelete_Click(object sender, EventArgs e)
		{
			if ( this.c0FlexGridExtendCharacterItem.Row < 0) return;
			var billCharacterItem = this.c0FlexGridExtendCharacterItem.Rows[this.c0FlexGridExtendCharacterItem.Row].UserData as ResBillCharacterItemEntity;
			 // Removes by reference; nothing happens if the item is not in the list.
			 BillCharacterItemList.Remove(billCharacterItem);
			this.ShowCharacter(m_currentQuantity, this.m_editable);
		}

		private void ToolStripMenuItemMoveUp_Click(object sender, EventArgs e)
		{
			if (this.c0FlexGridExtendCharacterItem.Row < 0) return;
			var billCharacterItem = this.c0FlexGridExtendCharacterItem.Rows[this.c0FlexGridExtendCharacterItem.Row].UserData as ResBillCharacterItemEntity;
			int iIndex = BillCharacterItemList.IndexOf(billCharacterItem);
			if (iIndex > 0)
			{ 
				// Inserting first shifts the original one place down, so it is removed at iIndex +
				// 1: for [A,B,C] moving B gives [B,A,B,C], then [B,A,C].
				BillCharacterItemList.Insert(iIndex -1, billCharacterItem);
				BillCharacterItemList.RemoveAt(iIndex + 1);
			}
			this.ShowCharacter(m_currentQuantity, this.m_editable);
		}

		private void ToolStripMenuItemMoveDown_Click(object sender, EventArgs e)
		{
			if (this.c0FlexGridExtendCharacterItem.Row < 0) return;
			var billCharacterItem = this.c0FlexGridExtendCharacterItem.Rows[this.c0FlexGridExtendCharacterItem.Row].UserData as ResBillCharacterItemEntity;
			int iIndex = BillCharacterItemList.IndexOf(billCharacterItem);
			// The last item or an item not in the list stays put; for [A,B,C] moving A gives
			// [B,C], then [B,A,C].
			if (iIndex >= 0 && iIndex != BillCharacterItemList.Count -1)
			{
				BillCharacterItemList.RemoveAt(iIndex);
				BillCharacterItemList.Insert(iIndex + 1,billCharacterItem);
			}
			this.ShowCharacter(m_currentQuantity, this.m_editable);
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);

			try
			{ 
				// Detaches every handler wired in InitializeComponent; any exception is swallowed.
				this.c0FlexGridExtendCharacterItem.AfterEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendCharacterItem_AfterEdit);
				this.ToolStripMenuItemAdd.Click -= new System.EventHandler(this.ToolStripMenuItemAdd_Click);
				this.ToolStripMenuItemDelete.Click -= new System.EventHandler(this.ToolStripMenuItemDelete_Click);
				this.ToolStripMenuItemMoveUp.Click -= new System.EventHandler(this.ToolStripMenuItemMoveUp_Click);
				this.ToolStripMenuItemMoveDown.Click -= new System.EventHandler(this.ToolStripMenuItemMoveDown_Click);
			}
			catch (Exception)
			{}
		}

		private void c0FlexGridExtendCharacterItem_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			if (this.c0FlexGridExtendCharacterItem.Row < 0) return;
			var billCharacterItem = this.c0FlexGridExtendCharacterItem.Rows[this.c0FlexGridExtendCharacterItem.Row].UserData as ResBillCharacterItemEntity;
			// Text comes from the edited cell, but the target item comes from the current row, and
			// the current column's caption decides whether the value or the name is set.
			string sValue = this.c0FlexGridExtendCharacterItem.GetDataDisplay(e.Row,e.Col);
			if (this.c0FlexGridExtendCharacterItem.Cols[this.c0FlexGridExtendCharacterItem.Col].Caption == "特征值")
			{ 
				 billCharacterItem.CharacterValue = sValue;
			}
			else
			{
				billCharacterItem.CharacterName = sValue;
			}
			// Redraws so the grid matches the changed item.
			this.ShowCharacter(m_currentQuantity, this.m_editable);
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlCharacterItem));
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
			this.c0FlexGridExtendCharacterItem.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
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
	}
}
