/*
 * Collects the Excel folder, batch name and save folder for a new batch project and writes them
 * into the BatchProject passed to the constructor. The form is laid out in code through AddRow. OK
 * checks in a fixed order: the Excel folder exists, the name is legal, the save folder exists and
 * the batch file is absent. Only the first failing message is shown and the dialog stays open.
 * CreateInfo is filled and DialogResult set only when every check passes, so the caller's batch
 * object is untouched on cancel or failure.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using Model.ProjectModel;

namespace ZalsaZa
{
    /// <summary>
    /// 批量新建：选择批量新建Excel所在的文件夹、批次工程名称和保存位置
    /// </summary>
    public class FormBatchNewProjectWizard : BaseC1From
    {
        /// <summary>
        /// Supplied by the caller and filled in place on OK. The form never replaces it.
        /// </summary>
        private BatchProject m_batchProject;
        private TextBox textBoxExcelDir;
        private TextBox textBoxName;
        private TextBox textBoxFolder;

        public FormBatchNewProjectWizard(BatchProject batchProject)
        {
            m_batchProject = batchProject;
            Text = "批量新建";
            Icon = SystemPath.FormIcon;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(480, 170);
            // Rows sit 36 px apart at y 16, 52 and 88, and the first and third get a browse
            // button.
            textBoxExcelDir = AddRow("Excel文件夹：", 16, true);
            textBoxName = AddRow("批次工程名称：", 52, false);
            textBoxFolder = AddRow("保存位置：", 88, true);
            textBoxFolder.Text = SystemPath.UserProjectPath;
            C1ButtonExtendOK buttonOK = new C1ButtonExtendOK();
            buttonOK.Text = "确定";
            buttonOK.Location = new Point(290, 130);
            // OK has no DialogResult of its own, so the dialog only closes when buttonOK_Click
            // sets one after validation.
            buttonOK.Click += new EventHandler(buttonOK_Click);
            C1ButtonExtendCancel buttonCancel = new C1ButtonExtendCancel();
            buttonCancel.Text = "取消";
            buttonCancel.Location = new Point(385, 130);
            buttonCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// Adds a caption label and a text box at the given y, plus a folder browse button when
        /// browse is true, and returns the text box. The label sits 4 px lower so the text lines
        /// up. The box ends at x 465 either way: 110+355 without a button, or 110+280 followed by
        /// the 70-px button at x 395.
        /// </summary>
        private TextBox AddRow(string caption, int top, bool browse)
        {
            Label label = new Label();
            label.Text = caption;
            label.Location = new Point(12, top + 4);
            label.AutoSize = true;
            TextBox textBox = new TextBox();
            textBox.Location = new Point(110, top);
            textBox.Width = browse ? 280 : 355;
            Controls.Add(label);
            Controls.Add(textBox);
            if (browse)
            {
                Button button = new Button();
                button.Text = "浏览...";
                button.Location = new Point(395, top - 1);
                button.Width = 70;
                button.Click += delegate
                {
                    FolderBrowserDialog dialog = new FolderBrowserDialog();
                    // The browse dialog starts at whatever folder is typed, and only a confirmed
                    // choice replaces the text.
                    dialog.SelectedPath = textBox.Text;
                    if (dialog.ShowDialog(this) == DialogResult.OK) textBox.Text = dialog.SelectedPath;
                };
                Controls.Add(button);
            }
            return textBox;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            string excelDir = textBoxExcelDir.Text.Trim();
            string name = textBoxName.Text.Trim();
            string folder = textBoxFolder.Text.Trim();
            string message = string.Empty;
            if (StringExtend.IsBlank(excelDir) || !Directory.Exists(excelDir))
                message = "批量新建Excel所在的文件夹不存在，请重新选择！";
            else if (StringExtend.IsBlank(name) || !CommonFunctions.IsLegalFileName(name))
                message = "批次工程名称不能为空，也不能包含下列任何字符之一：\\ / : * ? \" < > |";
            else if (StringExtend.IsBlank(folder) || !Directory.Exists(folder))
                message = "批次工程的保存位置不存在，请重新选择！";
            // The path is built even when an earlier check failed. The file-exists check only
            // counts while message is still empty.
            string filePath = Path.Combine(folder, name + SystemPath.BATCH_PROJECT_FILE_TYPE);
            if (message.Length == 0 && File.Exists(filePath))
                message = filePath + "批次工程文件已经存在，请重新输入！";
            if (message.Length > 0)
            {
                PopMessage.PopupMessage(message);
                return;
            }
            m_batchProject.CreateInfo.ExcelDirPath = excelDir;
            m_batchProject.CreateInfo.BatchProjectName = name;
            // The path is normalized with FormatPath, and the current software version is recorded
            // with it.
            m_batchProject.CreateInfo.FilePath = CommonFunctions.FormatPath(filePath);
            m_batchProject.CreateInfo.SoftVersion = SystemPathConfig.SoftVersion;
            DialogResult = DialogResult.OK;
        }
    }
}
