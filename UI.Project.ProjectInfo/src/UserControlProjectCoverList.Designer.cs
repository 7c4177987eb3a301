namespace UI.Project.ProjectInfo
{
    partial class UserControlProjectCoverList
    {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlProjectCoverList));
            this.c1FlexGridProjectCover = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridProjectCover)).BeginInit();
            this.SuspendLayout();
            // 
            // c1FlexGridProjectCover
            // 
            this.c1FlexGridProjectCover.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridProjectCover.ColumnInfo = resources.GetString("c1FlexGridProjectCover.ColumnInfo");
            this.c1FlexGridProjectCover.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridProjectCover.ExtendLastCol = true;
            this.c1FlexGridProjectCover.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridProjectCover.Name = "c1FlexGridProjectCover";
            this.c1FlexGridProjectCover.Rows.Count = 18;
            this.c1FlexGridProjectCover.Rows.DefaultSize = 20;
            this.c1FlexGridProjectCover.Size = new System.Drawing.Size(604, 538);
            this.c1FlexGridProjectCover.StyleInfo = resources.GetString("c1FlexGridProjectCover.StyleInfo");
            this.c1FlexGridProjectCover.TabIndex = 0;
            this.c1FlexGridProjectCover.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Blue;
            this.c1FlexGridProjectCover.KeyUpEdit += new C1.Win.C1FlexGrid.KeyEditEventHandler(this.c1FlexGridProjectCover_KeyUpEdit);
            // 
            // UserControlProjectCoverList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.c1FlexGridProjectCover);
            this.Name = "UserControlProjectCoverList";
            this.Size = new System.Drawing.Size(604, 538);
            this.Load += new System.EventHandler(this.UserControlProjectCoverList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridProjectCover)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridProjectCover;
    }
}
