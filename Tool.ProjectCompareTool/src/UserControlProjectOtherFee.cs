/*
 * Shows one side of the other-fee comparison tree in a grid; a tab pairs two instances, one with
 * showLeft true and one with it false. LoadOtherFee fills the grid from the manager's shared root.
 * The grid's UpdateDataEvent then fills each row from the chosen side and colours it from that
 * row's comparison result. Compare links an instance to its partner, and each scroll is passed to
 * the partner through IScrobar.Position. Compare must be called on both instances for scrolling to
 * follow in both directions.
 */
using System.Drawing;
using System.Windows.Forms;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using Model.FeeTableModel;

namespace Tool.ProjectCompareTool
{
    /// <summary>
    /// 工程对比其他费用页签：左右两边显示同一棵其他费用比较树的一侧
    /// </summary>
    public class UserControlProjectOtherFee : UserControl, IScrobar
    {
        private ProjectCompareDetail m_compareDetail = null;
        /// <summary>
        /// Chooses whether the rows show LeftFee or RightFee from each compared node.
        /// </summary>
        private bool m_showLeft = true;
        private IScrobar m_scrobar = null;
        private InitControl m_initControl = new InitControl();
        private C1CellStyle m_cellStyle = null;
        private C1FlexGridExtend<FeePackEntity> m_c1FlexGridExtendOtherFeeList;

        public UserControlProjectOtherFee(ProjectCompareDetail compareDetail, bool showleft = true)
        {
            m_compareDetail = compareDetail;
            m_showLeft = showleft;
            m_c1FlexGridExtendOtherFeeList = new C1FlexGridExtend<FeePackEntity>(false, false, 1);
            m_c1FlexGridExtendOtherFeeList.Dock = DockStyle.Fill;
            m_c1FlexGridExtendOtherFeeList.Parent = this;
            m_c1FlexGridExtendOtherFeeList.UpdateDataEvent += new C1FlexGridExtend<FeePackEntity>.UpdateDataHandle(m_c1FlexGridExtendOtherFeeList_UpdateDataEvent);
            m_c1FlexGridExtendOtherFeeList.AfterScroll += new RangeEventHandler(m_c1FlexGridExtendOtherFeeList_AfterScroll);
            // The cell style uses the colour settings shared through the compare detail, so both
            // sides highlight differences alike.
            m_cellStyle = new C1CellStyle(m_c1FlexGridExtendOtherFeeList);
            m_cellStyle.ColorDetail = compareDetail.ColorDetail;
        }

        /// <summary>
        /// 加载其他费用比较结果
        /// </summary>
        public void LoadOtherFee(ProjectCompareDetail compareDetail)
        {
            m_compareDetail = compareDetail;
            // When there is no manager, for example because a project failed to open, an empty
            // other-fee root is loaded instead.
            FeePackEntity root = null == compareDetail.Manager ? new FeePackEntity(null, null, Base.BaseData.DefineEnum.FeeType.OTHERFEE) : compareDetail.Manager.OtherFeePackRoot;
            m_initControl.LoadOtherCollectFeeList(m_c1FlexGridExtendOtherFeeList, root);
            m_initControl.SetCellStyle(m_c1FlexGridExtendOtherFeeList);
        }

        /// <summary>
        /// 比较（差异已在加载时按比较结果标出，这里只记下另一边以同步滚动）
        /// </summary>
        public void Compare(UserControlProjectOtherFee otherFee)
        {
            m_scrobar = otherFee;
        }

        private bool m_c1FlexGridExtendOtherFeeList_UpdateDataEvent(FeePackEntity curentData, Row newRow)
        {
            bool result = m_initControl.OtherFeeUpdateValue(m_c1FlexGridExtendOtherFeeList, curentData, newRow, m_showLeft);
            // A row whose fee on this side is missing or is not an OtherFeeEntity keeps its values
            // but gets no comparison styling.
            OtherFeeEntity fee = (m_showLeft ? curentData.LeftFee : curentData.RightFee) as OtherFeeEntity;
            if (null != fee)
            {
                m_initControl.SetRowColCellStyle(m_c1FlexGridExtendOtherFeeList, newRow, curentData.resultParameter, m_cellStyle);
            }
            return result;
        }

        private void m_c1FlexGridExtendOtherFeeList_AfterScroll(object sender, RangeEventArgs e)
        {
            if (null != m_scrobar)
            {
                // Sends this grid's scroll position to the partner set by Compare; before Compare
                // runs, nothing is sent.
                m_scrobar.Position(m_c1FlexGridExtendOtherFeeList.ScrollPosition);
            }
        }

        public void Position(object obj)
        {
            // obj must be a boxed Point, as sent by the partner's AfterScroll handler.
            m_c1FlexGridExtendOtherFeeList.ScrollPosition = (Point)obj;
        }
    }
}
