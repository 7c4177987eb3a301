using Base.BaseSetting;
using Base.CustomControls;
using System;                                     
using System.Drawing;                             
using System.Windows.Forms;    

namespace UI.Project.QuantityEdit
{
    /// <summary>                                                                                                   
    /// 统计选择
    /// </summary>   
    public class FormStattisticsItemSelect : BaseC1From
    {
        #region 定义控件

        /// <summary>
        /// 统计运输
        /// </summary>
        public CheckBox TransportCheckBox
        {
            get { return this.checkBoxTransport; }
        }
        /// <summary>
        /// 统计地形
        /// </summary>
        public CheckBox AreaSetCheckBox
        {
            get { return this.checkBoxAreaSet; }
        }
        /// <summary>
        /// 统计土石方
        /// </summary>
        public CheckBox EarthWorkCheckBox
        {
            get { return this.checkBoxEarthWork; }
        }
        /// <summary>
        /// 输入取消
        /// </summary>
        private C1ButtonExtendCancel c1ButtonExtendCancel1;


        /// <summary>
        /// 输入确认
        /// </summary>
        private C1ButtonExtendOK c1ButtonExtendOK1;

        private System.ComponentModel.IContainer components = null;

        #endregion

       

        #region 自动生成的代码

        protected override void OnHandleDestroyed(EventArgs e)
        {
            try
            {
                base.OnHandleDestroyed(e);
                this.c1ButtonExtendOK1.Click -= new System.EventHandler(this.c1ButtonExtendOK1_Click);
                this.c1ButtonExtendCancel1.Click -= new System.EventHandler(this.c1ButtonExtendCancel1_Click);
            }
            catch (Exception)
            {
                
            }
        }

        private void c1ButtonExtendOK1_Click(object sender, System.EventArgs e)
        {
            base.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void c1ButtonExtendCancel1_Click(object sender, System.EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
            this.Close();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormStattisticsItemSelect));
            this.c1ButtonExtendOK1 = new Base.CustomControls.C1ButtonExtendOK();
            this.c1ButtonExtendCancel1 = new Base.CustomControls.C1ButtonExtendCancel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelAreaSet = new System.Windows.Forms.Label();
            this.labelEarthWork = new System.Windows.Forms.Label();
            this.labelTranSport = new System.Windows.Forms.Label();
            this.checkBoxTransport = new System.Windows.Forms.CheckBox();
            this.checkBoxAreaSet = new System.Windows.Forms.CheckBox();
            this.checkBoxEarthWork = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1ButtonExtendOK1
            // 
            this.c1ButtonExtendOK1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendOK1.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendOK1.Image")));
            this.c1ButtonExtendOK1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendOK1.Location = new System.Drawing.Point(291, 11);
            this.c1ButtonExtendOK1.Name = "c1ButtonExtendOK1";
            this.c1ButtonExtendOK1.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonExtendOK1.TabIndex = 0;
            this.c1ButtonExtendOK1.Text = "  统计(&O)";
            this.c1ButtonExtendOK1.UseVisualStyleBackColor = true;
            this.c1ButtonExtendOK1.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendOK1.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendOK1.Click += new System.EventHandler(this.c1ButtonExtendOK1_Click);
            // 
            // c1ButtonExtendCancel1
            // 
            this.c1ButtonExtendCancel1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.c1ButtonExtendCancel1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendCancel1.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendCancel1.Image")));
            this.c1ButtonExtendCancel1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendCancel1.Location = new System.Drawing.Point(394, 11);
            this.c1ButtonExtendCancel1.Name = "c1ButtonExtendCancel1";
            this.c1ButtonExtendCancel1.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonExtendCancel1.TabIndex = 1;
            this.c1ButtonExtendCancel1.Text = "  取消(&C)";
            this.c1ButtonExtendCancel1.UseVisualStyleBackColor = true;
            this.c1ButtonExtendCancel1.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendCancel1.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendCancel1.Click += new System.EventHandler(this.c1ButtonExtendCancel1_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(481, 309);
            this.panel1.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelAreaSet);
            this.groupBox1.Controls.Add(this.labelEarthWork);
            this.groupBox1.Controls.Add(this.labelTranSport);
            this.groupBox1.Controls.Add(this.checkBoxTransport);
            this.groupBox1.Controls.Add(this.checkBoxAreaSet);
            this.groupBox1.Controls.Add(this.checkBoxEarthWork);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(457, 250);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "选择统计项";
            // 
            // labelAreaSet
            // 
            this.labelAreaSet.Location = new System.Drawing.Point(52, 125);
            this.labelAreaSet.Name = "labelAreaSet";
            this.labelAreaSet.Size = new System.Drawing.Size(383, 31);
            this.labelAreaSet.TabIndex = 5;
            this.labelAreaSet.Text = "说明：根据地形设置中对架空和电缆工程的人工和机械费自动统计出地形增加费。";
            // 
            // labelEarthWork
            // 
            this.labelEarthWork.Location = new System.Drawing.Point(52, 52);
            this.labelEarthWork.Name = "labelEarthWork";
            this.labelEarthWork.Size = new System.Drawing.Size(383, 40);
            this.labelEarthWork.TabIndex = 4;
            this.labelEarthWork.Text = "说明：根据清单中设置的土石方参数,自动统计出土石方定额及其定额量并挂在该清单中;根据工程中设置的土石方参数,自动统计出土石方定额及其定额量并挂在“建筑——架空线路工程——土石方设置”中。";
            // 
            // labelTranSport
            // 
            this.labelTranSport.Location = new System.Drawing.Point(52, 198);
            this.labelTranSport.Name = "labelTranSport";
            this.labelTranSport.Size = new System.Drawing.Size(383, 40);
            this.labelTranSport.TabIndex = 3;
            this.labelTranSport.Text = "说明：根据录入的主材信息,自动统计出架空线路工程和电缆线路工程的工地运输定额及其定额量,统计结果可在架空和电缆项目划分下查看。";
            // 
            // checkBoxTransport
            // 
            this.checkBoxTransport.AutoSize = true;
            this.checkBoxTransport.Checked = true;
            this.checkBoxTransport.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxTransport.Location = new System.Drawing.Point(40, 179);
            this.checkBoxTransport.Name = "checkBoxTransport";
            this.checkBoxTransport.Size = new System.Drawing.Size(72, 16);
            this.checkBoxTransport.TabIndex = 2;
            this.checkBoxTransport.Text = "统计运输";
            this.checkBoxTransport.UseVisualStyleBackColor = true;
            // 
            // checkBoxAreaSet
            // 
            this.checkBoxAreaSet.AutoSize = true;
            this.checkBoxAreaSet.Checked = true;
            this.checkBoxAreaSet.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAreaSet.Location = new System.Drawing.Point(40, 106);
            this.checkBoxAreaSet.Name = "checkBoxAreaSet";
            this.checkBoxAreaSet.Size = new System.Drawing.Size(72, 16);
            this.checkBoxAreaSet.TabIndex = 1;
            this.checkBoxAreaSet.Text = "统计地形";
            this.checkBoxAreaSet.UseVisualStyleBackColor = true;
            // 
            // checkBoxEarthWork
            // 
            this.checkBoxEarthWork.AutoSize = true;
            this.checkBoxEarthWork.Checked = true;
            this.checkBoxEarthWork.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEarthWork.Location = new System.Drawing.Point(40, 33);
            this.checkBoxEarthWork.Name = "checkBoxEarthWork";
            this.checkBoxEarthWork.Size = new System.Drawing.Size(84, 16);
            this.checkBoxEarthWork.TabIndex = 0;
            this.checkBoxEarthWork.Text = "统计土石方";
            this.checkBoxEarthWork.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.c1ButtonExtendCancel1);
            this.panel2.Controls.Add(this.c1ButtonExtendOK1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 268);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(481, 41);
            this.panel2.TabIndex = 3;
            // 
            // FormStattisticsItemSelect
            // 
            this.AcceptButton = this.c1ButtonExtendOK1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.c1ButtonExtendCancel1;
            this.ClientSize = new System.Drawing.Size(481, 309);
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FormStattisticsItemSelect";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "统计选择";
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        public FormStattisticsItemSelect()
        {
            InitializeComponent();
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox checkBoxEarthWork;
        private System.Windows.Forms.CheckBox checkBoxTransport;
        private System.Windows.Forms.CheckBox checkBoxAreaSet;
        private System.Windows.Forms.Label labelTranSport;
        private System.Windows.Forms.Label labelAreaSet;
        private System.Windows.Forms.Label labelEarthWork;
    }
}
