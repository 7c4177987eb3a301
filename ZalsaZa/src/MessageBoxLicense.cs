/*
 * A prompt with three buttons: each Click handler sets its own DialogResult (Yes, No or Ignore)
 * and closes the form, so the caller decides what to do from that result. The constructor puts the
 * caption and message in place and can hide the third button. The message panel's background is
 * drawn through ColorStyle, and the handlers attached in InitializeComponent are detached again
 * once the window handle is destroyed.
 */
namespace ZalsaZa
{
    using Base.BaseSetting;
    using Base.CustomControls;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public class MessageBoxLicense : BaseC1From
    {
        private C1ButtonExtendCancel buttonNo;
        private C1ButtonExtendOK buttonYes;
        private C1ButtonExtendCancel c1ButtonExtendCancel;
        private IContainer components = null;
        private Label labelMessage;
        private Panel panelLine;
        private Panel panelMessage;
        private PictureBox pictureBox1;
        private TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// With bCancel false the import button is hidden and the other two buttons shift right to
        /// recentre them.
        /// </summary>
        public MessageBoxLicense(string caption, string text, bool bCancel)
        {
            // InitializeComponent must run first, because it creates the controls the next lines
            // assign to and sets a default caption that the next line overwrites.
            this.InitializeComponent();
            this.Text = caption;
            this.labelMessage.Text = text;
            if (!bCancel)
            {
                this.c1ButtonExtendCancel.Visible = false;
                // Hex 0x79, 0xca and 0x61 are 121, 202 and 97, so both buttons also move up two
                // pixels from the designer's y of 99.
                this.buttonYes.Location = new Point(0x79, 0x61);
                this.buttonNo.Location = new Point(0xca, 0x61);
            }
        }

        /// <summary>
        /// No stands for the trial request. It replaces the Cancel that the button's DialogResult
        /// sets before Click fires.
        /// </summary>
        private void buttonNo_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.No;
            base.Close();
        }

        private void buttonYes_Click(object sender, EventArgs e)
        {
            // buttonYes is the form's AcceptButton, so pressing Enter also reaches this handler.
            base.DialogResult = DialogResult.Yes;
            base.Close();
        }

        /// <summary>
        /// Opens no file itself. It only reports the import choice to the caller as Ignore.
        /// </summary>
        private void c1ButtonExtendCancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Ignore;
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control and attaches the Click and Paint handlers that OnHandleDestroyed
        /// removes. Suspending layout until the end keeps the many property changes from relaying
        /// out the form one by one.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(MessageBoxLicense));
            this.pictureBox1 = new PictureBox();
            this.panelLine = new Panel();
            this.buttonNo = new C1ButtonExtendCancel();
            this.buttonYes = new C1ButtonExtendOK();
            this.panelMessage = new Panel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.labelMessage = new Label();
            this.c1ButtonExtendCancel = new C1ButtonExtendCancel();
            ((ISupportInitialize) this.pictureBox1).BeginInit();
            this.panelMessage.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            base.SuspendLayout();
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.Image = (Image) manager.GetObject("pictureBox1.Image");
            this.pictureBox1.InitialImage = (Image) manager.GetObject("pictureBox1.InitialImage");
            this.pictureBox1.Location = new Point(0x17, 0x15);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(0x23, 0x22);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.panelLine.BackColor = SystemColors.ControlDark;
            this.panelLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLine.Location = new Point(0, 0x5c);
            this.panelLine.Name = "panelLine";
            this.panelLine.Size = new Size(400, 1);
            this.panelLine.TabIndex = 5;
            this.buttonNo.DialogResult = DialogResult.Cancel;
            this.buttonNo.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0x86);
            this.buttonNo.Image = (Image) manager.GetObject("buttonNo.Image");
            this.buttonNo.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonNo.Location = new Point(0x7f, 0x63);
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Size = new Size(0x6f, 0x19);
            this.buttonNo.TabIndex = 12;
            this.buttonNo.Text = "申请试用期";
            this.buttonNo.UseVisualStyleBackColor = true;
            this.buttonNo.VisualStyle = (C1.Win.C1Input.VisualStyle.Office2010Blue);
            this.buttonNo.VisualStyleBaseStyle = (C1.Win.C1Input.VisualStyle.Office2010Blue);
            this.buttonNo.Click += new EventHandler(this.buttonNo_Click);
            this.buttonYes.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0x86);
            this.buttonYes.Image = (Image) manager.GetObject("buttonYes.Image");
            this.buttonYes.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonYes.Location = new Point(0x1f, 0x63);
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Size = new Size(90, 0x19);
            this.buttonYes.TabIndex = 11;
            this.buttonYes.Text = "退出软件";
            this.buttonYes.UseVisualStyleBackColor = true;
            this.buttonYes.VisualStyle = (C1.Win.C1Input.VisualStyle.Office2010Blue);
            this.buttonYes.VisualStyleBaseStyle = (C1.Win.C1Input.VisualStyle.Office2010Blue);
            this.buttonYes.Click += new EventHandler(this.buttonYes_Click);
            this.panelMessage.BackColor = Color.Transparent;
            this.panelMessage.Controls.Add(this.tableLayoutPanel1);
            this.panelMessage.Controls.Add(this.pictureBox1);
            this.panelMessage.Dock = DockStyle.Top;
            this.panelMessage.Location = new Point(0, 0);
            this.panelMessage.Margin = new Padding(0);
            this.panelMessage.Name = "panelMessage";
            this.panelMessage.Size = new Size(0x18f, 0x59);
            this.panelMessage.TabIndex = 13;
            this.panelMessage.Paint += new PaintEventHandler(this.panelMessage_Paint);
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            this.tableLayoutPanel1.Controls.Add(this.labelMessage, 0, 0);
            this.tableLayoutPanel1.Location = new Point(0x40, 0x21);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            this.tableLayoutPanel1.Size = new Size(0x145, 0x35);
            this.tableLayoutPanel1.TabIndex = 2;
            this.labelMessage.Dock = DockStyle.Fill;
            this.labelMessage.Location = new Point(3, 0);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new Size(0x13f, 0x35);
            this.labelMessage.TabIndex = 1;
            this.c1ButtonExtendCancel.DialogResult = DialogResult.Cancel;
            this.c1ButtonExtendCancel.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0x86);
            this.c1ButtonExtendCancel.Image = (Image) manager.GetObject("c1ButtonExtendCancel.Image");
            this.c1ButtonExtendCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.c1ButtonExtendCancel.Location = new Point(0xf4, 0x63);
            this.c1ButtonExtendCancel.Name = "c1ButtonExtendCancel";
            this.c1ButtonExtendCancel.Size = new Size(0x8e, 0x19);
            this.c1ButtonExtendCancel.TabIndex = 14;
            this.c1ButtonExtendCancel.Text = "导入license文件";
            this.c1ButtonExtendCancel.UseVisualStyleBackColor = true;
            this.c1ButtonExtendCancel.Click += new EventHandler(this.c1ButtonExtendCancel_Click);
            this.c1ButtonExtendCancel.VisualStyle = (C1.Win.C1Input.VisualStyle.Office2010Blue);
            this.c1ButtonExtendCancel.VisualStyleBaseStyle = (C1.Win.C1Input.VisualStyle.Office2010Blue);
            base.AcceptButton = this.buttonYes;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            base.ClientSize = new Size(0x18f, 0x87);
            base.Controls.Add(this.c1ButtonExtendCancel);
            base.Controls.Add(this.panelMessage);
            base.Controls.Add(this.buttonNo);
            base.Controls.Add(this.buttonYes);
            base.Controls.Add(this.panelLine);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "MessageForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "提示信息";
            ((ISupportInitialize) this.pictureBox1).EndInit();
            this.panelMessage.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Handlers are detached once the handle is destroyed. Exceptions while detaching are
        /// swallowed.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The base handling runs before the handlers are detached.
            base.OnHandleDestroyed(e);
            try
            {
                this.buttonNo.Click -= new EventHandler(this.buttonNo_Click);
                this.buttonYes.Click -= new EventHandler(this.buttonYes_Click);
                this.panelMessage.Paint -= new PaintEventHandler(this.panelMessage_Paint);
                this.c1ButtonExtendCancel.Click -= new EventHandler(this.c1ButtonExtendCancel_Click);
            }
            catch (Exception)
            {
            }
        }

        private void panelMessage_Paint(object sender, PaintEventArgs e)
        {
            // Passes the whole client rectangle and a horizontal gradient mode to
            // ColorStyle.SetBackground on each repaint of the panel.
            ColorStyle.SetBackground(this.panelMessage.ClientRectangle, LinearGradientMode.Horizontal, e);
        }
    }
}
