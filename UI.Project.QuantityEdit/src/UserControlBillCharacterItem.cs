/*
 * Shows and edits the feature rows (name and value) of one quantity item in a grid, with a context
 * menu to add, delete, move, copy, paste, clear and batch-copy them. InitControl rebuilds the grid
 * from the item's CharacterItemList and stores each entity in its row's UserData, which the
 * handlers later read back. For ITEMBILL items the handlers change the list directly and call
 * InitControl again; for other types they raise events, and the subscriber must apply the change
 * and refresh. FocusedCharacterItem carries the row to keep in focus across these rebuilds, and
 * m_oldValue carries a cell's text from BeforeEdit to AfterEdit.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;
using Base.CustomControls;
using Business.CalculateQuantity;
using C1.Win.C1FlexGrid;
using Model.ProjectModel;
using UI.Project.QuantityEdit;

#endregion

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// Hosts one grid filled per item by InitControl; the handlers below assume InitControl has
    /// been called with a non-null item before any menu action runs.
    /// </summary>
    public class UserControlBillCharacterItem : UserControl
    {
        /// <summary>
        /// Holds a hidden column 0, then CharacterName and CharacterValue, plus one fixed header
        /// row that InitControl keeps while clearing data rows.
        /// </summary>
        private C0FlexGridExtend C0FlexGridCharacterItem;
        private ContextMenuStrip contextMenuStripCharacterItem;
        private ToolStripMenuItem ToolStripMenuItemAdd;
        private ToolStripMenuItem ToolStripMenuItemDelete;
        private ToolStripMenuItem ToolStripMenuItemMoveUp;
        private ToolStripMenuItem ToolStripMenuItemMoveDown;
        private ToolStripMenuItem ToolStripMenuItemMoveToBill;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem ToolStripMenuItemCopy;
        private ToolStripMenuItem ToolStripMenuItemPaste;
        private ToolStripMenuItem ToolStripMenuItemClearAll;

        #region 重写

        /// <summary>
        /// Disposes the designer container, which owns the context menu, before the base control is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region 成员变量以及属性

        /// <summary>
        /// Raised for single-row ADD, MOVEUP and MOVEDOWN on non-ITEMBILL items; newCharacterItem
        /// is set only for ADD, and curCharacterItem may be null when no data row is current.
        /// </summary>
        public delegate void BillCharacterItemHandle(UserControlBillWorkContent.BillOperation operation, BillCharacterItemEntity curCharacterItem, BillCharacterItemEntity newCharacterItem = null);

        public event BillCharacterItemHandle BillCharacterItemEvent;


        /// <summary>
        /// Raised with the DELETE operation and every selected row's entity when the item is not an
        /// ITEMBILL.
        /// </summary>
        public delegate void BillCharacterItemBatChHandle(UserControlBillWorkContent.BillOperation operation, List<BillCharacterItemEntity> curCharacterItems);

        public event BillCharacterItemBatChHandle BillCharacterItemBatchEvent;

        /// <summary>
        /// Raised by the clear-all action with a temporary catalog that groups the project's build,
        /// install and backout tables.
        /// </summary>
        public delegate void BillItemBatchHandle(UserControlBillWorkContent.BillOperation operation,
                                                 CatalogEntity catalog);

        public event BillItemBatchHandle BillItemBatchEvent;

        /// <summary>
        /// Receives "CharacterValue" or "CharacterName" as flag, the new display text, the text
        /// captured in BeforeEdit, and the edited row's entity.
        /// </summary>
        public delegate void CharacterItemValueChangeHandle(string flag, string value, string oldValue,
                                                            BillCharacterItemEntity curCharacterItem);

        public event CharacterItemValueChangeHandle BillCharacterValueChangeEvent;

        /// <summary>
        /// Receives the current row's entity (may be null) and the entities read from the shared
        /// feature storage, for the subscriber to insert.
        /// </summary>
        public delegate void CharacterItemPasteHandle(BillCharacterItemEntity curCharacterItem,
                                                      List<BillCharacterItemEntity> qtyListOriginal);

        public event CharacterItemPasteHandle BillCharacterPasteEvent;

        /// <summary>
        /// 当前清单
        /// </summary>
        private QuantityBaseEntity m_currentBill;

        /// <summary>
        /// Owned by the designer and released in Dispose.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// 当前界面能否编辑
        /// </summary>
        public bool UIEnable = true;

        /// <summary>
        /// 变更前值
        /// </summary>
        private string m_oldValue = "";

        /// <summary>
        /// 当前所在项目特征
        /// </summary>

        public BillCharacterItemEntity FocusedCharacterItem = null;

        #endregion

        #region 构造函数

        /// <summary>
        /// 本类构造函数
        /// </summary>
        public UserControlBillCharacterItem()
        {
            InitializeComponent();
            C0FlexGridCharacterItem.ContextMenuStrip = contextMenuStripCharacterItem;
            C0FlexGridCharacterItem.BeforeEdit += C0FlexGridCharacterItem_BeforeEdit;
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="bill"></param>
        public void InitControl(QuantityBaseEntity bill)
        {
            m_currentBill = bill;
            C0FlexGridCharacterItem.BeginInit();
            // Setting the count to 1 drops every data row and keeps only the header, so each call
            // rebuilds the rows from scratch.
            C0FlexGridCharacterItem.Rows.Count = 1;
            if (null == m_currentBill)
            {
                C0FlexGridCharacterItem.EndInit();
                // With no item loaded the menu is disabled, which keeps the handlers from running
                // against a null m_currentBill.
                contextMenuStripCharacterItem.Enabled = false;
            }
            else
            {
                contextMenuStripCharacterItem.Enabled = true;
                List<BillCharacterItemEntity> characterItem = null;
                // BILL and ITEMBILL are cast to their own types; any other type is treated as
                // SingleFeeEntity.
                if (bill.TypeID == DefineEnum.QuantityType.BILL) //清单特征
                {
                    characterItem = (bill as BillEntity).CharacterItemList;
                }
                    //增加单价措施清单为创建清单的子级特征获取方式。
                else if (bill.TypeID == DefineEnum.QuantityType.ITEMBILL) //单价措施清单同清单特征
                {
                    characterItem = (bill as ItemBillEntity).CharacterItemList;
                }
                else
                {
                    characterItem = (bill as SingleFeeEntity).CharacterItemList;
                }

                foreach (BillCharacterItemEntity entity in characterItem)
                {
                    // Appends at the current end, so grid rows follow list order, starting at row
                    // 1 below the header.
                    var item = C0FlexGridCharacterItem.Rows.Insert(C0FlexGridCharacterItem.Rows.Count);

                    item["CharacterName"] = entity.CharacterName;
                    item["CharacterValue"] = entity.CharacterValue;
                    // Row UserData is how every handler maps a grid row back to its entity.
                    item.UserData = entity;
                }
                // Editing is allowed only when the item is editable, UIEnable is true, and the
                // item is not settlement-locked; if any of these fails, the grid is read-only.
                C0FlexGridCharacterItem.AllowEditing = bill.Editable&&UIEnable&&!bill.IsSettlementLock;
                // This is the same menu enabled two branches above, since the constructor assigned
                // it to the grid, so this line decides its final state.
                C0FlexGridCharacterItem.ContextMenuStrip.Enabled = bill.Editable && UIEnable&&!bill.IsSettlementLock;
                C0FlexGridCharacterItem.EndInit();
                if (null != FocusedCharacterItem)
                {
                    // Called after EndInit, when the rebuilt rows exist, to look up the row
                    // holding FocusedCharacterItem.
                    C0FlexGridExtend.FindRowByUserData(C0FlexGridCharacterItem, FocusedCharacterItem);
                }
            }
        }

        #endregion

        #region 组件设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlBillCharacterItem));
            this.C0FlexGridCharacterItem = new Base.CustomControls.C0FlexGridExtend();
            this.contextMenuStripCharacterItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemMoveToBill = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemClearAll = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.C0FlexGridCharacterItem)).BeginInit();
            this.contextMenuStripCharacterItem.SuspendLayout();
            this.SuspendLayout();
            // 
            // C0FlexGridCharacterItem
            // 
            this.C0FlexGridCharacterItem.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.C0FlexGridCharacterItem.BackColor = System.Drawing.Color.White;
            this.C0FlexGridCharacterItem.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.C0FlexGridCharacterItem.ColumnInfo = "3,1,0,0,0,100,Columns:0{Width:28;Visible:False;}\t1{Width:306;Name:\"CharacterName\"" +
    ";Caption:\"项目特征\";Style:\"TextAlign:LeftCenter;\";}\t2{Name:\"CharacterValue\";Caption" +
    ":\"特征值\";Style:\"TextAlign:LeftCenter;\";}\t";
            this.C0FlexGridCharacterItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.C0FlexGridCharacterItem.ExtendLastCol = true;
            this.C0FlexGridCharacterItem.Font = new System.Drawing.Font("宋体", 9F);
            this.C0FlexGridCharacterItem.Location = new System.Drawing.Point(0, 0);
            this.C0FlexGridCharacterItem.Name = "C0FlexGridCharacterItem";
            this.C0FlexGridCharacterItem.Rows.Count = 1;
            this.C0FlexGridCharacterItem.Rows.DefaultSize = 20;
            this.C0FlexGridCharacterItem.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.MultiRange;
            this.C0FlexGridCharacterItem.ShowCellLabels = true;
            this.C0FlexGridCharacterItem.Size = new System.Drawing.Size(460, 400);
            this.C0FlexGridCharacterItem.StyleInfo = resources.GetString("C0FlexGridCharacterItem.StyleInfo");
            this.C0FlexGridCharacterItem.TabIndex = 1;
            this.C0FlexGridCharacterItem.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.C0FlexGridCharacterItem_AfterEdit);
            // 
            // contextMenuStripCharacterItem
            // 
            this.contextMenuStripCharacterItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemAdd,
            this.ToolStripMenuItemDelete,
            this.toolStripSeparator1,
            this.ToolStripMenuItemMoveUp,
            this.ToolStripMenuItemMoveDown,
            this.toolStripSeparator2,
            this.ToolStripMenuItemClearAll,
            this.ToolStripMenuItemMoveToBill,
            this.ToolStripMenuItemCopy,
            this.ToolStripMenuItemPaste});
            this.contextMenuStripCharacterItem.Name = "contextMenuStripWorkContent";
            this.contextMenuStripCharacterItem.Size = new System.Drawing.Size(197, 214);
            // 
            // ToolStripMenuItemAdd
            // 
            this.ToolStripMenuItemAdd.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemAdd.Image")));
            this.ToolStripMenuItemAdd.Name = "ToolStripMenuItemAdd";
            this.ToolStripMenuItemAdd.Size = new System.Drawing.Size(196, 22);
            this.ToolStripMenuItemAdd.Text = "新增";
            this.ToolStripMenuItemAdd.Click += new System.EventHandler(this.ToolStripMenuItemAdd_Click);
            // 
            // ToolStripMenuItemDelete
            // 
            this.ToolStripMenuItemDelete.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemDelete.Image")));
            this.ToolStripMenuItemDelete.Name = "ToolStripMenuItemDelete";
            this.ToolStripMenuItemDelete.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.D)));
            this.ToolStripMenuItemDelete.Size = new System.Drawing.Size(196, 22);
            this.ToolStripMenuItemDelete.Text = "删除";
            this.ToolStripMenuItemDelete.Click += new System.EventHandler(this.ToolStripMenuItemDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(193, 6);
            // 
            // ToolStripMenuItemMoveUp
            // 
            this.ToolStripMenuItemMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemMoveUp.Image")));
            this.ToolStripMenuItemMoveUp.Name = "ToolStripMenuItemMoveUp";
            this.ToolStripMenuItemMoveUp.Size = new System.Drawing.Size(196, 22);
            this.ToolStripMenuItemMoveUp.Text = "上移";
            this.ToolStripMenuItemMoveUp.Click += new System.EventHandler(this.ToolStripMenuItemMoveUp_Click);
            // 
            // ToolStripMenuItemMoveDown
            // 
            this.ToolStripMenuItemMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemMoveDown.Image")));
            this.ToolStripMenuItemMoveDown.Name = "ToolStripMenuItemMoveDown";
            this.ToolStripMenuItemMoveDown.Size = new System.Drawing.Size(196, 22);
            this.ToolStripMenuItemMoveDown.Text = "下移";
            this.ToolStripMenuItemMoveDown.Click += new System.EventHandler(this.ToolStripMenuItemMoveDown_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(193, 6);
            // 
            // ToolStripMenuItemMoveToBill
            // 
            this.ToolStripMenuItemMoveToBill.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemMoveToBill.Image")));
            this.ToolStripMenuItemMoveToBill.Name = "ToolStripMenuItemMoveToBill";
            this.ToolStripMenuItemMoveToBill.Size = new System.Drawing.Size(196, 22);
            this.ToolStripMenuItemMoveToBill.Text = "复制全部特征到...";
            this.ToolStripMenuItemMoveToBill.Click += new System.EventHandler(this.ToolStripMenuItemMoveToBill_Click);
            // 
            // ToolStripMenuItemCopy
            // 
            this.ToolStripMenuItemCopy.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemCopy.Image")));
            this.ToolStripMenuItemCopy.Name = "ToolStripMenuItemCopy";
            this.ToolStripMenuItemCopy.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.C)));
            this.ToolStripMenuItemCopy.Size = new System.Drawing.Size(196, 22);
            this.ToolStripMenuItemCopy.Text = "复制";
            this.ToolStripMenuItemCopy.Click += new System.EventHandler(this.ToolStripMenuItemCopy_Click);
            // 
            // ToolStripMenuItemPaste
            // 
            this.ToolStripMenuItemPaste.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemPaste.Image")));
            this.ToolStripMenuItemPaste.Name = "ToolStripMenuItemPaste";
            this.ToolStripMenuItemPaste.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.V)));
            this.ToolStripMenuItemPaste.Size = new System.Drawing.Size(196, 22);
            this.ToolStripMenuItemPaste.Text = "粘贴";
            this.ToolStripMenuItemPaste.Click += new System.EventHandler(this.ToolStripMenuItemPaste_Click);
            // 
            // ToolStripMenuItemClearAll
            // 
            this.ToolStripMenuItemClearAll.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemClearAll.Image")));
            this.ToolStripMenuItemClearAll.Name = "ToolStripMenuItemClearAll";
            this.ToolStripMenuItemClearAll.Size = new System.Drawing.Size(196, 22);
            this.ToolStripMenuItemClearAll.Text = "清空所有清单项目特征";
            this.ToolStripMenuItemClearAll.Click += new System.EventHandler(this.ToolStripMenuItemClearAll_Click);
            // 
            // UserControlBillCharacterItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.C0FlexGridCharacterItem);
            this.Name = "UserControlBillCharacterItem";
            this.Size = new System.Drawing.Size(460, 400);
            ((System.ComponentModel.ISupportInitialize)(this.C0FlexGridCharacterItem)).EndInit();
            this.contextMenuStripCharacterItem.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #region 私有方法
        /// <summary>
        /// 新增特征
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemAdd_Click(object sender, EventArgs e)
        {
            BillCharacterItemEntity curCharacterItem = null;
            // Row 0 is the header, so only rows 1 and up can give a current entity; otherwise the
            // new item has no anchor.
            if (C0FlexGridCharacterItem.Row > 0)
            {
                curCharacterItem = C0FlexGridCharacterItem.Rows[C0FlexGridCharacterItem.Row].UserData as
                                   BillCharacterItemEntity;
            }
            BillCharacterItemEntity newCharacterItem = new BillCharacterItemEntity();
            // Set before the list change and rebuild so InitControl can locate the new row.
            FocusedCharacterItem = newCharacterItem;
            if (m_currentBill.TypeID == DefineEnum.QuantityType.ITEMBILL) //单价措施项目
            {
                ItemBillEntity itemBillObject = m_currentBill as ItemBillEntity;
                int curIndex = 0;
                // With an anchor in the list the new item goes right after it, for example anchor
                // at index 2 gives new index 3; without one it is appended.
                if (itemBillObject.CharacterItemList.Contains(curCharacterItem))
                {
                    curIndex = itemBillObject.CharacterItemList.IndexOf(curCharacterItem);
                    itemBillObject.CharacterItemList.InsertAt(curIndex + 1, newCharacterItem);
                }
                else
                {
                    itemBillObject.CharacterItemList.Add(newCharacterItem);
                }

                InitControl(m_currentBill);
            }
            else
            {
                if (null != BillCharacterItemEvent)
                {
                    BillCharacterItemEvent.Invoke(UserControlBillWorkContent.BillOperation.ADD, curCharacterItem,
                                                  newCharacterItem);
                }
            }
        }


        /// <summary>
        /// 删除特征
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            // Only a negative Row, meaning no current cell, ends the action; the entities come
            // from every selected row, not just the current one.
            if (C0FlexGridCharacterItem.Row < 0)
            {
                return;
            }
            List<BillCharacterItemEntity> curCharacterItems = new List<BillCharacterItemEntity>();
            for (int i = C0FlexGridCharacterItem.Rows.Fixed; i < C0FlexGridCharacterItem.Rows.Count; i++)
            {
                Row curRow = C0FlexGridCharacterItem.Rows[i];
                object tagData = curRow.UserData;
                // Skips selected rows without an entity, such as the header.
                if (curRow.Selected && (tagData as BillCharacterItemEntity) != null)
                {
                    curCharacterItems.Add(tagData as BillCharacterItemEntity);
                }
            }

            // Cleared because the focused entity may be among those removed.
            FocusedCharacterItem = null;

            // ITEMBILL rows are removed one by one from the item's list; entities not found in it
            // are ignored.
            if (m_currentBill.TypeID == DefineEnum.QuantityType.ITEMBILL) //单价措施清单直接增删
            {
                ItemBillEntity itemBillObject = m_currentBill as ItemBillEntity;
                for (int i = 0; i < curCharacterItems.Count; i++)
                {
                    if (itemBillObject.CharacterItemList.Contains(curCharacterItems[i]))
                    {
                        itemBillObject.CharacterItemList.Remove(curCharacterItems[i]);
                    }
                }
                InitControl(m_currentBill);
            }
            else
            {
                // No event is raised when no selected row held an entity.
                if (curCharacterItems.Count > 0)
                {
                    BillCharacterItemBatchEvent.Invoke(UserControlBillWorkContent.BillOperation.DELETE, curCharacterItems);
                }
            }
        }
        /// <summary>
        /// 上移特征
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemMoveUp_Click(object sender, EventArgs e)
        {
            if (C0FlexGridCharacterItem.Row < 0)
            {
                return;
            }
            BillCharacterItemEntity curCharacterItem =
                C0FlexGridCharacterItem.Rows[C0FlexGridCharacterItem.Row].UserData as BillCharacterItemEntity;
            FocusedCharacterItem = curCharacterItem;

            if (m_currentBill.TypeID == DefineEnum.QuantityType.ITEMBILL)
            {
                ItemBillEntity itemBillObject = m_currentBill as ItemBillEntity;
                if (itemBillObject.CharacterItemList.Contains(curCharacterItem))
                {
                    int currentId = itemBillObject.CharacterItemList.IndexOf(curCharacterItem);
                    // Index 0 is left in place; for [A,B,C] with B at 1, RemoveAt(1) gives [A,C]
                    // and Insert(0,B) gives [B,A,C].
                    if (0 < currentId && itemBillObject.CharacterItemList.Count > currentId)
                    {
                        itemBillObject.CharacterItemList.RemoveAt(currentId);
                        itemBillObject.CharacterItemList.Insert(currentId - 1, curCharacterItem);
                    }
                }
                // Rebuilds even when nothing moved, so the grid always matches the list.
                InitControl(m_currentBill);
            }
            else
            {
                if (null != BillCharacterItemEvent)
                {
                    BillCharacterItemEvent.Invoke(UserControlBillWorkContent.BillOperation.MOVEUP, curCharacterItem, null);
                }
            }
        }

        /// <summary>
        /// 下移特征
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemMoveDown_Click(object sender, EventArgs e)
        {
            if (C0FlexGridCharacterItem.Row < 0)
            {
                return;
            }
            BillCharacterItemEntity curCharacterItem =
                C0FlexGridCharacterItem.Rows[C0FlexGridCharacterItem.Row].UserData as BillCharacterItemEntity;
            FocusedCharacterItem = curCharacterItem;

            if (m_currentBill.TypeID == DefineEnum.QuantityType.ITEMBILL)
            {
                ItemBillEntity itemBillObject = m_currentBill as ItemBillEntity;
                if (itemBillObject.CharacterItemList.Contains(curCharacterItem))
                {
                    int currentId = itemBillObject.CharacterItemList.IndexOf(curCharacterItem);
                    // The last item stays put; for [A,B,C] with B at 1, 1 < 2 so RemoveAt(1) gives
                    // [A,C] and Insert(2,B) gives [A,C,B].
                    if (currentId < itemBillObject.CharacterItemList.Count - 1)
                    {
                        itemBillObject.CharacterItemList.RemoveAt(currentId);
                        itemBillObject.CharacterItemList.Insert(currentId + 1, curCharacterItem);
                    }
                }
                InitControl(m_currentBill);
            }
            else
            {
                if (null != BillCharacterItemEvent)
                {
                    BillCharacterItemEvent.Invoke(UserControlBillWorkContent.BillOperation.MOVEDOWN, curCharacterItem, null);
                }
            }
        }

        /// <summary>
        /// Sends a copy of all of this item's features to other items chosen in
        /// FormBatchSetBillCharacter.
        /// </summary>
        private void ToolStripMenuItemMoveToBill_Click(object sender, EventArgs e)
        {
            if (m_currentBill == null)
            {
                PopMessage.PopupMessage("不能设置项目特质，请选择清单后再进行设置！");
                return;
            }
            List<QuantityBaseEntity> qtyListOriginal = null;
            List<BillCharacterItemEntity> characteritems = null;
            // BILL and SINGLEFEE items draw their targets from the project's bills and single
            // fees, while ITEMBILL items draw theirs from the ITEMBILL children of ItemBillTable.
            if (m_currentBill.TypeID == DefineEnum.QuantityType.BILL)
            {
                characteritems = (m_currentBill as BillEntity).CharacterItemList.Clone();
                qtyListOriginal = m_currentBill.Project.GetBillAndSingleFee();
            }
            else if (m_currentBill.TypeID == DefineEnum.QuantityType.SINGLEFEE)
            {
                characteritems = (m_currentBill as SingleFeeEntity).CharacterItemList.Clone();
                qtyListOriginal = m_currentBill.Project.GetBillAndSingleFee();
            }
            else if (m_currentBill.TypeID == DefineEnum.QuantityType.ITEMBILL)
            {
                characteritems = (m_currentBill as ItemBillEntity).CharacterItemList.Clone();
                qtyListOriginal = m_currentBill.Project.ItemBillTable.GetChildrenByType(DefineEnum.QuantityType.ITEMBILL);
            }
            // The source item is removed so it is not offered as a target for its own features.
            qtyListOriginal.Remove(m_currentBill);
            FormBatchSetBillCharacter dlg = new FormBatchSetBillCharacter(qtyListOriginal, true, characteritems, null);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                PopMessage.PopupMessage("批量设置清单项目特征成功！");
            }
        }

        private void ToolStripMenuItemCopy_Click(object sender, EventArgs e)
        {
            // STORE_BILLCHARACTER is the shared slot that the paste handler reads; it is emptied
            // first, so each copy replaces the earlier one.
            DataStorageItem replaceStorageItem = DataStorageManage.GetDataStorage(DataStorageManage.STORE_BILLCHARACTER);
            replaceStorageItem.Storages.RemoveAll();
            foreach (Row curRow in C0FlexGridCharacterItem.Rows.Selected)
            {
                if (curRow.UserData == null)
                {
                    continue;
                }
                // Stores clones keyed by their StorageGuid rather than the row entities
                // themselves.
                var tempEntity = (curRow.UserData as BillCharacterItemEntity).Clone() as BillCharacterItemEntity;
                replaceStorageItem.Storages.AddData(tempEntity.StorageGuid, tempEntity);
            }
        }

        private void ToolStripMenuItemPaste_Click(object sender, EventArgs e)
        {
            BillCharacterItemEntity curCharacterItem = null;
            // As in the add handler, only rows 1 and up give an anchor entity.
            if (C0FlexGridCharacterItem.Row > 0)
            {
                curCharacterItem = C0FlexGridCharacterItem.Rows[C0FlexGridCharacterItem.Row].UserData as
                                   BillCharacterItemEntity;
            }
            DataStorageItem dataStorageItem = DataStorageManage.GetDataStorage(DataStorageManage.STORE_BILLCHARACTER);
            List<BillCharacterItemEntity> replaceQty = QuantityEditCommon.GetCharacterItemStorageData(dataStorageItem);
            if (replaceQty.Count > 0)
            {
                // Focus goes to the last pasted entity, or stays on the anchor when nothing was
                // stored.
                FocusedCharacterItem = replaceQty[replaceQty.Count - 1];
            }
            else
            {
                FocusedCharacterItem = curCharacterItem;
            }

            if (m_currentBill.TypeID == DefineEnum.QuantityType.ITEMBILL)//单价措施项目
            {
                ItemBillEntity itemBillObject = m_currentBill as ItemBillEntity;
                DataList<BillCharacterItemEntity> characterItemList = itemBillObject.CharacterItemList;
                if (characterItemList.Contains(curCharacterItem))
                {
                    int curIndex = characterItemList.IndexOf(curCharacterItem);
                    // Inserting in reverse at curIndex + 1 keeps storage order: anchor at 0 with
                    // [X,Y] inserts Y at 1, then X at 1, giving anchor, X, Y.
                    for (int i = replaceQty.Count - 1; i >= 0; i--)
                    {
                        BillCharacterItemEntity tempEntity = replaceQty[i];
                        characterItemList.InsertAt(curIndex + 1, tempEntity);
                    }
                }
                else
                {
                    // Without an anchor in the list the pasted entities are appended at the end.
                    characterItemList.AddRange(replaceQty);
                }
                InitControl(m_currentBill);
            }
            else
            {
                if (null != BillCharacterPasteEvent)
                {
                    BillCharacterPasteEvent.Invoke(curCharacterItem, replaceQty);
                }
            }
        }
        #endregion

        #region 委托方法与事件，窗体
        /// <summary>
        /// 编辑前记录单元格原值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void C0FlexGridCharacterItem_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Uses display text, so the later change event compares formatted strings, not raw
            // cell data.
            m_oldValue = C0FlexGridCharacterItem.GetDataDisplay(e.Row,e.Col);
        }
        /// <summary>
        /// 事件反注册
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            try
            {
                base.OnHandleDestroyed(e);
                C0FlexGridCharacterItem.BeforeEdit -= C0FlexGridCharacterItem_BeforeEdit;
                C0FlexGridCharacterItem.AfterEdit -= C0FlexGridCharacterItem_AfterEdit;
                ToolStripMenuItemAdd.Click -= ToolStripMenuItemAdd_Click;
                ToolStripMenuItemDelete.Click -= ToolStripMenuItemDelete_Click;
                ToolStripMenuItemMoveUp.Click -= ToolStripMenuItemMoveUp_Click;
                ToolStripMenuItemMoveDown.Click -= ToolStripMenuItemMoveDown_Click;
                ToolStripMenuItemMoveToBill.Click -= ToolStripMenuItemMoveToBill_Click;
                ToolStripMenuItemCopy.Click -= ToolStripMenuItemCopy_Click;
                ToolStripMenuItemPaste.Click -= ToolStripMenuItemPaste_Click;
                ToolStripMenuItemClearAll.Click -= ToolStripMenuItemClearAll_Click;
            }
            catch (Exception)
            {
                
            }
        }


        /// <summary>
        /// 特征发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void C0FlexGridCharacterItem_AfterEdit(object sender, RowColEventArgs e)
        {
            // Reads the entity from the grid's current row, not from e.Row, and sets it as focus
            // for the rebuild that may follow.
            BillCharacterItemEntity curCharacterItem = C0FlexGridCharacterItem.Rows[C0FlexGridCharacterItem.Row].UserData as BillCharacterItemEntity;
            FocusedCharacterItem = curCharacterItem;
            string valueAfter = C0FlexGridCharacterItem.GetDataDisplay(e.Row, e.Col);
            // The column is matched by its caption; any edited column without that caption is
            // treated as the name column.
            if (C0FlexGridCharacterItem.Cols[e.Col].Caption == "特征值")
            {
                if (m_currentBill.TypeID == DefineEnum.QuantityType.ITEMBILL)
                {
                    // For ITEMBILL the edit is written straight to the entity and the grid is
                    // rebuilt from the list.
                    curCharacterItem.CharacterValue = valueAfter;
                    InitControl(m_currentBill);
                }
                else
                {
                    // Other types leave the entity unchanged here and hand the new and old text to
                    // the subscriber.
                    if (BillCharacterValueChangeEvent != null)
                    {
                        BillCharacterValueChangeEvent.Invoke("CharacterValue", valueAfter, m_oldValue,
                                                             curCharacterItem);
                    }
                }
            }
            else
            {
                if (m_currentBill.TypeID == DefineEnum.QuantityType.ITEMBILL)
                {
                    curCharacterItem.CharacterName = valueAfter;
                    InitControl(m_currentBill);
                }
                else
                {
                    if (BillCharacterValueChangeEvent != null)
                    {
                        BillCharacterValueChangeEvent.Invoke("CharacterName", valueAfter, m_oldValue,
                                                             curCharacterItem);
                    }
                }
            }
        }
        /// <summary>
        /// 清空所有清单的特征
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemClearAll_Click(object sender, EventArgs e)
        {
            // ITEMBILL items clear every ITEMBILL in the project's ItemBillTable directly; other
            // types ask the subscriber to clear the build, install and backout tables.
            if (m_currentBill.TypeID == DefineEnum.QuantityType.ITEMBILL)
            {
                if (MessageBoxExtend.Show("是否确认清空工程所有其他项目清单的项目特征？操作后不能恢复！", "清空项目特征", false) == DialogResult.Yes)
                {
                    ProjectEntity curProject = m_currentBill.Project;
                    CatalogEntity tempentity = curProject.ItemBillTable;
                    // Takes only ITEMBILL entries from the table's enumeration, so other entry
                    // types are left unchanged.
                    List<QuantityBaseEntity> itemBillList = tempentity.GetEnumerator().FindAll(p => p.TypeID == DefineEnum.QuantityType.ITEMBILL);
                    if (itemBillList != null && itemBillList.Count > 0)
                    {
                        for (int i = 0; i < itemBillList.Count; i++)
                        {
                            ItemBillEntity itemBillObject = itemBillList[i] as ItemBillEntity;
                            itemBillObject.CharacterItemList.Clear();
                        }
                    }
                    // Rebuilds after clearing, leaving only the header row for this item.
                    InitControl(m_currentBill);
                    PopMessage.PopupMessage("操作已成功，工程中的其他项目清单项目特征已被清空完毕");
                }
            }
            else
            {
                if (MessageBoxExtend.Show("是否确认清空工程所有清单的项目特征？", "清空项目特征", false) == DialogResult.Yes)
                {
                    ProjectEntity curProject = m_currentBill.Project;
                    // A new catalog is used only to pass the three project tables together in one
                    // DELETE event.
                    CatalogEntity catalogEntity = new CatalogEntity();
                    catalogEntity.Children.Add(curProject.BuildQuantityTable);
                    catalogEntity.Children.Add(curProject.InstallQuantityTable);
                    catalogEntity.Children.Add(curProject.BackoutQuantityTable);
                    BillItemBatchEvent.Invoke(UserControlBillWorkContent.BillOperation.DELETE, catalogEntity);
                    PopMessage.PopupMessage("操作已成功，工程中的清单项目特征已被清空完毕");
                }
            }
        }


        #endregion
    }
}
