namespace UI.Resource.TypicalCostLib
{
    partial class UserControlTransportParameterList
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlTransportParameterList));
            this.c1DockingTabTransport = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPageSky = new C1.Win.C1Command.C1DockingTabPage();
            this.c1FlexGridSkyTransport = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1DockingTabPageCable = new C1.Win.C1Command.C1DockingTabPage();
            this.c1FlexGridCableTransport = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonSetting = new Base.CustomControls.GradientButton();
            this.buttonClear = new Base.CustomControls.GradientButton();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabTransport)).BeginInit();
            this.c1DockingTabTransport.SuspendLayout();
            this.c1DockingTabPageSky.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridSkyTransport)).BeginInit();
            this.c1DockingTabPageCable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridCableTransport)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1DockingTabTransport
            // 
            this.c1DockingTabTransport.Controls.Add(this.c1DockingTabPageSky);
            this.c1DockingTabTransport.Controls.Add(this.c1DockingTabPageCable);
            this.c1DockingTabTransport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTabTransport.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTabTransport.Name = "c1DockingTabTransport";
            this.c1DockingTabTransport.SelectedIndex = 1;
            this.c1DockingTabTransport.Size = new System.Drawing.Size(654, 537);
            this.c1DockingTabTransport.TabIndex = 0;
            this.c1DockingTabTransport.TabsSpacing = 5;
            this.c1DockingTabTransport.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
            this.c1DockingTabTransport.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTabTransport.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // c1DockingTabPageSky
            // 
            this.c1DockingTabPageSky.Controls.Add(this.c1FlexGridSkyTransport);
            this.c1DockingTabPageSky.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageSky.Image")));
            this.c1DockingTabPageSky.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageSky.Name = "c1DockingTabPageSky";
            this.c1DockingTabPageSky.Size = new System.Drawing.Size(652, 511);
            this.c1DockingTabPageSky.TabIndex = 0;
            this.c1DockingTabPageSky.Text = "架空运输设置";
            // 
            // c1FlexGridSkyTransport
            // 
            this.c1FlexGridSkyTransport.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridSkyTransport.ColumnInfo = resources.GetString("c1FlexGridSkyTransport.ColumnInfo");
            this.c1FlexGridSkyTransport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridSkyTransport.ExtendLastCol = true;
            this.c1FlexGridSkyTransport.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridSkyTransport.Name = "c1FlexGridSkyTransport";
            this.c1FlexGridSkyTransport.Rows.DefaultSize = 20;
            this.c1FlexGridSkyTransport.Size = new System.Drawing.Size(652, 511);
            this.c1FlexGridSkyTransport.StyleInfo = resources.GetString("c1FlexGridSkyTransport.StyleInfo");
            this.c1FlexGridSkyTransport.TabIndex = 2;
            this.c1FlexGridSkyTransport.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Blue;
            // 
            // c1DockingTabPageCable
            // 
            this.c1DockingTabPageCable.Controls.Add(this.c1FlexGridCableTransport);
            this.c1DockingTabPageCable.Image = ((System.Drawing.Image)(resources.GetObject("c1DockingTabPageCable.Image")));
            this.c1DockingTabPageCable.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageCable.Name = "c1DockingTabPageCable";
            this.c1DockingTabPageCable.Size = new System.Drawing.Size(652, 511);
            this.c1DockingTabPageCable.TabIndex = 1;
            this.c1DockingTabPageCable.Text = "电缆运输设置";
            // 
            // c1FlexGridCableTransport
            // 
            this.c1FlexGridCableTransport.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridCableTransport.ColumnInfo = resources.GetString("c1FlexGridCableTransport.ColumnInfo");
            this.c1FlexGridCableTransport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridCableTransport.ExtendLastCol = true;
            this.c1FlexGridCableTransport.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridCableTransport.Name = "c1FlexGridCableTransport";
            this.c1FlexGridCableTransport.Rows.DefaultSize = 20;
            this.c1FlexGridCableTransport.Size = new System.Drawing.Size(652, 511);
            this.c1FlexGridCableTransport.StyleInfo = resources.GetString("c1FlexGridCableTransport.StyleInfo");
            this.c1FlexGridCableTransport.TabIndex = 1;
            this.c1FlexGridCableTransport.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Blue;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.Controls.Add(this.buttonSetting);
            this.flowLayoutPanel1.Controls.Add(this.buttonClear);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(654, 29);
            this.flowLayoutPanel1.TabIndex = 4;
            // 
            // buttonSetting
            // 
            this.buttonSetting.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSetting.Location = new System.Drawing.Point(3, 3);
            this.buttonSetting.Name = "buttonSetting";
            this.buttonSetting.Size = new System.Drawing.Size(80, 23);
            this.buttonSetting.TabIndex = 9;
            this.buttonSetting.Text = "批量设置";
            this.buttonSetting.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonSetting.UseVisualStyleBackColor = true;
            this.buttonSetting.Click += new System.EventHandler(this.buttonSetting_Click);
            // 
            // buttonClear
            // 
            this.buttonClear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonClear.Location = new System.Drawing.Point(89, 3);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(80, 23);
            this.buttonClear.TabIndex = 13;
            this.buttonClear.Text = "清空设置";
            this.buttonClear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.c1DockingTabTransport);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 29);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(654, 537);
            this.panel1.TabIndex = 5;
            // 
            // UserControlTransportParameterList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "UserControlTransportParameterList";
            this.Size = new System.Drawing.Size(654, 566);
            this.Load += new System.EventHandler(this.UserControlTransportParameterList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabTransport)).EndInit();
            this.c1DockingTabTransport.ResumeLayout(false);
            this.c1DockingTabPageSky.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridSkyTransport)).EndInit();
            this.c1DockingTabPageCable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridCableTransport)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private C1.Win.C1Command.C1DockingTab c1DockingTabTransport;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageSky;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridSkyTransport;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageCable;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridCableTransport;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private Base.CustomControls.GradientButton buttonSetting;
        private Base.CustomControls.GradientButton buttonClear;
        private System.Windows.Forms.Panel panel1;
    }
}
