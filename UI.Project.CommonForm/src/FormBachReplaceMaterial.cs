/*
 * A non-modal picker for replacing materials and equipment from the default material library. The
 * constructor opens the library chosen by the software type and builds a catalogue tree. Selecting
 * a node or running a search fills the grid, where each row keeps its library item in UserData.
 * Double-clicking a row or pressing Replace raises AddResourceDataEvent with that item. Closing by
 * any route sets a flag and raises FormCloseEvent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;
using Base.CustomControls;
using Model.ResourceModel;

namespace UI.Project.CommonForm
{
    /// <summary>
    /// 选中材料库中的一项主材或设备
    /// </summary>
    /// <param name="resourceType">主材或设备</param>
    /// <param name="resourceData">材料库中的项(ResMaterialEntity)</param>
    /// <param name="bDoubleClick">是否双击选中</param>
    public delegate void SelectMaterialItemDelegate(DefineEnum.QuantityType resourceType, object resourceData, bool bDoubleClick);

    /// <summary>
    /// 批量替换主材设备(非模态): 浏览或查找默认材料库, 双击或按“替换”把选中的材料库项交给 AddResourceDataEvent;
    /// 窗体关闭时发出 FormCloseEvent
    /// </summary>
    public class FormBachReplaceMaterial : BaseC1From
    {
        /// <summary>
        /// 窗体关闭
        /// </summary>
        public delegate void FormDlgClose(object obj);

        /// <summary>
        /// 选中替换用的主材设备
        /// </summary>
        public event SelectMaterialItemDelegate AddResourceDataEvent;

        /// <summary>
        /// 窗体已关闭
        /// </summary>
        public event FormDlgClose FormCloseEvent;

        /// <summary>
        /// Null when the default library file does not exist; in that case the tree has no nodes.
        /// </summary>
        private MaterialLibManager m_manager;
        /// <summary>
        /// Set once the form has closed so that CloseDlg does not call Close again.
        /// </summary>
        private bool m_closed = false;
        private TreeView m_tree = new TreeView { Name = "treeViewChapter", Dock = DockStyle.Left, Width = 200, HideSelection = false };
        private TextBox m_findText = new TextBox { Name = "textBoxFind" };
        /// <summary>
        /// These column names are the keys that ShowMaterials writes to; only Price is typed, as
        /// decimal.
        /// </summary>
        private C0FlexGridExtend m_grid = DialogHelper.Grid(new[] { "Code|编码|90", "Name|名称|160", "Spec|规格|120", "Unit|单位|50", "Price|单价|70", "CostType|供应类型|80" },
            new[] { null, null, null, null, typeof(decimal), null });

        /// <param name="softType">软件类型: 技改检修用其设备材料库, 其余用配网的</param>
        public FormBachReplaceMaterial(DefineEnum.SoftType softType)
        {
            DialogHelper.Init(this, "批量替换主材设备", 760, 460);
            // DialogHelper.Init turns maximize off; this line turns it back on.
            this.MaximizeBox = true;
            m_grid.Name = "c0FlexGridMaterial";
            m_grid.AllowEditing = false;
            // WinForms docks controls in reverse order of addition. The bottom bar and top panel
            // are therefore laid out first, then the tree, and the grid fills the rest.
            this.Controls.Add(m_grid);
            this.Controls.Add(m_tree);
            Panel top = new Panel { Dock = DockStyle.Top, Height = 32 };
            top.Controls.Add(new Label { Text = "编码/名称/规格：", AutoSize = true, Location = new System.Drawing.Point(8, 9) });
            m_findText.SetBounds(118, 5, 200, 21);
            // The search text is trimmed first; when there is no library, the search just clears
            // the grid.
            C1ButtonExtend find = DialogHelper.Button("buttonFind", "查找", (s, e) => ShowMaterials(m_manager == null ? null : m_manager.GetMaterialList(m_findText.Text.Trim())));
            find.SetBounds(324, 3, 75, 25);
            top.Controls.AddRange(new Control[] { m_findText, find });
            this.Controls.Add(top);
            Panel bar = new Panel { Dock = DockStyle.Bottom, Height = 38 };
            C1ButtonExtendOK replace = new C1ButtonExtendOK { Name = "buttonReplace", Text = "替换", Anchor = AnchorStyles.Top | AnchorStyles.Right };
            replace.SetBounds(this.ClientSize.Width - 162, 7, 75, 25);
            // Replace only raises the selection event; closing is left to the Close button.
            replace.Click += (s, e) => SelectItem(false);
            C1ButtonExtendCancel close = new C1ButtonExtendCancel { Name = "buttonClose", Text = "关闭", Anchor = AnchorStyles.Top | AnchorStyles.Right };
            close.SetBounds(this.ClientSize.Width - 82, 7, 75, 25);
            close.Click += (s, e) => CloseDlg();
            bar.Controls.AddRange(new Control[] { replace, close });
            this.Controls.Add(bar);
            m_grid.DoubleClick += (s, e) => SelectItem(true);
            // The node's Tag holds its catalogue entity, which AddChapter sets.
            m_tree.AfterSelect += (s, e) => ShowMaterials(m_manager.GetCatalogMateriallst(e.Node.Tag as ResMaterialCatalogEntity));

            // PROJECT_IMPMAIN uses its own library path, and every other software type uses the
            // distribution library.
            string path = SystemPathConfig.GetDefaultFilePath(softType == DefineEnum.SoftType.PROJECT_IMPMAIN
                ? DefineEnum.DefaultFilePathEnum.RESOURCE_IMPMAIN_MATERIAL : DefineEnum.DefaultFilePathEnum.RESOURCE_DISTRIBUTE_MATERIAL);
            if (!System.IO.File.Exists(path))
            {
                PopMessage.PopupMessage("默认设备材料库不存在，请先设置材料库！");
                // Returning here leaves the form open but empty: there is no tree, and searches
                // clear the grid.
                return;
            }
            m_manager = MaterialLibManager.Open(path, false);
            // Each dictionary value becomes a top-level node, and AddChapter adds its children
            // recursively.
            foreach (ResMaterialCatalogEntity catalog in m_manager.MaterialCataLogDictionary.Values)
            {
                AddChapter(m_tree.Nodes, catalog);
            }
        }

        private static void AddChapter(TreeNodeCollection nodes, ResMaterialCatalogEntity catalog)
        {
            TreeNode node = nodes.Add(catalog.CatalogName);
            node.Tag = catalog;
            foreach (ResMaterialCatalogEntity child in catalog.Children)
            {
                AddChapter(node.Nodes, child);
            }
        }

        private void ShowMaterials(List<ResMaterialEntity> materials)
        {
            // Cutting the row count back to the header rows clears earlier results; a null list
            // leaves the grid empty.
            m_grid.Rows.Count = m_grid.Rows.Fixed;
            if (materials == null) return;
            foreach (ResMaterialEntity material in materials)
            {
                C1.Win.C1FlexGrid.Row row = m_grid.Rows.Add();
                row.UserData = material;
                row["Code"] = material.MaterialCode;
                row["Name"] = material.MaterialName;
                row["Spec"] = material.ItemSpec;
                row["Unit"] = material.Unit;
                row["Price"] = material.SinglePrice;
                row["CostType"] = material.CostType;
            }
        }

        /// <summary>
        /// 把当前行的材料库项交给替换方
        /// </summary>
        private void SelectItem(bool bDoubleClick)
        {
            // When only the header row is current, nothing is sent.
            if (m_grid.Row < m_grid.Rows.Fixed) return;
            ResMaterialEntity material = m_grid.Rows[m_grid.Row].UserData as ResMaterialEntity;
            // Nothing is raised when no handler is attached or when the row carries no library
            // item.
            if (material == null || AddResourceDataEvent == null) return;
            // The item's own MaterialType tells the receiver whether it is a material or
            // equipment.
            AddResourceDataEvent(material.MaterialType, material, bDoubleClick);
        }

        /// <summary>
        /// 关闭窗体(已在关闭时不再重复)
        /// </summary>
        public void CloseDlg()
        {
            if (!m_closed) this.Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The flag is set before FormCloseEvent is raised, so a handler that calls CloseDlg
            // does not close the form a second time.
            m_closed = true;
            base.OnFormClosed(e);
            if (FormCloseEvent != null) FormCloseEvent(this);
        }
    }
}
