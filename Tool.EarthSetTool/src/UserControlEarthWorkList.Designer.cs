namespace Tool.EarthSetTool
{
    partial class UserControlEarthWorkList
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlEarthWorkList));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonAddSibling = new Base.CustomControls.GradientButton();
            this.buttonDelete = new Base.CustomControls.GradientButton();
            this.buttonDefaultSoilPercent = new Base.CustomControls.GradientButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.c1FlexGridEarthwork = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridEarthwork)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.Controls.Add(this.buttonAddSibling);
            this.flowLayoutPanel1.Controls.Add(this.buttonDelete);
            this.flowLayoutPanel1.Controls.Add(this.buttonDefaultSoilPercent);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(507, 29);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // buttonAddSibling
            // 
            this.buttonAddSibling.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonAddSibling.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.buttonAddSibling.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddSibling.Image")));
            this.buttonAddSibling.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAddSibling.Location = new System.Drawing.Point(3, 3);
            this.buttonAddSibling.Name = "buttonAddSibling";
            this.buttonAddSibling.Size = new System.Drawing.Size(51, 23);
            this.buttonAddSibling.TabIndex = 9;
            this.buttonAddSibling.Text = "新增";
            this.buttonAddSibling.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAddSibling.Click += new System.EventHandler(this.buttonAddSibling_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDelete.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.buttonDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonDelete.Image")));
            this.buttonDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDelete.Location = new System.Drawing.Point(60, 3);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(51, 23);
            this.buttonDelete.TabIndex = 13;
            this.buttonDelete.Text = "删除";
            this.buttonDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonDefaultSoilPercent
            // 
            this.buttonDefaultSoilPercent.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDefaultSoilPercent.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.buttonDefaultSoilPercent.Image = ((System.Drawing.Image)(resources.GetObject("buttonDefaultSoilPercent.Image")));
            this.buttonDefaultSoilPercent.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDefaultSoilPercent.Location = new System.Drawing.Point(117, 3);
            this.buttonDefaultSoilPercent.Name = "buttonDefaultSoilPercent";
            this.buttonDefaultSoilPercent.Size = new System.Drawing.Size(100, 23);
            this.buttonDefaultSoilPercent.TabIndex = 14;
            this.buttonDefaultSoilPercent.Text = "默认土质比例";
            this.buttonDefaultSoilPercent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDefaultSoilPercent.Click += new System.EventHandler(this.buttonDefaultSoilPercent_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.c1FlexGridEarthwork);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 29);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(507, 204);
            this.panel1.TabIndex = 4;
            // 
            // c1FlexGridEarthwork
            // 
            this.c1FlexGridEarthwork.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridEarthwork.ColumnInfo = resources.GetString("c1FlexGridEarthwork.ColumnInfo");
            this.c1FlexGridEarthwork.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridEarthwork.ExtendLastCol = true;
            this.c1FlexGridEarthwork.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridEarthwork.Name = "c1FlexGridEarthwork";
            this.c1FlexGridEarthwork.Rows.DefaultSize = 20;
            this.c1FlexGridEarthwork.Size = new System.Drawing.Size(507, 204);
            this.c1FlexGridEarthwork.StyleInfo = resources.GetString("c1FlexGridEarthwork.StyleInfo");
            this.c1FlexGridEarthwork.TabIndex = 3;
            this.c1FlexGridEarthwork.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Blue;
            this.c1FlexGridEarthwork.AfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.c1FlexGridEarthwork_AfterRowColChange);
            this.c1FlexGridEarthwork.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridEarthwork_BeforeEdit);
            this.c1FlexGridEarthwork.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridEarthwork_AfterEdit);
            this.c1FlexGridEarthwork.DoubleClick += new System.EventHandler(this.c1FlexGridEarthwork_DoubleClick);
            // 
            // UserControlEarthWorkList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "UserControlEarthWorkList";
            this.Size = new System.Drawing.Size(507, 233);
            this.Load += new System.EventHandler(this.UserControlEarthWorkList_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridEarthwork)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private Base.CustomControls.GradientButton buttonAddSibling;
        private Base.CustomControls.GradientButton buttonDelete;
        private System.Windows.Forms.Panel panel1;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridEarthwork;
        private Base.CustomControls.GradientButton buttonDefaultSoilPercent;
    }
}
