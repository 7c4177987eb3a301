/*
 * Shows a project's combination tree of QuantityPackEntity rows in a grid built in code, with left
 * and right instances linked through Compare. The designer grid is hidden and the code-built grid
 * is placed in the same parent. When the grid fills a row, UpdateDataEvent decides from
 * CompareDetail whether the row is a difference and colours it by its ResultParameter type.
 * Scrolling, current row, expand/collapse state and frozen columns are mirrored to the partner
 * control. The IsUpdate flag cancels scroll and freeze events while SelectItem drives the grid, so
 * a change from the partner does not bounce back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Model.ProjectModel;
using Base.BaseData;
using Base.CustomControls;
using Plugin.TypicalCostPlugin;

namespace UI.Project.QuantityEdit
{
    public partial class UserControlCombinaDesign : UserControl, IScrobar
    {
        /// <summary>
        /// True for the left side. It selects RelationQty rather than CurQty when styling, and it
        /// is passed both to the comparison and to the status-bar handler.
        /// </summary>
        private bool m_showLeft=true;
        /// <summary>
        /// Partner set by Compare. Scroll positions go to any IScrobar, but selection, expansion
        /// and freezing are forwarded only when the partner is a UserControlCombinaDesign.
        /// </summary>
        private IScrobar m_scrobar = null;
        private InitControl m_initControl = null;

        private CompareDetail m_compareDetail = null;

        private UpdateStatusBarEventHandler m_updateStatusBarEvent;

        private C1CellStyle m_cellStyle = null;

        /// <summary>
        /// True only while SelectItem is changing the current row or expansion. While it is set,
        /// BeforeScroll, AfterScroll and BeforeFreezeColumn cancel their events.
        /// </summary>
        private bool IsUpdate = false;
 
        public UserControlCombinaDesign(CompareDetail compareDetail, bool showleft = true)
        {
            InitializeComponent();
            m_showLeft = showleft;
            m_compareDetail = compareDetail;

            m_c1FlexGridCombina = new C1FlexGridExtend<QuantityPackEntity>(false, true, 1);
            m_c1FlexGridCombina.UpdateDataEvent += new C1FlexGridExtend<QuantityPackEntity>.UpdateDataHandle(m_c1FlexGridCombina_UpdateDataEvent);
            m_c1FlexGridCombina.AfterScroll+=new C1.Win.C1FlexGrid.RangeEventHandler(c1FlexGridExtendCombina_AfterScroll);
            m_c1FlexGridCombina.BeforeScroll+=new C1.Win.C1FlexGrid.RangeEventHandler(c1FlexGridExtendCombina_BeforeScroll);
            m_c1FlexGridCombina.BeforeFreezeColumn += new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridCombina_BeforeFreezeColumn);
            m_c1FlexGridCombina.AfterFreezeColumn += new  C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridCombina_AfterFreezeColumn);
            m_c1FlexGridCombina.AfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(m_c1FlexGridCombina_AfterRowColChange);
            m_c1FlexGridCombina.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridCombina_AfterCollapse);
            
            // The new grid takes the designer grid's parent, and the designer grid is hidden, so
            // only the code-built grid is visible.
            m_c1FlexGridCombina.Parent = this.c1FlexGridDetailList.Parent;
            this.c1FlexGridDetailList.Visible = false;

            m_cellStyle = new C1CellStyle(m_c1FlexGridCombina);
            // compareDetail is read here, so it must not be null when the control is constructed.
            m_cellStyle.ColorDetail = compareDetail.ColorDetail;

            m_initControl = new InitControl();
            m_initControl.SetCellStyle(m_c1FlexGridCombina);
        }

        /// <summary>
        /// 设置冻结列事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_c1FlexGridCombina_AfterFreezeColumn(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // The frozen count is read after the user's change and pushed to the partner.
            int col=this.m_c1FlexGridCombina.Cols.Frozen;
            UserControlCombinaDesign obj = m_scrobar as  UserControlCombinaDesign;
            if (null != obj) obj.SetFrozenColumn(col);
        }
        public void SetFrozenColumn(int col)
        {
            if (null != this.m_c1FlexGridCombina)
            {
                // The count is clamped to at least the fixed column count. For example, with Fixed
                // = 1, a request of 0 freezes 1 and a request of 3 freezes 3.
                this.m_c1FlexGridCombina.Cols.Frozen = col > this.m_c1FlexGridCombina.Cols.Fixed ? col :this.m_c1FlexGridCombina.Cols.Fixed;
            }
        }

        private void m_c1FlexGridCombina_BeforeFreezeColumn(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (IsUpdate)
            {
                e.Cancel = true;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// 窗体控件资源释放
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            try
            {
                // Handlers are detached before the grid is disposed and the field is cleared. Any
                // exception during this cleanup is swallowed.
                this.Load -= new EventHandler(UserControlCombinaDesign_Load);
                m_c1FlexGridCombina.UpdateDataEvent -= new C1FlexGridExtend<QuantityPackEntity>.UpdateDataHandle(m_c1FlexGridCombina_UpdateDataEvent);
                m_c1FlexGridCombina.AfterScroll -= new C1.Win.C1FlexGrid.RangeEventHandler(c1FlexGridExtendCombina_AfterScroll);
                m_c1FlexGridCombina.BeforeScroll -= new C1.Win.C1FlexGrid.RangeEventHandler(c1FlexGridExtendCombina_BeforeScroll);
                m_c1FlexGridCombina.AfterRowColChange -= new C1.Win.C1FlexGrid.RangeEventHandler(m_c1FlexGridCombina_AfterRowColChange);
                m_c1FlexGridCombina.AfterCollapse -= new C1.Win.C1FlexGrid.RowColEventHandler(m_c1FlexGridCombina_AfterCollapse);

                m_c1FlexGridCombina.Dispose();
                m_c1FlexGridCombina = null;
                if (null != m_compareDetail)
                {
                    m_compareDetail = null;
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// 节点展开收缩事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_c1FlexGridCombina_AfterCollapse(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Negative row indexes are ignored, and rows without a QuantityPackEntity are not
            // forwarded. The partner finds its row holding the same entity object and copies that
            // entity's Expanded value.
            if (e.Row < 0) return;
            QuantityPackEntity curPackQty = m_c1FlexGridCombina.Rows[e.Row].UserData as QuantityPackEntity;

            UserControlCombinaDesign obj = m_scrobar as UserControlCombinaDesign;
            if (null != obj)
            {
                if (null == curPackQty) return;
                obj.SelectItem(curPackQty, m_c1FlexGridCombina.Rows[e.Row]);
            }
        }

        /// <summary>
        /// 工料机汇总列表选中行变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_c1FlexGridCombina_AfterRowColChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            ShowSelecItemInfo(e);
        }

        private void ShowSelecItemInfo(C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            // The current entity may be null. When ShowSelecItemInfo is called with null args from
            // LoadCombinaDetail, partner syncing is skipped but the status bar still gets the
            // value.
            QuantityPackEntity curPackQty = m_c1FlexGridCombina.GetSelectItem();

            UserControlCombinaDesign scrobar = m_scrobar as UserControlCombinaDesign;
            if (scrobar != null && null != e)
            {
                // With a partner and a real event, a null selection returns before the status bar
                // is updated.
                if (null == curPackQty) return;
                scrobar.SelectItem(curPackQty, m_c1FlexGridCombina.FocusedNode);
            }

            if (null != m_updateStatusBarEvent)
            {
                m_updateStatusBarEvent(curPackQty, m_showLeft);
            }
        }

        private void SelectItem(QuantityPackEntity packQty, C1.Win.C1FlexGrid.Row selRow)
        {
            IsUpdate = true;
            // Rows are matched by reference equality of UserData with packQty, so the partner must
            // hold the same entity objects.
            foreach (C1.Win.C1FlexGrid.Row row in m_c1FlexGridCombina.Rows)
            {
                if (null != row.UserData && row.UserData == packQty)
                {
                    m_c1FlexGridCombina.Row = row.Index;
                    // When the node already has the wanted state, the Expanded assignment is
                    // skipped and IsUpdate is cleared before returning.
                    if (row.Node.Expanded == packQty.Expanded)
                    {
                        this.IsUpdate = false;
                        return;
                    }
                    row.Node.Expanded = packQty.Expanded;
                    break;
                }
            }
            // Cleared on this path too, so the flag never stays set after a normal return.
            this.IsUpdate = false;
        }

        /// <summary>
        /// 表格控件数据改变显示
        /// </summary>
        /// <param name="curPackQty"></param>
        /// <param name="newRow"></param>
        bool m_c1FlexGridCombina_UpdateDataEvent(QuantityPackEntity curPackQty, C1.Win.C1FlexGrid.Row newRow)
        {
            //判断是否计算过
            if (!CheckLoadQtyData(curPackQty)) return false;

            // The result of InitControl's comparison is what the grid receives as the row's return
            // value. Styling is then applied on top.
            bool isCompare = m_initControl.CompareCombinUpdateValue(m_c1FlexGridCombina, m_compareDetail.Manager.CurrentProject, curPackQty, newRow, m_showLeft);

            SetRowColCellStyle(curPackQty, newRow);
            return isCompare;
        }

        /// <summary>
        /// 检验是否计算规则改了
        /// </summary>
        /// <param name="curPackQty"></param>
        private bool CheckLoadQtyData(QuantityPackEntity curPackQty)
        {
            // Automatically generated RATION quantities are never treated as comparable. They
            // return false, so UpdateDataEvent skips both comparison and styling.
            if (null != curPackQty.CurQty && curPackQty.CurQty.TypeID == DefineEnum.QuantityType.RATION && curPackQty.CurQty.IsAuto)
            {
                return false;
            }
            // With CheckDifQty off, every row that passes the RATION check is compared.
            if (!m_compareDetail.CheckDifQty) return true;

            //清单类型,子项节点，连接输入项目节点，连接输出项目节点，检验如果孩子节点计算规则变化
            if (curPackQty.TypeID == DefineEnum.QuantityType.BILL || curPackQty.TypeID == DefineEnum.QuantityType.COMBINATION ||
                curPackQty.TypeID == DefineEnum.QuantityType.RATION || curPackQty.TypeID == DefineEnum.QuantityType.MIXTURERATIO)
            {
                // Container rows count as changed as soon as any enumerated entry passes
                // CheckQtyChildState. With an empty enumeration they fall through and return
                // false.
                List<QuantityPackEntity> prEnum = curPackQty.GetEnumerator();
                foreach (QuantityPackEntity qtyPack in prEnum)
                {
                    if (CheckQtyChildState(qtyPack)) return true;
                }
            }

            //分部分项，子项节点，反查父节点，检验如果自身节点计算规则变化
            if (curPackQty.TypeID == DefineEnum.QuantityType.MATERIAL || curPackQty.TypeID == DefineEnum.QuantityType.EQUIPMENT ||
                 curPackQty.TypeID == DefineEnum.QuantityType.SINGLEFEE)
            {
                // Leaf types check only their own state.
                if (CheckQtyChildState(curPackQty)) return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false only when a resultParameter exists, both CurQty and RelationQty exist, and
        /// the type is UNKNOW_TYPE. For example, a row missing RelationQty, or with no
        /// resultParameter, counts as changed.
        /// </summary>
        private bool CheckQtyChildState(QuantityPackEntity curPackQty)
        {
            ResultParameter resultParameter = curPackQty.resultParameter;
            if (null != resultParameter)
            {
                if ((null != curPackQty.CurQty) && (null != curPackQty.RelationQty))
                {
                    if (resultParameter.TypeID == ActionType.UNKNOW_TYPE) return false;
                }
            }
            return true;
        }

        private void SetRowColCellStyle(QuantityPackEntity curPackQty, C1.Win.C1FlexGrid.Row newRow)
        {
            ResultParameter resultParameter=null;
            if (null == m_compareDetail.Manager) return;
            // The left side styles by RelationQty and the right by CurQty. If that side's quantity
            // is null, nothing is coloured.
            QuantityBaseEntity qty = m_showLeft ? curPackQty.RelationQty : curPackQty.CurQty;
            resultParameter = null == qty ? null : curPackQty.resultParameter;
            if (null == resultParameter) return;

            int col = 0;

            // For UPDATE, only the listed differing columns that exist in the grid get the diff
            // style, plus the row back colour. For DELETE or ADD, every column from 1 onward is
            // marked. Other types keep the default look.
            if (resultParameter.TypeID == ActionType.UPDATE_TYPE)
            {
                foreach (string key in resultParameter.DiffColumnNameList)
                {
                    if (m_c1FlexGridCombina.Cols.Contains(key))
                    {
                        col = m_c1FlexGridCombina.Cols[key].Index;
                        m_c1FlexGridCombina.SetCellStyle(newRow.Index, col, m_cellStyle.DiffColorStyle);
                    }
                }
                newRow.StyleNew.BackColor = m_cellStyle.ColorDetail.DiffRowBackColor;
            }
            else if (resultParameter.TypeID == ActionType.DELETE_TYPE || resultParameter.TypeID == ActionType.ADD_TYPE)
            {
                // The loop starts at column 1, so column 0 keeps its style.
                for (col = 1; col < m_c1FlexGridCombina.Cols.Count; col++)
                {
                    m_c1FlexGridCombina.SetCellStyle(newRow.Index, col, m_cellStyle.UnKnownColorStyle);
                }
                newRow.StyleNew.BackColor = m_cellStyle.ColorDetail.UnknowRowBackColor;
            }

        }
        /// <summary>
        /// 表格控件滚动前触发事件(工程量清单)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1FlexGridExtendCombina_BeforeScroll(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            if (IsUpdate)
            {
                e.Cancel = true; ;
            }
        }

        /// <summary>
        /// 表格控件滚动后触发事件(工程量清单)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1FlexGridExtendCombina_AfterScroll(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            // Only forwards the position when not in IsUpdate. Position from the partner sets
            // ScrollPosition with this handler detached, so it is not sent back.
            Point pos = m_c1FlexGridCombina.ScrollPosition;
            if (null != m_scrobar)
            {
                //防止处理事件重入加入
                if (IsUpdate)
                {
                    e.Cancel = true; ;
                }
                else m_scrobar.Position(pos);
            }
        }

        /// <summary>
        /// Only stores the partner. Each instance forwards only to its own m_scrobar, so two-way
        /// syncing needs Compare called on both.
        /// </summary>
        public void Compare(IScrobar scrobar)
        {
            m_scrobar = scrobar;
        }
        
        /// <summary>
        /// 加载窗体显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControlCombinaDesign_Load(object sender, EventArgs e)
        {
            LoadCombinaDetail(m_compareDetail);
        }

        /// <summary>
        /// 载入工料机汇总比较窗体
        /// </summary>
        /// <param name="compareDetail"></param>
        public void LoadCombinaDetail(CompareDetail compareDetail)
        {
            CompareManager manager=compareDetail.Manager;
            // Without a Manager, nothing is loaded and the grid keeps its previous contents.
            if (null == manager) return;
            m_initControl.LoadCompareCombinDetail(m_c1FlexGridCombina, manager.ProjectCombinaRoot);
            // The cell style is reapplied after loading because the load repopulates the grid.
            m_initControl.SetCellStyle(m_c1FlexGridCombina);
            // Called with null args so the status bar shows the initial selection without pushing
            // it to the partner.
            m_c1FlexGridCombina_AfterRowColChange(null, null);
        }

        public void Position(Object obj)
        {
            Point pos = (Point)obj;
            // AfterScroll is detached while the partner drives this grid, so the position is not
            // sent back to the partner.
            m_c1FlexGridCombina.AfterScroll -= new C1.Win.C1FlexGrid.RangeEventHandler(c1FlexGridExtendCombina_AfterScroll);
            try
            {
                m_c1FlexGridCombina.ScrollPosition = pos;
            }
            finally
            {
                m_c1FlexGridCombina.AfterScroll += new C1.Win.C1FlexGrid.RangeEventHandler(c1FlexGridExtendCombina_AfterScroll);
            }
        }

        /// <summary>
        /// Handlers receive the selected entity, which may be null, along with m_showLeft, so one
        /// handler can tell the two sides apart.
        /// </summary>
        public event UpdateStatusBarEventHandler UpdateStatusBarRecordEvent
        {
            add
            {
                m_updateStatusBarEvent += value;
            }
            remove
            {
                m_updateStatusBarEvent -= value;
            }
        }

        /// <summary>
        /// 工料机汇总表
        /// </summary>        
        public C1FlexGridExtend<QuantityPackEntity> m_c1FlexGridCombina;
    }
}
