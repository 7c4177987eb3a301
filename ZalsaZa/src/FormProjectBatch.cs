/*
 * Lists the project files found in a folder and all its subfolders, with the version stored in
 * each, and upgrades the checked ones by opening each and saving it back to the same path. The
 * folder comes from the public dirPath field and falls back to the user project folder when blank;
 * the browse button can change it. The list is rebuilt on Load, after browsing and after every
 * upgrade run, so the version column follows the files on disk.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Base.BaseSetting;
using Model.ProjectModel;
using Model.ProjectReportModel;
using UI.ProjectManager;

namespace ZalsaZa
{
    /// <summary>
    /// 批量编制：列出文件夹中的配网工程文件及其版本，批量升级旧版本工程
    /// </summary>
    public class FormProjectBatch : BaseC1From
    {
        /// <summary>
        /// 工程文件夹，为空时使用用户工程目录
        /// </summary>
        public string dirPath = string.Empty;

        private TextBox textBoxFolder;
        private DataGridView gridProjects;

        public FormProjectBatch()
        {
            Text = "批量编制";
            Icon = SystemPath.FormIcon;
            TabControl tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            TabPage pageBaseInfo = new TabPage("基本信息");
            tabs.TabPages.Add(pageBaseInfo);
            Panel panelTop = new Panel();
            panelTop.Dock = DockStyle.Top;
            panelTop.Height = 34;
            textBoxFolder = new TextBox();
            textBoxFolder.Location = new Point(8, 6);
            textBoxFolder.Width = 420;
            Button buttonBrowse = new Button();
            buttonBrowse.Text = "浏览...";
            buttonBrowse.Location = new Point(434, 5);
            buttonBrowse.Click += delegate
            {
                FolderBrowserDialog dialog = new FolderBrowserDialog();
                dialog.SelectedPath = textBoxFolder.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    dirPath = dialog.SelectedPath;
                    LoadProjectList();
                }
            };
            Button buttonUpdate = new Button();
            buttonUpdate.Text = "批量升级工程";
            buttonUpdate.Location = new Point(520, 5);
            buttonUpdate.Width = 110;
            buttonUpdate.Click += new EventHandler(buttonUpdate_Click);
            panelTop.Controls.AddRange(new Control[] { textBoxFolder, buttonBrowse, buttonUpdate });
            gridProjects = new DataGridView();
            gridProjects.Dock = DockStyle.Fill;
            gridProjects.AllowUserToAddRows = false;
            gridProjects.RowHeadersVisible = false;
            gridProjects.Columns.Add(new DataGridViewCheckBoxColumn() { Name = "选择", Width = 40 });
            gridProjects.Columns.Add("工程文件", "工程文件");
            gridProjects.Columns.Add("工程版本", "工程版本");
            gridProjects.Columns[1].Width = 480;
            // Path and version columns are read-only, so only the check box can be edited.
            gridProjects.Columns[1].ReadOnly = gridProjects.Columns[2].ReadOnly = true;
            pageBaseInfo.Controls.Add(gridProjects);
            pageBaseInfo.Controls.Add(panelTop);
            Controls.Add(tabs);
            // Building the list on Load lets a caller set dirPath after construction and before
            // showing the form.
            Load += delegate { LoadProjectList(); };
        }

        /// <summary>
        /// 列出文件夹（含子文件夹）中的配网工程文件，低于3.5.0.0的默认选中
        /// </summary>
        private void LoadProjectList()
        {
            if (StringExtend.IsBlank(dirPath)) dirPath = SystemPath.UserProjectPath;
            textBoxFolder.Text = dirPath;
            gridProjects.Rows.Clear();
            if (!Directory.Exists(dirPath)) return;
            // The pattern matches extensions that start with ctpd and end with prj, in every
            // subfolder.
            foreach (string filePath in Directory.GetFiles(dirPath, "*.ctpd*prj", SearchOption.AllDirectories))
            {
                // No report manager is given because only the base info is read.
                ProjectEntity tempProject = new ProjectEntity(null);
                string version = string.Empty;
                // A file whose base info cannot be read is logged and still listed, with an empty
                // version.
                try
                {
                    ProjectEntityManager.LoadBaseInfo(tempProject, filePath, false);
                    version = tempProject.BaseInfo.SoftVersion;
                }
                catch (Exception ex)
                {
                    PopMessage.WriteLog(ex);
                }
                gridProjects.Rows.Add(CommonFunctions.CompareVersion("3.5.0.0", version) > 0, filePath, version);
            }
        }

        /// <summary>
        /// 打开选中的工程（打开时按版本逐步升级），再保存为当前版本
        /// </summary>
        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            // EndEdit commits a check box still in edit mode, so the last click is counted.
            gridProjects.EndEdit();
            int count = 0;
            foreach (DataGridViewRow row in gridProjects.Rows)
            {
                // Unchecked rows and cells without a bool value are skipped.
                if (!(row.Cells[0].Value is bool) || !(bool)row.Cells[0].Value) continue;
                string filePath = (string)row.Cells[1].Value;
                // An already open project is reported and skipped.
                if (ProjectEntityManager.FindProject(filePath) != null)
                {
                    PopMessage.PopupMessage(filePath + "已经打开，请关闭后再升级！");
                    continue;
                }
                ProjectEntity project = ProjectEntityManager.OpenProject(filePath, new ReportDataManager(), true, false, false);
                // A null result skips the file without a message.
                if (project == null) continue;
                // Only successful saves are counted. Five checked files with one already open and
                // one failing to save report 3.
                if (ProjectEntityManager.SaveProject(project, filePath, false)) count++;
            }
            PopMessage.PopupMessage("已升级" + count + "个工程。");
            // Reloading shows the new versions and re-checks only files still below 3.5.0.0.
            LoadProjectList();
        }
    }
}
