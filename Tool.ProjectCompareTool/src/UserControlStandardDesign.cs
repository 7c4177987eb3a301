/*
 * Shows one side of a project comparison, left or right, as a combination-quantity grid, and keeps
 * its scrolling in step with a peer control. The constructor creates a generic grid, puts it in
 * place of the designer grid and wires the update and scroll events. Load then calls
 * LoadCombinDetail, which picks the project, recalculates it and fills the grid. Compare stores
 * the peer as the scroll target and runs the cell-by-cell comparison against it. Each scroll is
 * pushed to the peer through IScrobar.Position, and the peer applies it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.BaseInterface;
using Base.CustomControls;

using Model.FeeTableModel;
using Model.ProjectModel;
using Model.ProjectReportModel;

namespace Tool.ProjectCompareTool
{
    /// <summary>
    /// 标准设计对比窗口
    /// </summary>
    public partial class UserControlStandardDesign : UserControl, IScrobar
    {
        private C1FlexGridExtend<QuantityBaseEntity> m_c1FlexGridCombination;

        /// <summary>
        /// When true the control shows leftProject, otherwise rightProject.
        /// </summary>
        private bool            m_showLeft = true;                                                  // 显示哪边的工程
        private ProjectCompareDetail m_compareDetail = null;
        /// <summary>
        /// Stays null until Compare is called, so scrolling before that does not move the peer.
        /// </summary>
        private IScrobar        m_scrobar = null;
        private ProjectEntity   m_project = null;                                                   // 显示工程
        /// <summary>
        /// Set to an empty CatalogEntity when no project is available, so the grid can still be
        /// loaded.
        /// </summary>
        private QuantityBaseEntity  m_quantityRoot = null;
        private InitControl     m_initControl = null;
        private CellTextCompare m_compare = null;                                                   // 单元格比较

        public UserControlStandardDesign(ProjectCompareDetail compareDetail, bool showleft = true)
        {
            InitializeComponent();

            m_compareDetail = compareDetail;
            m_showLeft = showleft;
                       
            // 组合列表
            m_c1FlexGridCombination = new C1FlexGridExtend<QuantityBaseEntity>(false, true, 1);
            // Row updates are routed to InitControl.CombinUpdateValue with the displayed project.
            m_c1FlexGridCombination.UpdateDataEvent += new C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_c1FlexGridCombination_UpdateDataEvent);
            m_c1FlexGridCombination.AfterScroll += new C1.Win.C1FlexGrid.RangeEventHandler(c1FlexGridExtendCombinationList_AfterScroll);

            // The new grid goes into the same panel as the designer grid, and the designer grid is
            // hidden, so only the generic grid is visible.
            m_c1FlexGridCombination.Parent = c1FlexGridDetailList.Parent;
            c1FlexGridDetailList.Visible = false;

            // 初始化
            C1CellStyle cellstyle = new C1CellStyle(m_c1FlexGridCombination);
            // These column names are passed to CellTextCompare as the columns it should ignore.
            List<string> lstIgnoreColumn = new List<string>(){
                "Code",
                "Name"
            };

            m_initControl = new InitControl();
            m_compare = new CellTextCompare(lstIgnoreColumn, cellstyle);
        }

        /// <summary>
        /// 窗口初始化
        /// </summary>
        private void UserControlStandardDesign_Load(object sender, EventArgs e)
        {
            // Loads the detail that was given to the constructor.
            LoadCombinDetail(m_compareDetail);
        }

        /// <summary>
        /// 加载对比工程
        /// </summary>
        public void LoadCombinDetail(ProjectCompareDetail compareDetail)
        {
            m_compareDetail = compareDetail;
            // If the chosen side has no project, the steps below are skipped and an empty catalog
            // is shown instead.
            m_project = m_showLeft? m_compareDetail.leftProject : m_compareDetail.rightProject;
            m_quantityRoot = m_project == null ? new CatalogEntity() : m_project.CombinationQuantityTable;

            // 预处理
            if (null != m_project)
            {
                // The quantities are reloaded and recalculated before the grid is filled, so the
                // grid shows computed values.
                m_project.LoadCombinationQuantity(true);
                m_project.CombinationQuantityTable.Calculate(m_project);
            }

            // 初始化
            m_initControl.LoadCombinDetail(m_c1FlexGridCombination, m_quantityRoot);
            m_initControl.SetCellStyle(m_c1FlexGridCombination);
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        private bool m_c1FlexGridCombination_UpdateDataEvent(QuantityBaseEntity curQty, Row newRow)
        {
            return m_initControl.CombinUpdateValue(m_c1FlexGridCombination, m_project, curQty, newRow, true);
        }

        /// <summary>
        /// 单元格比较
        /// </summary>
        public void Compare(IScrobar scrobar)
        {
            // The peer is kept for scroll syncing even if it is not this control type, but the
            // cell comparison only runs against a UserControlStandardDesign.
            m_scrobar = scrobar;
            UserControlStandardDesign ctlCombine = scrobar as UserControlStandardDesign;
            if (null == ctlCombine)
                return;

            // 比较
            m_compare.CompareCombination(m_c1FlexGridCombination, ctlCombine.m_c1FlexGridCombination);
        }

        /// <summary>
        /// 往右拖动后自动移动另外一个列表
        /// </summary>
        private void c1FlexGridExtendCombinationList_AfterScroll(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            // The Point is boxed when passed as an object and is unboxed again in the peer's
            // Position.
            Point point = m_c1FlexGridCombination.ScrollPosition;
            if (null != m_scrobar)
            {
                m_scrobar.Position(point);
            }
        }

        /// <summary>
        /// 另外一窗体要求滚动
        /// </summary>
        public void Position(object obj)
        {
            // Unboxing throws if obj is null or anything other than a Point.
            Point point = (Point)obj;
            m_c1FlexGridCombination.ScrollPosition = point;
        }
    }
}
