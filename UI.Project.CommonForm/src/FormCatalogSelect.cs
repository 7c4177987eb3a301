/*
 * Builds a tree of catalogs for picking a leaf and returns the leaf's full dotted name. With a
 * project, AddCatalog walks the build, install and backout tables; without one, AddTemplate reads
 * the template XML. Only leaf nodes carry their full name in Tag. That Tag is what makes a node
 * selectable, what Find matches to preselect the incoming name, and what OK copies into
 * CatalogName.
 */
using System;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;
using Model.ProjectModel;

namespace UI.Project.CommonForm
{
    /// <summary>
    /// 选择所属项目划分. 有工程时列出工程建筑、安装、拆除表的分部, 否则列出项目划分模板; 只能选末级,
    /// 确定后 CatalogName 为其全名(上级名称以“.”连接)
    /// </summary>
    public class FormCatalogSelect : BaseC1From
    {
        private TreeView m_tree = new TreeView { Name = "treeViewCatalog", Dock = DockStyle.Fill, HideSelection = false };

        /// <summary>
        /// 所选项目划分全名(打开时为传入的名称)
        /// </summary>
        public string CatalogName { get; private set; }

        /// <summary>
        /// 从项目划分模板选择
        /// </summary>
        public FormCatalogSelect(string catalogName) : this(catalogName, null)
        {
        }

        /// <summary>
        /// 从工程的分部选择; project 为空时从项目划分模板选择
        /// </summary>
        public FormCatalogSelect(string catalogName, ProjectEntity project)
        {
            // Set first so that a cancelled dialog still hands back the name it was opened with.
            CatalogName = catalogName;
            DialogHelper.Init(this, "选择项目划分", 360, 420);
            this.Controls.Add(m_tree);
            DialogHelper.AddButtonBar(this, buttonOk_Click);
            // Double-clicking a leaf confirms at once; double-clicking a branch does nothing.
            m_tree.NodeMouseDoubleClick += (s, e) => { if (e.Node.Tag != null) buttonOk_Click(s, e); };
            if (project != null)
            {
                foreach (CatalogEntity table in new CatalogEntity[] { project.BuildQuantityTable, project.InstallQuantityTable, project.BackoutQuantityTable })
                {
                    AddCatalog(m_tree.Nodes, table);
                }
            }
            else
            {
                XmlDocumentExtend doc = new XmlDocumentExtend();
                // The template is used only if the file exists, loads and has a root; otherwise
                // the tree stays empty and OK can only warn.
                if (System.IO.File.Exists(SystemPath.CatalogTemplatePath) && doc.Load(SystemPath.CatalogTemplatePath, false) && doc.GetRootNode() != null)
                {
                    foreach (XmlNodeExtend node in doc.GetRootNode().GetChildrenByName("CATALOG_ITEM"))
                    {
                        AddTemplate(m_tree.Nodes, node, "");
                    }
                }
            }
            m_tree.ExpandAll();
            // If no leaf carries this name, nothing is selected.
            m_tree.SelectedNode = Find(m_tree.Nodes, catalogName);
        }

        /// <summary>
        /// 工程分部: 名称为空的根表不成节点, 末级分部记全名
        /// </summary>
        private static void AddCatalog(TreeNodeCollection nodes, QuantityBaseEntity catalog)
        {
            if (catalog == null || catalog.TypeID != DefineEnum.QuantityType.CATALOG) return;
            TreeNodeCollection childNodes = nodes;
            // A catalog with an empty name gets no node of its own, and its children go into the
            // parent collection instead, so unnamed root tables flatten into the top level.
            if (catalog.Name != "")
            {
                TreeNode node = nodes.Add(catalog.Name);
                if (catalog.IsLastCatalog())
                {
                    node.Tag = catalog.GetCatalogName();
                    // A leaf's children are not walked, so nothing below a last catalog appears.
                    return;
                }
                childNodes = node.Nodes;
            }
            foreach (QuantityBaseEntity child in catalog.Children)
            {
                AddCatalog(childNodes, child);
            }
        }

        /// <summary>
        /// 模板节点 CATALOG_ITEM(名称), 没有下级的记全名
        /// </summary>
        private static void AddTemplate(TreeNodeCollection nodes, XmlNodeExtend item, string parentName)
        {
            string title = item.GetAttribute("名称");
            // Names are chained with dots from the top: a top item B stays B, and item C under it
            // becomes B.C.
            string fullName = parentName == "" ? title : parentName + "." + title;
            TreeNode node = nodes.Add(title);
            var children = item.GetChildrenByName("CATALOG_ITEM");
            // Only items with no child items get a Tag, so branches cannot be confirmed.
            if (children.Count == 0) node.Tag = fullName;
            foreach (XmlNodeExtend child in children)
            {
                AddTemplate(node.Nodes, child, fullName);
            }
        }

        private static TreeNode Find(TreeNodeCollection nodes, string fullName)
        {
            foreach (TreeNode node in nodes)
            {
                // The search is depth-first and returns the first node whose Tag equals the name;
                // branch nodes have a null Tag and never match.
                if (fullName.Equals(node.Tag)) return node;
                TreeNode found = Find(node.Nodes, fullName);
                if (found != null) return found;
            }
            return null;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (m_tree.SelectedNode == null || m_tree.SelectedNode.Tag == null)
            {
                PopMessage.PopupMessage("请选择末级项目划分！");
                return;
            }
            CatalogName = (string)m_tree.SelectedNode.Tag;
            this.DialogResult = DialogResult.OK;
        }
    }
}
