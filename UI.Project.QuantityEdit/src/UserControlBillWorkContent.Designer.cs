using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Base.BaseData;
using Model.ProjectModel;
using C1.Win.C1FlexGrid;
using Base.CustomControls;


namespace UI.Project.QuantityEdit
{
    public class UserControlBillWorkContent : UserControl
    {
        public enum BillOperation
        {
            ADD,
            DELETE,
            MOVEUP,
            MOVEDOWN
        }
        /// <summary>
        /// 工程量工作项发生更新时
        /// </summary>
        /// <param name="operation">操作类型</param>
        /// <param name="curWorkContent">当前节点</param>
        /// <param name="newWorkContent">新节点</param>
        public delegate void BillWorkContentHandle(BillOperation operation, BillWorkContentEntity curWorkContent, BillWorkContentEntity newWorkContent = null);
        public event BillWorkContentHandle BillWorkContentEvent;
        public delegate void BillWorkContentBatchHandle(BillOperation operation, List<BillWorkContentEntity> curWorkContents);
        public event BillWorkContentBatchHandle BillWorkContentBatchEvent;

        public delegate void BillItemBatchHandle(BillOperation operation, CatalogEntity catalog);
        public event BillItemBatchHandle BillItemBatchEvent;

        public delegate void WorkContentValueChangeHandle(string flag,string value,string oldValue, BillWorkContentEntity curWorkContent);
        public event WorkContentValueChangeHandle BillWorkContentValueChangeEvent;

        private System.ComponentModel.IContainer components = null;
        public bool UIEnable = true;  //界面是否可用

        /// <summary>
        /// //修改之前工作内容名称
        /// </summary>
        string m_oldValue = "";

        private BillEntity m_currentBill;
        #region 界面初始化方法

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlBillWorkContent));
            this.C0FlexGridWorkContent = new Base.CustomControls.C0FlexGridExtend();
            this.contextMenuStripWorkContent = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemClearAll = new System.Windows.Forms.ToolStripMenuItem();


            ((System.ComponentModel.ISupportInitialize)(this.C0FlexGridWorkContent)).BeginInit();
            this.contextMenuStripWorkContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // C0FlexGridWorkContent
            // 
            this.C0FlexGridWorkContent.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.C0FlexGridWorkContent.BackColor = System.Drawing.Color.White;
            this.C0FlexGridWorkContent.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.C0FlexGridWorkContent.ColumnInfo = "2,1,0,0,0,100,Columns:0{Width:28;Visible:False;}\t1{Width:100;Name:\"WorkContent\";" +
    "Caption:\"工作内容\";Style:\"TextAlign:LeftCenter;\";}\t";
            this.C0FlexGridWorkContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.C0FlexGridWorkContent.ExtendLastCol = true;
            this.C0FlexGridWorkContent.Font = new System.Drawing.Font("宋体", 9F);
            this.C0FlexGridWorkContent.Location = new System.Drawing.Point(0, 0);
            this.C0FlexGridWorkContent.Name = "C0FlexGridWorkContent";
            this.C0FlexGridWorkContent.Rows.DefaultSize = 20;
            this.C0FlexGridWorkContent.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.C0FlexGridWorkContent.ShowCellLabels = true;
            this.C0FlexGridWorkContent.Size = new System.Drawing.Size(449, 412);
            this.C0FlexGridWorkContent.StyleInfo = resources.GetString("C0FlexGridWorkContent.StyleInfo");
            this.C0FlexGridWorkContent.TabIndex = 1;

            this.C0FlexGridWorkContent.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.C0FlexGridWorkContent_AfterEdit);
            // 
            // contextMenuStripWorkContent
            // 
            this.contextMenuStripWorkContent.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemAdd,
            this.ToolStripMenuItemDelete,
            this.ToolStripMenuItemMoveUp,
            this.ToolStripMenuItemMoveDown,
            this.ToolStripMenuItemClearAll});
            this.contextMenuStripWorkContent.Name = "contextMenuStripWorkContent";
            this.contextMenuStripWorkContent.Size = new System.Drawing.Size(197, 136);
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
            // ToolStripMenuItemClearAll
            // 
            this.ToolStripMenuItemClearAll.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMenuItemClearAll.Image")));
            this.ToolStripMenuItemClearAll.Name = "ToolStripMenuItemClearAll";
            this.ToolStripMenuItemClearAll.Size = new System.Drawing.Size(196, 22);
            this.ToolStripMenuItemClearAll.Text = "清空所有清单工作内容";
            this.ToolStripMenuItemClearAll.Click += new System.EventHandler(this.ToolStripMenuItemClearAll_Click);
            // 
            // UserControlBillWorkContent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.C0FlexGridWorkContent);
            this.Name = "UserControlBillWorkContent";
            this.Size = new System.Drawing.Size(449, 412);
            ((System.ComponentModel.ISupportInitialize)(this.C0FlexGridWorkContent)).EndInit();
            this.contextMenuStripWorkContent.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        
        public UserControlBillWorkContent()
        {
            InitializeComponent();
            this.C0FlexGridWorkContent.ContextMenuStrip = contextMenuStripWorkContent;
            this.C0FlexGridWorkContent.BeforeEdit += new RowColEventHandler(C0FlexGridWorkContent_BeforeEdit);
        }
        /// <summary>
        /// 初始化当前控件
        /// </summary>
        /// <param name="bill"></param>
        public void InitControl(BillEntity bill)
        {
            m_currentBill = bill;
            this.C0FlexGridWorkContent.BeginInit();

            this.C0FlexGridWorkContent.Rows.Count = 1;
            foreach (BillWorkContentEntity curWorkContent in bill.WorkContentList)
            {
                Row row = this.C0FlexGridWorkContent.Rows.Insert(this.C0FlexGridWorkContent.Rows.Count);
                row["WorkContent"] = curWorkContent.Name;
                row.UserData = curWorkContent;
            }

            //设置界面是否可用
            this.C0FlexGridWorkContent.AllowEditing = bill.Editable && this.UIEnable && !bill.IsSettlementLock;
            this.C0FlexGridWorkContent.ContextMenuStrip.Enabled = bill.Editable && this.UIEnable && !bill.IsSettlementLock;
            this.C0FlexGridWorkContent.EndInit();

        }

        private void ToolStripMenuItemAdd_Click(object sender, EventArgs e)
        {
            BillWorkContentEntity curWorkContent = null;
            if ( this.C0FlexGridWorkContent.Row > 0)
            {
                curWorkContent = this.C0FlexGridWorkContent.Rows[this.C0FlexGridWorkContent.Row].UserData as BillWorkContentEntity;
            }
            //新建一工作项
            BillWorkContentEntity newWorkContent = new BillWorkContentEntity();

            if (BillWorkContentEvent != null)
            {
                BillWorkContentEvent(BillOperation.ADD, curWorkContent, newWorkContent);
            }
           
        }

        private void ToolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            if (this.C0FlexGridWorkContent.Row < 0)
            {
                return;
            }

            if (this.C0FlexGridWorkContent.Row < 0)
                return;

            List<BillWorkContentEntity> workContents = new List<BillWorkContentEntity>();
            for (int i = this.C0FlexGridWorkContent.Rows.Fixed; i < this.C0FlexGridWorkContent.Rows.Count; i++)
            {
                Row row = this.C0FlexGridWorkContent.Rows[i];
                object data = row.UserData;
                if (row.Selected && (data as BillWorkContentEntity) != null)
                {
                    BillWorkContentEntity entity = data as BillWorkContentEntity;
                    workContents.Add(entity);
                }
            }

            if (workContents.Count >0 )
            {
                BillWorkContentBatchEvent(BillOperation.DELETE, workContents);
            }
        }

        private void ToolStripMenuItemMoveUp_Click(object sender, EventArgs e)
        {
            if (this.C0FlexGridWorkContent.Row < 0)
            {
                return;
            }

            BillWorkContentEntity curEntity = this.C0FlexGridWorkContent.Rows[this.C0FlexGridWorkContent.Row].UserData as BillWorkContentEntity;

            if (BillWorkContentEvent != null)
            {
                BillWorkContentEvent(BillOperation.MOVEUP, curEntity, null);
            }

           
        }

        private void ToolStripMenuItemMoveDown_Click(object sender, EventArgs e)
        {
            if (this.C0FlexGridWorkContent.Row < 0)
            {
                return;
            }

            BillWorkContentEntity curEntity = this.C0FlexGridWorkContent.Rows[this.C0FlexGridWorkContent.Row].UserData as BillWorkContentEntity;

            if (BillWorkContentEvent != null)
            {
                BillWorkContentEvent(BillOperation.MOVEDOWN, curEntity, null);
            }

        }
        //编辑前事件
        private void C0FlexGridWorkContent_BeforeEdit(object sender, RowColEventArgs e)
        {
            m_oldValue = C0FlexGridWorkContent.GetDataDisplay(e.Row, e.Col);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            try
            {
                base.OnHandleDestroyed(e);
                this.C0FlexGridWorkContent.BeforeEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(this.C0FlexGridWorkContent_BeforeEdit);
                this.C0FlexGridWorkContent.AfterEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(this.C0FlexGridWorkContent_AfterEdit);
                ToolStripMenuItemAdd.Click -= new EventHandler(ToolStripMenuItemAdd_Click);
                ToolStripMenuItemDelete.Click -= new EventHandler(ToolStripMenuItemDelete_Click);
                ToolStripMenuItemMoveUp.Click -= new EventHandler(ToolStripMenuItemMoveUp_Click);
                ToolStripMenuItemMoveDown.Click -= new EventHandler(ToolStripMenuItemMoveDown_Click);
                ToolStripMenuItemClearAll.Click -= new EventHandler(ToolStripMenuItemClearAll_Click);
            }
            catch (Exception)
            {
                
            }
        }

        private void C0FlexGridWorkContent_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            
            BillWorkContentEntity curWorkContent = C0FlexGridWorkContent.Rows[C0FlexGridWorkContent.Row].UserData as BillWorkContentEntity;
            string cellValue = C0FlexGridWorkContent.GetDataDisplay(e.Row, e.Col);
            if (BillWorkContentValueChangeEvent != null)
            {
                //数据修改
                BillWorkContentValueChangeEvent("Name", cellValue, m_oldValue, curWorkContent);
            }
        }

        private void ToolStripMenuItemClearAll_Click(object sender, EventArgs e)
        {

            if (MessageBoxExtend.Show("是否确认清空工程所有清单的工作内容？", "清空工作内容", false) == DialogResult.Yes)
            {
                ProjectEntity project = this.m_currentBill.Project;
                CatalogEntity catalog = new CatalogEntity();
                catalog.Children.Add(project.BuildQuantityTable);
                catalog.Children.Add(project.InstallQuantityTable);
                catalog.Children.Add(project.BackoutQuantityTable);

                BillItemBatchEvent(BillOperation.DELETE, catalog);

                Base.BaseSetting.PopMessage.PopupMessage("操作已成功，工程中的清单工作内容已被清空完毕");
            }
        }

        #endregion

        private Base.CustomControls.C0FlexGridExtend C0FlexGridWorkContent;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripWorkContent;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAdd;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDelete;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemMoveUp;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemMoveDown;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemClearAll;
    }
}
