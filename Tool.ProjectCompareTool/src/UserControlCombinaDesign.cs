/*
 * Shows one side of a project comparison as a tree grid of QuantityPackEntity rows and keeps it in
 * step with a partner control set through Compare. The grid is built in code and takes the place
 * of the designer grid. On Load it is filled from the compare manager's QuantityPackRoot, and each
 * row filled through UpdateDataEvent is colored by its comparison result. Scrolling here pushes
 * the scroll position to the partner's Position, and a row change or collapse calls the partner's
 * SelectItem so the partner selects the same entity with the same expand state. While SelectItem
 * runs, IsUpdate is true on that instance, so scrolls there are cancelled and not forwarded back.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Base.CustomControls;
using Model.FeeTableModel;
using Base.BaseData;
using Plugin.TypicalCostPlugin;
using C1.Win.C1FlexGrid;
using System.ComponentModel;
using Model.ProjectModel;
using QuantityType = Base.BaseData.DefineEnum.QuantityType;

namespace Tool.ProjectCompareTool
{
    /// <summary>
    /// 组合项目管理器
    /// </summary>
    public partial class UserControlCombinaDesign : UserControl, IScrobar
    {
        private IContainer components = null;
        /// <summary>
        /// Picks the side: it chooses which project the manager returns for row updates and which
        /// quantity (RelationQty when true, CurQty when false) decides row styling.
        /// </summary>
        private bool m_showLeft = true;    //是否是左边比较表
        /// <summary>
        /// Partner control set by Compare; while it is null, no scroll position or selection is
        /// forwarded.
        /// </summary>
        private IScrobar m_scrobar = null;
        private InitControl m_initControl = null;
        private ProjectCompareDetail m_compareDetail = null;
        private C1CellStyle m_cellStyle = null;
        public C1FlexGridExtend<QuantityPackEntity> m_c1FlexGridCombina;
        ProjectEntity m_project = null;
        /// <summary>
        /// True only inside SelectItem; both scroll handlers check it to cancel scrolls raised
        /// while syncing.
        /// </summary>
        private bool IsUpdate = false;

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public UserControlCombinaDesign(ProjectCompareDetail compareDetail, bool showleft = true)
        {
            InitializeComponent();
            m_showLeft = showleft;
            m_compareDetail = compareDetail;
            m_c1FlexGridCombina = new C1FlexGridExtend<QuantityPackEntity>(false, true, 1);
            m_c1FlexGridCombina.UpdateDataEvent += new C1FlexGridExtend<QuantityPackEntity>.UpdateDataHandle(m_c1FlexGridCombina_UpdateDataEvent);
            m_c1FlexGridCombina.AfterScroll += new RangeEventHandler(c1FlexGridExtendCombina_AfterScroll);
            m_c1FlexGridCombina.BeforeScroll += new RangeEventHandler(c1FlexGridExtendCombina_BeforeScroll);
            m_c1FlexGridCombina.AfterRowColChange += new RangeEventHandler(m_c1FlexGridCombina_AfterRowColChange);
            m_c1FlexGridCombina.AfterCollapse += new RowColEventHandler(m_c1FlexGridCombina_AfterCollapse);
            // The code-built grid is placed in the designer grid's parent, and the designer grid
            // is hidden so only one grid shows.
            m_c1FlexGridCombina.Parent = c1FlexGridDetailList.Parent;
            c1FlexGridDetailList.Visible = false;
            m_cellStyle = new C1CellStyle(m_c1FlexGridCombina);
            m_cellStyle.ColorDetail = compareDetail.ColorDetail;
            m_initControl = new InitControl();
            m_initControl.SetCellStyle(m_c1FlexGridCombina);
        }

        /// <summary>
        /// OnHandleCreated
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(System.EventArgs e)
        {            
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// OnHandleDestroyed
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(System.EventArgs e)
        {            
            base.OnHandleDestroyed(e);
            // During handle recreation the control lives on, so the grid and its handlers must be
            // kept; disposing here would leave the control without a grid.
            if (RecreatingHandle) return;
            // Any failure while detaching or disposing is swallowed, so destroying the handle
            // never throws.
            try
            {
                this.Load -= new System.EventHandler(this.UserControlCombinaDesign_Load);
                m_c1FlexGridCombina.UpdateDataEvent -= new C1FlexGridExtend<QuantityPackEntity>.UpdateDataHandle(m_c1FlexGridCombina_UpdateDataEvent);
                m_c1FlexGridCombina.AfterScroll -= new RangeEventHandler(c1FlexGridExtendCombina_AfterScroll);
                m_c1FlexGridCombina.BeforeScroll -= new RangeEventHandler(c1FlexGridExtendCombina_BeforeScroll);
                m_c1FlexGridCombina.AfterRowColChange -= new RangeEventHandler(m_c1FlexGridCombina_AfterRowColChange);
                m_c1FlexGridCombina.AfterCollapse -= new RowColEventHandler(m_c1FlexGridCombina_AfterCollapse);

                m_c1FlexGridCombina.Dispose();
                // From here the grid field is null, so the control is not usable after its handle
                // is destroyed outside recreation.
                m_c1FlexGridCombina = null;
                if (null != m_compareDetail)
                {
                    m_compareDetail = null;
                }

            }
            catch(System.Exception ){ }
        }

        /// <summary>
        /// m_c1FlexGridCombina_AfterCollapse
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_c1FlexGridCombina_AfterCollapse(object sender, RowColEventArgs e)
        {
            // A negative row index means no data row was affected, so nothing is synced.
            if (e.Row < 0)
                return;

            QuantityPackEntity selQuantity = m_c1FlexGridCombina.Rows[e.Row].UserData as QuantityPackEntity;
            // Selection is synced only when the partner is also a UserControlCombinaDesign; other
            // IScrobar partners get scroll positions only.
            UserControlCombinaDesign combainDesign = m_scrobar as UserControlCombinaDesign;

            if (null != combainDesign)
            {
                if (null == selQuantity)
                    return;
                combainDesign.SelectItem(selQuantity, m_c1FlexGridCombina.Rows[e.Row]);
            }
        }

        /// <summary>
        /// m_c1FlexGridCombina_AfterRowColChange
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_c1FlexGridCombina_AfterRowColChange(object sender, RangeEventArgs e)
        {
            ShowSelecItemInfo(e);
        }

        private void ShowSelecItemInfo(RangeEventArgs e)
        {
            QuantityPackEntity selQuantity = m_c1FlexGridCombina.GetSelectItem();
            UserControlCombinaDesign combainDesign = m_scrobar as UserControlCombinaDesign;

            // A null event argument also skips the sync, even when an item is selected.
            if (null != combainDesign && null != e)
            {
                if (null == selQuantity)
                    return;
                combainDesign.SelectItem(selQuantity, m_c1FlexGridCombina.FocusedNode);
            }
        }

        private void SelectItem(QuantityPackEntity packQty, Row selRow)
        {
            IsUpdate = true;
            foreach (Row row in m_c1FlexGridCombina.Rows)
            {
                // UserData is typed as object, so == compares references; the partner must hold
                // the very same QuantityPackEntity instances for a match.
                if (null != row.UserData && row.UserData == packQty)
                {
                    m_c1FlexGridCombina.Row = row.Index;
                    // When the expand state already matches, only the selection moves, and
                    // IsUpdate is reset before the early return.
                    if (row.Node.Expanded == packQty.Expanded)
                    {
                        IsUpdate = false;
                        return;
                    }
                    row.Node.Expanded = packQty.Expanded;
                    break;
                }
            }
            IsUpdate = false;
        }

        /// <summary>
        /// m_c1FlexGridCombina_UpdateDataEvent
        /// </summary>
        private bool m_c1FlexGridCombina_UpdateDataEvent(QuantityPackEntity curPackQty, Row newRow)
        {
            // The project for this side is fetched from the manager on every row update, and
            // styling is applied whatever the result is.
            bool result =  m_initControl.CompareCombinUpdateValue(m_c1FlexGridCombina, m_compareDetail.Manager.GetProject(m_showLeft), curPackQty, newRow, m_showLeft);
                SetRowColCellStyle(curPackQty, newRow);
            return result;
        }

        private bool CheckLoadQtyData(QuantityPackEntity curPackQty)
        {
            // An automatic RATION quantity is never loaded. Container types (BILL, COMBINATION,
            // RATION, MIXTURERATIO) load when any child passes CheckQtyChildState, and leaf types
            // (MATERIAL, EQUIPMENT, SINGLEFEE) when they pass it themselves.
            if (null != curPackQty.CurQty && curPackQty.CurQty.TypeID == QuantityType.RATION && curPackQty.CurQty.IsAuto)
            {
                return false;
            }

            if (curPackQty.TypeID == QuantityType.BILL || curPackQty.TypeID ==QuantityType.COMBINATION 
                || curPackQty.TypeID ==QuantityType.RATION || curPackQty.TypeID == QuantityType.MIXTURERATIO)
            {
                List<QuantityPackEntity> packQtyList = curPackQty.GetEnumerator();
                foreach(QuantityPackEntity packQty in packQtyList)
                {
                    if(CheckQtyChildState(packQty))
                        return true;
                }
            }

            if (curPackQty.TypeID == QuantityType.MATERIAL || curPackQty.TypeID == QuantityType.EQUIPMENT
                || curPackQty.TypeID == QuantityType.SINGLEFEE)
            {
                if(CheckQtyChildState(curPackQty))
                    return true;
            }
            return false;
        }

        private bool CheckQtyChildState(QuantityPackEntity curPackQty)
        {
            // Returns false only when a result exists, both sides' quantities exist and the result
            // type is UNKNOW_TYPE; a missing result or a missing side counts as loadable.
            ResultParameter resParam = curPackQty.resultParameter;
            if (null != resParam)
            {
                if (null != curPackQty.CurQty && null != curPackQty.RelationQty)
                {
                    if (resParam.TypeID == ActionType.UNKNOW_TYPE)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 设置扩展行样式
        /// </summary>
        private void SetRowColCellStyle(QuantityPackEntity curPackQty, Row newRow)
        {
            ResultParameter resParam = null;
            // Without a manager there are no comparison results, so rows keep their default style.
            if (null == m_compareDetail.Manager)
                return;
            //左右差异标识
            QuantityBaseEntity quantityBase = m_showLeft ? curPackQty.RelationQty : curPackQty.CurQty;
            // A row gets no styling when this side's quantity is missing; for example, on the left
            // control a row with RelationQty null stays plain even if resultParameter is set.
            resParam = quantityBase == null ? null : curPackQty.resultParameter;

            if (null == resParam)
                return;

            //该行数据有比较结果
            if (resParam.TypeID == ActionType.UPDATE_TYPE)
            {
                //遍历出 差异列，并把该列cell样式改变
                //根据行Index，列Index获取资源行号与资源列号，设置样式
                foreach (string colName in resParam.DiffColumnNameList)
                {
                    // Names in DiffColumnNameList that the grid does not show are skipped.
                    if (m_c1FlexGridCombina.Cols.Contains(colName))
                    {
                        int colIndex = m_c1FlexGridCombina.Cols[colName].Index;
                        m_c1FlexGridCombina.SetCellStyle(newRow.Index, colIndex, m_cellStyle.DiffColorStyle);
                    }
                }
            }
            //是否是未知行
            if ( resParam.TypeID == ActionType.ADD_TYPE || resParam.TypeID == ActionType.DELETE_TYPE)
            {
                // Styling starts at column 1, so column 0 of an added or deleted row keeps its
                // style.
                for (int index = 1; index < m_c1FlexGridCombina.Cols.Count; index++)
                {
                    m_c1FlexGridCombina.SetCellStyle(newRow.Index, index, m_cellStyle.UnKnownColorStyle);
                }
                //未知行设置新行字体颜色
                newRow.StyleNew.ForeColor = m_cellStyle.ColorDetail.UnknowRowBackColor;
            }
        }

        /// <summary>
        /// 状态栏查看记录
        /// </summary>
        public event UpdateStatusBarEventHandler UpdateStatusBarRecordEvent
        {
            add
            {
                // Handlers are stored in a private delegate field rather than in a
                // compiler-generated event field.
                m_updateStatusBarEvent += value;
            }
            remove
            {
                m_updateStatusBarEvent -= value;
            }
        }

        private UpdateStatusBarEventHandler m_updateStatusBarEvent;
        #endregion

        #region 滚动条事件

        /// <summary>
        /// 表格滚动前事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1FlexGridExtendCombina_BeforeScroll(object sender, RangeEventArgs e)
        {
            // Cancelling here keeps the grid in place while SelectItem moves the selection to
            // match the partner.
            if (IsUpdate)
            {
                e.Cancel = true;
            }
        }
       
        /// <summary>
        /// 表格滚动后事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1FlexGridExtendCombina_AfterScroll(object sender, RangeEventArgs e)
        {
            Point pos = m_c1FlexGridCombina.ScrollPosition;
            if (null != m_scrobar )
            {
                // While syncing, the new position is not sent back, which prevents the two
                // controls from driving each other.
                if (IsUpdate)
                {
                    e.Cancel = true;
                }
                else
                    m_scrobar.Position(pos);
            }
        }

        #endregion

        /// <summary>
        /// 比较
        /// </summary>
        public void Compare(IScrobar scrobar)
        {
            // Only stores the partner; each control must be given the other for syncing to work
            // both ways.
            m_scrobar = scrobar;
        }

        /// <summary>
        /// UserControlCombinaDesign_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControlCombinaDesign_Load(object sender, System.EventArgs e)
        {
            LoadCombinaDetail(m_compareDetail);
        }

        /// <summary>
        /// 加载比对器细信息
        /// </summary>
        public void LoadCombinaDetail(ProjectCompareDetail compareDetail)
        {
            //基础比较器
            ProjectCompareManager compareManager = compareDetail.Manager;

            //加载组合项
            if (null == compareManager)
            {
                // With no manager the grid is loaded with a null root; the cell style is skipped
                // here, because the constructor already set it.
                m_initControl.LoadCompareCombinDetail(m_c1FlexGridCombina,null);
            }
            else
            {
                m_initControl.LoadCompareCombinDetail(m_c1FlexGridCombina, compareManager.QuantityPackRoot);
                m_initControl.SetCellStyle(m_c1FlexGridCombina);
            }
        }

        /// <summary>
        /// Position
        /// </summary>
        /// <param name="obj"></param>
        public void Position(object obj)
        {
            // The argument must be a boxed Point; any other type throws InvalidCastException.
            Point pos = (Point)obj;
            m_c1FlexGridCombina.ScrollPosition = pos;
        }
    }
}
