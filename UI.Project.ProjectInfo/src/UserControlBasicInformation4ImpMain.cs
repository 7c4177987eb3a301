/*
 * Builds a five-page tab control for a project's basic information and fills each page with its
 * editor only the first time that page is selected. All page editors receive the same project
 * entity. The constructor adds the empty pages, subscribes the selection handler and then calls it
 * once directly. When the command's leave event fires, project quantities are totalled and then
 * the project is recalculated.
 */
using System;
using System.Windows.Forms;
using Base.BaseSetting;
using Business.CalculateQuantity;
using C1.Win.C1Command;
using Model.ProjectModel;

namespace UI.Project.ProjectInfo
{
    /// <summary>
    /// 基本信息编制（技改检修）：基本参数、价差调整、运输参数、封面、编制说明各一页，页面在首次打开时创建
    /// </summary>
    public class UserControlBasicInformation4ImpMain : BaseUserControl
    {
        private ProjectEntity m_projectEntity;
        private UIEventCommand m_currentUICommand = new UIEventCommand();
        private C1DockingTab c1DockingTabBaseInfo = new C1DockingTab();

        public UserControlBasicInformation4ImpMain(ProjectEntity projectEntity)
        {
            m_projectEntity = projectEntity;
            this.Name = "UserControlBasicInformation4ImpMain";
            c1DockingTabBaseInfo.Name = "c1DockingTabBaseInfo";
            c1DockingTabBaseInfo.Dock = DockStyle.Fill;
            foreach (string caption in new string[] { "基本参数", "价差调整", "运输参数", "封面", "编制说明" })
            {
                C1DockingTabPage page = new C1DockingTabPage();
                page.Text = caption;
                c1DockingTabBaseInfo.Controls.Add(page);
            }
            this.Controls.Add(c1DockingTabBaseInfo);
            c1DockingTabBaseInfo.SelectedIndexChanged += new EventHandler(c1DockingTabBaseInfo_SelectedIndexChanged);
            // The pages were added before this subscription, so the first selection raised no
            // handled event. This direct call fills the page selected at that point; the handler
            // never reads sender or e.
            c1DockingTabBaseInfo_SelectedIndexChanged(null, null);
            m_currentUICommand.OnLeaveControlEvent += new UIEventCommand.OnLeaveEventHandle(m_currentUICommand_OnLeaveControlEvent);
        }

        public UIEventCommand CurrentUICommand
        {
            get { return m_currentUICommand; }
        }

        /// <summary>
        /// 离开基本信息时重算工程
        /// </summary>
        private void m_currentUICommand_OnLeaveControlEvent()
        {
            // Quantity totals are gathered before CalculateProject runs; keep this order.
            QuantityEditCommon.StatProjectQuantity(m_projectEntity);
            m_projectEntity.CalculateProject();
        }

        private void c1DockingTabBaseInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            C1DockingTabPage page = c1DockingTabBaseInfo.SelectedTab;
            // A page that already holds a control was built on an earlier visit, so returning
            // keeps its editor and state instead of adding a second one. Null means no tab is
            // selected.
            if (page == null || page.Controls.Count > 0) return;
            UserControl uc;
            switch (page.Text)
            {
                case "基本参数": uc = new UserControlProjectBaseParam4ImpMain(m_projectEntity); break;
                case "价差调整": uc = new UserControlCofficentAdjustList(m_projectEntity); break;
                case "运输参数": uc = new UserControlTransportParameterList(m_projectEntity); break;
                case "封面": uc = new UserControlProjectCoverList(m_projectEntity); break;
                // Any caption not matched above falls here, so the captions must match the
                // constructor's array exactly or a page gets the wrong editor.
                default: uc = new UserControlWeaveIntroduceList(m_projectEntity); break;
            }
            uc.Dock = DockStyle.Fill;
            page.Controls.Add(uc);
        }
    }
}
