/*
 * Shows folders in a tree that is filled only when a node is expanded: one root for
 * SystemPath.UserProjectPath and one per logical drive. Every node made by CreateNode carries a
 * TreeNodeTag and a blank placeholder child so that it shows an expand mark. BeforeExpand swaps
 * the placeholder for the real subfolders the first time. Selection raises PathChanged. The
 * context menu raises DeleteFolder with a callback, and that callback removes the node or shows
 * the error.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Base.BaseSetting;

namespace Base.CustomControls
{
    /// <summary>
    /// 目录浏览: 以树列出用户工程目录和各磁盘的目录(展开时读取下级), 选择目录时发出PathChanged,
    /// 右键菜单"删除目录"发出DeleteFolder, 由使用者删除后通过FolderArgs.CompletedHandler告知结果
    /// </summary>
    public class UserControlFolderBrowser : UserControl
    {
        public delegate void PathChangedEventHandler(object sender, EventArgs e);
        public delegate void DeleteFolderEventHandler(object sender, FolderArgs e);

        /// <summary>
        /// 选择的目录改变
        /// </summary>
        public event PathChangedEventHandler PathChanged;

        /// <summary>
        /// 请求删除目录
        /// </summary>
        public event DeleteFolderEventHandler DeleteFolder;

        /// <summary>
        /// 节点的Tag
        /// </summary>
        public class TreeNodeTag
        {
            /// <summary>
            /// 节点对应的目录
            /// </summary>
            public string FolderPath;

            /// <summary>
            /// 下级目录是否已经读取
            /// </summary>
            public bool Loaded;
        }

        private TreeView m_treeView = new TreeView();

        public UserControlFolderBrowser()
        {
            m_treeView.Dock = DockStyle.Fill;
            m_treeView.HideSelection = false;
            m_treeView.BeforeExpand += new TreeViewCancelEventHandler(treeView_BeforeExpand);
            m_treeView.AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);
            // A right click selects the node first, so the menu and SelectedPath act on the folder
            // that was clicked and not on the earlier selection.
            m_treeView.NodeMouseClick += (sender, e) => { if (e.Button == MouseButtons.Right) m_treeView.SelectedNode = e.Node; };
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add("删除目录", null, new EventHandler(menuItemDelete_Click));
            // The menu does not open when nothing is selected or on a root node (Parent is null),
            // so the user project folder and the drive roots are never offered for deletion.
            menu.Opening += (sender, e) => { e.Cancel = m_treeView.SelectedNode == null || m_treeView.SelectedNode.Parent == null; };
            m_treeView.ContextMenuStrip = menu;
            this.Controls.Add(m_treeView);
            m_treeView.Nodes.Add(CreateNode("用户工程", SystemPath.UserProjectPath));
            foreach (string drive in Environment.GetLogicalDrives())
            {
                m_treeView.Nodes.Add(CreateNode(drive, drive));
            }
        }

        private static TreeNode CreateNode(string text, string path)
        {
            TreeNode node = new TreeNode(text);
            node.Tag = new TreeNodeTag { FolderPath = path };
            // The placeholder has no tag, but BeforeExpand clears it before any child can be shown
            // or selected.
            node.Nodes.Add(new TreeNode());   // 占位, 使节点可以展开
            return node;
        }

        /// <summary>
        /// 选择的目录; 未选择时为空串
        /// </summary>
        public string SelectedPath
        {
            get
            {
                TreeNode node = m_treeView.SelectedNode;
                // Only nodes from CreateNode can be selected, so the TreeNodeTag cast holds for
                // them.
                return node == null ? string.Empty : (node.Tag as TreeNodeTag).FolderPath;
            }
        }

        private void treeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            TreeNodeTag tag = e.Node.Tag as TreeNodeTag;
            // Loaded is set before the directory is read. A folder that failed to list is
            // therefore not retried, and it shows no children because the placeholder was already
            // cleared.
            if (tag.Loaded) return;
            tag.Loaded = true;
            e.Node.Nodes.Clear();
            try
            {
                string[] dirs = Directory.GetDirectories(tag.FolderPath);
                // Subfolders are sorted case-insensitively in the current culture, whatever order
                // the file system returned them in.
                Array.Sort(dirs, StringComparer.CurrentCultureIgnoreCase);
                foreach (string dir in dirs)
                {
                    e.Node.Nodes.Add(CreateNode(Path.GetFileName(dir), dir));
                }
            }
            catch (Exception ex)
            {
                // 无权访问的目录不列出下级
                PopMessage.WriteLog(ex);
            }
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (PathChanged != null) PathChanged(this, EventArgs.Empty);
        }

        private void menuItemDelete_Click(object sender, EventArgs e)
        {
            if (DeleteFolder == null || m_treeView.SelectedNode == null) return;
            // The subscriber does the deletion itself and gets the selected node plus
            // OnDeleteCompleted as CompletedHandler; the tree changes only when that callback is
            // called.
            DeleteFolder(this, new FolderArgs { CurrentNode = m_treeView.SelectedNode, CompletedHandler = OnDeleteCompleted });
        }

        /// <summary>
        /// 删除完成: 成功时去掉节点, 失败时提示原因
        /// </summary>
        private void OnDeleteCompleted(CompletedFolderPara para)
        {
            // On success only the tree node is removed, and its loaded subtree goes with it. A
            // failure with an empty message shows nothing.
            if (para.Succeed)
            {
                para.CurrentNode.Remove();
            }
            else if (!string.IsNullOrEmpty(para.ErrorMesssage))
            {
                PopMessage.PopupMessage(para.ErrorMesssage);
            }
        }
    }
}
