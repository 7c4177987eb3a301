/*
 * Last page of the new-project wizard. It collects the project name, code and save folder into
 * three text boxes. The base info's soft type and pricing mode, chosen on earlier pages, decide
 * the file extension and which project template must exist. CheckInputError validates everything
 * and writes name, code, file path and template path into the shared ProjectEntity only after
 * every check passes. Reset refills the boxes from that entity.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;
using Model.ProjectModel;

namespace UI.Project.ProjectInfo
{
    /// <summary>
    /// 新建工程向导最后一页：工程名称、工程编号和保存位置。
    /// 检查通过后写入工程名称、编号、工程文件路径和所用的工程模板。
    /// </summary>
    public class BaseInfo : UserControl, IProjectInfo
    {
        private ProjectEntity m_projectEntity;
        /// <summary>
        /// This is the folder the wizard was opened with; Reset uses it as the default save
        /// location.
        /// </summary>
        private string m_folderPath;
        private TextBox textBoxProjectName;
        private TextBox textBoxProjectCode;
        private TextBox textBoxFolder;
        private Button buttonBrowse;

        public BaseInfo(ProjectEntity projectEntity, string folderPath)
        {
            m_projectEntity = projectEntity;
            m_folderPath = folderPath;
            InitializeComponent();
        }

        /// <summary>
        /// The layout is built in code: three caption/text-box rows 40 pixels apart. The folder box
        /// is 350 wide instead of 430, to leave room for the browse button at x 441.
        /// </summary>
        private void InitializeComponent()
        {
            Panel panelTitle = new Panel();
            Label labelTitle = new Label();
            Label labelNote = new Label();
            GroupBox groupBox = new GroupBox();
            this.textBoxProjectName = new TextBox();
            this.textBoxProjectCode = new TextBox();
            this.textBoxFolder = new TextBox();
            this.buttonBrowse = new Button();
            this.SuspendLayout();

            labelTitle.AutoSize = true;
            labelTitle.Font = new Font("宋体", 9F, FontStyle.Bold);
            labelTitle.Location = new Point(12, 12);
            labelTitle.Text = "填写文件信息";
            labelNote.AutoSize = true;
            labelNote.Location = new Point(30, 36);
            labelNote.Text = "请填写工程名称、编号和工程文件的保存位置";
            panelTitle.BackColor = Color.White;
            panelTitle.Dock = DockStyle.Top;
            panelTitle.Size = new Size(554, 60);
            panelTitle.Controls.Add(labelTitle);
            panelTitle.Controls.Add(labelNote);

            string[] captions = { "工程名称", "工程编号", "保存位置" };
            TextBox[] boxes = { textBoxProjectName, textBoxProjectCode, textBoxFolder };
            for (int i = 0; i < boxes.Length; i++)
            {
                Label label = new Label();
                label.AutoSize = true;
                label.Location = new Point(20, 33 + i * 40);
                label.Text = captions[i];
                boxes[i].Location = new Point(86, 29 + i * 40);
                boxes[i].Size = new Size(i == 2 ? 350 : 430, 21);
                groupBox.Controls.Add(label);
                groupBox.Controls.Add(boxes[i]);
            }
            this.textBoxProjectName.Name = "textBoxProjectName";
            this.textBoxProjectName.MaxLength = 100;
            this.textBoxProjectCode.Name = "textBoxProjectCode";
            this.textBoxProjectCode.MaxLength = 100;
            this.textBoxFolder.Name = "textBoxFolder";
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Text = "浏览...";
            this.buttonBrowse.Location = new Point(441, 108);
            this.buttonBrowse.Size = new Size(75, 23);
            this.buttonBrowse.Click += new EventHandler(buttonBrowse_Click);
            groupBox.Controls.Add(this.buttonBrowse);
            groupBox.Text = "文件信息";
            groupBox.Location = new Point(5, 66);
            groupBox.Size = new Size(545, 241);

            this.Controls.Add(groupBox);
            this.Controls.Add(panelTitle);
            this.Font = new Font("宋体", 9F);
            this.Name = "BaseInfo";
            this.Size = new Size(554, 307);
            this.ResumeLayout(false);
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // The dialog opens at the folder already typed, and the text box changes only when
                // the user confirms.
                dialog.SelectedPath = textBoxFolder.Text;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    textBoxFolder.Text = dialog.SelectedPath;
                }
            }
        }

        /// <summary>
        /// 工程文件的后缀：配网清单、配网定额各一种，技改检修工程没有后缀
        /// </summary>
        private string GetProjectFileExtendType()
        {
            // Only distribution projects get an extension: bill mode uses
            // DISTRIBUTION_BILL_FILE_TYPE and any other mode DISTRIBUTION_RATION_FILE_TYPE.
            if (m_projectEntity.BaseInfo.SoftType != DefineEnum.SoftType.PROJECT_EDE) return string.Empty;
            return m_projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL ? SystemPath.DISTRIBUTION_BILL_FILE_TYPE : SystemPath.DISTRIBUTION_RATION_FILE_TYPE;
        }

        /// <summary>
        /// 新建工程所用的工程模板：配网按计价模式，技改检修按工程类型和项目类型
        /// </summary>
        private string GetProjectModelPath()
        {
            BaseInfoEntity baseInfo = m_projectEntity.BaseInfo;
            if (baseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
            {
                string mode = CommonFunctions.GetProjectMode(baseInfo.ProjectMode);
                // Distribution templates live at ProjectTemplatePath\配网\<mode>\<mode> plus
                // PROJECT_INNER_FILE_TYPE. Other projects use the same pattern under project type
                // and sub-project type instead of 配网 and mode.
                return SystemPath.ProjectTemplatePath + @"\配网\" + mode + @"\" + mode + SystemPath.PROJECT_INNER_FILE_TYPE;
            }
            string subType = CommonFunctions.GetSubProjectType(baseInfo.ProjectPropertyInfo.SubProjectType);
            return SystemPath.ProjectTemplatePath + @"\" + CommonFunctions.GetProjectSubSoftType(baseInfo.ProjectPropertyInfo.ProjectType) +
                @"\" + subType + @"\" + subType + SystemPath.PROJECT_INNER_FILE_TYPE;
        }

        #region IProjectInfo 成员
        /// <summary>
        /// Checks run in order and return the first message found; an empty string means the page
        /// is valid. The code may be blank, but it must still be a legal file name.
        /// </summary>
        public string CheckInputError()
        {
            string name = textBoxProjectName.Text.Trim();
            string code = textBoxProjectCode.Text.Trim();
            string folder = textBoxFolder.Text.Trim();
            if (name.IsBlank())
                return "工程名称不能为空！";
            if (!CommonFunctions.IsLegalFileName(name))
                return "工程名称不能包含下列任何字符之一：\\ / : * ? \" < > |";
            if (!CommonFunctions.IsLegalFileName(code))
                return "工程编号不能包含下列任何字符之一：\\ / : * ? \" < > |";
            if (folder.IsBlank() || !Directory.Exists(folder))
                return "工程的保存位置不存在，请重新选择！";
            // Trailing slashes are trimmed so "D:\工程\" and "D:\工程" give the same path. For
            // example, name "A" in a bill-mode distribution project gives "D:\工程\A" plus
            // DISTRIBUTION_BILL_FILE_TYPE.
            string filePath = folder.TrimEnd('\\', '/') + @"\" + name + GetProjectFileExtendType();
            if (File.Exists(filePath))
                return filePath + "工程文件已经存在，请重新输入！";
            string modelPath = GetProjectModelPath();
            if (!File.Exists(modelPath))
                return "工程模板" + modelPath + "不存在！";

            // The entity is changed only after every check has passed, so a failed check leaves
            // the earlier values in place.
            m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName = name;
            m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCode = code;
            m_projectEntity.BaseInfo.FilePath = CommonFunctions.FormatPath(filePath);
            m_projectEntity.BaseInfo.ProjectModelPath = modelPath;
            return string.Empty;
        }

        /// <summary>
        /// 显示工程已有的名称、编号；保存位置默认为向导给出的文件夹，没有则为用户工程目录
        /// </summary>
        public void Reset()
        {
            textBoxProjectName.Text = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName;
            textBoxProjectCode.Text = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCode;
            // The folder is filled in only while the box is empty, so a folder the user has chosen
            // survives Reset; name and code are always reloaded from the entity.
            if (textBoxFolder.Text.IsBlank())
            {
                textBoxFolder.Text = m_folderPath.IsBlank() ? SystemPath.UserProjectPath : m_folderPath;
            }
        }
        #endregion
    }
}
