/*
 * A modal dialog for choosing a price adjustment direction (up or down) and a percentage rate. OK
 * checks the choice and, if it passes, stores the selected item's value in FloatType and the raw
 * rate text in Modulus, then closes with Yes. Cancel empties both properties and closes with No.
 * The caller reads the properties after ShowDialog returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using UI.Project.CommonForm;
using ListItem = Base.BaseSetting.GlobalVariables.ListItem;

namespace UI.Project.ProjectFee
{
    /// <summary>
    /// 批量设置浮动类型
    /// </summary>
    public class FormPriceFloat : BaseC1From
    {
        #region 窗体设计

        private System.Windows.Forms.GroupBox groupBox1;
        private C1ButtonExtendOK c1ButtonOK;
        private C1ButtonExtendCancel c1ButtonCancel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private ComboBoxExtend comboBoxFloatType;
        private System.Windows.Forms.TextBox textBoxFloatRate;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region 窗体的变量

        /// <summary>
        /// Set by OK from the selected combo item. Cancel clears it to an empty string.
        /// </summary>
        private string floatType;
        /// <summary>
        /// The rate box's text, kept as entered. It is only parsed for the downward limit check in
        /// btnOK_Click.
        /// </summary>
        private string modulus;

        #endregion

        #region 窗体的属性

        /// <summary>
        /// 浮动类型
        /// </summary>
        public string FloatType
        {
            get { return floatType; }
            set { floatType = value; }
        }
        /// <summary>
        /// 上调系数
        /// </summary>
        public string Modulus
        {
            get { return modulus; }
            set { modulus = value; }
        }

        #endregion

        #region 窗体的Dispose

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so only the base disposal does any work
            // here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Because the OK button is the AcceptButton, pressing Enter runs the same checks as
        /// clicking OK.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPriceFloat));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxFloatRate = new System.Windows.Forms.TextBox();
            this.comboBoxFloatType = new Base.CustomControls.ComboBoxExtend();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.c1ButtonOK = new Base.CustomControls.C1ButtonExtendOK();
            this.c1ButtonCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();            
            // 
            // groupBox1
             // 
            this.groupBox1.BackColor = Color.White;
            this.groupBox1.Controls.Add(this.textBoxFloatRate);
            this.groupBox1.Controls.Add(this.comboBoxFloatType);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(4, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(329, 104);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "设置浮动系数";
            // 
            // textBoxFloatRate
            // 
            this.textBoxFloatRate.Location = new System.Drawing.Point(124, 61);
            this.textBoxFloatRate.Name = "textBoxFloatRate";
            this.textBoxFloatRate.Size = new System.Drawing.Size(181, 21);
            this.textBoxFloatRate.TabIndex = 3;
            this.textBoxFloatRate.Text = "0";
            // 
            // comboBoxFloatType
            // 
            this.comboBoxFloatType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFloatType.FormattingEnabled = true;
            this.comboBoxFloatType.Location = new System.Drawing.Point(124, 26);
            this.comboBoxFloatType.Name = "comboBoxFloatType";
            this.comboBoxFloatType.Size = new System.Drawing.Size(181, 20);
            this.comboBoxFloatType.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(35, 65);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "浮动系数(%)：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(35, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "浮动类型：";
            //
            // c1ButtonOK
            //            
            this.c1ButtonOK.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonOK.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonOK.Image")));
            this.c1ButtonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonOK.Location = new System.Drawing.Point(161, 116);
            this.c1ButtonOK.Name = "c1ButtonOK";
            this.c1ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonOK.TabIndex = 1;
            this.c1ButtonOK.Text = "确定";
            this.c1ButtonOK.UseVisualStyleBackColor = true;
            this.c1ButtonOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // c1ButtonCancel
            // 
            this.c1ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.c1ButtonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonCancel.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonCancel.Image")));
            this.c1ButtonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonCancel.Location = new System.Drawing.Point(242, 116);
            this.c1ButtonCancel.Name = "c1ButtonCancel";
            this.c1ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonCancel.TabIndex = 2;
            this.c1ButtonCancel.Text = "取消";
            this.c1ButtonCancel.UseVisualStyleBackColor = true;
            this.c1ButtonCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormPriceFloat
            // 
            this.AcceptButton = this.c1ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundColor = Color.White;
            this.CancelButton = this.c1ButtonCancel;
            this.ClientSize = new System.Drawing.Size(336, 145);
            this.Controls.Add(this.c1ButtonCancel);
            this.Controls.Add(this.c1ButtonOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPriceFloat";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "批量设置浮动系数";
            this.Load += new System.EventHandler(this.FormPriceFloat_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region 加载 FormPriceFloat

        /// <summary>
        /// The combo box is still empty here. Its items are added in FormPriceFloat_Load, so
        /// callers cannot preselect a value before the form is shown.
        /// </summary>
        public FormPriceFloat()
        {
            InitializeComponent();
        }

        private void FormPriceFloat_Load(object sender, EventArgs e)
        {
            comboBoxFloatType.Items.Add(new ListItem("0", "——请选择——"));
            comboBoxFloatType.Items.Add(new ListItem("1", "上调系数"));
            comboBoxFloatType.Items.Add(new ListItem("2", "下调系数"));

            // The key filter blocks a minus sign, so the direction comes only from the combo box
            // and the rate is entered as a magnitude.
            textBoxFloatRate.KeyPress += ControlUntils.InputOnlyNumberNoMinus;


            // Index 0 is the placeholder, so OK is refused until the user picks an adjustment
            // direction.
            comboBoxFloatType.SelectedIndex = 0;
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Unhooking runs after the handle is gone. Any failure is ignored so that closing the
            // form never throws.
            try
            {
                RemoveAllEvent();
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Detaches each handler that the designer and Load attached: the key filter, both Click
        /// handlers and Load itself.
        /// </summary>
        private void RemoveAllEvent()
        {
            textBoxFloatRate.KeyPress -= ControlUntils.InputOnlyNumberNoMinus;

            this.c1ButtonOK.Click -= this.btnOK_Click;
            this.c1ButtonCancel.Click -= this.btnCancel_Click;
            this.Load -= this.FormPriceFloat_Load;
        }
        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.FloatType = "";
            this.Modulus = "";
            // This overrides the Cancel button's designer DialogResult, so both Esc and the button
            // return No.
            this.DialogResult = DialogResult.No;
            this.Close();
        }
        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // FloatType holds whatever ListItem.Value returns. The checks below compare it with
            // the texts added in FormPriceFloat_Load, so those texts must stay identical in both
            // places.
            this.FloatType = ((ListItem)(this.comboBoxFloatType.SelectedItem)).Value;
            // Both properties are assigned before validation. If a check fails, they keep the
            // rejected values while the form stays open.
            this.Modulus = this.textBoxFloatRate.Text;

            if (this.FloatType == "——请选择——")
            {
                PopMessage.PopupMessage("请先选择浮动类型后再进行单价的刷新！");
            }
            else if (CommonFunctions.ToDecimal(this.Modulus) > 100 && this.FloatType == "下调系数")
            {
                // Only a downward rate above 100 is refused, because it would cut more than the
                // whole price. For example, "120" with 下调系数 shows this message, while exactly
                // "100" passes since the test is strictly greater. Upward rates have no limit.
                PopMessage.PopupMessage("下调浮动系数不能大于100！");
            }
            else
            {
                // Callers should test for Yes. Cancel returns No and clears both properties.
                this.DialogResult = DialogResult.Yes;
                // Close returns control to the caller's ShowDialog, and the DialogResult set just
                // above is what that call returns.
                this.Close();
            }
        }

        #endregion
    }
}
