/*
 * A two-tab window for a ration library and a labour, stuff and machine library, opened on a
 * source file path. On load it builds the ration library control from that path, then builds the
 * second tab's control from the manager the ration control returns. On closing it asks whether to
 * save only when the ration control reports changes, and the answer decides whether the form
 * closes. When its handle is destroyed it unhooks its own handlers and disposes the ration
 * control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Command;
using Base.CustomControls;
using Base.BaseSetting;
using Model.ResourceModel;
using UI.Resource.LabourStuffMachineLib;

namespace UI.Resource.RationLib
{
    public class FormRationMain : Base.BaseSetting.BaseC1From
    {
        //定义tab控件，分为定额库和材机库两部分
        private C1DockingTab tabControlResourceLib;
        private C1DockingTabPage tabPageRation;
        private C1DockingTabPage tabPageMaterial;

        public FormRationMain(string filepath)
        {
            // The path is stored before InitializeComponent and is only read later in
            // FormRationMain_Load, so it must be set before the form is shown.
            m_sourcefilepath = filepath;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);//终止
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created in FormRationMain_Load rather than by the designer, so it stays null until the
        /// form loads and again after the handle is destroyed.
        /// </summary>
        private UserControlRationLib m_ucRationLib = null;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRationMain));
            this.tabControlResourceLib = new C1.Win.C1Command.C1DockingTab();
            this.tabPageRation = new C1.Win.C1Command.C1DockingTabPage();
            this.tabPageMaterial = new C1.Win.C1Command.C1DockingTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlResourceLib)).BeginInit();
            this.tabControlResourceLib.SuspendLayout();
            this.SuspendLayout();
            this.tabControlResourceLib.Controls.Add(this.tabPageRation);
            this.tabControlResourceLib.Controls.Add(this.tabPageMaterial);
            this.tabControlResourceLib.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlResourceLib.Location = new System.Drawing.Point(0, 0);
            this.tabControlResourceLib.Name = "tabControlResourceLib";
            this.tabControlResourceLib.Size = new System.Drawing.Size(1084, 731);
            this.tabControlResourceLib.TabIndex = 0;
            this.tabControlResourceLib.TabsSpacing = 5;
            this.tabControlResourceLib.TabStyle = C1.Win.C1Command.TabStyleEnum.OneNote;
            this.tabControlResourceLib.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Blue;
            this.tabControlResourceLib.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            this.tabPageRation.Image = ((System.Drawing.Image)(resources.GetObject("tabPageRation.Image")));
            this.tabPageRation.Location = new System.Drawing.Point(1, 25);
            this.tabPageRation.Name = "tabPageRation";
            this.tabPageRation.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageRation.Size = new System.Drawing.Size(1082, 705);
            this.tabPageRation.TabIndex = 0;
            this.tabPageRation.Text = "定额库";
            this.tabPageMaterial.Image = ((System.Drawing.Image)(resources.GetObject("tabPageMaterial.Image")));
            this.tabPageMaterial.Location = new System.Drawing.Point(1, 25);
            this.tabPageMaterial.Name = "tabPageMaterial";
            this.tabPageMaterial.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMaterial.Size = new System.Drawing.Size(1082, 705);
            this.tabPageMaterial.TabIndex = 1;
            this.tabPageMaterial.Text = "材机库";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1084, 731);
            this.Controls.Add(this.tabControlResourceLib);
            this.Name = "FormRationMain";
            this.Text = "定额库";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormRationMain_FormClosing);
            this.Load += new System.EventHandler(this.FormRationMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlResourceLib)).EndInit();
            this.tabControlResourceLib.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private string m_sourcefilepath;
        /// <summary>
        /// 处理事件，在曹关闭后删除用户选择的控件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Exceptions raised while unhooking handlers or disposing the control are swallowed,
            // so teardown always finishes.
            try
            {
                this.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this.FormRationMain_FormClosing);
                this.Load -= new System.EventHandler(this.FormRationMain_Load);
                if (null != m_ucRationLib)
                {
                    m_ucRationLib.Dispose();
                    // Clearing the field makes a later FormClosing call return early instead of
                    // touching a disposed control.
                    m_ucRationLib = null;
                }
            }
            catch (Exception) {  }
        }

        /// <summary>
        /// 处理load事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormRationMain_Load(object sender, EventArgs e)
        {
            //定额库
            m_ucRationLib = new UserControlRationLib(m_sourcefilepath);
            m_ucRationLib.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageRation.Controls.Add(m_ucRationLib);

            //材机库
            UserControlLabourStuffMachineLib ucLabourStuffMachineLib = new UserControlLabourStuffMachineLib(m_ucRationLib.GetRationLibManager());
            ucLabourStuffMachineLib.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageMaterial.Controls.Add(ucLabourStuffMachineLib);
        }

        private void FormRationMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If Load never ran, there is nothing to save and closing goes ahead.
            if (null == m_ucRationLib) return;

            if (m_ucRationLib.IsModified())
            {
                // Only Yes, No and Cancel are handled; any other result leaves e.Cancel as it was,
                // so the form closes.
                DialogResult result = MessageBoxExtend.Show(this.Text + "被关闭！是否保存？",
                        "保存提示", true);
                if (result == DialogResult.Yes)
                {
                    // The save is requested by posting an event keyed by the window title, not
                    // done here.
                    TransferEntity.PostSaveEvent(this.Text);
                    e.Cancel = false;
                    // The choice is stored in DialogResult so a caller that showed the form can
                    // read the user's answer.
                    this.DialogResult = DialogResult.Yes;
                }
                else if (result == DialogResult.No)
                {
                    e.Cancel = false;
                    this.DialogResult = DialogResult.No;
                }
                else if (result == DialogResult.Cancel)
                {
                    // Cancelling the close keeps the form open with its unsaved changes.
                    e.Cancel = true;
                    this.DialogResult = DialogResult.Cancel;
                }              
            }
        }
    }
}
