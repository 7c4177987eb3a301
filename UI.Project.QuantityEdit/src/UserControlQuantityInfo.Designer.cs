using System.Windows.Forms;
namespace UI.Project.QuantityEdit
{
    partial class UserControlQuantityInfo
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlQuantityInfo));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.C0FlexGridRationAppendRate = new Base.CustomControls.C0FlexGridExtend();
            this.C0FlexGridLSMInfo = new Base.CustomControls.C0FlexGridExtend();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.C0FlexGridRationAppendRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.C0FlexGridLSMInfo)).BeginInit();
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
            this.splitContainer1.Panel1.Controls.Add(this.C0FlexGridRationAppendRate);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.C0FlexGridLSMInfo);
            this.splitContainer1.Size = new System.Drawing.Size(647, 351);
            this.splitContainer1.SplitterDistance = 179;
            this.splitContainer1.TabIndex = 0;
            // 
            // C0FlexGridRationAppendRate
            // 
            this.C0FlexGridRationAppendRate.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.C0FlexGridRationAppendRate.BackColor = System.Drawing.Color.White;
            this.C0FlexGridRationAppendRate.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Fixed3D;
            this.C0FlexGridRationAppendRate.ColumnInfo = "4,1,0,0,0,100,Columns:0{Width:28;Visible:False;}\t1{Width:69;}\t2{Width:154;}\t3{Wi" +
    "dth:60;}\t";
            this.C0FlexGridRationAppendRate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.C0FlexGridRationAppendRate.ExtendLastCol = true;
            this.C0FlexGridRationAppendRate.Font = new System.Drawing.Font("宋体", 9F);
            this.C0FlexGridRationAppendRate.Location = new System.Drawing.Point(0, 0);
            this.C0FlexGridRationAppendRate.Name = "C0FlexGridRationAppendRate";
            this.C0FlexGridRationAppendRate.Rows.Count = 1;
            this.C0FlexGridRationAppendRate.Rows.DefaultSize = 20;
            this.C0FlexGridRationAppendRate.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.C0FlexGridRationAppendRate.ShowCellLabels = true;
            this.C0FlexGridRationAppendRate.Size = new System.Drawing.Size(179, 351);
            this.C0FlexGridRationAppendRate.StyleInfo = resources.GetString("C0FlexGridRationAppendRate.StyleInfo");
            this.C0FlexGridRationAppendRate.TabIndex = 1;
            this.C0FlexGridRationAppendRate.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.C0FlexGridRationAppendRate_BeforeEdit);
            this.C0FlexGridRationAppendRate.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.C0FlexGridRationAppendRate_AfterEdit);
            this.C0FlexGridRationAppendRate.SetupEditor += new C1.Win.C1FlexGrid.RowColEventHandler(this.C0FlexGridRationAppendRate_SetupEditor);
            this.C0FlexGridRationAppendRate.KeyUpEdit += new C1.Win.C1FlexGrid.KeyEditEventHandler(this.C0FlexGridRationAppendRate_KeyUpEdit);
            this.C0FlexGridRationAppendRate.MouseMove += new System.Windows.Forms.MouseEventHandler(this.C0FlexGridRationAppendRate_MouseMove);
            // 
            // C0FlexGridLSMInfo
            // 
            this.C0FlexGridLSMInfo.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.C0FlexGridLSMInfo.BackColor = System.Drawing.Color.White;
            this.C0FlexGridLSMInfo.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Fixed3D;
            this.C0FlexGridLSMInfo.ColumnInfo = resources.GetString("C0FlexGridLSMInfo.ColumnInfo");
            this.C0FlexGridLSMInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.C0FlexGridLSMInfo.ExtendLastCol = true;
            this.C0FlexGridLSMInfo.Font = new System.Drawing.Font("宋体", 9F);
            this.C0FlexGridLSMInfo.Location = new System.Drawing.Point(0, 0);
            this.C0FlexGridLSMInfo.Name = "C0FlexGridLSMInfo";
            this.C0FlexGridLSMInfo.Rows.Count = 1;
            this.C0FlexGridLSMInfo.Rows.DefaultSize = 20;
            this.C0FlexGridLSMInfo.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.C0FlexGridLSMInfo.ShowCellLabels = true;
            this.C0FlexGridLSMInfo.Size = new System.Drawing.Size(464, 351);
            this.C0FlexGridLSMInfo.StyleInfo = resources.GetString("C0FlexGridLSMInfo.StyleInfo");
            this.C0FlexGridLSMInfo.TabIndex = 1;
            this.C0FlexGridLSMInfo.EnterCell += new System.EventHandler(this.C0FlexGridLSMInfo_EnterCell);
            this.C0FlexGridLSMInfo.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.C0FlexGridLSMInfo_AfterEdit);
            // 
            // UserControlQuantityInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "UserControlQuantityInfo";
            this.Size = new System.Drawing.Size(647, 351);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.C0FlexGridRationAppendRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.C0FlexGridLSMInfo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private SplitContainer splitContainer1;
        private Base.CustomControls.C0FlexGridExtend C0FlexGridRationAppendRate;
        private Base.CustomControls.C0FlexGridExtend C0FlexGridLSMInfo;
    }
}
