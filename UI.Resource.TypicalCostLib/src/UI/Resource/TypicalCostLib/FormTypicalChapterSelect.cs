/*
 * A modal dialog that files one or more standard designs under a chapter of a resource library and
 * saves that library. A caller passes the designs to InsertStandardDesignList, which fills the
 * library combo from a directory chosen by isCombination, leaving out the names listed as
 * read-only in system.ini, and then shows the form. Changing the combo selection or loading the
 * form runs ReLoad, which opens the chosen library into m_standardDesignLibManager and shows its
 * catalog tree in a grid built in code, without locked nodes. OK attaches the pending designs to
 * the selected node, saves the library file and closes. The static LastSelectLib carries the last
 * library name from one dialog to the next.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using Model.ResourceModel;
using Base.BaseSetting;
using System.IO;
using Base.BaseData;

namespace UI.Resource.TypicalCostLib
{
    public partial class FormTypicalChapterSelect : C1RibbonForm
    {
        /// <summary>
        /// 记录上次选择的标准库名称
        /// </summary>
        private static string LastSelectLib = "自定义组件库";

        /// <summary>
        /// Starts as an empty manager, so CurStandardDesignLib is not null before a load. ReLoad
        /// replaces it only when the selected path differs, and the replacement can be null if Open
        /// fails.
        /// </summary>
        private StandardDesignLibManager m_standardDesignLibManager = new StandardDesignLibManager();

        /// <summary>
        /// Designs waiting to be filed. Set by InsertStandardDesignList and cleared by OK or
        /// Cancel.
        /// </summary>
        private List<ResStandardDesignEntity> StandardDesignList;

        /// <summary>
        /// 当前的标准设计库。
        /// </summary>
        public StandardDesignLibManager CurStandardDesignLib
        {
            get
            {
                return m_standardDesignLibManager;
            }
        }

        /// <summary>
        /// Maps each library's file name without suffix (the combo text) to its full path. Filled
        /// by GetFileList.
        /// </summary>
        private Dictionary<string, string> FileList;

        public FormTypicalChapterSelect()
        {
            InitializeComponent();

            // The catalog grid is created here rather than in InitializeComponent. It must be
            // parented and given its handlers before InitHeader sets up its columns.
            m_c1FlexGridExtendCatalog = new C1FlexGridExtend<ResStandardDesignCatalogEntity>(false, false, 0);
            m_c1FlexGridExtendCatalog.Parent = panelChapter;
            m_c1FlexGridExtendCatalog.UpdateDataEvent += new C1FlexGridExtend<ResStandardDesignCatalogEntity>.UpdateDataHandle(this.UpdateCatalogNode);
            m_c1FlexGridExtendCatalog.Click += new System.EventHandler(this.Catalog_Click);
            m_c1FlexGridExtendCatalog.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(this.CatalogAfterCollapse);

            InitHeader();
        }

        /// <summary>
        /// 组件另存的窗口初始化
        /// </summary>
        /// <param name="combinationList">需要另存的组件</param>
        /// <param name="isCombination">是组装式的。</param>
        public bool InsertStandardDesignList(List<ResStandardDesignEntity> combinationList, bool isCombination)
        {
            // Returns false without showing anything when there is nothing to file. Otherwise it
            // returns true once the modal dialog closes, whether the user chose OK or Cancel.
            if (combinationList == null || combinationList.Count == 0)
            {
                return false;
            }
            if (!InitStandardDesignList( isCombination ))
            {
                return false;
            }
            // Set before ShowDialog because cbtOK_Click reads it while the dialog is open.
            this.StandardDesignList = combinationList;
            this.ShowDialog();

            return true;
        }

        private string GetSelectLibPath()
        {
            string libName = comboBoxDocument.Text;
            // An empty selection gives "", which callers treat as "no library". Any other text is
            // looked up as a key of FileList.
            if (libName == null || libName.IsBlank())
            {
                return "";
            }
            return FileList[libName];
        }

        /// <summary>
        /// Row callback from the grid. Column 1 shows the node name and an icon. Chapter nodes get
        /// an open or closed folder icon depending on Expanded; any other node gets an icon named
        /// by StandardDesignLibCommon.GetImageName.
        /// </summary>
        private bool UpdateCatalogNode(ResStandardDesignCatalogEntity currentData, C1.Win.C1FlexGrid.Row newRow)
        {
            newRow[1] = currentData.CatalogName;
            Image img=null;
            if (currentData.TypeID == DefineEnum.ResCatalogType.CATALOG)
            {
                img = currentData.Expanded ? SystemPath.ImageList1514.Images["15-14-tree-open.gif"] : SystemPath.ImageList1514.Images["15-14-tree-close.gif"];
            }
            else
            {
                string imageName = StandardDesignLibCommon.GetImageName((currentData as ModuleCommonEntity));
                img = SystemPath.ImageList1717.Images[imageName];
            }

            m_c1FlexGridExtendCatalog.SetCellImage(newRow.Index, 1, img);
            return true;
        }

        /// <summary>
        /// 目录点击的时候。
        /// </summary>
        private void Catalog_Click(object sender, EventArgs e)
        {
            // Cleared first, so clicking where nothing is selected leaves the box empty.
            textBoxCatalogName.Text = "";
            #region 当前选中的目录显示在textBoxCatalogName上。
            ResStandardDesignCatalogEntity selectCatalog = C1FlexGridHelper.GetSelectedItem<ResStandardDesignCatalogEntity>(m_c1FlexGridExtendCatalog);
            if (selectCatalog == null)
            {
                return;
            }
            textBoxCatalogName.Text = GetCatalogFullName( selectCatalog);
            #endregion
        }

        /// <summary>
        /// Builds a dotted path from the top chapter down, skipping the root. For root → A → B, the
        /// root gives "", A gives "A", and B gives "A.B". The root itself gives "".
        /// </summary>
        private string GetCatalogFullName(ResStandardDesignCatalogEntity catalog)
        {
            if (catalog.Parent == null)
            {
                return "";
            }
            string result = GetCatalogFullName(catalog.Parent );
            if (result == "")
            {
                return catalog.GetCatalogName ();
            }
            return result + "." + catalog.GetCatalogName ();
        }

        /// <summary>
        /// 目录折叠的时候。
        /// </summary>
        private void CatalogAfterCollapse(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Refreshes the grid after a branch collapses, since folder icons depend on Expanded.
            m_c1FlexGridExtendCatalog.Update(false);
        }

        /// <summary>
        /// Returns the combo text, which is the FileList key, that is, the file name without its
        /// suffix.
        /// </summary>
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
            this.ReLoad();
        }

        #region 界面初始化

        /// <summary>
        /// 初始化表格显示列
        /// </summary>
        private void InitHeader()
        {
            m_c1FlexGridExtendCatalog.ColumnList = StandardDesignLibCommon.InitCatalogColumnList(true);
            m_c1FlexGridExtendCatalog.InitialControl(false);
            // Column 0 is the row header.
            m_c1FlexGridExtendCatalog.Cols[0].Visible = false; //行头隐藏
        }

        #endregion



        #region 操作

        /// <summary>
        /// 确定按钮
        /// </summary>
        private void cbtOK_Click(object sender, EventArgs e)
        {
            // Needs a selected node. A chapter must also be a leaf, while other node types pass
            // whether or not they are leaves.
            ResStandardDesignCatalogEntity selectCatalog = C1FlexGridHelper.GetSelectedItem<ResStandardDesignCatalogEntity>(m_c1FlexGridExtendCatalog);
            if (selectCatalog == null || m_standardDesignLibManager == null)
            {
                PopMessage.PopupMessage("请选择章节目录");
                return;
            }
            //不允许选择非叶子的章
            if (!selectCatalog.IsLeaf &&  selectCatalog.TypeID == DefineEnum.ResCatalogType.CATALOG)
            {
                PopMessage.PopupMessage("请选择叶子章节目录或标准设计");
                return;
            }

            if (selectCatalog.TypeID == DefineEnum.ResCatalogType.CATALOG || selectCatalog.TypeID == DefineEnum.ResCatalogType.CATALOG)
            {
                foreach (ResStandardDesignEntity standard in StandardDesignList)
                {
                    // Each design takes the library manager and base info of the target node
                    // before it is attached, so it belongs to that library.
                    standard.LibManager = selectCatalog.LibManager;
                    standard.TypicalBaseInfo = selectCatalog.LibManager.BaseInfo;
                    // Appends under a chapter with AddChild(…, -1). The next branch uses Add for
                    // the combination and unknown node types. For any other type, nothing is
                    // attached, but the library is still saved.
                    selectCatalog.AddChild(standard, -1);
                    //标准设计定额目录和设计相关联
                    standard.QuantityRoot.StandarDesignParent = standard;
                    // Calculate runs after QuantityRoot is linked back to its design.
                    standard.Calculate();
                }               
            }

            else if (selectCatalog.TypeID == DefineEnum.ResCatalogType.COMNATION || selectCatalog.TypeID == DefineEnum.ResCatalogType.UNKNOW_TYPE)
            {
                foreach (ResStandardDesignEntity standard in StandardDesignList)
                {
                    standard.LibManager = selectCatalog.LibManager;
                    standard.TypicalBaseInfo = selectCatalog.LibManager.BaseInfo;
                    selectCatalog.Add(standard);
                    //标准设计定额目录和设计相关联
                    standard.QuantityRoot.StandarDesignParent = standard;
                    standard.Calculate();
                }
            }
            // The list is dropped once attached, so the designs are not held by the form after it
            // closes.
            StandardDesignList = null;

            // With no library selected, nothing is saved, yet the dialog still closes with OK.
            string fileName = GetSelectLibPath();
            if (fileName != "")
            {

                ProgressBarExtend.Show(true);
                // The progress bar is hidden after the save whatever its result, and the outcome
                // is reported only by a message.
                if (!m_standardDesignLibManager.Save(fileName))
                {
                    PopMessage.PopupMessage("组件保存失败");
                }
                else
                {
                    PopMessage.PopupMessage("组件保存成功,请到<" + GetFileNameWithoutSuffix() + ">库中取用");
                }
                ProgressBarExtend.Hide();
            }

            // The dialog closes with OK even when the save failed.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        private void cbtCancel_Click(object sender, EventArgs e)
        {
            // Drops the pending designs without attaching them.
            StandardDesignList = null;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }




        #endregion

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Unhooks every handler wired in the constructor and designer. Any exception from this
            // is ignored.
            try
            {
                m_c1FlexGridExtendCatalog.UpdateDataEvent -= new C1FlexGridExtend<ResStandardDesignCatalogEntity>.UpdateDataHandle(this.UpdateCatalogNode);
                m_c1FlexGridExtendCatalog.Click -= new System.EventHandler(this.Catalog_Click);
                m_c1FlexGridExtendCatalog.AfterCollapse -= new C1.Win.C1FlexGrid.RowColEventHandler(this.CatalogAfterCollapse);

                comboBoxDocument.SelectedIndexChanged -= new EventHandler(comboBoxDocument_SelectedIndexChanged);
                c1ButtonCancel.Click -= new System.EventHandler(this.cbtCancel_Click);
                c1ButtonOK.Click -= new System.EventHandler(this.cbtOK_Click);
                this.Load -= new System.EventHandler(this.FormChapterSelect_Load);
                this.Paint -= new System.Windows.Forms.PaintEventHandler(this.FormCatalogSelect_Paint);
            }
            catch (System.Exception)
            {
            }
        }



        private void FormCatalogSelect_Paint(object sender, PaintEventArgs e)
        {
            // Paints a vertical gradient over the whole client area as the form background.
            ColorStyle.SetBackground(this.ClientRectangle, System.Drawing.Drawing2D.LinearGradientMode.Vertical, e);
        }

        private bool ReLoad()
        {
            string fileName = GetSelectLibPath();

            // Returns false without touching the grid when no library is selected.
            if (fileName == null || fileName.IsBlank())
                return false;
            LastSelectLib = GetFileNameWithoutSuffix();

            // The library file is reopened only when the selected path differs from the one
            // already loaded, so reselecting the same library keeps the objects already in memory.
            if (m_standardDesignLibManager == null || !CommonFunctions.FilePathEquals(m_standardDesignLibManager.FilePath, fileName))
            {
                m_standardDesignLibManager = StandardDesignLibManager.Open(fileName);
            }
            if (m_standardDesignLibManager == null)
                return false;
            // The grid is rebuilt from the library's catalog root every time, even when the
            // manager was kept.
            m_c1FlexGridExtendCatalog.CustomSource = m_standardDesignLibManager.CatalogRoot;
            m_c1FlexGridExtendCatalog.InitialControl(false);

            //删除锁定的节点。
            for (int rowIndex = m_c1FlexGridExtendCatalog.Rows.Count - 1; rowIndex >= m_c1FlexGridExtendCatalog.Rows.Fixed; rowIndex--)
            {
                C1.Win.C1FlexGrid.Node node = m_c1FlexGridExtendCatalog.Rows[rowIndex].Node;
                ResStandardDesignCatalogEntity element = m_c1FlexGridExtendCatalog.Rows[rowIndex].UserData as ResStandardDesignCatalogEntity;
                if (element != null && element.LockStatus)
                {
                    node.RemoveNode();
                }
            }

            return true;
        }

        /// <summary>
        /// 文件名改变的时候。
        /// </summary>
        private void comboBoxDocument_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReLoad();
        }

        /// <summary>
        /// 初始化文件列表
        /// </summary>
        /// <param name="isCombination">是组装式的</param>
        private bool InitStandardDesignList(bool isCombination)
        {
            string path = GetFilePath( isCombination) ;
            List<string> exceptionList = GetReadOnlyFileList();
            this.FileList = GetFileList(path, exceptionList);
            this.comboBoxDocument.Items.Clear(); 
            // Falls back to the first library when no key matches LastSelectLib.
            int index = 0;

            foreach (string key in this.FileList.Keys)
            {
                if (key == LastSelectLib)
                {
                    index = this.comboBoxDocument.Items.Count;
                }
                this.comboBoxDocument.Items.Add(new GlobalVariables.ListItem(FileList[key], key));
            }
            if (FileList.Count != 0)
            {
                // Setting SelectedIndex on the freshly cleared combo fires SelectedIndexChanged,
                // which runs ReLoad before the dialog is shown. With no files, nothing is
                // selected. The method returns true in either case.
                comboBoxDocument.SelectedIndex = index;
            }
            return true;
        }

        private List<string> GetReadOnlyFileList()
        {
            List<string> exceptionList = new List<string>();
            string iniPath = SystemPath.ApplicationPath + "\\system.ini";
            Setting setting = new Setting(iniPath);
            // With no system.ini, no library is treated as read-only.
            if (!setting.ExistFile())
            {
                return exceptionList;
            }

            string readOnlyLibList = setting.GetKey("ReadOnlyLib", "StandardDesign");
            // The setting is a '|'-separated list of file names without suffix; "A|B" gives ["A",
            // "B"].
            string[] strs = readOnlyLibList.Split('|');
            foreach (string str in strs)
            {
                exceptionList.Add(str);
            }
            return exceptionList;
        }

        private string GetFilePath(bool isCombination)
        {
            string path;
                if (isCombination)
                {
                    // The combination flag picks which of two SystemPath roots holds the
                    // libraries. Both use the same subfolder.
                    path = SystemPath.TypicalCostLib4Ration + "配网";
                }
                else
                {
                    path = SystemPath.TypicalCostLib + "配网";
                }
            return path;
        }
        private Dictionary<string, string> GetFileList(string path, List<string> exceptionList)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            DirectoryInfo dir = new DirectoryInfo(path + @"\");
            try
            {
                foreach (FileInfo file in dir.GetFiles("*" + SystemPath.RESOURCE_FILE_TYPE))
                {
                    // The key is the file name cut at the first occurrence of the suffix; "lib"
                    // plus the suffix gives "lib". Names on the read-only list are skipped.
                    string fname = file.Name.Substring(0, file.Name.IndexOf(SystemPath.RESOURCE_FILE_TYPE));
                    if (!exceptionList.Contains(fname))
                    {
                        dic.Add(fname, file.FullName);
                    }
                }
            }
            catch
            {
                PopMessage.PopupMessage("请检查文件读写权限！");
            }

            return dic;
        }
    }
}
