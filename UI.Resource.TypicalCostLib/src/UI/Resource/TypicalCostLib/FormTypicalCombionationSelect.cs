/*
 * Shows a modal picker for a standard-design combination from one of the resource library files in
 * a fixed folder. SelectedCombination fills the library combo box, shows the dialog and returns
 * the entity captured by OK, or null. Selecting a library, from code or by the user, runs ReLoad,
 * which opens the file through StandardDesignLibManager and binds its catalog tree to the grid.
 * UpdateCatalogNode then draws each row's name and icon. The last library name is kept in a static
 * field, so later instances preselect it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using System.Drawing;
using Base.BaseSetting;
using Model.ResourceModel;
using Base.CustomControls;
using Base.BaseData;
using System.IO;


namespace UI.Resource.TypicalCostLib
{
    /// <summary>
    /// 选择标准设计组件界面
    /// </summary>
    public partial class FormTypicalCombionationSelect : C1.Win.C1Ribbon.C1RibbonForm
    {
        #region 自定义变量
        //最后一个选择的库，静态变量保存
        private static string LastSelectLib = "自定义组件库";
        //标准设计造价库管理
        private StandardDesignLibManager m_standardDesignLibManager = new StandardDesignLibManager();
        //文件列表
        private Dictionary<string,string> FileList;
        /// <summary>
        /// Result of the dialog: set only by OK and cleared by Cancel, then returned by
        /// SelectedCombination.
        /// </summary>
        ResStandardDesignEntity StandardDesign=null;
        #endregion
        #region 构造函数
        public FormTypicalCombionationSelect()
        {
            InitializeComponent();
            m_c1FlexGridExtendCatalog = new C1FlexGridExtend<ResStandardDesignCatalogEntity>(false, false, 1);
            m_c1FlexGridExtendCatalog = new C1FlexGridExtend<ResStandardDesignCatalogEntity>(false, false, 0);
            // The grid is created in code rather than in the designer, so it is docked into
            // panelChapter here. InitHeader must run after it exists.
            m_c1FlexGridExtendCatalog.Parent = panelChapter;
            this.m_c1FlexGridExtendCatalog.UpdateDataEvent += this.UpdateCatalogNode;
            this.m_c1FlexGridExtendCatalog.Click += this.Catalog_Click;
            this.m_c1FlexGridExtendCatalog.AfterCollapse += CatalogAfterCollapse;
            InitHeader();
        }
        #endregion

        #region 方法接口

        /// <summary>
        /// 获取选择组合件
        /// </summary>
        /// <returns></returns>
        public  ResStandardDesignEntity SelectedCombination()
        {
            // InitStandardDesignList sets SelectedIndex on a freshly cleared combo box. That fires
            // SelectedIndexChanged and loads the library before the dialog is shown.
            if (!InitStandardDesignList())
            {
                return null;
            }
            ShowDialog();
            // Null when the dialog ended through Cancel or Escape (CancelButton). Otherwise it is
            // the combination chosen in cbtOK_Click.
            return StandardDesign;
        }
        #endregion
        #region 自定义函数

        /// <summary>
        /// 获取选择的库路径
        /// </summary>
        /// <returns></returns>
        private string GetSelectLibPath()
        {
            string tFileName = comboBoxDocument.Text;
            if (tFileName == null || tFileName.IsBlank())
            {
                return "";
            }

            // The combo text must match a key produced by GetFileList. The value is the full file
            // path.
            return FileList[tFileName];
        }
        #endregion

        #region 事件处理函数

        /// <summary>
        /// 更新标准设计目录树节点
        /// </summary>
        private bool UpdateCatalogNode(ResStandardDesignCatalogEntity currentData, Row newRow)
        {
            newRow[1] = currentData.CatalogName;
            // Combination nodes get the combination icon. Every other node gets an open or closed
            // folder icon based on its Expanded flag.
            Image image = (currentData.TypeID == DefineEnum.ResCatalogType.COMNATION) ? SystemPath.ImageList1717.Images["17-17-组合件.gif"] : (currentData.Expanded) ? SystemPath.ImageList1514.Images["15-14-tree-open.gif"] : SystemPath.ImageList1514.Images["15-14-tree-close.gif"];
            m_c1FlexGridExtendCatalog.SetCellImage(newRow.Index, 1, image);
            return true;
        }
        private void Catalog_Click(object sender, EventArgs e)
        {
            // Cleared first, so clicking empty space leaves the box blank instead of showing the
            // previous path.
            textBoxCatalogName.Text = "";
            ResStandardDesignCatalogEntity CatalogEntity = this.m_c1FlexGridExtendCatalog.GetSelectedItem<ResStandardDesignCatalogEntity>();
            if (CatalogEntity == null)
                return;
            textBoxCatalogName.Text = GetCatalogFullName(CatalogEntity);
        }
        /// <summary>
        /// 获得目录名称
        /// </summary>
        /// <param name="catalog"></param>
        /// <returns></returns>
        private string GetCatalogFullName(ResStandardDesignCatalogEntity catalog)
        {
            // The root has no parent and contributes an empty string, so its own name never
            // appears in the path.
            if (catalog.Parent == null)
            {
                return "";
            }
            string fullname = GetCatalogFullName(catalog.Parent);
            if (fullname == "")
            {
                return catalog.GetCatalogName();
            }
            else
            {
                // Example: root → "A" → "B" yields "A.B". "A" sees an empty prefix and returns
                // just its name.
                return fullname + "." + catalog.GetCatalogName();
            }
        }
        private void CatalogAfterCollapse(object sender, RowColEventArgs e)
        {
            // Calls the grid's Update after each collapse so the tree display is redone.
            m_c1FlexGridExtendCatalog.Update(false);
        }

        /// <summary>
        /// 获取选择的库名称
        /// </summary>
        /// <returns></returns>
        private string GetFileNameWithoutSuffix()
        {
            if (comboBoxDocument.Text == null)
            {
                return "";
            }
            return comboBoxDocument.Text;
        }
        private void FormChapterSelect_Load(object sender, EventArgs e)
        {
            // By now the combo selection has usually loaded the library already. This second
            // ReLoad reuses the open manager because the path is unchanged, and only rebinds the
            // grid.
            ReLoad();
        }

        /// <summary>
        /// 初始化标题头
        /// </summary>
        private void InitHeader()
        {
            m_c1FlexGridExtendCatalog.ColumnList = StandardDesignLibCommon.InitCatalogColumnList(true);
            m_c1FlexGridExtendCatalog.InitialControl(false);
            // Column 0 is hidden, so visible content sits in column 1, where UpdateCatalogNode
            // writes names and icons.
            m_c1FlexGridExtendCatalog.Cols[0].Visible = false;
        }
        private void cbtOK_Click(object sender, EventArgs e)
        {
            ResStandardDesignCatalogEntity standardDesignCatalogEntity = this.m_c1FlexGridExtendCatalog.GetSelectedItem<ResStandardDesignCatalogEntity>();
            // Only nodes of combination type are accepted. For folders or no selection, a message
            // is shown and the dialog stays open.
            if (standardDesignCatalogEntity == null || standardDesignCatalogEntity.TypeID != DefineEnum.ResCatalogType.COMNATION)
            {
                PopMessage.PopupMessage("请选择标准设计组件");
                return;
            }
            StandardDesign =  standardDesignCatalogEntity as ResStandardDesignEntity;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cbtCancel_Click(object sender, EventArgs e)
        {
            StandardDesign = null;
            // The Cancel button also has DialogResult.Cancel in the designer. Clearing
            // StandardDesign here makes a repeated call return null after an earlier OK.
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion

        private void FormCatalogSelect_Paint(object sender, PaintEventArgs e)
        {
            ColorStyle.SetBackground(ClientRectangle, System.Drawing.Drawing2D.LinearGradientMode.Vertical, e);
        }

        private bool ReLoad()
        {
            string filePath = GetSelectLibPath();
            if (filePath==null || filePath.IsBlank())
            {
                return false;
            }
            // Stored in a static field, so it is shared by every instance and used by
            // InitStandardDesignList to preselect this library next time.
            LastSelectLib = GetFileNameWithoutSuffix();
            // The file is reopened only when the path differs from the one already open, so
            // repeated ReLoad calls on the same library keep the existing manager.
            if (m_standardDesignLibManager == null || !CommonFunctions.FilePathEquals(m_standardDesignLibManager.FilePath, filePath))
            {
                m_standardDesignLibManager = StandardDesignLibManager.Open(filePath);
                
            }

            // A failed Open leaves the manager null, and the grid keeps its previous content.
            if(m_standardDesignLibManager==null)return false;
            
            m_c1FlexGridExtendCatalog.CustomSource = m_standardDesignLibManager.CatalogRoot;
            m_c1FlexGridExtendCatalog.InitialControl(false);
            
            return true;
        }

        private void comboBoxDocument_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReLoad();
        }

        private bool InitStandardDesignList()
        {
            // Libraries are read only from one fixed subfolder of the standard-design library
            // path.
            string path = SystemPath.StandardDesignLib + "配网";
            FileList = GetFileList(path);

            comboBoxDocument.Items.Clear();
            int selectIndex = 0;
            foreach (string i in FileList.Keys)
            {
                if (i == LastSelectLib)
                {
                    // The count before Add is the index this item will receive. Example: keys X,
                    // 自定义组件库, Z with that name stored gives index 1. With no match, the first
                    // library (index 0) is chosen.
                    selectIndex = comboBoxDocument.Items.Count;
                }
                comboBoxDocument.Items.Add(new GlobalVariables.ListItem(FileList[i], i));
            }
            //设置默认选择的库
            if (FileList.Count != 0)
            {
                // With no library files, nothing is selected, the grid stays empty, and the method
                // still returns true.
                comboBoxDocument.SelectedIndex = selectIndex;
            }
            return true;
        }

        /// <summary>
        /// 获取只读库列表
        /// </summary>
        /// <returns></returns>
        private List<string> GetReadOnlyFileList()
        {
            List<string> fileList = new List<string>();
            //文件路径
            string path = SystemPath.ApplicationPath + "\\system.ini";
            // If system.ini is absent under the application path, an empty list is returned.
            Setting setting = new Setting(path);
            if (!setting.ExistFile())
            {
                return fileList;
            }
            string str = setting.GetKey("ReadOnlyLib", "StandardDesign");
            // Entries are separated by '|'. An empty value still splits into one empty entry.
            string[] strList = str.Split('|');
            foreach (string file in strList)
            {
                fileList.Add(file);
            }
            return fileList;
        }

        #region 附加代码
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Every handler attached in the constructor and designer is detached here. Any
            // exception during detaching is swallowed.
            base.OnHandleDestroyed(e);
            try
            {
                this.m_c1FlexGridExtendCatalog.UpdateDataEvent -= this.UpdateCatalogNode;
                this.m_c1FlexGridExtendCatalog.Click -= this.Catalog_Click;
                this.m_c1FlexGridExtendCatalog.AfterCollapse -= CatalogAfterCollapse;
                this.comboBoxDocument.SelectedIndexChanged -= this.comboBoxDocument_SelectedIndexChanged;
                this.c1ButtonCancel.Click -= this.cbtCancel_Click;
                this.c1ButtonOK.Click -= this.cbtOK_Click;
                this.Load -= this.FormChapterSelect_Load;
                this.Paint -= new PaintEventHandler(this.FormCatalogSelect_Paint);
            }
            catch (Exception)
            {
            }
        }
        #endregion
        /// <summary>
        /// 获取文件列表
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private Dictionary<string, string> GetFileList(string path)
        {
            Dictionary<string, string> fileList = new Dictionary<string, string>();
            DirectoryInfo theFolder = new DirectoryInfo(path + "\\");
            try
            {
                // 遍历文件
                FileInfo[] fileInfo = theFolder.GetFiles("*" + SystemPath.RESOURCE_FILE_TYPE);
                foreach (FileInfo file in fileInfo)
                {
                    // The key is the file name up to the first occurrence of the resource suffix,
                    // for example "Lib" + suffix → "Lib". The value is the full path used by
                    // GetSelectLibPath.
                    string fileName = file.Name.Substring(0, file.Name.IndexOf(SystemPath.RESOURCE_FILE_TYPE));
                    fileList.Add(fileName, file.FullName);
                }
            }
            catch
            {
                // Any failure, such as a missing folder, stops the scan. The entries gathered so
                // far are still returned.
                PopMessage.PopupMessage("请检查文件读写权限！");
            }
            return fileList;
        }
     }
}
