namespace Tool.ProjectCompareTool
{
    partial class UserControlBaseInfo
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlBaseInfo));
            this.buttonBaseParameter = new System.Windows.Forms.Button();
            this.panelTop = new System.Windows.Forms.Panel();
            this.c0ProjectBaseParam = new Base.CustomControls.C0FlexGridExtend();
            this.btnAdjustRate = new System.Windows.Forms.Button();
            this.splitContainerAdjustRate = new System.Windows.Forms.SplitContainer();
            this.c0FlexGridLabour = new Base.CustomControls.C0FlexGridExtend();
            this.c1FlexGridCofficentAdjust = new Base.CustomControls.C0FlexGridExtend();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0ProjectBaseParam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerAdjustRate)).BeginInit();
            this.splitContainerAdjustRate.Panel1.SuspendLayout();
            this.splitContainerAdjustRate.Panel2.SuspendLayout();
            this.splitContainerAdjustRate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridLabour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridCofficentAdjust)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonBaseParameter
            // 
            this.buttonBaseParameter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(245)))), ((int)(((byte)(250)))));
            this.buttonBaseParameter.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonBaseParameter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonBaseParameter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonBaseParameter.Location = new System.Drawing.Point(0, 0);
            this.buttonBaseParameter.Name = "buttonBaseParameter";
            this.buttonBaseParameter.Size = new System.Drawing.Size(476, 28);
            this.buttonBaseParameter.TabIndex = 3;
            this.buttonBaseParameter.Text = "   工程基本参数";
            this.buttonBaseParameter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonBaseParameter.UseVisualStyleBackColor = false;
            this.buttonBaseParameter.Click += new System.EventHandler(this.buttonBaseParameter_Click);
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.c0ProjectBaseParam);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 28);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(476, 178);
            this.panelTop.TabIndex = 4;
            // 
            // c0ProjectBaseParam
            // 
            this.c0ProjectBaseParam.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0ProjectBaseParam.AllowEditing = false;
            this.c0ProjectBaseParam.BackColor = System.Drawing.Color.White;
            this.c0ProjectBaseParam.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0ProjectBaseParam.ColumnInfo = "3,1,0,0,0,100,Columns:0{Width:28;}\t1{AllowSorting:False;Caption:\"名称\";AllowDragg" +
                "ing:False;AllowResizing:False;AllowEditing:False;}\t2{Caption:\"值\";}\t";
            this.c0ProjectBaseParam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0ProjectBaseParam.ExtendLastCol = true;
            this.c0ProjectBaseParam.Font = new System.Drawing.Font("宋体", 9F);
            this.c0ProjectBaseParam.Location = new System.Drawing.Point(0, 0);
            this.c0ProjectBaseParam.Name = "c0ProjectBaseParam";
            this.c0ProjectBaseParam.Rows.Count = 1;
            this.c0ProjectBaseParam.Rows.DefaultSize = 20;
            this.c0ProjectBaseParam.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0ProjectBaseParam.ShowCellLabels = true;
            this.c0ProjectBaseParam.Size = new System.Drawing.Size(476, 178);
            this.c0ProjectBaseParam.StyleInfo = resources.GetString("c0ProjectBaseParam.StyleInfo");
            this.c0ProjectBaseParam.TabIndex = 1;
            // 
            // btnAdjustRate
            // 
            this.btnAdjustRate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(245)))), ((int)(((byte)(250)))));
            this.btnAdjustRate.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnAdjustRate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAdjustRate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAdjustRate.Location = new System.Drawing.Point(0, 206);
            this.btnAdjustRate.Name = "btnAdjustRate";
            this.btnAdjustRate.Size = new System.Drawing.Size(476, 29);
            this.btnAdjustRate.TabIndex = 5;
            this.btnAdjustRate.Text = "   工程价差调整系数";
            this.btnAdjustRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAdjustRate.UseVisualStyleBackColor = false;
            this.btnAdjustRate.Click += new System.EventHandler(this.btnAdjustRate_Click);
            // 
            // splitContainerAdjustRate
            // 
            this.splitContainerAdjustRate.Cursor = System.Windows.Forms.Cursors.SizeNS;
            this.splitContainerAdjustRate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerAdjustRate.Location = new System.Drawing.Point(0, 235);
            this.splitContainerAdjustRate.Name = "splitContainerAdjustRate";
            this.splitContainerAdjustRate.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerAdjustRate.Panel1
            // 
            this.splitContainerAdjustRate.Panel1.Controls.Add(this.c0FlexGridLabour);
            // 
            // splitContainerAdjustRate.Panel2
            // 
            this.splitContainerAdjustRate.Panel2.Controls.Add(this.c1FlexGridCofficentAdjust);
            this.splitContainerAdjustRate.Size = new System.Drawing.Size(476, 345);
            this.splitContainerAdjustRate.SplitterDistance = 109;
            this.splitContainerAdjustRate.TabIndex = 7;
            // 
            // c0FlexGridLabour
            // 
            this.c0FlexGridLabour.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridLabour.BackColor = System.Drawing.Color.White;
            this.c0FlexGridLabour.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridLabour.ColumnInfo = "3,1,0,0,0,100,Columns:0{Width:28;}\t1{Name:\"Speciality\";Caption:\"名称\";}\t2{Name:" +
                "\"ProjectType\";Caption:\"值\";}\t";
            this.c0FlexGridLabour.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridLabour.ExtendLastCol = true;
            this.c0FlexGridLabour.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridLabour.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridLabour.Name = "c0FlexGridLabour";
            this.c0FlexGridLabour.Rows.Count = 1;
            this.c0FlexGridLabour.Rows.DefaultSize = 20;
            this.c0FlexGridLabour.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c0FlexGridLabour.ShowCellLabels = true;
            this.c0FlexGridLabour.Size = new System.Drawing.Size(476, 109);
            this.c0FlexGridLabour.StyleInfo = resources.GetString("c0FlexGridLabour.StyleInfo");
            this.c0FlexGridLabour.TabIndex = 1;
            // 
            // c1FlexGridCofficentAdjust
            // 
            this.c1FlexGridCofficentAdjust.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridCofficentAdjust.BackColor = System.Drawing.Color.White;
            this.c1FlexGridCofficentAdjust.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridCofficentAdjust.ColumnInfo = "5,1,0,0,0,100,Columns:0{Width:28;}\t1{Name:\"Speciality\";Caption:\"专业\";}\t2{Name:" +
                "\"ProjectType\";Caption:\"工程类别\";}\t3{Name:\"StuffRate\";Caption:\"材料系数(%)\";}\t4" +
                "{Name:\"MachineRate\";Caption:\"机械系数(%)\";}\t";
            this.c1FlexGridCofficentAdjust.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridCofficentAdjust.ExtendLastCol = true;
            this.c1FlexGridCofficentAdjust.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridCofficentAdjust.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridCofficentAdjust.Name = "c1FlexGridCofficentAdjust";
            this.c1FlexGridCofficentAdjust.Rows.Count = 1;
            this.c1FlexGridCofficentAdjust.Rows.DefaultSize = 20;
            this.c1FlexGridCofficentAdjust.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridCofficentAdjust.ShowCellLabels = true;
            this.c1FlexGridCofficentAdjust.Size = new System.Drawing.Size(476, 232);
            this.c1FlexGridCofficentAdjust.StyleInfo = resources.GetString("c1FlexGridCofficentAdjust.StyleInfo");
            this.c1FlexGridCofficentAdjust.TabIndex = 1;
            // 
            // UserControlBaseInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.splitContainerAdjustRate);
            this.Controls.Add(this.btnAdjustRate);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.buttonBaseParameter);
            this.Name = "UserControlBaseInfo";
            this.Size = new System.Drawing.Size(476, 580);
            this.Load += new System.EventHandler(this.UserControlBaseInfo_Load);
            this.SizeChanged += new System.EventHandler(this.UserControlBaseInfo_SizeChanged);
            this.panelTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c0ProjectBaseParam)).EndInit();
            this.splitContainerAdjustRate.Panel1.ResumeLayout(false);
            this.splitContainerAdjustRate.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerAdjustRate)).EndInit();
            this.splitContainerAdjustRate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridLabour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridCofficentAdjust)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonBaseParameter;
        private System.Windows.Forms.Panel panelTop;
        private Base.CustomControls.C0FlexGridExtend c0ProjectBaseParam;
        private System.Windows.Forms.Button btnAdjustRate;
        private System.Windows.Forms.SplitContainer splitContainerAdjustRate;
        private Base.CustomControls.C0FlexGridExtend c0FlexGridLabour;
        private Base.CustomControls.C0FlexGridExtend c1FlexGridCofficentAdjust;
    }
}
