/*
 * Shows a rate library as a chapter tree on the left and, on the right, tabs holding the rate list
 * and the chapter notes. The constructor only stores the file path and builds two typed grids. The
 * library is opened in Load, or a manager is handed in through LoadRationLibManager, and the
 * chapter tree is then filled. Tree clicks, selection changes, tree reloads and SelectRation all
 * run c1fgRationChapterTree_Click to refill the list and notes. Clicks on the list raise
 * SelectRationItemEvent. The shared m_libManager must be set before anything that reads chapters
 * or rates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using C1.Win.C1FlexGrid;
using Base.CustomControls;
using Base.BaseSetting;
using Model.ResourceModel;
using Base.BaseInterface;
namespace UI.Resource.RationLib
{
    /// <summary>
    /// bDoubleClick is true when the event comes from a double-click on the list and false when it
    /// comes from a single click.
    /// </summary>
    public delegate void SelectRationItemDelegate(object rationEntiry, bool bDoubleClick);

    /// <summary>
    /// As an IResourceOwner it hands out its library manager, either directly or by matching a file
    /// path.
    /// </summary>
    public class UserControlRationLibExtend : BaseUserControl, IResourceOwner
    {
        /// <summary>
        /// Built by the designer but hidden in the constructor. Only its parent panel is reused.
        /// </summary>
        private Base.CustomControls.C0FlexGridExtend c1fgRationChapterTree;
        private System.Windows.Forms.Panel panelLeft;
        private System.Windows.Forms.Splitter splitterLeft;
        private System.Windows.Forms.Panel panelRight;
        private Base.CustomControls.C1DockingTabExtend c1DockingTabExtendDetail;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageDetail;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageDescription;
        private System.Windows.Forms.RichTextBox txtRationChapter;
        /// <summary>
        /// Rate list on the detail tab, filled by UserControlRationLib.LoadRationList from a
        /// chapter or a search.
        /// </summary>
        private C1FlexGridExtend<ResRationEntity> m_c1FlexRationList;
        /// <summary>
        /// Chapter tree that replaces the hidden designer grid. Its selected item drives the list
        /// and the notes.
        /// </summary>
        private C1FlexGridExtend<ResRationCatalogEntity> m_rationCatalogTree;

        /// <summary>
        /// 委托：选择定额库中定额后通知其他控件显示事件
        /// </summary>
        public event SelectRationItemDelegate SelectRationItemEvent;

        /// <summary>
        /// Disposes the components container only when disposing and when it exists, then lets the
        /// base class release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the fixed layout: a left panel for the tree, a splitter, and a right panel filled
        /// by a tab control. Its detail page is empty until the constructor adds the list, and its
        /// description page holds the read-only notes box.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlRationLibExtend));
            this.c1fgRationChapterTree = new Base.CustomControls.C0FlexGridExtend();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.splitterLeft = new System.Windows.Forms.Splitter();
            this.panelRight = new System.Windows.Forms.Panel();
            this.c1DockingTabExtendDetail = new Base.CustomControls.C1DockingTabExtend();
            this.c1DockingTabPageDetail = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPageDescription = new C1.Win.C1Command.C1DockingTabPage();
            this.txtRationChapter = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.c1fgRationChapterTree)).BeginInit();
            this.panelLeft.SuspendLayout();
            this.panelRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabExtendDetail)).BeginInit();
            this.c1DockingTabExtendDetail.SuspendLayout();
            this.c1DockingTabPageDescription.SuspendLayout();
            this.SuspendLayout();
            this.c1fgRationChapterTree.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1fgRationChapterTree.BackColor = System.Drawing.Color.White;
            this.c1fgRationChapterTree.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1fgRationChapterTree.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:28;AllowSorting:False;Visible:False;AllowEditing:False;}\t1{AllowSorting:False;Visible:False;AllowDragging:False;AllowEditing:False;}\t";
            this.c1fgRationChapterTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1fgRationChapterTree.ExtendLastCol = true;
            this.c1fgRationChapterTree.Font = new System.Drawing.Font("宋体", 9F);
            this.c1fgRationChapterTree.Location = new System.Drawing.Point(0, 0);
            this.c1fgRationChapterTree.Name = "c1fgRationChapterTree";
            this.c1fgRationChapterTree.Rows.Count = 1;
            this.c1fgRationChapterTree.Rows.DefaultSize = 20;
            this.c1fgRationChapterTree.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1fgRationChapterTree.ShowCellLabels = true;
            this.c1fgRationChapterTree.Size = new System.Drawing.Size(199, 398);
            this.c1fgRationChapterTree.StyleInfo = resources.GetString("c1fgRationChapterTree.StyleInfo");
            this.c1fgRationChapterTree.TabIndex = 1;
            this.panelLeft.Controls.Add(this.c1fgRationChapterTree);
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(0, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(199, 398);
            this.panelLeft.TabIndex = 64;
            this.splitterLeft.BackColor = System.Drawing.Color.FromArgb(216, 225, 238);
            this.splitterLeft.Location = new System.Drawing.Point(199, 0);
            this.splitterLeft.Name = "splitterLeft";
            this.splitterLeft.Size = new System.Drawing.Size(10, 398);
            this.splitterLeft.TabIndex = 66;
            this.splitterLeft.TabStop = false;
            this.panelRight.Controls.Add(this.c1DockingTabExtendDetail);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRight.Location = new System.Drawing.Point(209, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(506, 398);
            this.panelRight.TabIndex = 67;
            this.c1DockingTabExtendDetail.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.c1DockingTabExtendDetail.Controls.Add(this.c1DockingTabPageDetail);
            this.c1DockingTabExtendDetail.Controls.Add(this.c1DockingTabPageDescription);
            this.c1DockingTabExtendDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTabExtendDetail.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1DockingTabExtendDetail.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTabExtendDetail.Name = "c1DockingTabExtendDetail";
            this.c1DockingTabExtendDetail.Size = new System.Drawing.Size(506, 398);
            this.c1DockingTabExtendDetail.TabIndex = 58;
            this.c1DockingTabExtendDetail.TabsSpacing = 5;
            this.c1DockingTabExtendDetail.TabStyle = C1.Win.C1Command.TabStyleEnum.OneNote;
            this.c1DockingTabExtendDetail.TextDirection = C1.Win.C1Command.TabTextDirectionEnum.VerticalRight;
            this.c1DockingTabExtendDetail.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Silver;
            this.c1DockingTabExtendDetail.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Silver;
            this.c1DockingTabPageDetail.Location = new System.Drawing.Point(25, 1);
            this.c1DockingTabPageDetail.Name = "c1DockingTabPageDetail";
            this.c1DockingTabPageDetail.Size = new System.Drawing.Size(480, 396);
            this.c1DockingTabPageDetail.TabIndex = 0;
            this.c1DockingTabPageDetail.Text = "定额明细";
            this.c1DockingTabPageDescription.Controls.Add(this.txtRationChapter);
            this.c1DockingTabPageDescription.Location = new System.Drawing.Point(25, 1);
            this.c1DockingTabPageDescription.Name = "c1DockingTabPageDescription";
            this.c1DockingTabPageDescription.Size = new System.Drawing.Size(480, 396);
            this.c1DockingTabPageDescription.TabIndex = 1;
            this.c1DockingTabPageDescription.Text = "章节说明";
            this.txtRationChapter.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtRationChapter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRationChapter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtRationChapter.Location = new System.Drawing.Point(0, 0);
            this.txtRationChapter.Name = "txtRationChapter";
            this.txtRationChapter.ReadOnly = true;
            this.txtRationChapter.Size = new System.Drawing.Size(480, 396);
            this.txtRationChapter.TabIndex = 67;
            this.txtRationChapter.Text = "";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.splitterLeft);
            this.Controls.Add(this.panelLeft);
            this.Name = "UserControlRationLibExtend";
            this.Size = new System.Drawing.Size(715, 398);
            this.Load += new System.EventHandler(this.UserControlRationLibExtend_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1fgRationChapterTree)).EndInit();
            this.panelLeft.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabExtendDetail)).EndInit();
            this.c1DockingTabExtendDetail.ResumeLayout(false);
            this.c1DockingTabPageDescription.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Path of the library file. Load opens it and compares it with the path of the current
        /// manager.
        /// </summary>
        private string m_sourcefilepath = "";
        /// <summary>
        /// Stays null until Load runs or LoadRationLibManager supplies a manager.
        /// </summary>
        private RationLibManager m_libManager = null;
        /// <summary>
        /// Nothing is read from the file here. Opening is deferred to the Load event, so a manager
        /// supplied beforehand for the same path is reused.
        /// </summary>
        public UserControlRationLibExtend(string filePath)
            : base()
        {
            InitializeComponent();
            SetDoubleBuffered();

            m_sourcefilepath = filePath;

            // The designer grid stays hidden and only supplies the parent. The typed tree grid
            // below is placed in the same panel instead of it.
            c1fgRationChapterTree.Visible = false;
            //定额章节树
            m_rationCatalogTree = new C1FlexGridExtend<ResRationCatalogEntity>(false, false, 0);
            // Sharing the hidden grid's parent puts the tree in the left panel beside the
            // splitter.
            m_rationCatalogTree.Parent = c1fgRationChapterTree.Parent;
            m_rationCatalogTree.UpdateDataEvent += new C1FlexGridExtend<ResRationCatalogEntity>.UpdateDataHandle(UpdateDataTreeNode);
            m_rationCatalogTree.Click += new System.EventHandler(this.c1fgRationChapterTree_Click);
            m_rationCatalogTree.AfterRowColChange += new RangeEventHandler(Catalog_AfterRowColChange);
            m_rationCatalogTree.AfterCollapse += new RowColEventHandler(Catalog_AfterCollapse);
            // Both grids resize automatically, the list a few lines below.
            m_rationCatalogTree.AutoResize = true;

            //定额章节下的定额列表
            m_c1FlexRationList = new C1FlexGridExtend<ResRationEntity>(false, false, -2);
            m_c1FlexRationList.UpdateDataEvent += new C1FlexGridExtend<ResRationEntity>.UpdateDataHandle(UpdateRationList);
            m_c1FlexRationList.DoubleClick += new System.EventHandler(this.c1fgRationList_DoubleClick);
            // The first two columns stay in view when the list scrolls sideways.
            m_c1FlexRationList.Cols.Frozen = 2;
            m_c1FlexRationList.Click += new System.EventHandler(this.c1fgRationList_Click);
            // The list goes on the detail tab page, filling it through the Dock setting that
            // follows.
            m_c1FlexRationList.Parent = c1DockingTabPageDetail;
            m_c1FlexRationList.Dock = DockStyle.Fill;
            m_c1FlexRationList.AutoResize = true;
            SplitterButton.AddShowHideEvent(splitterLeft);
        }

        /// <summary>
        /// Only forwards to the base class.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

        }

        /// <summary>
        /// Detaches the handlers attached in the constructor and the Load handler. A new delegate
        /// for the same instance and method compares equal to the one added, so each -= removes the
        /// earlier subscription. Exceptions raised while detaching are swallowed.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            try
            {
                this.Load -= new System.EventHandler(this.UserControlRationLibExtend_Load);
                m_rationCatalogTree.UpdateDataEvent -= new C1FlexGridExtend<ResRationCatalogEntity>.UpdateDataHandle(UpdateDataTreeNode);
                m_rationCatalogTree.Click -= new System.EventHandler(this.c1fgRationChapterTree_Click);
                m_rationCatalogTree.AfterRowColChange -= new RangeEventHandler(Catalog_AfterRowColChange);
                m_rationCatalogTree.AfterCollapse -= new RowColEventHandler(Catalog_AfterCollapse);
                m_c1FlexRationList.UpdateDataEvent -= new C1FlexGridExtend<ResRationEntity>.UpdateDataHandle(UpdateRationList);
                m_c1FlexRationList.DoubleClick -= new System.EventHandler(this.c1fgRationList_DoubleClick);
                m_c1FlexRationList.Click -= new System.EventHandler(this.c1fgRationList_Click);
            }
            catch (Exception) { }
        }
        #endregion

        /// <summary>
        /// Opens the library if needed, then builds the tree, which also refreshes the list and
        /// notes for the initial selection. The two status updates bracket that work.
        /// </summary>
        private void UserControlRationLibExtend_Load(object sender, EventArgs e)
        {
            // The library is reopened only when there is no manager yet or its path differs from
            // this control's path. A manager handed in through LoadRationLibManager for the same
            // file is kept.
            if (null == m_libManager || !m_libManager.RationLibPath.FilePathEquals(m_sourcefilepath))
            {
                m_libManager = RationLibManager.Open(m_sourcefilepath);
            }

            ProgressBarExtend.UpdateStatus(100, 50, " 加载定额库", true);
            LoadRationRootChapter();

            #region 显示数据
            ProgressBarExtend.UpdateStatus(100, 70, "显示定额章节", true);
            #endregion
        }
        #region 定额章节树分析排序相关

        /// <summary>
        /// Row updater for the tree grid. The work is delegated to the shared static helper, which
        /// also receives the tree itself.
        /// </summary>
        public bool UpdateDataTreeNode(ResRationCatalogEntity item, C1.Win.C1FlexGrid.Row row)
        {
            return UserControlRationLib.UpdateDataTreeNode(item, row, m_rationCatalogTree);
        }

        /// <summary>
        /// 刷新指标列表
        /// </summary>
        /// <param name="item"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        public bool UpdateRationList(ResRationEntity item, C1.Win.C1FlexGrid.Row row)
        {
            // Row updater for the list grid, delegated to the same shared helper but without a
            // grid argument.
            return UserControlRationLib.UpdateRationList(item, row);
        }

        private void Catalog_AfterCollapse(object sender, RowColEventArgs e)
        {
            // A collapse reported for a negative row does not refresh the tree.
            if (e.Row < 0) return;
            m_rationCatalogTree.Update(false);
        }
        private void Catalog_AfterRowColChange(object sender, EventArgs e)
        {
            // A selection change reuses the click handler, so the list and the chapter notes
            // follow keyboard navigation as well as mouse clicks.
            c1fgRationChapterTree_Click(null, null);

        }
        /// <summary>
        /// The sender and arguments are never read, which is why the other callers pass null.
        /// </summary>
        private void c1fgRationChapterTree_Click(object sender, EventArgs e)
        {
            ResRationCatalogEntity item = m_rationCatalogTree.GetSelectItem();
            if (null == item)
            {
                // With no chapter selected, the notes are cleared but the rate list keeps whatever
                // it showed before.
                ShowChapterContent("");
            }
            else
            {
                // A leaf chapter shows its own rates. Any other chapter gathers its rates through
                // the manager, called with true.
                if (item.IsLeaf())
                {
                    UserControlRationLib.LoadRationList(m_c1FlexRationList, item.RationRoot);
                }
                else
                {
                    // m_libManager is dereferenced without a null check here. A non-leaf selection
                    // therefore needs a loaded manager.
                    List<ResRationEntity> lstRationList = m_libManager.GetCatalogRationlst(item, true);
                    UserControlRationLib.LoadRationList(m_c1FlexRationList, lstRationList);
                }
                ShowChapterContent(item.CatalogRemark);
            }

        }
        /// <summary>
        /// Used both for real notes and, with an empty string, to blank them when no chapter is
        /// selected.
        /// </summary>
        private void ShowChapterContent(string chapterContent)
        {
            txtRationChapter.Text = chapterContent;
            txtRationChapter.Visible = true;
            // The notes box is re-parented to the description page on every call, so it always
            // ends up on that tab.
            txtRationChapter.Parent = this.c1DockingTabPageDescription;
        }
        /// <summary>
        /// A search replaces the list contents and leaves the chapter tree selection unchanged.
        /// </summary>
        public void DisplayFilter(string strText)
        {
            //列表查找
            List<ResRationEntity> lstRations = m_libManager.GetRationList(strText);
            UserControlRationLib.LoadRationList(m_c1FlexRationList, lstRations);
        }
        private void c1fgRationList_Click(object sender, EventArgs e)
        {
            // Row 0 is the header and negative rows lie outside the grid. Clicks there do not
            // report a selection.
            if (m_c1FlexRationList.MouseRow <= 0) return;
            ResRationEntity entity = m_c1FlexRationList.GetSelectItem();
            if (null == entity) return;
            // The event is raised only when a handler is attached.
            if (null != SelectRationItemEvent) SelectRationItemEvent(entity, false);
        }
        #endregion

        #region IResourceOwner 成员
        /// <summary>
        /// 获取定额库管理器
        /// </summary>
        /// <returns></returns>
        public RationLibManager GetRationLibManager()
        {
            // May return null before Load or LoadRationLibManager has run.
            return m_libManager;
        }

        /// <summary>
        /// 获取选中的定额
        /// </summary>
        /// <returns></returns>
        public ResRationEntity GetSelectRation()
        {
            // Returns the list's current selection. Callers should be ready for null, as the click
            // handlers in this control check for it.
            ResRationEntity item = m_c1FlexRationList.GetSelectItem();
            return item;
        }
        /// <summary>
        /// 加载定额库管理器
        /// </summary>
        /// <param name="manager"></param>
        public void LoadRationLibManager(RationLibManager manager)
        {
            m_libManager = manager;
            LoadRationRootChapter();
        }

        public void LoadRationRootChapter()
        {
            // m_libManager must already be set. The tree is rebuilt and the first refresh of list
            // and notes follows at once.
            UserControlRationLib.LoadRationRootChapter(m_rationCatalogTree, m_libManager.RootCatalogEntity);
            c1fgRationChapterTree_Click(null, null);
        }

        /// <summary>
        /// 选择某定额
        /// </summary>
        /// <param name="strCode">某定额的编码</param>
        public void SelectRation(string strCode)
        {
            if (null == m_libManager) return;
            ResRationEntity eRation = m_libManager.GetRationEntity(strCode);
            if (null == eRation) return;

            //定额父节点
            ResRationCatalogEntity cParent = eRation.RationParent;
            if (null == cParent) return;

            // Every tree row whose data is the rate's parent chapter is handled. The loop does not
            // stop at the first match.
            foreach (C1.Win.C1FlexGrid.Row row in m_rationCatalogTree.Rows)
            {
                // Rows are matched by reference, so only the exact chapter object held by the
                // manager counts.
                if (row.UserData != cParent) continue;

                //定额章节树 发生RowColChange 打开后的定额章节中所属定额
                m_rationCatalogTree.Row = row.Index;
                m_rationCatalogTree.ExpandControlNode(row.Node, true);
                // The list has to be refilled for this chapter before the inner search. Otherwise
                // the rate's row would not be in the list yet.
                c1fgRationChapterTree_Click(null, null);

                //定额章节下的定额列表 改变光标位置
                foreach (C1.Win.C1FlexGrid.Row rowStuff in m_c1FlexRationList.Rows)
                {
                    if (rowStuff.UserData == eRation)
                    {
                        // Only the first list row holding this rate is selected.
                        m_c1FlexRationList.Row = rowStuff.Index;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the manager only when one is loaded and the given path equals its library path.
        /// In every other case it returns null.
        /// </summary>
        public object GetResourceByPath(string path)
        {
            if (m_libManager != null && path.FilePathEquals(m_libManager.RationLibPath))
            {
                return m_libManager;
            }
            return null;
        }
        #endregion

        #region 左侧定额章节树 右侧定额章节下的定额列表 相关的操作  鼠标操作
        /// <summary>
        /// 定额列表处理双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1fgRationList_DoubleClick(object sender, EventArgs e)
        {
            // Header or out-of-grid double-clicks are ignored, just as for single clicks.
            if (m_c1FlexRationList.MouseRow <= 0) return;
            ResRationEntity eRation = m_c1FlexRationList.GetSelectItem();
            if (null == eRation) return;
            // Subscribers tell a double-click from a single click by the true argument.
            if (null != SelectRationItemEvent) SelectRationItemEvent(eRation, true);
        }
        #endregion
    }
}
