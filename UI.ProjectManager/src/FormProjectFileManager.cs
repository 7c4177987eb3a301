/*
 * Shows the project file management control inside a fixed-size, centred dialog, and closes itself
 * when another window sends it message 1026 with a wParam of 1.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.BaseData;
using Model.ProjectReportModel;
using Model.CommonModel;

namespace UI.ProjectManager
{
    public class FormProjectFileManager : BaseC1From
    {
        private const int WM_CLOSE_REQUEST = 1026;
        private const int CLOSE_COMMAND = 1;

        private Panel panelControl;
        private System.ComponentModel.IContainer components = null;

        public FormProjectFileManager()
        {
            InitializeComponent();
            // The control is created with true and docked to fill the panel, so it resizes with
            // the dialog.
            UserControlProjectFileManager userControlProjectFileManager = new UserControlProjectFileManager(true);
            userControlProjectFileManager.Dock = DockStyle.Fill;
            panelControl.Controls.Add(userControlProjectFileManager);
        }

        private void FormProjectFileManager_Load(object sender, EventArgs e)
        {

        }

        protected override void WndProc(ref Message m)
        {
            // The base handler runs first for every message; only message 1026 with wParam 1
            // closes the form, and any other wParam is ignored.
            base.WndProc(ref m);

            if (m.Msg == WM_CLOSE_REQUEST)
            {
                if ((int)m.WParam == CLOSE_COMMAND)
                {
                    this.Close(); 
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProjectFileManager));
            this.panelControl = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panelControl
            // 
            this.panelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl.Location = new System.Drawing.Point(0, 0);
            this.panelControl.Name = "panelControl";
            this.panelControl.Size = new System.Drawing.Size(846, 423);
            this.panelControl.TabIndex = 0;
            // 
            // FormProjectFileManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(846, 423);
            this.Controls.Add(this.panelControl);
            this.Icon = global::Base.BaseSetting.SystemPath.FormIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormProjectFileManager";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "工程文件管理";
            this.Load += new System.EventHandler(this.FormProjectFileManager_Load);
            this.ResumeLayout(false);

        }
    }
}
