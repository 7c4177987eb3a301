/*
 * Browses and, in edit mode, maintains a material library. A tree shows the library's catalogs
 * under a local root, and a list shows the materials of the selected catalog. A leaf catalog below
 * the top level binds the list to that catalog's own material container, so new materials go into
 * it. Any other selection lists a separate collection with no source, so adding is disabled. When
 * built with isMainForm, the control opens the library at once, shows editable columns and one
 * price column per price library, and marks itself modified on each change. It writes the file
 * back when the shared post-save event names the same path. Otherwise the library is opened when
 * the control loads or when Manager is first read, and it is shown read-only.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Base.BaseData;
using Base.BaseInterface;
using Base.BaseSetting;
using Base.CustomControls;
using Model.ResourceModel;

namespace UI.Resource.MaterialLib
{
    /// <summary>
    /// 设备材料库: 左侧为甲供、乙供、自定义三类下的章节树, 右侧为所选章节的设备材料.
    /// 资源库管理中打开时(isMainForm)可增删章节、设备材料和价格库, 编辑各列和各价格库的单价, 经保存事件写回库文件
    /// </summary>
    public class UserControlMaterialLib : BaseUserControl, INotify, IResourceOwner
    {
        #region 字段
        //章节树
        private C1FlexGridExtend<ResMaterialCatalogEntity> m_materialCatalogTree;
        //设备材料列表
        protected C1FlexGridExtend<ResMaterialEntity> m_materialList;
        /// <summary>
        /// Null until a library is loaded; every path that needs it either goes through Manager or
        /// runs only in edit mode, where the constructor has already loaded it.
        /// </summary>
        private MaterialLibManager m_manager = null;
        /// <summary>
        /// Compared with FilePathEquals both when answering GetResourceByPath and when deciding
        /// whether a save is for this library.
        /// </summary>
        private string m_sourcefilepath = "";
        //资源库管理中打开(可编辑、保存)
        private bool m_isMainForm = false;
        /// <summary>
        /// Set by every successful edit and cleared only after a successful save; IsModified
        /// returns it.
        /// </summary>
        private bool m_haveEdit = false;
        //章节树的显示根: 下级为材料库的甲供、乙供、自定义三类章节(不改变它们的父级)
        private ResMaterialCatalogEntity m_catalogRoot = new ResMaterialCatalogEntity();
        //列表当前显示的章节
        private ResMaterialCatalogEntity m_shownCatalog = null;
        //价格列名的前缀, 其后为价格库ID
        private const string PRICE_COLUMN = "Price_";
        #endregion

        #region 构造函数
        /// <param name="filePath">材料库文件</param>
        /// <param name="isMainForm">是否在资源库管理中打开(可编辑); 是时立即打开材料库, 否则在显示或首次使用时打开</param>
        public UserControlMaterialLib(string filePath, bool isMainForm)
        {
            InitializeComponent();
            SetDoubleBuffered();
            m_sourcefilepath = filePath;
            m_isMainForm = isMainForm;

            // The tree and the list get different tree-column arguments, matching the tree for
            // catalogs and the flat list for materials.
            m_materialCatalogTree = new C1FlexGridExtend<ResMaterialCatalogEntity>(false, false, 0);
            m_materialCatalogTree.Parent = panelLeft;
            m_materialCatalogTree.UpdateDataEvent += new C1FlexGridExtend<ResMaterialCatalogEntity>.UpdateDataHandle(UpdateDataTreeNode);
            m_materialCatalogTree.AfterRowColChange += new RangeEventHandler(Catalog_AfterRowColChange);
            m_materialCatalogTree.AfterCollapse += new RowColEventHandler(Catalog_AfterCollapse);

            m_materialList = new C1FlexGridExtend<ResMaterialEntity>(false, false, -2);
            m_materialList.Parent = panelRight;
            m_materialList.UpdateDataEvent += new C1FlexGridExtend<ResMaterialEntity>.UpdateDataHandle(UpdateMaterialNode);
            SplitterButton.AddShowHideEvent(splitterLeft);

            // Edit handlers and context menus are attached only in edit mode; otherwise NewColumn
            // also makes every column read-only.
            if (m_isMainForm)
            {
                m_materialCatalogTree.BeforeEdit += new RowColEventHandler(Catalog_BeforeEdit);
                m_materialCatalogTree.AfterEdit += new RowColEventHandler(Catalog_AfterEdit);
                m_materialCatalogTree.ContextMenuStrip = menuCatalog;
                m_materialList.AfterEdit += new RowColEventHandler(MaterialList_AfterEdit);
                m_materialList.ContextMenuStrip = menuMaterial;
                menuCatalog.Opening += (s, e) => SetMenuState();
                menuMaterial.Opening += (s, e) => SetMenuState();
                // Loading here means Manager never has to open the library later in edit mode.
                LoadMaterialManager(MaterialLibManager.Open(filePath, false));
            }
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 显示给定的材料库(已打开的)
        /// </summary>
        public void LoadMaterialManager(MaterialLibManager manager)
        {
            m_manager = manager;
            // Cleared first so loading again, or loading another library, does not leave catalogs
            // from the earlier one in the tree.
            m_catalogRoot.Children.Clear();
            m_catalogRoot.Children.AddRange(manager.MaterialCataLogDictionary.Values);
            m_materialCatalogTree.CustomSource = m_catalogRoot;
            m_materialCatalogTree.ColumnList = InitCatalogColumnList();
            m_materialCatalogTree.InitialControl(false);
            // Only the catalog name column stays visible.
            m_materialCatalogTree.Cols[0].Visible = false;
            // Refreshes the list for whatever row is selected in the rebuilt tree.
            ShowMaterialList(false);
        }

        /// <summary>
        /// 显示设备材料列表
        /// </summary>
        /// <param name="bAllMaterial">是否列出整个材料库的设备材料; 否则列出当前章节的</param>
        public void ShowMaterialList(bool bAllMaterial)
        {
            if (bAllMaterial)
            {
                // Cleared so that the next change of tree selection does not match it and the
                // chapter list is shown again.
                m_shownCatalog = null;
                ShowMaterials(Manager.GetAllMaterialList);
                return;
            }
            ResMaterialCatalogEntity catalog = m_materialCatalogTree.GetSelectItem();
            m_shownCatalog = catalog;
            // 只有章节(非甲供、乙供、自定义本身)的末级存放设备材料, 可在其中增删; 其余列出其下所有章节的设备材料
            if (catalog != null && catalog.Parent != null && catalog.IsLeaf())
            {
                m_materialList.ColumnList = InitMaterialColumnList();
                // Binding to the catalog's own container makes InsertItem and DeleteItems change
                // the catalog itself.
                m_materialList.CustomSource = catalog.MaterialEntityParent;
                m_materialList.InitialControl(false);
            }
            else
            {
                // With no selection, ShowMaterials receives null and shows an empty list.
                ShowMaterials(catalog == null ? null : Manager.GetCatalogMateriallst(catalog));
            }
            SetMenuState();
        }

        /// <summary>
        /// 判断材料库是否修改
        /// </summary>
        public bool IsModified()
        {
            return m_haveEdit;
        }

        public object GetResourceByPath(string path)
        {
            // Never opens the library: it returns null until the library is loaded, and also when
            // the path names another file.
            if (null == m_manager || !CommonFunctions.FilePathEquals(path, m_sourcefilepath))
                return null;
            return m_manager;
        }
        #endregion

        #region 派生控件使用
        /// <summary>
        /// 材料库; 尚未打开时按文件路径打开并显示
        /// </summary>
        protected MaterialLibManager Manager
        {
            get
            {
                // First use opens the library and also fills the tree and list, because
                // LoadMaterialManager shows it.
                if (null == m_manager)
                    LoadMaterialManager(MaterialLibManager.Open(m_sourcefilepath, false));
                return m_manager;
            }
        }

        /// <summary>
        /// 列出给定的设备材料(不在一个章节下, 不能新增)
        /// </summary>
        protected void ShowMaterials(List<ResMaterialEntity> materials)
        {
            m_materialList.ColumnList = InitMaterialColumnList();
            // A null source is what SetMenuState and menuItemAddMaterial use to refuse new
            // materials for this list.
            m_materialList.CustomSource = null;
            m_materialList.InitialControl(materials ?? new List<ResMaterialEntity>());
            SetMenuState();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Outside edit mode the library is opened here, when the control first loads, unless
            // Manager has already been read.
            if (null == m_manager)
                LoadMaterialManager(MaterialLibManager.Open(m_sourcefilepath, false));
        }
        #endregion

        #region 列与行
        private List<DefineColumn> InitCatalogColumnList()
        {
            List<DefineColumn> columnList = new List<DefineColumn>();
            columnList.Add(NewColumn("CatalogName", "章节名称", 200, null));
            return columnList;
        }

        private List<DefineColumn> InitMaterialColumnList()
        {
            List<DefineColumn> columnList = new List<DefineColumn>();
            columnList.Add(NewColumn("MaterialCode", "编码", 100, null));
            columnList.Add(NewColumn("MaterialName", "名称", 160, null));
            columnList.Add(NewColumn("ItemSpec", "规格型号", 140, null));
            columnList.Add(NewColumn("Unit", "单位", 50, null));
            DefineColumn column = NewColumn("CostType", "供应类型", 80, null);
            if (m_isMainForm)
            {
                // The four supply types become a drop-down only where the column can be edited.
                column.ComboListValue = "甲供材料|乙供材料|甲供设备|乙供设备";
            }
            columnList.Add(column);
            if (m_isMainForm)
            {
                columnList.Add(NewColumn("Weight", "单重(kg)", 70, typeof(decimal)));
                // 每个价格库一列单价
                foreach (ResPriceLibEntity priceLib in m_manager.priceLibEntityRoot.Children)
                {
                    columnList.Add(NewColumn(PRICE_COLUMN + priceLib.PriceID, priceLib.PriceName, 110, typeof(decimal)));
                }
            }
            else
            {
                // The read-only view shows one resolved price instead of one column per price
                // library.
                columnList.Add(NewColumn("SinglePrice", "单价", 90, typeof(decimal)));
            }
            return columnList;
        }

        private DefineColumn NewColumn(string name, string caption, int width, Type dataType)
        {
            DefineColumn column = new DefineColumn();
            column.Name = name;
            column.Caption = caption;
            column.Width = width;
            column.Editable = m_isMainForm;
            // Only typed columns get a data type, and they are right-aligned as numbers; text
            // columns keep the default alignment.
            if (dataType != null)
            {
                column.DataType = dataType;
                column.TextAlign = TextAlign.Right;
            }
            return column;
        }

        public bool UpdateDataTreeNode(ResMaterialCatalogEntity item, Row row)
        {
            row[1] = item.CatalogName;
            // Leaves get the leaf icon and other nodes an open or closed icon according to
            // Expanded, which is why a collapse triggers a redraw.
            string imageUrl = item.IsLeaf() ? "15-14-tree-leaf.gif" : item.Expanded ? "15-14-tree-open.gif" : "15-14-tree-close.gif";
            m_materialCatalogTree.SetCellImage(row.Index, m_materialCatalogTree.Tree.Column, SystemPath.ImageList1514.Images[imageUrl]);
            return true;
        }

        public bool UpdateMaterialNode(ResMaterialEntity item, Row row)
        {
            // Column 0 shows the row index as a row number.
            row[0] = row.Index;
            row["MaterialCode"] = item.MaterialCode;
            row["MaterialName"] = item.MaterialName;
            row["ItemSpec"] = item.ItemSpec;
            row["Unit"] = item.Unit;
            row["CostType"] = item.CostType;
            if (m_isMainForm)
            {
                row["Weight"] = item.Weight;
                foreach (ResPriceLibEntity priceLib in m_manager.priceLibEntityRoot.Children)
                {
                    row[PRICE_COLUMN + priceLib.PriceID] = item.GetMaterialPricebyID(priceLib.PriceID);
                }
            }
            else
            {
                // 录入工程时取的价格: 当前价格库为零时取前面启用的价格库
                bool isPassPrice = false;
                // Whether a fallback price was used is not passed on.
                row["SinglePrice"] = item.GetSinglePrice(ref isPassPrice);
            }
            return true;
        }
        #endregion

        #region 章节树
        private void Catalog_AfterRowColChange(object sender, RangeEventArgs e)
        {
            // Rebuilds the list only when the selected catalog really changed, not on every cell
            // move within the tree.
            if (m_materialCatalogTree.GetSelectItem() != m_shownCatalog)
                ShowMaterialList(false);
        }

        private void Catalog_AfterCollapse(object sender, RowColEventArgs e)
        {
            // Ignores events with no row, then redraws so the open and closed icons follow the new
            // state.
            if (e.Row < 0) return;
            m_materialCatalogTree.Update(false);
        }

        private void Catalog_BeforeEdit(object sender, RowColEventArgs e)
        {
            // 甲供、乙供、自定义是材料库固定的三类, 不能改名
            ResMaterialCatalogEntity item = m_materialCatalogTree.Rows[e.Row].UserData as ResMaterialCatalogEntity;
            // Only real catalogs below the three top categories can be renamed.
            e.Cancel = item == null || item.Parent == null;
        }

        private void Catalog_AfterEdit(object sender, RowColEventArgs e)
        {
            ResMaterialCatalogEntity item = m_materialCatalogTree.GetSelectItem();
            if (null == item) return;
            string strValue = m_materialCatalogTree.GetDataDisplay(e.Row, e.Col).Trim();
            // A blank name is refused and the tree is redrawn, so the cell shows the unchanged
            // name again.
            if (strValue.IsBlank())
            {
                PopMessage.PopupMessage("输入的目录名称不能为空");
                m_materialCatalogTree.Update(false);
                return;
            }
            item.CatalogName = strValue;
            m_haveEdit = true;
        }

        private void menuItemAddCatalog_Click(object sender, EventArgs e)
        {
            ResMaterialCatalogEntity newNode = new ResMaterialCatalogEntity();
            newNode.CatalogName = "新建目录";
            // Inserts a sibling; the menu is enabled only below the top level, so new top
            // categories cannot be created here.
            if (!m_materialCatalogTree.InsertItem(newNode, true))
            {
                PopMessage.PopupMessage("新建目录失败！");
                return;
            }
            m_haveEdit = true;
            ShowMaterialList(false);
        }

        private void menuItemAddNextLevel_Click(object sender, EventArgs e)
        {
            ResMaterialCatalogEntity newNode = new ResMaterialCatalogEntity();
            newNode.CatalogName = "子目录";
            // The menu item is enabled only for a catalog with no materials, so this menu never
            // gives child catalogs to a catalog that already holds materials.
            if (!m_materialCatalogTree.InsertChildItem(newNode, true))
            {
                PopMessage.PopupMessage("新建下级目录失败！");
                return;
            }
            m_haveEdit = true;
            ShowMaterialList(false);
        }

        private void menuItemDeleteCatalog_Click(object sender, EventArgs e)
        {
            // 甲供、乙供、自定义三类不能删除
            if (m_materialCatalogTree.GetSelectItemList().Exists(p => p.Parent == null))
                return;
            if (m_materialCatalogTree.DeleteItems(true, false))
            {
                m_haveEdit = true;
                ShowMaterialList(false);
            }
        }
        #endregion

        #region 设备材料列表
        private void MaterialList_AfterEdit(object sender, RowColEventArgs e)
        {
            ResMaterialEntity material = m_materialList.GetSelectItem();
            if (null == material) return;
            string strValue = m_materialList.GetDataDisplay(e.Row, e.Col).Trim();
            string columnName = m_materialList.Cols[e.Col].Name;
            // E.g. an edit in column "Price_" plus an ID updates that library's price on the
            // material, or creates the price entry if the material has none for it yet.
            if (columnName.StartsWith(PRICE_COLUMN))
            {
                string priceId = columnName.Substring(PRICE_COLUMN.Length);
                ResPriceEntity priceEntity = material.MaterialPriceList.Find(p => p.PriceID == priceId);
                if (null == priceEntity)
                {
                    priceEntity = new ResPriceEntity();
                    priceEntity.PriceID = priceId;
                    material.MaterialPriceList.Add(priceEntity);
                }
                priceEntity.Price = strValue.ToDecimal();
                m_materialList.Update(false);
            }
            else if (columnName == "MaterialCode")
            {
                if (strValue.IsBlank())
                {
                    PopMessage.PopupMessage("设备材料的编码不能为空");
                    m_materialList.Update(false);
                    return;
                }
                // 材料库按编码查找设备材料: 改编码时换掉它在编码字典中的键
                m_manager.RemoveDictionaryMaterial(new List<ResMaterialEntity> { material });
                material.MaterialCode = strValue;
                m_manager.AddDictionaryMaterial(material);
                m_materialList.Update(false);
            }
            else if (!m_materialList.SetItemText(strValue, e.Col))
            {
                PopMessage.PopupMessage("修改单元格的值发生异常");
                m_materialList.Update(false);
                return;
            }
            // Reached only by the paths that stored a change.
            m_haveEdit = true;
        }

        private void menuItemAddMaterial_Click(object sender, EventArgs e)
        {
            ResMaterialEntity materialRoot = m_materialList.CustomSource;
            if (null == materialRoot) return;
            // 一次只新增一项: 有编码为空的设备材料时先设置其编码
            if (materialRoot.Children.Exists(p => p.MaterialCode.IsBlank()))
            {
                PopMessage.PopupMessage("当前列表存在编码为空的设备材料，请设置编码再添加！");
                return;
            }
            ResMaterialEntity material = new ResMaterialEntity();
            // A new material gets its own GUID, is enabled and taxed, and is stamped with the
            // current local time as text.
            material.MaterialID = GuidExtend.GenGuid();
            material.IsUse = true;
            material.IsCaculateTax = true;
            material.CreatTime = DateTime.Now.ToString();
            if (!m_materialList.InsertItem(material, true))
            {
                PopMessage.PopupMessage("新建设备材料失败！");
                return;
            }
            m_haveEdit = true;
        }

        private void menuItemDeleteMaterial_Click(object sender, EventArgs e)
        {
            List<ResMaterialEntity> materials = m_materialList.GetSelectItemList();
            if (materials.Count == 0) return;
            // Removes the materials from the code dictionary, then from the list.
            m_manager.RemoveDictionaryMaterial(materials);
            if (m_materialList.DeleteItems(false, false))
                m_haveEdit = true;
        }

        private void menuItemAddPriceLib_Click(object sender, EventArgs e)
        {
            FormInput input = new FormInput("新增价格库", "请输入价格库名称:", "", false);
            // Cancelling or entering a blank name adds nothing.
            if (input.ShowDialog() != DialogResult.OK || input.GetText().Trim().IsBlank())
                return;
            ResPriceLibEntity priceLib = new ResPriceLibEntity();
            priceLib.PriceID = GuidExtend.GenGuid();
            priceLib.PriceName = input.GetText().Trim();
            priceLib.Use = true;
            priceLib.CreatTime = DateTime.Now.ToString();
            // Adding the library to the root gives it a column when the list columns are rebuilt
            // by ShowMaterialList below.
            m_manager.priceLibEntityRoot.AddChild(priceLib);
            // 读入设备材料的价格时只认价格字典中的价格库
            m_manager.PriceDictionary[priceLib.PriceID] = priceLib.PriceName;
            m_haveEdit = true;
            m_shownCatalog = null;
            ShowMaterialList(false);
        }

        private void SetMenuState()
        {
            ResMaterialCatalogEntity catalog = m_materialCatalogTree.GetSelectItem();
            // New sibling catalogs and deletions are only allowed below the top level, matching
            // Catalog_BeforeEdit.
            menuItemAddCatalog.Enabled = catalog != null && catalog.Parent != null;
            // 已有设备材料的章节不能再加下级章节
            menuItemAddNextLevel.Enabled = catalog != null && catalog.MaterialEntityParent.Children.Count == 0;
            menuItemDeleteCatalog.Enabled = catalog != null && catalog.Parent != null;
            // Adding needs a list bound to a catalog, which only ShowMaterialList sets up for leaf
            // catalogs.
            menuItemAddMaterial.Enabled = m_materialList.CustomSource != null;
            menuItemDeleteMaterial.Enabled = m_materialList.GetSelectItem() != null;
        }
        #endregion

        #region 保存
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Subscribed only while the handle exists, so a disposed control is no longer called
            // by later saves; a new delegate to the same method compares equal, so the -= below
            // removes it.
            if (m_isMainForm)
                TransferEntity.postSaveEvent += new PostSaveDelegate(SaveMaterialLibFile);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            if (m_isMainForm)
                TransferEntity.postSaveEvent -= new PostSaveDelegate(SaveMaterialLibFile);
        }

        /// <summary>
        /// 保存事件: 保存的是本材料库文件且已修改时写回
        /// </summary>
        private void SaveMaterialLibFile(string filePath)
        {
            // Saves of other files, or of this file when nothing changed, are ignored.
            if (null == m_manager || !m_haveEdit || !CommonFunctions.FilePathEquals(filePath, m_sourcefilepath))
                return;
            // After a failed save the modified flag stays set, so the next save of this file tries
            // again.
            if (!m_manager.Save(filePath))
            {
                PopMessage.PopupMessage("材料库保存失败");
                return;
            }
            m_haveEdit = false;
            PopMessage.PopupMessage("保存成功");
        }
        #endregion

        #region 窗体设计器生成的代码
        private Panel panelLeft;
        private Splitter splitterLeft;
        private Panel panelRight;
        private ContextMenuStrip menuCatalog;
        private ToolStripMenuItem menuItemAddCatalog;
        private ToolStripMenuItem menuItemAddNextLevel;
        private ToolStripMenuItem menuItemDeleteCatalog;
        private ContextMenuStrip menuMaterial;
        private ToolStripMenuItem menuItemAddMaterial;
        private ToolStripMenuItem menuItemDeleteMaterial;
        private ToolStripMenuItem menuItemAddPriceLib;

        private void InitializeComponent()
        {
            this.panelLeft = new Panel();
            this.splitterLeft = new Splitter();
            this.panelRight = new Panel();
            this.menuCatalog = new ContextMenuStrip();
            this.menuItemAddCatalog = new ToolStripMenuItem("新增目录", SystemPath.ImageList1616.Images["16-16-新增.png"], menuItemAddCatalog_Click);
            this.menuItemAddNextLevel = new ToolStripMenuItem("新增子目录", SystemPath.ImageList1616.Images["16-16-新增子级.png"], menuItemAddNextLevel_Click);
            this.menuItemDeleteCatalog = new ToolStripMenuItem("删除目录", SystemPath.ImageList1616.Images["16-16-删除2.png"], menuItemDeleteCatalog_Click);
            this.menuMaterial = new ContextMenuStrip();
            this.menuItemAddMaterial = new ToolStripMenuItem("新增设备材料", SystemPath.ImageList1616.Images["16-16-新增.png"], menuItemAddMaterial_Click);
            this.menuItemDeleteMaterial = new ToolStripMenuItem("删除设备材料", SystemPath.ImageList1616.Images["16-16-删除.png"], menuItemDeleteMaterial_Click);
            this.menuItemAddPriceLib = new ToolStripMenuItem("新增价格库", SystemPath.ImageList1616.Images["16-16-新建.png"], menuItemAddPriceLib_Click);
            this.SuspendLayout();
            this.menuItemAddCatalog.Name = "menuItemAddCatalog";
            this.menuItemAddNextLevel.Name = "menuItemAddNextLevel";
            this.menuItemDeleteCatalog.Name = "menuItemDeleteCatalog";
            this.menuCatalog.Items.AddRange(new ToolStripItem[] { this.menuItemAddCatalog, this.menuItemAddNextLevel, this.menuItemDeleteCatalog });
            this.menuCatalog.Name = "menuCatalog";
            this.menuItemAddMaterial.Name = "menuItemAddMaterial";
            this.menuItemDeleteMaterial.Name = "menuItemDeleteMaterial";
            this.menuItemAddPriceLib.Name = "menuItemAddPriceLib";
            this.menuMaterial.Items.AddRange(new ToolStripItem[] { this.menuItemAddMaterial, this.menuItemDeleteMaterial, new ToolStripSeparator(), this.menuItemAddPriceLib });
            this.menuMaterial.Name = "menuMaterial";
            this.panelLeft.Dock = DockStyle.Left;
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(220, 400);
            this.splitterLeft.BackColor = System.Drawing.Color.FromArgb(216, 225, 238);
            this.splitterLeft.Name = "splitterLeft";
            this.splitterLeft.Size = new System.Drawing.Size(10, 400);
            this.panelRight.Dock = DockStyle.Fill;
            this.panelRight.Name = "panelRight";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.splitterLeft);
            this.Controls.Add(this.panelLeft);
            this.Font = new System.Drawing.Font("宋体", 9F);
            this.Name = "UserControlMaterialLib";
            this.Size = new System.Drawing.Size(800, 400);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
