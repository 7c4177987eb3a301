/*
 * Shows a two-project comparison in a form with five tabs: 基本信息, 标准设计, 取费汇总, 其他费用 and 总算表. It
 * keeps one ProjectCompareDetail and one UserControlProjectCompare for all tabs. When a tab is
 * selected, its caption is copied into the detail's TabName and the shared control is moved onto
 * that tab page to rebuild its left and right views. When the form closes, it raises
 * FormCloseEvent with the two project paths.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Base.BaseInterface;


namespace Tool.ProjectCompareTool
{
    public partial class FormCompare : Base.BaseSetting.BaseC1From
    {
        /// <summary>
        /// Starts as a default instance so the Load handler has something to work with even if Init
        /// is never called. Init replaces it.
        /// </summary>
        private ProjectCompareDetail m_compareDetail = new ProjectCompareDetail();
        /// <summary>
        /// Created on first use and then reused. Each tab switch moves this one instance to the
        /// newly selected page.
        /// </summary>
        private UserControlProjectCompare m_ucProjectCompare = null;
        public event FormDlgClose FormCloseEvent;

        public FormCompare()
        {
            InitializeComponent();
            // Attached here and detached in OnHandleDestroyed. A newly created delegate for the
            // same method removes the one that was added.
            c1CompareDetail.SelectedIndexChanged += new EventHandler(c1CompareDetail_SelectedIndexChanged);
            UpdateStateBar();
        }

        /// <summary>
        /// Returns false if the detail cannot be initialised from the two paths. In that case the
        /// failed detail still replaces the previous one and the tabs are not refreshed.
        /// </summary>
        public bool Init(string leftPath, string rightPath) 
        {
            m_compareDetail = new ProjectCompareDetail();
            if (!m_compareDetail.Init(leftPath, rightPath))
            {
                return false;
            }
            // Passes the new detail into the shared control. Any detail given to an earlier call
            // is replaced.
            AddUserControlProjectCompare(m_compareDetail);
            return true;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

        }
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            try
            {

                // Detaches the tab handler and drops the detail. Any later event that reads
                // m_compareDetail will then find null.
                c1CompareDetail.SelectedIndexChanged -= new EventHandler(c1CompareDetail_SelectedIndexChanged);
                if (null != m_compareDetail)
                {
                    m_compareDetail = null;
                }
            }
            catch (Exception ex)
            {

            }
        }


      
        /// <summary>
        /// 更新状态栏
        /// </summary>
        private void UpdateStateBar()
        {
            // Tells the user that differing rows are red, added rows are green and unchanged rows
            // are not coloured.
            ribbonLabel.Text = "帮助：1-差异行标红色，2-新增行标绿色，3-行无修改则不标颜色";
        }

        #region 程序启动

        /// <summary>
        /// 窗体Load事件
        /// </summary>
        private void FormCompare_Load(object sender, EventArgs e)
        {
            // Must match the first tab's caption and the matching case in
            // UserControlProjectCompare.InitComPareDetail, so the first view is built when the
            // form opens.
            m_compareDetail.TabName = "基本信息";
            AddUserControlProjectCompare(m_compareDetail);
        }

        /// <summary>
        /// Tab文字改变事件
        /// </summary>
        void c1CompareDetail_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The caption text is used as the key for which view to build. Renaming a tab page
            // without changing the switch in InitComPareDetail leaves the tab empty.
            string Name = c1CompareDetail.SelectedTab.Text;
            m_compareDetail.TabName = Name;
            AddUserControlProjectCompare(m_compareDetail);
        }

        /// <summary>
        /// 加载用户界面
        /// </summary>
        /// <param name="compareDetail">对比明细</param>
        private void AddUserControlProjectCompare(ProjectCompareDetail compareDetail)
        {
            // Only the first call's detail reaches the constructor. Later details arrive through
            // InitComPareDetail below.
            if (null == m_ucProjectCompare)
            {
                m_ucProjectCompare = new UserControlProjectCompare(compareDetail);
            }


            // Clearing the selected page first and then adding the control moves it here. A
            // WinForms control has only one parent, so adding it to this page takes it off the
            // page it was on before.
            c1CompareDetail.SelectedTab.Controls.Clear();
            c1CompareDetail.SelectedTab.Controls.Add(m_ucProjectCompare);
            // Rebuilds the views for the detail's current TabName after the control is on the
            // page.
            m_ucProjectCompare.InitComPareDetail(compareDetail);
            m_ucProjectCompare.Dock = DockStyle.Fill;
        }

        #endregion

        #region 功能摆设

        /// <summary>
        /// 菜单文件，打开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemOpen_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 帮助文档
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemHelp_Click(object sender, EventArgs e)
        {
            FormHelp frm = new FormHelp();
            frm.ShowInTaskbar = false;
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.ShowDialog();
        }

        /// <summary>
        /// 窗体CLOSE事件
        /// </summary>
        private void FormCompare_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The list always holds the left path first and the right path second. Subscribers
            // rely on that order.
            List<string> listPath = new List<string>();
            listPath.Add(m_compareDetail.leftProjectPath);
            listPath.Add(m_compareDetail.rightProjectpath);
            // Raised only if a handler is attached. The form still closes when nobody listens.
            if (null != FormCloseEvent)
            {
                FormCloseEvent(listPath);
            }
        }
        #endregion

        /// <summary>
        ///  更换工程事件
        /// </summary>
        private void toolSelectProject_Click(object sender, EventArgs e)
        {
            // Opened modally with this form as owner. Nothing here reads a result back from it.
            ProjectFileSelect frm = new ProjectFileSelect();
            frm.ShowInTaskbar = false;
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.ShowDialog(this);
        }
    }



}
