/*
 * Shows a modal prompt with a caption, a message and up to three buttons, each of which sets
 * DialogResult to Yes, No or Cancel and then closes the form. Both constructors call
 * InitializeComponent first and then overwrite the designer's caption and text. The MsgInfo
 * constructor also replaces the button texts and the No button's alignment. The message panel
 * paints its own gradient background, and the click and paint handlers are detached again when the
 * window handle is destroyed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Base.BaseSetting;

namespace Base.CustomControls
{
    /// <summary>
    /// 显示消息窗口
    /// </summary>
    public class FormMessageBox : BaseC1From
    {
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// A one-pixel rule at y 92 that separates the message area (height 89) from the button row
        /// at y 97.
        /// </summary>
        private System.Windows.Forms.Panel panelLine;
        /// <summary>
        /// buttonCoverAll closes with Yes, buttonCover with No, and c1ButtonExtendCancel with
        /// Cancel.
        /// </summary>
        private C1ButtonExtendCancel buttonCover;
        private C1ButtonExtendOK buttonCoverAll;

        private System.Windows.Forms.Panel panelMessage;
        /// <summary>
        /// Docked Fill inside the single table cell, so the text wraps within about 319 by 53
        /// pixels; longer text is cut off rather than resizing the form.
        /// </summary>
        private Label labelMessage;

        /// <summary>
        /// 必要的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The third button, at x 249; it stays hidden unless the caller asks for Cancel.
        /// </summary>
        private C1ButtonExtendCancel c1ButtonExtendCancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// 构造函数 
        /// </summary>
        /// <param name="caption"></param>
        /// <param name="text"></param>
        /// <param name="bCancel"></param>
        public FormMessageBox(string caption, string text, bool bCancel)
        {
            // Must come first: the fields assigned below are null until InitializeComponent
            // creates the controls.
            InitializeComponent();
            // An empty caption gives a blank title bar; the designer title is not kept.
            this.Text = caption;
            this.labelMessage.Text = text;
            // Without Cancel the two buttons move right so they are centered. Yes spans 121–199
            // and No spans 202–280; the midpoint is 200.5, the center of the 401-wide form.
            if (!bCancel)
            {
                this.c1ButtonExtendCancel.Visible = false;
                this.buttonCoverAll.Location = new System.Drawing.Point(121, 97);
                this.buttonCover.Location = new System.Drawing.Point(202, 97);
            }
        }

        /// <summary>
        /// 重构的构造函数
        /// </summary>
        /// <param name="msg"></param>
        public FormMessageBox(MessageBoxExtend.MsgInfo msg)
        {
            // Same layout as the other constructor; MsgInfo only adds button texts and alignment
            // on top of it.
            InitializeComponent();
            this.Text = msg.Caption;
            this.labelMessage.Text = msg.ContentText;
            if (!msg.bCancel)
            {
                this.c1ButtonExtendCancel.Visible = false;
                this.buttonCoverAll.Location = new System.Drawing.Point(121, 97);
                this.buttonCover.Location = new System.Drawing.Point(202, 97);
            }
            // txtOk goes to the Yes button and txtNo to the No button; txtCancel is not applied
            // here.
            this.buttonCoverAll.Text = msg.txtOk;
            // A null txtNo leaves the No button with no text, because the designer text " 覆盖" is
            // replaced.
            this.buttonCover.Text = msg.txtNo;
            // Only the No button's alignment follows TxtAline. Values other than 0–2 keep the
            // designer alignment.
            if (msg.TxtAline == 0)
            {
                this.buttonCover.TextAlign = ContentAlignment.MiddleLeft;
            }
            else if (msg.TxtAline == 1)
            {
                this.buttonCover.TextAlign = ContentAlignment.MiddleCenter;
            }
            else if (msg.TxtAline == 2)
            {
                this.buttonCover.TextAlign = ContentAlignment.MiddleRight;
            }

        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Detaches the handlers attached in InitializeComponent; any exception while doing so
            // is ignored.
            try
            {
                // Removing a new delegate with the same target and method takes off the one added
                // in InitializeComponent, because delegates compare by target and method.
                this.buttonCover.Click -= new System.EventHandler(this.buttonCover_Click);
                this.buttonCoverAll.Click -= new System.EventHandler(this.buttonCoverAll_Click);
                this.panelMessage.Paint -= new System.Windows.Forms.PaintEventHandler(this.panelMessage_Paint);
                this.c1ButtonExtendCancel.Click -= new System.EventHandler(this.c1ButtonExtendCancel_Click);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 重绘背影
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelMessage_Paint(object sender, PaintEventArgs e)
        {
            // The panel's BackColor is Transparent, so this gradient over its whole client
            // rectangle is the background shown behind the icon and the label.
            ColorStyle.SetBackground(this.panelMessage.ClientRectangle, LinearGradientMode.Horizontal, e);
        }
        /// <summary>
        /// 设置对话框结果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1ButtonExtendCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// 设置对话框结果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCover_Click(object sender, EventArgs e)
        {
            // The designer gives this button DialogResult.OK; this handler assigns No before
            // closing.
            this.DialogResult = DialogResult.No;
            this.Close();
        }
        /// <summary>
        /// 设置对话框结果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCoverAll_Click(object sender, EventArgs e)
        {
            // buttonCoverAll is also the AcceptButton, so pressing Enter runs this handler and
            // ends the dialog with Yes.
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMessageBox));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelLine = new System.Windows.Forms.Panel();
            this.buttonCover = new Base.CustomControls.C1ButtonExtendCancel();
            this.buttonCoverAll = new Base.CustomControls.C1ButtonExtendOK();
            this.panelMessage = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelMessage = new System.Windows.Forms.Label();
            this.c1ButtonExtendCancel = new Base.CustomControls.C1ButtonExtendCancel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelMessage.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.InitialImage")));
            this.pictureBox1.Location = new System.Drawing.Point(23, 21);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(35, 34);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // panelLine
            // 
            this.panelLine.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLine.Location = new System.Drawing.Point(0, 92);
            this.panelLine.Name = "panelLine";
            this.panelLine.Size = new System.Drawing.Size(400, 1);
            this.panelLine.TabIndex = 5;
            // 
            // buttonCover
            // 
            this.buttonCover.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonCover.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonCover.Image = ((System.Drawing.Image)(resources.GetObject("buttonCover.Image")));
            this.buttonCover.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCover.Location = new System.Drawing.Point(162, 97);
            this.buttonCover.Name = "buttonCover";
            this.buttonCover.Size = new System.Drawing.Size(78, 25);
            this.buttonCover.TabIndex = 12;
            this.buttonCover.Text = " 覆盖";
            this.buttonCover.UseVisualStyleBackColor = true;
            this.buttonCover.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCover.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCover.Click += new System.EventHandler(this.buttonCover_Click);
            // 
            // buttonCoverAll
            // 
            this.buttonCoverAll.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonCoverAll.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonCoverAll.Image = ((System.Drawing.Image)(resources.GetObject("buttonCoverAll.Image")));
            this.buttonCoverAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCoverAll.Location = new System.Drawing.Point(75, 97);
            this.buttonCoverAll.Name = "buttonCoverAll";
            this.buttonCoverAll.Size = new System.Drawing.Size(78, 25);
            this.buttonCoverAll.TabIndex = 11;
            this.buttonCoverAll.Text = " 全部覆盖";
            this.buttonCoverAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonCoverAll.UseVisualStyleBackColor = true;
            this.buttonCoverAll.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCoverAll.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCoverAll.Click += new System.EventHandler(this.buttonCoverAll_Click);
            // 
            // panelMessage
            // 
            this.panelMessage.BackColor = System.Drawing.Color.Transparent;
            this.panelMessage.Controls.Add(this.tableLayoutPanel1);
            this.panelMessage.Controls.Add(this.pictureBox1);
            this.panelMessage.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMessage.Location = new System.Drawing.Point(0, 0);
            this.panelMessage.Margin = new System.Windows.Forms.Padding(0);
            this.panelMessage.Name = "panelMessage";
            this.panelMessage.Size = new System.Drawing.Size(401, 89);
            this.panelMessage.TabIndex = 13;
            this.panelMessage.Paint += new System.Windows.Forms.PaintEventHandler(this.panelMessage_Paint);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.labelMessage, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(64, 33);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(325, 53);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // labelMessage
            // 
            this.labelMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelMessage.Location = new System.Drawing.Point(3, 0);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(319, 53);
            this.labelMessage.TabIndex = 1;
            // 
            // c1ButtonExtendCancel
            // 
            this.c1ButtonExtendCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.c1ButtonExtendCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendCancel.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendCancel.Image")));
            this.c1ButtonExtendCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendCancel.Location = new System.Drawing.Point(249, 97);
            this.c1ButtonExtendCancel.Name = "c1ButtonExtendCancel";
            this.c1ButtonExtendCancel.Size = new System.Drawing.Size(75, 25);
            this.c1ButtonExtendCancel.TabIndex = 14;
            this.c1ButtonExtendCancel.Text = " 取消";
            this.c1ButtonExtendCancel.UseVisualStyleBackColor = true;
            this.c1ButtonExtendCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1ButtonExtendCancel.Click += new System.EventHandler(this.c1ButtonExtendCancel_Click);
            // 
            // FormMessageBox
            // 
            this.AcceptButton = this.buttonCoverAll;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(401, 128);
            this.Controls.Add(this.c1ButtonExtendCancel);
            this.Controls.Add(this.panelMessage);
            this.Controls.Add(this.buttonCover);
            this.Controls.Add(this.buttonCoverAll);
            this.Controls.Add(this.panelLine);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMessageBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "提示信息";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelMessage.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
