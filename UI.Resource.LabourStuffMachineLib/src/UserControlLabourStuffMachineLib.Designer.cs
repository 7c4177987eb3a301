namespace UI.Resource.LabourStuffMachineLib
{
    partial class UserControlLabourStuffMachineLib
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlLabourStuffMachineLib));
            this.sptManMateMachLibFrame = new System.Windows.Forms.SplitContainer();
            this.manMateMachTypeTreeFg = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.sptManMateMachLibRight = new System.Windows.Forms.SplitContainer();
            this.manMateMachName = new System.Windows.Forms.TextBox();
            this.manMateMachCode = new System.Windows.Forms.TextBox();
            this.manMateMachLabel = new System.Windows.Forms.Label();
            this.manMateMachCodeLabel = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.c1FlexGridLSM = new Base.CustomControls.C0FlexGridExtend();
            
            this.panelRight = new System.Windows.Forms.Panel();
            
            this.panelBottom = new System.Windows.Forms.Panel();
            this.c1FlexGridLSMItemList = new Base.CustomControls.C0FlexGridExtend();
            this.panelTop = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.textName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textSerialNumber = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.sptManMateMachLibFrame)).BeginInit();
            this.sptManMateMachLibFrame.Panel1.SuspendLayout();
            this.sptManMateMachLibFrame.Panel2.SuspendLayout();
            this.sptManMateMachLibFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.manMateMachTypeTreeFg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sptManMateMachLibRight)).BeginInit();
            this.sptManMateMachLibRight.Panel1.SuspendLayout();
            this.sptManMateMachLibRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridLSM)).BeginInit();
            this.panelRight.SuspendLayout();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridLSMItemList)).BeginInit();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // sptManMateMachLibFrame
            // 
            this.sptManMateMachLibFrame.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptManMateMachLibFrame.Location = new System.Drawing.Point(3, 3);
            this.sptManMateMachLibFrame.Name = "sptManMateMachLibFrame";
            // 
            // sptManMateMachLibFrame.Panel1
            // 
            this.sptManMateMachLibFrame.Panel1.Controls.Add(this.manMateMachTypeTreeFg);
            // 
            // sptManMateMachLibFrame.Panel2
            // 
            this.sptManMateMachLibFrame.Panel2.Controls.Add(this.sptManMateMachLibRight);
            this.sptManMateMachLibFrame.Size = new System.Drawing.Size(1070, 700);
            this.sptManMateMachLibFrame.SplitterDistance = 293;
            this.sptManMateMachLibFrame.TabIndex = 0;
            // 
            // manMateMachTypeTreeFg
            //             
            this.manMateMachTypeTreeFg.AllowEditing = false;
            this.manMateMachTypeTreeFg.ColumnInfo = "10,0,0,0,0,100,Columns:0{Visible:False;}\t1{Visible:False;}\t2{Width:270;}\t";
            this.manMateMachTypeTreeFg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.manMateMachTypeTreeFg.ExtendLastCol = true;
            this.manMateMachTypeTreeFg.Location = new System.Drawing.Point(0, 0);
            this.manMateMachTypeTreeFg.Name = "manMateMachTypeTreeFg";
            this.manMateMachTypeTreeFg.Rows.DefaultSize = 20;
            this.manMateMachTypeTreeFg.Size = new System.Drawing.Size(293, 700);
            this.manMateMachTypeTreeFg.StyleInfo = resources.GetString("manMateMachTypeTreeFg.StyleInfo");
            this.manMateMachTypeTreeFg.TabIndex = 0;
            // 
            // sptManMateMachLibRight
            // 
            this.sptManMateMachLibRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptManMateMachLibRight.Location = new System.Drawing.Point(0, 0);
            this.sptManMateMachLibRight.Name = "sptManMateMachLibRight";
            this.sptManMateMachLibRight.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // sptManMateMachLibRight.Panel1
            // 
            this.sptManMateMachLibRight.Panel1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.sptManMateMachLibRight.Panel1.Controls.Add(this.manMateMachName);
            this.sptManMateMachLibRight.Panel1.Controls.Add(this.manMateMachCode);
            this.sptManMateMachLibRight.Panel1.Controls.Add(this.manMateMachLabel);
            this.sptManMateMachLibRight.Panel1.Controls.Add(this.manMateMachCodeLabel);
            this.sptManMateMachLibRight.Panel1.Controls.Add(this.textBox3);
            this.sptManMateMachLibRight.Panel1.Controls.Add(this.textBox4);
            this.sptManMateMachLibRight.Panel1.Controls.Add(this.label3);
            this.sptManMateMachLibRight.Panel1.Controls.Add(this.label4);
            this.sptManMateMachLibRight.Size = new System.Drawing.Size(773, 700);
            this.sptManMateMachLibRight.SplitterDistance = 38;
            this.sptManMateMachLibRight.TabIndex = 0;
            // 
            // manMateMachName
            // 
            this.manMateMachName.Location = new System.Drawing.Point(243, 9);
            this.manMateMachName.Name = "manMateMachName";
            this.manMateMachName.Size = new System.Drawing.Size(123, 21);
            this.manMateMachName.TabIndex = 3;
            // 
            // manMateMachCode
            // 
            this.manMateMachCode.Location = new System.Drawing.Point(50, 9);
            this.manMateMachCode.Name = "manMateMachCode";
            this.manMateMachCode.Size = new System.Drawing.Size(130, 21);
            this.manMateMachCode.TabIndex = 2;
            // 
            // manMateMachLabel
            // 
            this.manMateMachLabel.AutoSize = true;
            this.manMateMachLabel.Location = new System.Drawing.Point(195, 12);
            this.manMateMachLabel.Name = "manMateMachLabel";
            this.manMateMachLabel.Size = new System.Drawing.Size(41, 12);
            this.manMateMachLabel.TabIndex = 1;
            this.manMateMachLabel.Text = "名称：";
            // 
            // manMateMachCodeLabel
            // 
            this.manMateMachCodeLabel.AutoSize = true;
            this.manMateMachCodeLabel.Location = new System.Drawing.Point(12, 12);
            this.manMateMachCodeLabel.Name = "manMateMachCodeLabel";
            this.manMateMachCodeLabel.Size = new System.Drawing.Size(41, 12);
            this.manMateMachCodeLabel.TabIndex = 0;
            this.manMateMachCodeLabel.Text = "编号：";
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(243, 9);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(123, 21);
            this.textBox3.TabIndex = 3;
            // 
            // textBox4
            // 
            this.textBox4.Location = new System.Drawing.Point(50, 9);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(130, 21);
            this.textBox4.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(195, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "名称：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "编号：";
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "unfold.gif");
            this.imageList.Images.SetKeyName(1, "fold.gif");
            this.imageList.Images.SetKeyName(2, "leaf.gif");
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(1);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.c1FlexGridLSM);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panelRight);
            this.splitContainer1.Size = new System.Drawing.Size(924, 726);
            this.splitContainer1.SplitterDistance = 208;
            this.splitContainer1.TabIndex = 0;
            // 
            // c1FlexGridLSM
            // 
            this.c1FlexGridLSM.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridLSM.AllowEditing = false;
            this.c1FlexGridLSM.BackColor = System.Drawing.Color.White;
            this.c1FlexGridLSM.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridLSM.ColumnInfo = "10,0,0,0,0,100,Columns:0{Width:28;Visible:False;}\t1{Visible:False;}\t2{Width:270;}\t";
            this.c1FlexGridLSM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridLSM.ExtendLastCol = true;
            this.c1FlexGridLSM.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridLSM.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridLSM.Name = "c1FlexGridLSM";
            this.c1FlexGridLSM.Rows.DefaultSize = 20;
            this.c1FlexGridLSM.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridLSM.Size = new System.Drawing.Size(208, 726);
            this.c1FlexGridLSM.StyleInfo = resources.GetString("c1FlexGridLSM.StyleInfo");
            this.c1FlexGridLSM.TabIndex = 39;
            this.c1FlexGridLSM.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Blue;
            this.c1FlexGridLSM.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridLSM_AfterCollapse);
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.panelBottom);
            this.panelRight.Controls.Add(this.panelTop);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRight.Location = new System.Drawing.Point(0, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(712, 726);
            this.panelRight.TabIndex = 0;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.c1FlexGridLSMItemList);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottom.Location = new System.Drawing.Point(0, 29);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(712, 697);
            this.panelBottom.TabIndex = 1;
            // 
            // c1FlexGridLSMItemList
            // 
            this.c1FlexGridLSMItemList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGridLSMItemList.BackColor = System.Drawing.Color.White;
            this.c1FlexGridLSMItemList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridLSMItemList.ColumnInfo = resources.GetString("c1FlexGridLSMItemList.ColumnInfo");
            this.c1FlexGridLSMItemList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridLSMItemList.ExtendLastCol = true;
            this.c1FlexGridLSMItemList.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGridLSMItemList.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridLSMItemList.Name = "c1FlexGridLSMItemList";
            this.c1FlexGridLSMItemList.Rows.DefaultSize = 20;
            this.c1FlexGridLSMItemList.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGridLSMItemList.Size = new System.Drawing.Size(712, 697);
            this.c1FlexGridLSMItemList.StyleInfo = resources.GetString("c1FlexGridLSMItemList.StyleInfo");
            this.c1FlexGridLSMItemList.TabIndex = 3;
            this.c1FlexGridLSMItemList.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Blue;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.label1);
            this.panelTop.Controls.Add(this.textName);
            this.panelTop.Controls.Add(this.label2);
            this.panelTop.Controls.Add(this.textSerialNumber);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(712, 29);
            this.panelTop.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(185, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 43;
            this.label1.Text = "名称：";
            // 
            // textName
            // 
            this.textName.Location = new System.Drawing.Point(232, 4);
            this.textName.Name = "textName";
            this.textName.Size = new System.Drawing.Size(123, 21);
            this.textName.TabIndex = 45;
            this.textName.TextChanged += new System.EventHandler(this.textName_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 42;
            this.label2.Text = "编号：";
            // 
            // textSerialNumber
            // 
            this.textSerialNumber.Location = new System.Drawing.Point(49, 4);
            this.textSerialNumber.Name = "textSerialNumber";
            this.textSerialNumber.Size = new System.Drawing.Size(130, 21);
            this.textSerialNumber.TabIndex = 44;
            this.textSerialNumber.TextChanged += new System.EventHandler(this.textSerialNumber_TextChanged);
            // 
            // UserControlLabourStuffMachineLib
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.splitContainer1);
            this.Name = "UserControlLabourStuffMachineLib";
            this.Size = new System.Drawing.Size(924, 726);
            this.sptManMateMachLibFrame.Panel1.ResumeLayout(false);
            this.sptManMateMachLibFrame.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sptManMateMachLibFrame)).EndInit();
            this.sptManMateMachLibFrame.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.manMateMachTypeTreeFg)).EndInit();
            this.sptManMateMachLibRight.Panel1.ResumeLayout(false);
            this.sptManMateMachLibRight.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sptManMateMachLibRight)).EndInit();
            this.sptManMateMachLibRight.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridLSM)).EndInit();
            this.panelRight.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridLSMItemList)).EndInit();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer sptManMateMachLibFrame;
        private C1.Win.C1FlexGrid.C1FlexGrid manMateMachTypeTreeFg;
        private System.Windows.Forms.SplitContainer sptManMateMachLibRight;
        private System.Windows.Forms.TextBox manMateMachName;
        private System.Windows.Forms.TextBox manMateMachCode;
        private System.Windows.Forms.Label manMateMachLabel;
        private System.Windows.Forms.Label manMateMachCodeLabel;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Base.CustomControls.C0FlexGridExtend c1FlexGridLSM;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textSerialNumber;
        private System.Windows.Forms.Panel panelBottom;
        private Base.CustomControls.C0FlexGridExtend c1FlexGridLSMItemList;
    }
}
