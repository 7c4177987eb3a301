/*
 * Manages the Excel library folder at SystemPath.ExcelLibPath: a left-hand list shows the workbook
 * files there, selecting one loads it into the UserControlExcelLib viewer, and two buttons import
 * or delete a file. Each button changes the folder and then rebuilds the list from disk, so after
 * every import or delete the list matches the folder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using UI.Resource.ExcelLib;

namespace ZalsaZa
{
    /// <summary>
    /// Excel库模板设置：管理Excel资源库文件夹中的Excel库（导入、删除），并显示选中库的内容
    /// </summary>
    public class UserControlExcelLibTemplate : UserControl
    {
        private ListBox m_listLib;
        private UserControlExcelLib m_ucExcelLib;

        public UserControlExcelLibTemplate()
        {
            m_listLib = new ListBox();
            m_listLib.Dock = DockStyle.Fill;
            m_listLib.SelectedIndexChanged += delegate
            {
                // The list holds file names only, so the full path is rebuilt from the library
                // folder; a null selection loads nothing.
                if (m_listLib.SelectedItem != null) m_ucExcelLib.Init(Path.Combine(SystemPath.ExcelLibPath, (string)m_listLib.SelectedItem));
            };
            Button buttonImport = new Button();
            buttonImport.Text = "导入Excel库";
            buttonImport.Dock = DockStyle.Bottom;
            buttonImport.Click += new EventHandler(buttonImport_Click);
            Button buttonDelete = new Button();
            buttonDelete.Text = "删除Excel库";
            buttonDelete.Dock = DockStyle.Bottom;
            buttonDelete.Click += new EventHandler(buttonDelete_Click);
            Panel panelList = new Panel();
            panelList.Dock = DockStyle.Left;
            panelList.Width = 220;
            panelList.Controls.Add(m_listLib);
            panelList.Controls.Add(buttonImport);
            panelList.Controls.Add(buttonDelete);
            m_ucExcelLib = new UserControlExcelLib();
            m_ucExcelLib.Dock = DockStyle.Fill;
            Controls.Add(m_ucExcelLib);
            // The panel is added after the viewer so it is docked first on the left and the viewer
            // fills the rest.
            Controls.Add(panelList);
            LoadLibList();
        }

        private void LoadLibList()
        {
            m_listLib.Items.Clear();
            // A missing folder leaves the list empty instead of throwing; the folder is created
            // only by an import.
            if (!Directory.Exists(SystemPath.ExcelLibPath)) return;
            // The *.xls* pattern matches both .xls and .xlsx files.
            foreach (string file in Directory.GetFiles(SystemPath.ExcelLibPath, "*.xls*"))
            {
                m_listLib.Items.Add(Path.GetFileName(file));
            }
        }

        private void buttonImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Excel文件(*.xls;*.xlsx)|*.xls;*.xlsx";
            if (dialog.ShowDialog() != DialogResult.OK) return;
            // The copy keeps the source file name, so a library with the same name is replaced
            // once the user confirms the overwrite.
            string target = Path.Combine(SystemPath.ExcelLibPath, Path.GetFileName(dialog.FileName));
            if (File.Exists(target) && DialogResult.Yes != MessageBoxExtend.Show(target + "已经存在！是否覆盖？", "导入提示", false)) return;
            // Does nothing if the folder exists, so the first import also creates the library
            // folder.
            Directory.CreateDirectory(SystemPath.ExcelLibPath);
            // Overwrite is allowed here because the earlier prompt already asked about an existing
            // file.
            File.Copy(dialog.FileName, target, true);
            LoadLibList();
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (m_listLib.SelectedItem == null) return;
            string file = Path.Combine(SystemPath.ExcelLibPath, (string)m_listLib.SelectedItem);
            if (DialogResult.Yes != MessageBoxExtend.Show("是否删除" + file + "？", "删除提示", false)) return;
            // The list is reloaded afterward so the deleted name disappears and the selection is
            // cleared.
            File.Delete(file);
            LoadLibList();
        }
    }
}
