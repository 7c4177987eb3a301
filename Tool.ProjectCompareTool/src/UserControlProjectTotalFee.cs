/*
 * Shows one project's total-fee table from a two-project comparison in a grid, and keeps it in
 * step with a partner control. The constructor replaces the designer grid with a typed grid and
 * wires up scrolling and the context menu. On Load, Init picks the left or right project, fills
 * the grid and sets which columns are visible. Compare stores a partner IScrobar, which then gets
 * this grid's scroll position after each scroll; when the partner is also this control type, the
 * two grids are compared through CellTextCompare. MenuItenValue acts as the mode flag: a click
 * toggles it, copies it to the partner, reloads both grids and compares them again.
 */
using Base.BaseData;
using Model.FeeTableModel;
using Model.ProjectModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DefineEnum = Base.BaseData.DefineEnum;


namespace Tool.ProjectCompareTool
{
    /// <summary>
    /// 总价表
    /// </summary>
    public partial class UserControlProjectTotalFee : UserControl, IScrobar
    {
       
        /// <summary>
        /// 总价表列表
        /// </summary>
        private Base.CustomControls.C1FlexGridExtend<TotalFeeEntity> m_c1FlexGridExtendTotalFeeList;

        /// <summary>
        /// 是否显示左侧项目
        /// </summary>
        private bool m_showLeft = true;
        /// <summary>
        /// Comparison data holding both projects. The m_showLeft flag decides which of its two
        /// projects this instance shows. OnHandleDestroyed sets it back to null.
        /// </summary>
        private ProjectCompareDetail m_compareDetail = null;
        /// <summary>
        /// Partner control set by Compare. Scroll positions are pushed to it, and ReFlush reloads
        /// it when the caption changes. While it is null, scrolling is not forwarded.
        /// </summary>
        private IScrobar m_scrobar = null;
        private ProjectEntity m_project = null;
        /// <summary>
        /// Root entity bound to the grid. When the selected project is null, it is a fresh empty
        /// TotalFeeEntity, so the grid still gets a source.
        /// </summary>
        private TotalFeeEntity m_totalFeeRoot = null;
        private InitControl m_initControl = null;
        private CellTextCompare m_compare = null;
        /// <summary>
        /// 菜单项的值
        /// </summary>
        public string MenuItenValue = "进入预览模式";
        /// <summary>
        /// 构造函数
        /// </summary>
        public UserControlProjectTotalFee(ProjectCompareDetail compareDetail, bool showleft = true)
        {
            // InitializeComponent must run first, because the lines below use the designer's
            // panel, grid and menu.
            InitializeComponent();
            m_showLeft = showleft;
            m_compareDetail = compareDetail;
            m_c1FlexGridExtendTotalFeeList = new Base.CustomControls.C1FlexGridExtend<TotalFeeEntity>(true, false, 1);
            m_c1FlexGridExtendTotalFeeList.AfterScroll += new C1.Win.C1FlexGrid.RangeEventHandler(c1FlexGridExtendTotalFee_AfterScroll);
            // The designer grid only marks the place. It is hidden, and the typed grid is put into
            // the same parent, the docked panelControl, so it takes that spot in the layout.
            c1FlexGridDetailList.Visible = false;
            m_c1FlexGridExtendTotalFeeList.Parent = c1FlexGridDetailList.Parent;
            var styleColor = new C1CellStyle(m_c1FlexGridExtendTotalFeeList);

            // The column names Name and Code are passed to CellTextCompare together with a cell
            // style created on the typed grid.
            var ignoreColumns = new List<string> { "Name", "Code" };
            m_initControl = new InitControl();
            m_compare = new CellTextCompare(ignoreColumns, styleColor);
            // The caption is refreshed each time the menu opens, because ReFlush may have changed
            // MenuItenValue from the partner side without touching menuItemSee.Text.
            menuCompare.Opening += new CancelEventHandler(CompareMenuStrip_Opening);
            m_c1FlexGridExtendTotalFeeList.ContextMenuStrip = menuCompare;
            this.menuItemSee.Image = Base.BaseSetting.SystemPath.ImageList1616.Images["16-16-撤销.png"];
        }
        /// <summary>
        /// 控件创建时的消息
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }
        /// <summary>
        /// 控件销毁事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // When the handle is only being recreated, the control stays in use, so the handlers
            // and data must stay attached. Cleanup runs only when the handle is destroyed for
            // good.
            if (RecreatingHandle) return;
            try
            {
                
                Load -= new EventHandler(UserControlProjectTotalFee_Load);
                // Handlers are detached when the handle goes away for good, so a destroyed control no
                // longer reacts to scroll or load events. Any exception during this cleanup is
                // discarded.
                m_c1FlexGridExtendTotalFeeList.AfterScroll -= new C1.Win.C1FlexGrid.RangeEventHandler(c1FlexGridExtendTotalFee_AfterScroll);
                // Drops the reference to the comparison data, so a destroyed control no longer
                // holds either project.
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
        /// 总价比较菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CompareMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Copies the current mode caption onto the menu item. On both this control and its
            // partner, the visible text always matches MenuItenValue when the menu is shown.
            menuItemSee.Text = MenuItenValue;
        }
        /// <summary>
        /// 菜单的选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemSee_Click(object sender, EventArgs e)
        {
            // Toggles between the two captions. For example, the starting preview caption becomes
            // the edit caption, and clicking again restores it. Any other value is left unchanged,
            // and SetColumnVisible treats it like the preview caption.
            if (MenuItenValue=="进入编辑模式")
            {
                MenuItenValue = "进入预览模式";
            }
            else if (MenuItenValue=="进入预览模式")
            {
                MenuItenValue = "进入编辑模式";
            }
            // ReFlush reloads both sides, and its SetColumnVisible step reads the new caption, so
            // the caption must be updated first. The following Compare then runs once more against
            // the stored partner.
            ReFlush(MenuItenValue);
            Compare(m_scrobar);
        }
        /// <summary>
        /// 用户控件加载事件
        /// </summary>
        private void UserControlProjectTotalFee_Load(object sender, EventArgs e)
        {
            // Load fires before the first display, so the grid is first filled here, with the data
            // given to the constructor.
            Init(m_compareDetail);
        }
        /// <summary>
        /// 比较两个列表的改变之处
        /// </summary>
        /// <param name="scrobar"></param>
        public void Compare(IScrobar scrobar)
        {
            // The partner is stored before the type check, so scroll syncing works with any
            // IScrobar. Cell comparison runs only when the partner is another
            // UserControlProjectTotalFee.
            m_scrobar = scrobar;
            UserControlProjectTotalFee projectEquipmentBuy = scrobar as UserControlProjectTotalFee;
            if (null == projectEquipmentBuy) return;
            // Compares this grid with the partner's grid. The order is this grid first, then the
            // partner, so ReFlush calls Compare from both sides to get both directions.
            m_compare.Compare(m_c1FlexGridExtendTotalFeeList, projectEquipmentBuy.m_c1FlexGridExtendTotalFeeList);
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="compareDetail">项目对比数据</param>
        private void Init(ProjectCompareDetail compareDetail)
        {
            m_compareDetail = compareDetail;
            // m_showLeft decides the side. For example, the right-hand instance, created with
            // showleft false, reads rightProject.
            m_project = m_showLeft ? m_compareDetail.leftProject : m_compareDetail.rightProject;
            m_totalFeeRoot = m_project == null ? new TotalFeeEntity() : m_project.TotalFeeTable.FeeEntity;
            // The first load goes through InitControl, which fills the grid from the root and then
            // applies the cell style. LoadTotalFee later reloads by rebinding the source only.
            m_initControl.LoadTotalFeeList(m_c1FlexGridExtendTotalFeeList, m_totalFeeRoot);
            m_initControl.SetCellStyle(m_c1FlexGridExtendTotalFeeList);
            // Visibility is set after the grid is filled, because it addresses columns by name.
            this.SetColumnVisible();
        }

        /// <summary>
        /// 加载总价表
        /// </summary>
        public void LoadTotalFee(ProjectCompareDetail compareDetail)
        {
            m_compareDetail = compareDetail;
            m_project = m_showLeft ? m_compareDetail.leftProject : m_compareDetail.rightProject;
            m_totalFeeRoot = m_project == null ? new TotalFeeEntity() : m_project.TotalFeeTable.FeeEntity;
            // Rebinds the same grid to the newly selected root and repopulates it, without
            // re-running InitControl's setup. This is the reload path used by ReFlush.
            m_c1FlexGridExtendTotalFeeList.CustomSource = m_totalFeeRoot;
            m_c1FlexGridExtendTotalFeeList.Populate(false, false);
            this.SetColumnVisible();
        }

        /// <summary>
        /// Grid滚动事件
        /// </summary>
        private void c1FlexGridExtendTotalFee_AfterScroll(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            // Reads the scroll offset after each scroll and passes it to the partner's Position
            // method, so both grids show the same region.
            Point color = m_c1FlexGridExtendTotalFeeList.ScrollPosition;
            if (null != m_scrobar)
            {
                m_scrobar.Position(color);
            }
        }
        /// <summary>
        /// 移动的位置
        /// </summary>
        /// <param name="obj"></param>
        public void Position(object obj)
        {
            // The argument must be a Point, as sent by the partner's scroll handler. Any other
            // type throws an InvalidCastException when cast.
            Point point = (Point)obj;
            m_c1FlexGridExtendTotalFeeList.ScrollPosition = point;
        }
        /// <summary>
        /// 改变显示方式
        /// </summary>
        private void ReFlush(object obj)
        {
            // Reloads this side, then the partner: it gets the same caption and data source so
            // both show the same mode, and then each side compares itself against the other.
            LoadTotalFee(m_compareDetail);
            UserControlProjectTotalFee projectTotalFee = m_scrobar as UserControlProjectTotalFee;
            if (null != projectTotalFee)
            {
                projectTotalFee.MenuItenValue = obj as String;
                projectTotalFee.LoadTotalFee(m_compareDetail);
                this.Compare(this.m_scrobar); 
                projectTotalFee.Compare(this);
            }
        }
        /// <summary>
        /// 根据工程属性隐藏或者显示列
        /// </summary>
        private void SetColumnVisible()
        {
            // With no project loaded, the column visibility is left as it was.
            if (null == this.m_project) return;
            if (this.m_project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
            {
                // All columns are made visible first, so each call begins from the same state and
                // hides only what the current project type and caption require.
                for (int i = 0; i < this.m_c1FlexGridExtendTotalFeeList.Cols.Count; i++)
                {
                    this.m_c1FlexGridExtendTotalFeeList.Cols[i].Visible = true;
                }
                // For PROJECT_EDE projects, the first column, the main-project, fittings and
                // back-out columns (values and formulas) are always hidden.
                this.m_c1FlexGridExtendTotalFeeList.Cols[0].Visible = false;
                this.m_c1FlexGridExtendTotalFeeList.Cols["MainProjectFee"].Visible = false;
                this.m_c1FlexGridExtendTotalFeeList.Cols["MainProjectFeeFormula"].Visible = false;
                this.m_c1FlexGridExtendTotalFeeList.Cols["FittingsFee"].Visible = false;
                this.m_c1FlexGridExtendTotalFeeList.Cols["FittingsFeeFormula"].Visible = false;

                this.m_c1FlexGridExtendTotalFeeList.Cols["BackOutFee"].Visible = false;
                this.m_c1FlexGridExtendTotalFeeList.Cols["BackOutFeeFormula"].Visible = false;
                // With the edit caption, the formula columns are hidden and the value columns stay
                // visible. With any other caption, the value columns are hidden and the formulas
                // stay visible.
                if (MenuItenValue =="进入编辑模式")
                {
                    this.m_c1FlexGridExtendTotalFeeList.Cols["BuildProjectFeeFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["InstallProjectFeeFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["EquipmentBuyFeeFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["OtherFeeFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["EspecialFeeFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["TotalPriceFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["StaticPercentFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["UnitInvestFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["AmountFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["ConstructFeeFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["MaterialEquipmentFeeFormula"].Visible = false;
                }
                else
                {
                    this.m_c1FlexGridExtendTotalFeeList.Cols["BuildProjectFee"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["InstallProjectFee"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["EquipmentBuyFee"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["OtherFee"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["EspecialFee"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["TotalPrice"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["StaticPercent"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["UnitInvest"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["Amount"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["ConstructFee"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["MaterialEquipmentFee"].Visible = false;
                }
            }
            else
            {
                // For types other than PROJECT_EDE, everything is shown again, then the unit,
                // construct, material-equipment, amount and unit-investment columns are hidden in
                // both forms.
                for (int i = 0; i < this.m_c1FlexGridExtendTotalFeeList.Cols.Count; i++)
                {
                    this.m_c1FlexGridExtendTotalFeeList.Cols[i].Visible = true;
                }
                this.m_c1FlexGridExtendTotalFeeList.Cols["Unit"].Visible = false;
                this.m_c1FlexGridExtendTotalFeeList.Cols["ConstructFee"].Visible = false;
                this.m_c1FlexGridExtendTotalFeeList.Cols["MaterialEquipmentFee"].Visible = false;
                this.m_c1FlexGridExtendTotalFeeList.Cols["Amount"].Visible = false;
                this.m_c1FlexGridExtendTotalFeeList.Cols["UnitInvest"].Visible = false;
                 this.m_c1FlexGridExtendTotalFeeList.Cols["ConstructFeeFormula"].Visible = false;
                this.m_c1FlexGridExtendTotalFeeList.Cols["MaterialEquipmentFeeFormula"].Visible = false;
                this.m_c1FlexGridExtendTotalFeeList.Cols["AmountFormula"].Visible = false;
                this.m_c1FlexGridExtendTotalFeeList.Cols["UnitInvestFormula"].Visible = false;

                // The caption decides which half of each value/formula pair stays visible. For
                // example, with the edit caption, TotalPrice shows and TotalPriceFormula is
                // hidden.
                if (MenuItenValue=="进入编辑模式")
                {
                    this.m_c1FlexGridExtendTotalFeeList.Cols["MainProjectFeeFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["FittingsFeeFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["BackOutFeeFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["BuildProjectFeeFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["InstallProjectFeeFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["EquipmentBuyFeeFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["OtherFeeFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["EspecialFeeFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["TotalPriceFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["StaticPercentFormula"].Visible = false;
                }
                else
                {
                    this.m_c1FlexGridExtendTotalFeeList.Cols["MainProjectFee"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["FittingsFee"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["BackOutFee"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["BuildProjectFee"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["InstallProjectFee"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["EquipmentBuyFee"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["OtherFee"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["EspecialFee"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["TotalPrice"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["StaticPercent"].Visible = false;
                }
                // IMP (技改) projects drop the main-project and fittings columns. Other project types
                // instead drop the back-out, build, install and equipment-buy columns.
                if (this.m_project.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.IMP)
                {
                    // For IMP projects, the main-project and fittings columns are hidden in both
                    // forms, whatever the caption. This adds to the value/formula split above.
                    this.m_c1FlexGridExtendTotalFeeList.Cols["MainProjectFeeFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["FittingsFeeFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["MainProjectFee"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["FittingsFee"].Visible = false;
                    // Only some sub-project types hide more columns. SUBSTATION, COMMUNICATION and
                    // unlisted types leave the build-project columns as set above.
                    switch (this.m_project.BaseInfo.ProjectPropertyInfo.SubProjectType)
                    {
                        case DefineEnum.SubProjectType.SUBSTATION:
                        case DefineEnum.SubProjectType.COMMUNICATION:
                            break;
                        // Overhead-line and cable sub-projects also hide the
                        // build-project fee. Substation and communication types keep it.
                        case DefineEnum.SubProjectType.OVERHEADLINES:
                            // Both forms are hidden here. For example, an overhead-line project
                            // with the edit caption loses BuildProjectFee as well as its formula,
                            // so no build-project column is shown.
                            this.m_c1FlexGridExtendTotalFeeList.Cols["BuildProjectFeeFormula"].Visible = false;
                            this.m_c1FlexGridExtendTotalFeeList.Cols["BuildProjectFee"].Visible = false;
                            break;
                        case DefineEnum.SubProjectType.CABLES:
                            this.m_c1FlexGridExtendTotalFeeList.Cols["BuildProjectFeeFormula"].Visible = false;
                            this.m_c1FlexGridExtendTotalFeeList.Cols["BuildProjectFee"].Visible = false;
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // For project types other than IMP, the back-out, build, install and
                    // equipment-buy columns are hidden in both forms, whatever the caption.
                    this.m_c1FlexGridExtendTotalFeeList.Cols["BackOutFeeFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["BuildProjectFeeFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["InstallProjectFeeFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["EquipmentBuyFeeFormula"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["BackOutFee"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["BuildProjectFee"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["InstallProjectFee"].Visible = false;
                    this.m_c1FlexGridExtendTotalFeeList.Cols["EquipmentBuyFee"].Visible = false;
                }
            }
           
        }
    }
}
