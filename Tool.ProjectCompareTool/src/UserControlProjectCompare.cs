/*
 * Shows the left and right projects side by side in two docked panels. Each panel has a status
 * strip showing the project path, with a tooltip on hover. InitComPareDetail picks a view type
 * from the detail's TabName. Each view is created once per side (true for left, false for right),
 * then reused, reloaded from the detail and compared with its counterpart on the other side.
 * Resizing keeps the left panel at half the width.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Tool.ProjectCompareTool
{
    public partial class UserControlProjectCompare : UserControl
    {
        /// <summary>
        /// Every Init method and the status-strip tooltips read the paths and data from this field.
        /// It is replaced on each InitComPareDetail call.
        /// </summary>
        private ProjectCompareDetail m_compareDetail = null;

        /// <summary>
        /// One cached view per tab and per side. Returning to a tab reuses the same instances and
        /// only reloads their data.
        /// </summary>
        private UserControlProjectFee m_leftprojectFee = null;
        private UserControlProjectFee m_rightprojectFee = null;

        private UserControlProjectOtherFee m_leftProjectOtherFee = null;
        private UserControlProjectOtherFee m_rightProjectOtherFee = null;

        private UserControlProjectTotalFee m_leftProjecttotalFee = null;
        private UserControlProjectTotalFee m_rightProjecttotalFee = null;
        private UserControlBaseInfo m_leftProjectBaseInfo = null;
        private UserControlBaseInfo m_rightProjectBaseInfo = null;

        private UserControlCombinaDesign m_leftCombinaDesign = null;
        private UserControlCombinaDesign m_rightCombinaDesign = null;

        /// <summary>
        /// One tooltip is shared by both status strips. Leaving either strip clears it.
        /// </summary>
        private ToolTip m_labelToTip = new ToolTip();



        /// <summary>
        /// Stores the detail before any handler can read it. The status-strip handlers are attached
        /// only here, so they are never attached again later.
        /// </summary>
        public UserControlProjectCompare(ProjectCompareDetail compareDetail)
        {
            InitializeComponent();
            m_compareDetail = compareDetail;
            statusStripLeft.MouseEnter += new EventHandler(statusStripLeft_MouseEnter);
            statusStripLeft.MouseLeave += new EventHandler(statusStripLeft_MouseLeave);
            statusStripRight.MouseEnter += new EventHandler(statusStripRight_MouseEnter);
            statusStripRight.MouseLeave += new EventHandler(statusStripRight_MouseLeave);
            Base.BaseSetting.SplitterButton.AddShowHideEvent(splitterLeft);

        }
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

        }
        /// <summary>
        /// Undoes the constructor's subscriptions when the handle goes away for good.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // When the handle is only being recreated, the control lives on. Unsubscribing here
            // would lose the tooltip handlers, because the constructor never runs again.
            if (RecreatingHandle) return;
            try
            {

                statusStripLeft.MouseEnter -= new EventHandler(statusStripLeft_MouseEnter);
                statusStripLeft.MouseLeave -= new EventHandler(statusStripLeft_MouseLeave);

                statusStripRight.MouseEnter -= new EventHandler(statusStripRight_MouseEnter);
                statusStripRight.MouseLeave -= new EventHandler(statusStripRight_MouseLeave);

                if (null != m_compareDetail)
                {
                    m_compareDetail = null;
                }

            }
            catch (Exception ex)
            {

            }

        }





        void statusStripRight_MouseEnter(object sender, EventArgs e)
        {
            // Shows the full right-hand path, which may not fit in the label.
            m_labelToTip.SetToolTip(this.statusStripRight, m_compareDetail.rightProjectpath);
        }

        void statusStripRight_MouseLeave(object sender, EventArgs e)
        {
            // RemoveAll clears the tip for both strips, not just this one.
            m_labelToTip.RemoveAll();
        }

        void statusStripLeft_MouseLeave(object sender, EventArgs e)
        {
            m_labelToTip.RemoveAll();
        }

        void statusStripLeft_MouseEnter(object sender, EventArgs e)
        {
            m_labelToTip.SetToolTip(this.statusStripLeft, m_compareDetail.leftProjectPath);
        }

        #region Load

        private void UserControlProjectCompare_Load(object sender, EventArgs e)
        {
            // Sets the status labels first, then builds the view for the current TabName.
            UpdateStateBar(m_compareDetail.leftProjectPath, m_compareDetail.rightProjectpath);
            InitComPareDetail(m_compareDetail);
        }

        /// <summary>
        /// Called by FormCompare on every tab change, and by Load.
        /// </summary>
        public void  InitComPareDetail(ProjectCompareDetail compareDetail)
        {
            m_compareDetail = compareDetail;
            // The cases must match FormCompare's tab captions exactly. An unknown name leaves the
            // panels as they are, but still updates the status bar.
            switch (compareDetail.TabName)
            {
                case "基本信息":
                    InitProjectBaseInfo();
                    break;
                case "标准设计":
                    InitProjectStandardQuantityInfo();
                    break;
                case "取费汇总":
                    InitProjectFee();
                    break;
                case "其他费用":
                    InitProjectOtherFee();
                    break;
                case "总算表":
                    InitProjectTotalFee();
                    break;
            }
            // Runs for every TabName, so the labels follow the current detail even when no case
            // matches.
            UpdateStateBar(m_compareDetail.leftProjectPath, m_compareDetail.rightProjectpath);
        }

        /// <summary>
        /// The left view is built with true and the right with false. The same detail serves both
        /// sides.
        /// </summary>
        private void InitProjectBaseInfo()
        {
            if (null == m_leftProjectBaseInfo)
            {
                m_leftProjectBaseInfo = new UserControlBaseInfo(m_compareDetail,true);
            }
            // Clears the panel first so only the current tab's view is docked in it. The removed
            // views stay cached in their fields.
            panelLeftDetail.Controls.Clear();
            panelLeftDetail.Controls.Add(m_leftProjectBaseInfo);
            // Loads data after the control is added and before docking.
            m_leftProjectBaseInfo.LoadProjectInfo(m_compareDetail);
            m_leftProjectBaseInfo.Dock = DockStyle.Fill;

            ///---------------------------------右边--------------------------------------------------
            if (null == m_rightProjectBaseInfo)
            {
                m_rightProjectBaseInfo = new UserControlBaseInfo(m_compareDetail,false);
            }
            panelRightDetail.Controls.Clear();
            panelRightDetail.Controls.Add(m_rightProjectBaseInfo);
            m_rightProjectBaseInfo.LoadProjectInfo(m_compareDetail);
            m_rightProjectBaseInfo.Dock = DockStyle.Fill;
            // Both sides are loaded before any Compare call. Each view is then compared against
            // the other, once in each direction.
            m_leftProjectBaseInfo.Compare(m_rightProjectBaseInfo);
            m_rightProjectBaseInfo.Compare(m_leftProjectBaseInfo);
        }


        /// <summary>
        /// Same steps as InitProjectBaseInfo, using the 标准设计 views.
        /// </summary>
        private void InitProjectStandardQuantityInfo()
        {
            if (null == m_leftCombinaDesign)
            {
                m_leftCombinaDesign = new UserControlCombinaDesign(m_compareDetail,true);
            }
            panelLeftDetail.Controls.Clear();
            panelLeftDetail.Controls.Add(m_leftCombinaDesign);
            m_leftCombinaDesign.LoadCombinaDetail(m_compareDetail);
            m_leftCombinaDesign.Dock = DockStyle.Fill;

            ///---------------------------------右边--------------------------------------------------
            if (null == m_rightCombinaDesign)
            {
                m_rightCombinaDesign = new UserControlCombinaDesign(m_compareDetail,false);
            }
            panelRightDetail.Controls.Clear();
            panelRightDetail.Controls.Add(m_rightCombinaDesign);
            m_rightCombinaDesign.LoadCombinaDetail(m_compareDetail);
            m_rightCombinaDesign.Dock = DockStyle.Fill;
            // Runs only after both sides have loaded this detail.
            m_leftCombinaDesign.Compare(m_rightCombinaDesign);
            m_rightCombinaDesign.Compare(m_leftCombinaDesign);

        }


        /// <summary>
        /// Follows the same steps, but its comparison is done differently.
        /// </summary>
        private void InitProjectFee()
        {
            if (null == m_leftprojectFee)
            {
                m_leftprojectFee = new UserControlProjectFee(m_compareDetail,true);
            }
            panelLeftDetail.Controls.Clear();
            panelLeftDetail.Controls.Add(m_leftprojectFee);
            m_leftprojectFee.LoadCollectTypeData(m_compareDetail);
            m_leftprojectFee.Dock = DockStyle.Fill;

            ///---------------------------------右边--------------------------------------------------
            if (null == m_rightprojectFee)
            {
                m_rightprojectFee = new UserControlProjectFee(m_compareDetail,false);
            }
            panelRightDetail.Controls.Clear();
            panelRightDetail.Controls.Add(m_rightprojectFee);
            m_rightprojectFee.LoadCollectTypeData(m_compareDetail);
            m_rightprojectFee.Dock = DockStyle.Fill;
            // The fee-type comparison runs in both directions.
            m_leftprojectFee.CompareFeeType(m_rightprojectFee);
            m_rightprojectFee.CompareFeeType(m_leftprojectFee);
            // Only the left view gets this extra Compare, and it takes the detail rather than the
            // right view.
            m_leftprojectFee.Compare(m_compareDetail);
        }

        /// <summary>
        /// Same steps as InitProjectBaseInfo, using the 其他费用 views.
        /// </summary>
        private void InitProjectOtherFee()
        {
            if (null == m_leftProjectOtherFee)
            {
                m_leftProjectOtherFee = new UserControlProjectOtherFee(m_compareDetail, true);
            }
            panelLeftDetail.Controls.Clear();
            panelLeftDetail.Controls.Add(m_leftProjectOtherFee);
            m_leftProjectOtherFee.LoadOtherFee(m_compareDetail);
            m_leftProjectOtherFee.Dock = DockStyle.Fill;

            ///---------------------------------右边--------------------------------------------------
            if (null == m_rightProjectOtherFee)
            {
                m_rightProjectOtherFee = new UserControlProjectOtherFee(m_compareDetail, false);
            }
            panelRightDetail.Controls.Clear();
            panelRightDetail.Controls.Add(m_rightProjectOtherFee);
            m_rightProjectOtherFee.LoadOtherFee(m_compareDetail);
            m_rightProjectOtherFee.Dock = DockStyle.Fill;
            // Both directions, after both loads.
            m_leftProjectOtherFee.Compare(m_rightProjectOtherFee);
            m_rightProjectOtherFee.Compare(m_leftProjectOtherFee);
        }

        /// <summary>
        /// Same steps as InitProjectBaseInfo, using the 总算表 views.
        /// </summary>
        private void InitProjectTotalFee()
        {
            if (null == m_leftProjecttotalFee)
            {
                m_leftProjecttotalFee = new UserControlProjectTotalFee(m_compareDetail, true);
            }
            panelLeftDetail.Controls.Clear();
            panelLeftDetail.Controls.Add(m_leftProjecttotalFee);
            m_leftProjecttotalFee.LoadTotalFee(m_compareDetail);
            m_leftProjecttotalFee.Dock = DockStyle.Fill;

            ///---------------------------------右边--------------------------------------------------
            if (null == m_rightProjecttotalFee)
            {
                m_rightProjecttotalFee = new UserControlProjectTotalFee(m_compareDetail, false);
            }
            panelRightDetail.Controls.Clear();
            panelRightDetail.Controls.Add(m_rightProjecttotalFee);
            m_rightProjecttotalFee.LoadTotalFee(m_compareDetail);
            m_rightProjecttotalFee.Dock = DockStyle.Fill;
            // Both directions, after both loads.
            m_leftProjecttotalFee.Compare(m_rightProjecttotalFee);
            m_rightProjecttotalFee.Compare(m_leftProjecttotalFee);
        }

        #endregion
        /// <summary>
        /// 更新状态栏
        /// </summary>
        /// <param name="projectLeftPath">左工程路径</param>
        /// <param name="projectRightPath">右工程路径</param>
        private void UpdateStateBar(string projectLeftPath, string projectRightPath)
        {
            // The hover tooltips show these same path values, for text cut off by the label width.
            toolStripStatusLabelLeft.Text = projectLeftPath;
            toolStripStatusLabelRight.Text = projectRightPath;
        }

        private void UserControlProjectCompare_SizeChanged(object sender, EventArgs e)
        {
            // Example: a client width of 692 gives a 346-wide left panel. The 10-wide splitter
            // sits next to it, and the fill-docked right panel takes the remaining 336.
            panelLeft.Width = this.ClientSize.Width / 2;
        }



    }
}
