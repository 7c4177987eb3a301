/*
 * Opens a centered window filled by a web browser that loads the address passed to the
 * constructor.
 */
namespace ZalsaZa
{
    using Base.BaseSetting;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public class FormVersion : BaseC1From
    {
        private IContainer components = null;
        private WebBrowser webBrowserVersion;

        public FormVersion(string url)
        {
            this.InitializeComponent();
            // This runs after InitializeComponent because the browser does not exist before that
            // call. A malformed or relative url makes the Uri constructor throw.
            this.webBrowserVersion.Url = new Uri(url);
        }

        protected override void Dispose(bool disposing)
        {
            // Nothing in this class assigns components, so it stays null here and only the base
            // disposal runs.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(FormVersion));
            this.webBrowserVersion = new WebBrowser();
            base.SuspendLayout();
            this.webBrowserVersion.Dock = DockStyle.Fill;
            this.webBrowserVersion.Location = new Point(0, 0);
            this.webBrowserVersion.MinimumSize = new Size(20, 20);
            this.webBrowserVersion.Name = "webBrowserVersion";
            this.webBrowserVersion.Size = new Size(650, 0x1c4);
            this.webBrowserVersion.TabIndex = 0;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(650, 0x1c4);
            base.Controls.Add(this.webBrowserVersion);
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.MinimizeBox = false;
            base.Name = "FormVersion";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "历史版本说明";
            base.ResumeLayout(false);
        }
    }
}
