/*
 * Shows a modal dialog that asks for a name and lets the user pick one of the immediate
 * subdirectories of a given folder. The constructor fills the folder list from disk. The OK
 * handler checks the name before closing with DialogResult.Yes. Callers then read the trimmed name
 * and the combined folder path through the two getters.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.BaseData;

namespace UI.Project.ProjectInfo
{
    /// <summary>
    /// 导出模板
    /// </summary>
    public class FormExportFile : BaseC1From
    {
        private string m_folderPath;
        private Label label1;
        private Label label2;
        private Base.CustomControls.ComboBoxExtend comboBoxFolder;
        private TextBox textBoxName;
        private Base.CustomControls.C1ButtonExtendCancel buttonCancel;
        private Base.CustomControls.C1ButtonExtendOK buttonOK;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public FormExportFile(string folderPath)
        {
            InitializeComponent();
            m_folderPath = folderPath;
            // Only direct child directories are listed, by name. DirectoryInfo.GetDirectories
            // throws if folderPath does not exist.
            DirectoryInfo dir = new DirectoryInfo(m_folderPath);
            DirectoryInfo[] dirs = dir.GetDirectories();
            foreach (DirectoryInfo item in dirs)
            {
                comboBoxFolder.Items.Add(item.Name);
            }
            // The check keeps SelectedIndex = 0 from throwing on an empty list. With no
            // subdirectories, nothing is selected.
            if (comboBoxFolder.Items.Count > 0)
            {
                comboBoxFolder.SelectedIndex = 0;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (textBoxName.Text.Trim() == "")
            {
                PopMessage.PopupMessage("名称不允许为空！");
                return;
            }
            else if(!CommonFunctions.IsLegalFileName(textBoxName.Text.Trim())||textBoxName.Text.Trim().Contains("."))
            {
                PopMessage.PopupMessage(@"工程名不能包含下列任何字符之一：\ / : * ? "" < > .|");
                return;
            }

            // The dialog returns Yes, not OK, so callers must compare against DialogResult.Yes.
            DialogResult= DialogResult.Yes;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        public string GetFileName()
        {
            return textBoxName.Text.Trim();
        }

        public string GetFolderPath()
        {
            // The verbatim string @"\\" adds two backslashes. For example, "C:\T" with folder "A"
            // gives "C:\T\\A".
            return m_folderPath+@"\\"+comboBoxFolder.Text;
        }


        #region 控件事件绑定和解绑
        /// <summary>
        /// 在窗体的窗口句柄被破坏之前发生。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            try
            {
                // These remove the handlers that InitializeComponent attached. Any exception is
                // ignored.
                buttonCancel.Click -= new EventHandler(buttonCancel_Click);
                buttonOK.Click -= new EventHandler(buttonOK_Click);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region 组件设计器生成的代码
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormExportFile));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxFolder = new Base.CustomControls.ComboBoxExtend();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.buttonCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.buttonOK = new Base.CustomControls.C1ButtonExtendOK();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "名   称：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "目   录：";
            // 
            // comboBoxFolder
            // 
            this.comboBoxFolder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFolder.FormattingEnabled = true;
            this.comboBoxFolder.Location = new System.Drawing.Point(82, 55);
            this.comboBoxFolder.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.comboBoxFolder.Name = "comboBoxFolder";
            this.comboBoxFolder.Size = new System.Drawing.Size(211, 20);
            this.comboBoxFolder.TabIndex = 2;
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(82, 19);
            this.textBoxName.MaxLength = 100;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(211, 21);
            this.textBoxName.TabIndex = 3;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new System.Drawing.Point(197, 93);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonOK.Image = ((System.Drawing.Image)(resources.GetObject("buttonOK.Image")));
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.Location = new System.Drawing.Point(114, 93);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // FormExportFile
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(320, 126);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.comboBoxFolder);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Icon = Base.BaseSetting.SystemPath.FormIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormExportFile";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "导出模板";
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        #endregion
    }
}
