/*
 * Lists a project's reports as a tree on the left and shows the picked report's data table in a
 * read-only grid that fills the rest. The list is built in the constructor and again whenever
 * CurrentUICommand raises its activate event. A rebuild gives the report manager the project if it
 * has none, prepares empty reports by the isPrintEmpty flag, and turns rootReport's children into
 * nodes that carry their ReportData in Tag. Picking a node builds that report's table for the
 * project and binds it to the grid.
 */
using System;
using System.Windows.Forms;
using Base.BaseInterface;
using Base.BaseSetting;
using Model.ProjectModel;
using Model.ProjectReportModel;

namespace UI.Project.ProjectReport
{
    /// <summary>
    /// 报表输出页签：左侧为工程的报表列表，选中报表后在右侧显示其报表数据
    /// （报表的版式由报表模板渲染，这里显示报表实体生成的数据表）
    /// </summary>
    public class UserControlReport : UserControl
    {
        private ProjectEntity m_projectEntity;
        private ReportDataManager m_reportManager;
        private bool m_isPrintEmpty;
        private UIEventCommand m_currentUICommand = new UIEventCommand();
        private TreeView m_treeReport;
        private DataGridView m_gridReport;

        /// <summary>
        /// 页签切换命令，选中页签时刷新报表列表
        /// </summary>
        public UIEventCommand CurrentUICommand { get { return m_currentUICommand; } }

        /// <param name="projectEntity">工程</param>
        /// <param name="reportRoot">工程的报表管理</param>
        /// <param name="isPrintEmpty">是否输出没有数据的报表</param>
        public UserControlReport(ProjectEntity projectEntity, IReportHandle reportRoot, bool isPrintEmpty)
        {
            m_projectEntity = projectEntity;
            // A handle that is not a ReportDataManager gives null here, and RefreshReportList then
            // leaves the tree empty.
            m_reportManager = reportRoot as ReportDataManager;
            m_isPrintEmpty = isPrintEmpty;
            m_treeReport = new TreeView();
            m_treeReport.Dock = DockStyle.Left;
            m_treeReport.Width = 240;
            m_treeReport.HideSelection = false;
            m_treeReport.AfterSelect += new TreeViewEventHandler(m_treeReport_AfterSelect);
            m_gridReport = new DataGridView();
            m_gridReport.Dock = DockStyle.Fill;
            m_gridReport.ReadOnly = true;
            m_gridReport.AllowUserToAddRows = false;
            m_gridReport.RowHeadersVisible = false;
            // The grid is added before the tree, so the tree is docked first and the Fill grid
            // takes only the space to its right. In the other order the grid would cover the tree.
            Controls.Add(m_gridReport);
            Controls.Add(m_treeReport);
            m_currentUICommand.OnActiveEvent += new UIEventCommand.OnActivateEventHandler(RefreshReportList);
            RefreshReportList();
        }

        /// <summary>
        /// 重新加载报表列表
        /// </summary>
        public void RefreshReportList()
        {
            m_treeReport.Nodes.Clear();
            // Dropping the binding keeps the grid from showing a report whose node has just been
            // removed.
            m_gridReport.DataSource = null;
            if (m_reportManager == null) return;
            if (m_reportManager.Project == null) m_reportManager.Project = m_projectEntity;
            try
            {
                // A failure here is only logged, so the tree is still built from whatever
                // rootReport holds.
                m_reportManager.InitEmptyReport(m_isPrintEmpty);
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }
            AddReportNodes(m_treeReport.Nodes, m_reportManager.rootReport);
            m_treeReport.ExpandAll();
        }

        private void AddReportNodes(TreeNodeCollection nodes, ReportData parent)
        {
            foreach (ReportData report in parent.Children)
            {
                // Skipping a hidden report also drops its whole subtree, because the recursion
                // below is never reached for it.
                if (report.isHide) continue;
                TreeNode node = nodes.Add(report.Name);
                node.Tag = report;
                AddReportNodes(node.Nodes, report);
            }
        }

        private void m_treeReport_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ReportData report = e.Node.Tag as ReportData;
            m_gridReport.DataSource = null;
            // Only a leaf with a data source fills the grid, so selecting a group node leaves the
            // grid empty.
            if (report == null || !report.IsLeaf || report.ReportDataSource == null) return;
            try
            {
                // The table is built again on every selection, before binding, rather than kept
                // from an earlier pick.
                report.ReportDataSource.BuildReportDataTable(m_projectEntity);
                m_gridReport.DataSource = report.ReportDataSource.ReportDataTable;
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(report.Name + "报表没有数据", true);
                PopMessage.WriteLog(ex);
            }
        }
    }
}
