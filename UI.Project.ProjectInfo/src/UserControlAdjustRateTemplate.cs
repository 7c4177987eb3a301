/*
 * Shows a tree of adjustment-rate template files read from a folder on disk, lets the user edit
 * the selected template in an embedded editor, and creates or deletes folders and template files.
 * Each grid row keeps its display name in column 0 and its full path in hidden column 1, and the
 * handlers tell folders from templates by whether that path contains the resource file type.
 * Clicking a row saves pending edits to the template already open, then opens the new one through
 * AdjustRateTemplateManager. The open manager and its path are shared by the click handler, Save
 * and export. Save is hooked to TransferEntity.postSaveEvent for as long as the window handle
 * exists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Base.BaseInterface;
using Base.BaseSetting;
using Base.CustomControls;
using Model.ProjectModel;
using Base.BaseData;
using System.IO;

namespace UI.Project.ProjectInfo
{
    public partial class UserControlAdjustRateTemplate : BaseUserControl, INotify
    {
        /// <summary>
        /// Exists from the Load handler until the handle is destroyed. Its Modified flag decides
        /// whether Save and row clicks write anything.
        /// </summary>
        private UserControlCofficentAdjustList m_ucCofficentAdjust = null;       // 编辑器控件
        /// <summary>
        /// Path the open template was read from, which is where Save and the click handler write it
        /// back. Empty while a folder is selected.
        /// </summary>
        private string m_filePath = string.Empty;// 当前文件路径
        /// <summary>
        /// Set only after Open succeeds on a newly clicked file. Null before any template is opened
        /// and after a folder row is clicked.
        /// </summary>
        private AdjustRateTemplateManager m_adjustRateTemplateManager = null;                 // 当前调整系数文件

        public UserControlAdjustRateTemplate()
        {
            InitializeComponent();
            SetDoubleBuffered();   // 设置双缓冲
        }

        private void UserControlAdjustRateTemplate_Load(object sender, EventArgs e)
        {
            // Icons are looked up by key in shared image lists. A key that is not in the list
            // leaves the button without an image.
            buttonNewFolder.Image            = SystemPath.ImageList1616.Images["16-16-新建2.png"];
            buttonDeleteFolder.Image         = SystemPath.ImageList1616.Images["16-16-删除2.png"];
            buttonExportFile.Image           = SystemPath.ImageList1616.Images["16-16-新建.png"];
            buttonDeleteFile.Image           = SystemPath.ImageList1616.Images["16-16-删除.png"];
            c1FlexGridExtendType.Cols[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;

            // Wired here rather than in the designer. The handler runs after both expanding and
            // collapsing and chooses the icon from the node's current state.
            c1FlexGridExtendType.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGridExtendType_AfterCollapse);

            // The editor starts empty. It is filled later through ReloadCofficentAdjust when a
            // template is opened.
            m_ucCofficentAdjust = new UserControlCofficentAdjustList(null, true, true);
            m_ucCofficentAdjust.Dock = DockStyle.Fill;
            panelRateDetail.Controls.Add(m_ucCofficentAdjust);

            // Runs after the editor is in place, because clicking a row uses the editor.
            LoadTemplateTree();
        }

        // 订阅保存事件
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // Subscribing here and unsubscribing in OnHandleDestroyed ties the subscription to the
            // handle's lifetime. A handle that is recreated therefore subscribes once again
            // instead of twice.
            TransferEntity.postSaveEvent += this.Save;
        }

        /// <summary>
        /// 响应删除事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Removing handlers with new delegate instances works because delegates compare equal
            // when their target and method match.
            TransferEntity.postSaveEvent -= this.Save;

            if (m_ucCofficentAdjust != null)
            {
                m_ucCofficentAdjust.Dispose();
                m_ucCofficentAdjust = null;
            }

            c1FlexGridExtendType.AfterCollapse -= new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGridExtendType_AfterCollapse);

            buttonNewFolder.Click -= new EventHandler(buttonNewFolder_Click);
            buttonDeleteFolder.Click -= new EventHandler(buttonDeleteFolder_Click);
            buttonExportFile.Click -= new EventHandler(buttonExportFile_Click);
            buttonDeleteFile.Click -= new EventHandler(buttonDeleteFile_Click);

            c1FlexGridExtendType.Click -= new EventHandler(c1FlexGridExtendType_Click);
            this.Load -= new EventHandler(UserControlAdjustRateTemplate_Load);
        }

        /// <summary>
        ///  数据保存
        /// </summary>
        /// <param name="filePath"></param>
        private void Save(string filePath)
        {
            // The event argument is compared with the parent control's Text. For any other value
            // the call does nothing.
            if (filePath != this.Parent.Text) return;

            try
            {
                // Nothing is written unless the editor reports a change and a template is open.
                // After a successful save the template stays open, so later edits to the one still
                // shown are saved too.
                if (m_ucCofficentAdjust.Modified && m_adjustRateTemplateManager != null)
                {
                    // The template is written back to the path it was opened from, not to the row
                    // currently selected in the tree.
                    if (m_adjustRateTemplateManager.Save(m_filePath))
                    {
                        m_ucCofficentAdjust.Modified = false;
                        PopMessage.PopupMessage("保存调整系数模板成功！");
                    }
                    else
                    {
                        PopMessage.PopupMessage("保存调整系数模板失败！");
                    }
                }
            }
            catch (Exception ex)
            {
                // When saving throws, Modified stays true, so the next save event or row click
                // tries again.
                PopMessage.PopupMessage("保存调整系数模板异常！");
                PopMessage.WriteLog(ex);
            }
        }

        // 加载树
        private void LoadTemplateTree()
        {
            // Setting Rows.Count to 1 drops every row except the hidden row 0. Calling this again,
            // as export does, rebuilds the whole tree from disk and loses the current expansion
            // state.
            this.c1FlexGridExtendType.Cols.Fixed = 0;
            this.c1FlexGridExtendType.Cols.Count = 2;
            this.c1FlexGridExtendType.Rows.Count = 1;
            this.c1FlexGridExtendType.ExtendLastCol = true;
            // Column 1 holds full paths for the handlers to read and is never shown.
            this.c1FlexGridExtendType.Cols[1].Visible = false;
            this.c1FlexGridExtendType.Cols[0].AllowEditing = false;
            this.c1FlexGridExtendType.Cols[1].AllowEditing = false;
            this.c1FlexGridExtendType.Rows[0].Visible = false;
            this.c1FlexGridExtendType.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.c1FlexGridExtendType.Tree.Column = 0;   // 第一列可以折叠
            // The template root becomes the only level-0 node. Every other row is nested under it
            // by recursion.
            this.AddDirectory(SystemPath.AdjustRateTemplatePath, 0);
        }

        // 增加路径节点
        private void AddDirectory(string dir, int level)
        {   
            // Path.GetFileName returns an empty string for a root or for a path ending in a
            // separator, so the full path is shown instead.
            string text = Path.GetFileName(dir);
            if (text.Length == 0)
            {
                text = dir;
            }

            Base.BaseData.DefineEnum.DogType dog;
            // Among the direct children of the root, only a folder named 配网 is added, and only
            // when bit 0 of the dog type is set. For example, a dog value of 3 shows it (3 & 1 =
            // 1) and a value of 2 hides it. Skipped folders are not recursed into, so their whole
            // subtree is missing.
            if (level == 1)
            {
                dog = Verify.getDogType();
                if (text != "配网") return;
                if (text == "配网" && ((int)dog & 1) != 1) return;
            }

            // Folder rows become nodes at the given level with the open icon, since nodes start
            // expanded. Column 1 stores the directory path.
            this.c1FlexGridExtendType.AddItem(text);
            C1.Win.C1FlexGrid.Row row = this.c1FlexGridExtendType.Rows[this.c1FlexGridExtendType.Rows.Count - 1];
            row.IsNode = true;

            C1.Win.C1FlexGrid.Node node = row.Node;
            node.Level = level;
            this.c1FlexGridExtendType.SetCellImage(this.c1FlexGridExtendType.Rows.Count - 1, 0,SystemPath.ImageList1514.Images["15-14-tree-open.gif"]);
            this.c1FlexGridExtendType[this.c1FlexGridExtendType.Rows.Count - 1, 1] = dir;

            string[] files;
            string fname;
            string subdir;

            // add files
            files = Directory.GetFiles(dir);
            // Only names ending in the resource type, compared case-sensitively, are listed. Each
            // is shown lowercased with occurrences of the type string removed, one level below its
            // folder. Files are added before subfolders, so within a folder the templates come
            // first.
            for (int i = 0; i < files.Length; i++)
            {
                fname = files[i];
                if (!fname.EndsWith(SystemPath.RESOURCE_FILE_TYPE)) continue;
                this.c1FlexGridExtendType.AddItem(Path.GetFileName(fname).ToLower().Replace(SystemPath.RESOURCE_FILE_TYPE, ""));
                this.c1FlexGridExtendType[this.c1FlexGridExtendType.Rows.Count - 1, 1] = fname;
                this.c1FlexGridExtendType.SetCellImage(this.c1FlexGridExtendType.Rows.Count - 1, 0, SystemPath.ImageList1514.Images["15-14-tree-leaf.gif"]);
                row = this.c1FlexGridExtendType.Rows[this.c1FlexGridExtendType.Rows.Count - 1];
                row.IsNode = true;
                row.Node.Level = level + 1;
            }

            // recurse through subdirs
            files = Directory.GetDirectories(dir);
            for (int j = 0; j < files.Length; j++)
            {
                subdir = files[j];
                this.AddDirectory(subdir, level + 1);
            }
        }

        // 事件 - 选择树
        private void c1FlexGridExtendType_Click(object sender, System.EventArgs e)
        {
            // Row 0 is the hidden header and -1 means no selection. Both are ignored.
            if (this.c1FlexGridExtendType.Row <= 0) return;

            string spath = this.c1FlexGridExtendType.GetDataDisplay(this.c1FlexGridExtendType.Row, 1);
            // A template row enables export and file delete. Any other row enables the folder
            // buttons instead.
            if (spath.Contains(SystemPath.RESOURCE_FILE_TYPE))
            {
                buttonExportFile.Enabled = true;
                buttonDeleteFile.Enabled = true;
                buttonNewFolder.Enabled = false;
                buttonDeleteFolder.Enabled = false;
            }
            else
            {
                buttonExportFile.Enabled = false;
                buttonDeleteFile.Enabled = false;
                buttonNewFolder.Enabled = true;
                buttonDeleteFolder.Enabled = true;
            }

            try
            {
                // Pending edits are written to the previous template before another row is loaded.
                // The result of this save is not checked and no message is shown. The template
                // stays open until another one opens or a folder is selected.
                if (m_ucCofficentAdjust.Modified && m_adjustRateTemplateManager != null)
                {
                    m_adjustRateTemplateManager.Save(m_filePath);
                    m_ucCofficentAdjust.Modified = false;
                }

                // The path is read again after the save above, from the same hidden column.
                string filePath = this.c1FlexGridExtendType.GetDataDisplay(this.c1FlexGridExtendType.Row, 1);
                if (filePath.EndsWith(SystemPath.RESOURCE_FILE_TYPE))
                {
                    AdjustRateTemplateManager manager = new AdjustRateTemplateManager();
                    // If opening fails, the open template, the stored path and the editor keep
                    // their earlier values.
                    if (!manager.Open(filePath))
                    {
                        PopMessage.PopupMessage("打开文件：" + filePath + "失败");
                        return;
                    }

                    m_adjustRateTemplateManager = manager;
                    m_filePath = filePath;
                    LoadAdjustRate();
                }
                else
                {
                    // Any pending edits were already written by the save above. The flag is
                    // cleared only so the emptied editor does not count as modified.
                    m_ucCofficentAdjust.Modified = false;
                    m_filePath = string.Empty;
                    m_adjustRateTemplateManager = null;
                    m_ucCofficentAdjust.ReloadCofficentAdjust(null);
                }
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("数据加载失败");
                PopMessage.WriteLog(ex);
            }
        }

        private void c1FlexGridExtendType_AfterCollapse(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Negative row indexes are ignored. For any other row the icon follows Node.Expanded.
            if (e.Row < 0) return;
            if (this.c1FlexGridExtendType.Rows[e.Row].Node.Expanded)
            {
                this.c1FlexGridExtendType.SetCellImage(e.Row, 0,SystemPath.ImageList1514.Images["15-14-tree-open.gif"]);
            }
            else
            {
                this.c1FlexGridExtendType.SetCellImage(e.Row, 0,SystemPath.ImageList1514.Images["15-14-tree-close.gif"]);
            }
        }

        // 事件 - 新建文件夹
        private void buttonNewFolder_Click(object sender, System.EventArgs e)
        {
            // Only level-1 rows may get subfolders. A template lying directly in the root is also
            // at level 1, and the resource-type check below turns it away.
            if (this.c1FlexGridExtendType.Row < 0 ||
                this.c1FlexGridExtendType.Rows[this.c1FlexGridExtendType.Row] == null) return;
            if (this.c1FlexGridExtendType.Rows[this.c1FlexGridExtendType.Row].Node.Level != 1)
            {
                PopMessage.PopupMessage("该路径不允许创建文件夹！");
                return;
            }

            string spath = this.c1FlexGridExtendType.GetDataDisplay(this.c1FlexGridExtendType.Row, 1);
            if (CommonFunctions.IsBlank(spath))
            {
                PopMessage.PopupMessage("选择的目录不存在，不允许创建文件夹！");
                return;
            }
            if (spath.Contains(SystemPath.RESOURCE_FILE_TYPE))
            {
                PopMessage.PopupMessage("选择的为资源文件，不允许创建文件夹！");
                return;
            }

            // GetNewName returns an empty string on cancel, blank input or a name that is too
            // long, and nothing is created. If the folder already exists, nothing happens and no
            // message is shown.
            string sName = this.GetNewName("新建文件夹");
            if (sName != null && !sName.Equals(string.Empty))
            {
                string newSpath = spath + "\\" + sName;
                if (!Directory.Exists(newSpath))
                {
                    DirectoryInfo dirInfo = null;
                    try
                    {
                        dirInfo = Directory.CreateDirectory(newSpath);
                    }
                    catch (Exception ex)
                    {
                        // A name the file system refuses, or that of an existing file, is reported
                        // and no node is added.
                        PopMessage.PopupMessage(ex.Message, true);
                    }
                    if (dirInfo != null)
                    {
                        // The new node is appended as the last child of the selected row, so the
                        // tree matches the disk without a rebuild. Its hidden column gets the new
                        // path so later clicks can use it.
                        int index = this.c1FlexGridExtendType.Rows[this.c1FlexGridExtendType.Row].Node.AddNode(C1.Win.C1FlexGrid.NodeTypeEnum.LastChild, "").Row.Index;
                        this.c1FlexGridExtendType.Rows[index][0] = dirInfo.Name;
                        this.c1FlexGridExtendType.Rows[index][1] = newSpath;
                        this.c1FlexGridExtendType.SetCellImage(index, 0, SystemPath.ImageList1514.Images["15-14-tree-open.gif"]);
                    }
                }
            }
        }

        // 创建名称
        private string GetNewName(string title)
        {
            // The entered text is returned without trimming. Cancel, whitespace-only input or more
            // than 100 characters gives an empty string, and for the last case a message is shown
            // first. For example, 101 characters is refused.
            FormInput frmInput = new FormInput(title, "请输入名称:", "", false);
            if (DialogResult.OK != frmInput.ShowDialog(this)) return string.Empty;
            string text = frmInput.GetText();
            if (text.Trim().Equals(string.Empty))
            {
                return string.Empty;
            }
            if (text.Length > 100)
            {
                PopMessage.PopupMessage("名称长度过长！请重新输入！");
                return string.Empty;
            }
            frmInput.Dispose();
            frmInput.Close();
            return text;
        }

        // 事件 - 删除文件夹
        private void buttonDeleteFolder_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.c1FlexGridExtendType.Row <= 0 ||
                    this.c1FlexGridExtendType.Rows[this.c1FlexGridExtendType.Row] == null) 
                    return;
                // The root (level 0) and the level-1 folders are protected. Only folders at level
                // 2 or deeper can be deleted.
                if (this.c1FlexGridExtendType.Rows[this.c1FlexGridExtendType.Row].Node.Level < 2)
                {
                    PopMessage.PopupMessage("系统路径，不允许删除！");
                    return;
                }

                // The display name from column 0 is used in the confirmation text, and the path
                // from column 1 is used for the deletion itself.
                string spath = this.c1FlexGridExtendType.GetDataDisplay(this.c1FlexGridExtendType.Row, 0);
                string filePath = this.c1FlexGridExtendType.GetDataDisplay(this.c1FlexGridExtendType.Row, 1);

                if (CommonFunctions.IsBlank(filePath))
                {
                    PopMessage.PopupMessage("选择的目录不存在，无法删除文件夹！");
                    return;
                }

                if (MessageBoxExtend.Show("确定要删除" + spath + "吗？", "删除文件夹", false) == DialogResult.Yes)
                {
                    DirectoryInfo info = new DirectoryInfo(filePath);

                    // GetFiles("*.*") does not recurse, so only files lying directly in the folder
                    // are checked against the default templates and made writable. The folder name
                    // is cut at the last occurrence of the resource type to build the message.
                    foreach (FileInfo fInfo in info.GetFiles("*.*"))
                    {
                        if (SystemPathConfig.IsDefaultUsed(fInfo.FullName))
                        {
                            PopMessage.PopupMessage("不允许删除该文件夹，因为存在默认使用的模板文件：" + fInfo.Name.Substring(0, fInfo.Name.LastIndexOf(SystemPath.RESOURCE_FILE_TYPE)) + "！");
                            return;
                        }
                        if (File.Exists(fInfo.FullName)) File.SetAttributes(fInfo.FullName, FileAttributes.Normal);
                    }

                    string deletePath = info.FullName;
                    // The directory is deleted recursively. The tree node, together with its child
                    // rows, is removed only once the directory is confirmed gone.
                    Directory.Delete(deletePath, true);
                    if (!Directory.Exists(deletePath))
                    {
                        C1.Win.C1FlexGrid.Node node = this.c1FlexGridExtendType.Rows[this.c1FlexGridExtendType.Row].Node;
                        if (null != node)
                        {
                            node.RemoveNode();
                        }
                        PopMessage.PopupMessage(deletePath + "删除成功");
                    }
                    else
                    {
                        PopMessage.PopupMessage(deletePath + "删除失败");
                    }
                }

            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message, true);
                PopMessage.WriteLog(ex);
                
            }
        }

        // 事件 - 导出 
        private void buttonExportFile_Click(object sender, System.EventArgs e)
        {
            if (this.c1FlexGridExtendType.Row <= 0 ||
                this.c1FlexGridExtendType.Rows[this.c1FlexGridExtendType.Row] == null) return;
            C1.Win.C1FlexGrid.Node childNode = this.c1FlexGridExtendType.Rows[this.c1FlexGridExtendType.Row].Node;
            // Export needs a grandparent node, whose hidden path becomes the starting folder of
            // the dialog. For a template at level 3 inside 配网\A, the grandparent is the 配网 row.
            if (childNode == null || childNode.Parent == null || childNode.Parent.Parent == null)
            {
                PopMessage.PopupMessage("文件不存在，无法导出！");
                return;
            }

            C1.Win.C1FlexGrid.Node parentNode = childNode.Parent.Parent;
            string spath = parentNode.Row[1].ToString();
            FormExportFile formExport = new FormExportFile(spath);
            DialogResult dialog = formExport.ShowDialog();
            // Only a Yes result continues. Any other result ends the export with no message.
            if (dialog != DialogResult.Yes) return;
            string filename = formExport.GetFileName();
            string folderpath = formExport.GetFolderPath();

            // 文件保存的地址
            string filePath = folderpath + "\\" + filename + SystemPath.RESOURCE_FILE_TYPE;

            if (File.Exists(filePath))
            {
                PopMessage.PopupMessage("已经存在同名模板！");
                return;
            }

            // The open template is written to the new file, while m_filePath keeps its old value,
            // so later saves still go to the original. On success the tree is rebuilt and the
            // editor is cleared, but the manager stays open. Nothing happens when no template is
            // open.
            if (m_adjustRateTemplateManager != null)
            {
                if (m_adjustRateTemplateManager.Save(filePath))
                {
                    LoadTemplateTree();
                    m_ucCofficentAdjust.ReloadCofficentAdjust(null);
                    PopMessage.PopupMessage("导出调整系数模板成功！");
                }
                else
                {
                    PopMessage.PopupMessage("导出调整系数模板失败！");
                }
            }
        }

        // 事件 - 删除文件
        private void buttonDeleteFile_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.c1FlexGridExtendType.Row <= 0 ||
                    this.c1FlexGridExtendType.Rows[this.c1FlexGridExtendType.Row] == null) 
                    return;

                string spath = this.c1FlexGridExtendType.GetDataDisplay(this.c1FlexGridExtendType.Row, 1);
                if (CommonFunctions.IsBlank(spath))
                {
                    PopMessage.PopupMessage("选择的文件不存在，无法删除！");
                    return;
                }

                // Templates reported as in default use cannot be deleted.
                if (SystemPathConfig.IsDefaultUsed(spath))
                {
                    PopMessage.PopupMessage("该模板文件被默认使用，不允许删除！");
                    return;
                }

                if (MessageBoxExtend.Show("确定要删除" + Path.GetFileName(spath) + "吗？", "删除模板", false) == DialogResult.Yes)
                {
                    bool success = true;
                    // The read-only attribute is cleared before deleting. Success means the file
                    // no longer exists, so a file that was already missing also counts as deleted
                    // and its row is removed.
                    if (File.Exists(spath))
                    {
                        File.SetAttributes(spath, FileAttributes.Normal);
                        File.Delete(spath);
                    }

                    success = !File.Exists(spath);
                    if (success)
                    {
                        PopMessage.PopupMessage(spath + "删除成功");
                        this.c1FlexGridExtendType.Rows.Remove(this.c1FlexGridExtendType.Row);
                        // Only the editor is cleared here. The open manager and m_filePath keep
                        // their values.
                        m_ucCofficentAdjust.ReloadCofficentAdjust(null);
                    }
                    else
                    {
                        PopMessage.PopupMessage(spath + "删除失败");
                    }
                }
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message, true);
                PopMessage.WriteLog(ex);
            }
        }

        private void LoadAdjustRate()
        {
            // Called only after the manager field has been set to a template that opened
            // successfully.
            m_ucCofficentAdjust.ReloadCofficentAdjust(m_adjustRateTemplateManager.RateAdjustType);
        }

        /// <summary>
        /// 是否修改
        /// </summary>
        /// <returns></returns>
        public bool IsModified()
        {
            // Reports the editor's own flag, which the save and click paths reset after writing.
            return m_ucCofficentAdjust.Modified;
        }
    }
}
