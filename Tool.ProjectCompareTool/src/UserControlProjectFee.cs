/*
 * Shows one side of a project fee comparison, with a category grid on top and a fee tree grid
 * below. On Load it fills the category grid from the left or right project, chosen by showleft.
 * Compare then fetches the fee entity for the selected category from both projects, has the
 * manager compare them, and loads the shared result tree into this grid and the partner's grid.
 * CompareFeeType stores the partner control. After that, scrolling, row selection and expand state
 * in this fee grid are mirrored onto the partner. Event handlers are detached when the handle is
 * finally destroyed.
 */
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.BaseInterface;
using Base.BaseSetting;
using C1.Win.C1FlexGrid;
using Model.FeeTableModel;
using Model.ProjectModel;
using Plugin.TypicalCostPlugin;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Base.CustomControls;
using System.Collections.Generic;

namespace Tool.ProjectCompareTool
{
    /// <summary>
    /// 工程对比费用信息页签
    /// </summary>
    public partial class UserControlProjectFee : UserControl, IScrobar
    {
        private IContainer components = null;

        /// <summary>
        /// Supplies both projects, the Manager and the diff colour. It is dropped when the handle
        /// is destroyed.
        /// </summary>
        private ProjectCompareDetail m_compareDetail = null;
        /// <summary>
        /// Selects which project fills the category grid and which side of each FeePackEntity is
        /// used for row styling.
        /// </summary>
        private bool m_showLeft = true;

        /// <summary>
        /// Category row captured at mouse-down. The click handler compares the current row against
        /// it so data reloads only when the category changes.
        /// </summary>
        private int m_index = -1;

        private TenderType m_tenderType = TenderType.UNKNOW_TYPE;
        private ProjectEntity m_project = null;

        /// <summary>
        /// 实现IScrobar接口对象，实现滚动条控制
        /// </summary>
        private IScrobar m_scrobar = null;

        /// <summary>
        /// Partner cast to this control type. It stays null until CompareFeeType gets such a
        /// control; until then Compare passes a null right entity and loads only this grid.
        /// </summary>
        private UserControlProjectFee dstControl = null;

        InitControl m_initControl = null;

        /// <summary>
        /// Compares only the OrderID column between this category grid and the partner's.
        /// </summary>
        CellTextCompare m_compareType = null;


        /// <summary>
        /// Uses the compare detail's colours to paint differing cells in the fee grid.
        /// </summary>
        C1CellStyle m_cellStyle = null;
        public UserControlProjectFee(ProjectCompareDetail compareDetail, bool showleft = true)
        {
            InitializeComponent();

            m_compareDetail = compareDetail;
            m_showLeft = showleft;

            //绑定事件
            m_c1FlexGridExtendFeeList = new C1FlexGridExtend<FeePackEntity>(false, false, 1);
            m_c1FlexGridExtendFeeList.UpdateDataEvent += new C1FlexGridExtend<FeePackEntity>.UpdateDataHandle(m_c1FlexGridExtendFeeList_UpdateDataEvent);
            // The fee grid is built here, not in the designer, so its handlers are attached here
            // and removed in OnHandleDestroyed.
            this.m_c1FlexGridExtendFeeList.AfterScroll += new C1.Win.C1FlexGrid.RangeEventHandler(this.c1FlexGridExtendFee_AfterScroll); //滚动条滚动后事件 
            m_c1FlexGridExtendFeeList.BeforeScroll += new RangeEventHandler(m_c1FlexGridExtendFeeList_BeforeScroll);
            m_c1FlexGridExtendFeeList.AfterCollapse += new RowColEventHandler(m_c1FlexGridExtendFeeList_AfterCollapse);
            m_c1FlexGridExtendFeeList.AfterRowColChange += new RangeEventHandler(m_c1FlexGridExtendFeeList_AfterRowColChange);
   
            //控件显示位置
            m_c1FlexGridExtendFeeList.Parent = splitContainer.Panel2;
            c1FlexGridExtendFeeType.Parent = splitContainer.Panel1;

            //绑定树形状态改变事件
            c1FlexGridExtendFeeType.AfterCollapse += new RowColEventHandler(c1FlexGridExtendFeeType_AfterCollapse);
            c1FlexGridExtendFeeType.Click += new EventHandler(c1FlexGridExtendFeeType_Click);
            c1FlexGridExtendFeeType.BeforeMouseDown += new BeforeMouseDownEventHandler(c1FlexGridExtendFeeType_BeforeMouseDown);


            var cellStyle = new C1CellStyle(c1FlexGridExtendFeeType);
            var typeList = new List<string>();
            typeList.Add("OrderID");
            m_compareType = new CellTextCompare(typeList, cellStyle);

            m_initControl = new InitControl();
            m_cellStyle = new C1CellStyle(m_c1FlexGridExtendFeeList);
            m_cellStyle.ColorDetail = compareDetail.ColorDetail;
            m_initControl.SetCellStyle(m_c1FlexGridExtendFeeList);
            
        }

        /// <summary>
        /// 控件加载事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // A handle recreation is not a teardown; detaching handlers then would leave the
            // control unresponsive once the new handle exists.
            if (RecreatingHandle) return;
            // Any exception while detaching is swallowed, so teardown never throws.
            try
            {
                /*反向解除绑定事件*/
                Load -= new EventHandler(UserControlProjectFee_Load);
                m_c1FlexGridExtendFeeList.UpdateDataEvent -= new C1FlexGridExtend<FeePackEntity>.UpdateDataHandle(m_c1FlexGridExtendFeeList_UpdateDataEvent);
                this.m_c1FlexGridExtendFeeList.AfterScroll -= new RangeEventHandler(this.c1FlexGridExtendFee_AfterScroll);
                m_c1FlexGridExtendFeeList.BeforeScroll -= new RangeEventHandler(m_c1FlexGridExtendFeeList_BeforeScroll);
                m_c1FlexGridExtendFeeList.AfterCollapse -= new RowColEventHandler(m_c1FlexGridExtendFeeList_AfterCollapse);
                m_c1FlexGridExtendFeeList.AfterRowColChange -= new RangeEventHandler(m_c1FlexGridExtendFeeList_AfterRowColChange);

                c1FlexGridExtendFeeType.AfterCollapse -= new RowColEventHandler(c1FlexGridExtendFeeType_AfterCollapse);
                c1FlexGridExtendFeeType.Click -= new EventHandler(c1FlexGridExtendFeeType_Click);
                c1FlexGridExtendFeeType.BeforeMouseDown -= new BeforeMouseDownEventHandler(c1FlexGridExtendFeeType_BeforeMouseDown);

                if (null != m_compareDetail)
                {
                    m_compareDetail = null;
                }
            }
            catch (Exception)
            {
            }
            
        }

        /// <summary>
        /// 左右界面右键更新事件
        /// </summary>
        /// <param name="curentData"></param>
        /// <param name="newRow"></param>
        /// <returns></returns>
        private bool m_c1FlexGridExtendFeeList_UpdateDataEvent(FeePackEntity curentData, Row newRow)
        {
            // The grid's edit is applied first, then the row is restyled from its comparison
            // result; the edit's success flag is returned unchanged.
            var r = m_initControl.CollectFeeUpdateValue(m_c1FlexGridExtendFeeList, curentData, newRow, m_showLeft);

            SetRowColCellStyle(curentData, newRow);
            return r;
        }

        /// <summary>
        /// 根据Compare结果记录设置
        /// </summary>
        /// <param name="feePackNode"></param>
        /// <param name="newRow"></param>
        private void SetRowColCellStyle(FeePackEntity feePackNode, Row newRow)
        {
            // No manager means no comparison was run, so there is nothing to colour.
            if (null == m_compareDetail.Manager)
                return;

            ResultParameter resultParameter = null;
            // Despite its name, leftEntity is the side this control shows. If that side is null or
            // not a CollectFeeEntity, the row stays unstyled.
            CollectFeeEntity leftEntity = m_showLeft ? feePackNode.LeftFee as CollectFeeEntity : feePackNode.RightFee as CollectFeeEntity;
            resultParameter = null == leftEntity ? null : feePackNode.resultParameter;

            if (null == resultParameter)
                return;

            m_initControl.SetRowColCellStyle(m_c1FlexGridExtendFeeList, newRow, resultParameter, m_cellStyle);
        }

        private void m_c1FlexGridExtendFeeList_AfterRowColChange(object sender, RangeEventArgs e)
        {
            // The partner finds the row holding the same FeePackEntity instance. This works
            // because both grids are loaded from one root.
            FeePackEntity packQty = m_c1FlexGridExtendFeeList.GetSelectItem(); 

            if (null != m_scrobar)
            {
                UserControlProjectFee control = m_scrobar as UserControlProjectFee;
                if (null != control)
                {
                    if (null == packQty)
                        return;
                    control.SelectItem(packQty);
                }
            }
        }

        /// <summary>
        /// 树形展开跟随与定位-左边树形改变后，右边树形跟随改变
        /// </summary>
        private void m_c1FlexGridExtendFeeList_AfterCollapse(object sender, RowColEventArgs e)
        {
            // A negative row index carries no node to mirror.
            if (e.Row < 0)
                return;

            // The partner copies this entity's Expanded value onto its own matching row.
            FeePackEntity packQty = m_c1FlexGridExtendFeeList.Rows[e.Row].UserData as FeePackEntity;

            if (null != m_scrobar)
            {
                UserControlProjectFee control = m_scrobar as UserControlProjectFee;
                if (null != control)
                {
                    if (null == packQty)
                        return;
                    control.SelectItem(packQty);
                }
            }
        }

        //左右树形定位解决方法
        private bool IsUpdate = false;
        /// <summary>
        /// While SelectItem moves this grid's selection on the partner's behalf, automatic
        /// scrolling is cancelled. Scroll position is instead synchronised through Position.
        /// </summary>
        private void m_c1FlexGridExtendFeeList_BeforeScroll(object sender, RangeEventArgs e)
        {
            if (IsUpdate)
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// 树形选择对应行1-右边树形选择对应行
        /// </summary>
        private void SelectItem(FeePackEntity packQty)
        {
            // Must be set before Row changes, because changing Row can raise BeforeScroll.
            IsUpdate = true;
            foreach (Row row in m_c1FlexGridExtendFeeList.Rows)
            {
                // Rows are matched by object reference. Only the first match is used.
                if (row.UserData != null && row.UserData == packQty)
                {
                    m_c1FlexGridExtendFeeList.Row = row.Index;
                    // If the expand state already matches, nothing changes. This also ends the
                    // echo when two paired controls keep notifying each other after a collapse.
                    if (row.Node.Expanded == packQty.Expanded)
                    {
                        IsUpdate = false;
                        break;
                    }
                    row.Node.Expanded = packQty.Expanded;
                    break;
                }
            }
            IsUpdate = false;
        }

        /// <summary>
        /// 费用控件加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControlProjectFee_Load(object sender, EventArgs e)
        {
            // The category grid must be filled first, because Compare reads the selected category
            // row to find the fee tables.
            LoadCollectTypeData(m_compareDetail);
            Compare(m_compareDetail);
        }


        public void Position(object obj)
        {
            // obj must be a boxed Point; any other type throws InvalidCastException.
            System.Drawing.Point point = (System.Drawing.Point)obj;
            m_c1FlexGridExtendFeeList.ScrollPosition = point;
        }

        /// <summary>
        /// 费用类别加载完成后比较
        /// </summary>
        /// <param name="scrobar"></param>
        public void CompareFeeType(IScrobar scrobar)
        {
            // Any IScrobar is kept for scroll forwarding. Category comparison and selection or
            // expand mirroring need the partner to be this control type.
            m_scrobar = scrobar;
            dstControl = scrobar as UserControlProjectFee;
            if (null == dstControl)
                return;

            // Marks category rows whose OrderID differs between the two controls.
            m_compareType.Compare(c1FlexGridExtendFeeType, dstControl.c1FlexGridExtendFeeType);
        }

        /// <summary>
        /// 根据工程信息刷新当前费用列表
        /// </summary>
        /// <param name="collectFeePackRoot"></param>
        private void LoadCollectFeeList(FeePackEntity collectFeePackRoot)
        {
            // Style is reapplied after loading, since the load replaces the rows.
            m_initControl.LoadCollectFeeList(m_c1FlexGridExtendFeeList, collectFeePackRoot);
            m_initControl.SetCellStyle(m_c1FlexGridExtendFeeList);
        }


        public void Compare(ProjectCompareDetail compareDetail)
        {
            ProjectCompareManager manager = compareDetail.Manager;
            // Without a manager, both grids are loaded with a null root.
            if (null == manager)
            {
                LoadCollectFee(null);
                return;
            }

            /*左右工程*/
            CollectFeeEntity collectFeeLeftEntity = GetCollectEntity(compareDetail.leftProject);
            CollectFeeEntity collectFeeRightEntity = null;
            if (null != dstControl)
            {
                // The right entity is looked up using the category selected on this control.
                collectFeeRightEntity = GetCollectEntity(compareDetail.rightProject);
            }

            // The manager builds the comparison tree from the two entities, either of which may be
            // null. Its CollectFeePackRoot is then shown in both grids.
            compareDetail.Manager.CompareCollectFee(collectFeeLeftEntity, collectFeeRightEntity);

            /*加载工程*/
            LoadCollectFee(compareDetail.Manager.CollectFeePackRoot);
        }

        private CollectFeeEntity GetCollectEntity(ProjectEntity project)
        {
            // Casting to object forces a reference null check that bypasses any == overload on
            // ProjectEntity.
            if (null == (object)project)
                return null;

            // Row is -1 when no category is selected.
            if (c1FlexGridExtendFeeType.Row < 0)
                return null;

            // Keys are stored in UserData by LoadCollectTypeData. A row without one, such as the
            // header row, yields null and no entity.
            string key = c1FlexGridExtendFeeType.Rows[c1FlexGridExtendFeeType.Row].UserData as string;
            if (null != key && project.CollectFeeTable.ContainsKey(key))
            {
                return project.CollectFeeTable[key].FeeEntity;
            }
            return null;

        }

        private void LoadCollectFee(FeePackEntity packNodeRoot)
        {
            // Loading the same root into both grids makes their rows share FeePackEntity
            // instances, which SelectItem relies on.
            LoadCollectFeeList(packNodeRoot);

            if (null != dstControl)
            {
                dstControl.LoadCollectFeeList(packNodeRoot);
            }
        }

        /// <summary>
        /// 费用类别数据加载
        /// </summary>
        /// <param name="compareDetail"></param>
        public void LoadCollectTypeData(ProjectCompareDetail compareDetail)
        {
            m_compareDetail = compareDetail;
            m_project = m_showLeft ? m_compareDetail.leftProject : m_compareDetail.rightProject;

            // Resetting to three columns and one row discards rows from any earlier load.
            c1FlexGridExtendFeeType.Cols.Fixed = 0;
            c1FlexGridExtendFeeType.Cols.Count = 3;
            c1FlexGridExtendFeeType.Rows.Count = 1;
            c1FlexGridExtendFeeType.ExtendLastCol = true;
            c1FlexGridExtendFeeType.Cols[0].AllowEditing = false;
            c1FlexGridExtendFeeType.Cols[0].Width = 30;
            c1FlexGridExtendFeeType.Cols[0].Visible = true;
            c1FlexGridExtendFeeType.Cols[0].AllowSorting = false;
            c1FlexGridExtendFeeType.Cols[0].Caption = "序号";
            c1FlexGridExtendFeeType.Cols[0].Name = "OrderID";

            c1FlexGridExtendFeeType.Cols[1].AllowEditing = false;
            c1FlexGridExtendFeeType.Cols[1].Visible = true;
            c1FlexGridExtendFeeType.Cols[1].AllowSorting = false;
            c1FlexGridExtendFeeType.Cols[1].Caption = "名称";
            c1FlexGridExtendFeeType.Cols[1].Name = "Name";
            c1FlexGridExtendFeeType.Cols[1].Width = 150;

            c1FlexGridExtendFeeType.Cols[2].AllowEditing = false;
            c1FlexGridExtendFeeType.Cols[2].Visible = true;
            c1FlexGridExtendFeeType.Cols[2].AllowSorting = false;
            c1FlexGridExtendFeeType.Cols[2].Name = "Type";
            c1FlexGridExtendFeeType.Cols[2].Caption = "类型";

            // With no project, only the header row remains.
            if (null == (object)m_project)
                return;

            // Only categories whose TenderType matches m_tenderType are listed. That field is
            // always UNKNOW_TYPE (plain tables), so the TENDER_TYPE suffix below never applies here.
            foreach (string key in m_project.CollectFeeTable.Keys)
            {
                //白单作业
                if (m_tenderType!=m_project.CollectFeeTable[key].TenderType)
                {
                    continue; 
                }

                // Rows are appended at the end. After the first insert Count is 2, so row[0]
                // becomes 1, giving a 1-based sequence.
                Row row = c1FlexGridExtendFeeType.Rows.Insert(c1FlexGridExtendFeeType.Rows.Count);
                row.UserData = key;

                FeeTableTemplate<CollectFeeEntity> collectFeeTableTemplate = m_project.CollectFeeTable[key];

                row[0] = c1FlexGridExtendFeeType.Rows.Count - 1;
                // Every "TENDER" in the table name is removed before display.
                row[1] = collectFeeTableTemplate.Name.Replace("TENDER", "");
                string specialityType = string.Empty;
                // Any speciality type not listed leaves the column empty.
                switch (collectFeeTableTemplate.Type)
                {
                    case SpecialityType.BUILD:
                        specialityType = "建筑";
                        break;
                    case SpecialityType.INSTALL:
                        specialityType = "安装";
                        break;
                    case SpecialityType.BACKOUT:
                        specialityType = "拆除";
                        break;
                    case SpecialityType.OVERHEADLINES:
                        specialityType = "架空";
                        break;
                    case SpecialityType.CABLES:
                        specialityType = "电缆";
                        break;
                    case SpecialityType.MAIN:
                        specialityType = "检修";
                        break;
                    default:
                        break;

                }
                if (collectFeeTableTemplate.TenderType == TenderType.TENDER_TYPE)
                {
                    specialityType += "(招标)";
                }
                row[2] = specialityType;
            }

            // Styling is applied after all rows exist.
            m_initControl.SetCellStyle(c1FlexGridExtendFeeType);
        }

        /// <summary>
        /// C1TreeView树形刷新后触发的事件---再次刷新展开图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1FlexGridExtendFeeType_AfterCollapse(object sender, RowColEventArgs e)
        {
            if (e.Row < 0)
                return;

            // Column 0 shows the open or closed tree icon that matches the node's new state.
            if (c1FlexGridExtendFeeType.Rows[e.Row].Node.Expanded)
            {
                c1FlexGridExtendFeeType.SetCellImage(e.Row, 0, SystemPath.ImageList1514.Images["15-14-tree-open.gif"]);
            }
            else
            {
                c1FlexGridExtendFeeType.SetCellImage(e.Row, 0, SystemPath.ImageList1514.Images["15-14-tree-close.gif"]);
            }
        }

        /// <summary>
        /// 费用类别-单元格改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1FlexGridExtendFeeType_Click(object sender, EventArgs e)
        {
            // A click on the row that was already selected, or with no row, does not reload.
            if (m_index != c1FlexGridExtendFeeType.Row)
            {
                if (c1FlexGridExtendFeeType.Row < 0)
                    return;

                //只有切换类别才刷新数据
                Compare(m_compareDetail);
            }
        }

        private void c1FlexGridExtendFeeType_BeforeMouseDown(object sender, BeforeMouseDownEventArgs e)
        {
            // Captured before the click changes the selection, so the click handler can tell
            // whether the category changed.
            m_index =  c1FlexGridExtendFeeType.Row;
        }
        private void c1FlexGridExtendFee_AfterScroll(object sender, RangeEventArgs e)
        {
            // The new scroll position is forwarded to the partner's Position, which applies it to
            // the partner's fee grid.
            System.Drawing.Point poin = m_c1FlexGridExtendFeeList.ScrollPosition;
            if (null != m_scrobar)
            {
                m_scrobar.Position(poin);
            }
        }

    }
}
