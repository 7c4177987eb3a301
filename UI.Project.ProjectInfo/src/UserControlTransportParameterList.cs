/*
 * A user control that lists a project's transport rates and distances per material in two grids on
 * separate tabs, lets users edit them, and writes edits straight back to the project's
 * TransportItemEntity objects. The constructor styles the grids, marks the numeric columns as
 * decimal, attaches the edit handlers and hides columns or the second tab depending on the
 * software and project type. Load fills the grids from m_projectEntity.TransportTypeList, as a
 * flat list for PROJECT_IMPMAIN or as a two-level tree for PROJECT_EDE. BeforeEdit and AfterEdit
 * share m_strOldValue to detect, validate and revert edits. The batch-set and clear buttons change
 * the entities first and then rebuild both grids by calling the Load handler again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Base.BaseSetting;
using Model.ProjectModel;
using Base.CustomControls;
using Base.BaseData;
using UI.Project.CommonForm;

namespace UI.Project.ProjectInfo
{
    public partial class UserControlTransportParameterList : BaseUserControl
    {
        /// <summary>
        /// Fixed grid column indices used by both grids; column 0 holds the row number, so the
        /// column layout of both grids has to match these values for loading and editing to hit the
        /// right cells.
        /// </summary>
        enum COLUMNS
        {
            TRANSPORT_MATERIAL_COLUMN = 1,   //材料名称
            LABOR_RATE_COLUMN = 2,  //人工运价
            LABOR_TRANSPORT_COLUMN = 3, //人工运距
            CAR_RATE_COLUMN = 4,  //汽车运价
            CAR_TRANSPORT_COLUMN = 5, //汽车运距
            SHIP_RATE_COLUMN = 6,  //船舶运价
            SHIP_TRANSPORT_COLUMN = 7, //船舶运距
            TRACTOR_RATE_COLUMN = 8,  //拖拉机运价
            TRACTOR_TRANSPORT_COLUMN = 9,   //拖拉机运距
            CABLEWAY_RATE_COLUMN = 10,  //索道运价
            CABLEWAY_TRANSPORT_COLUMN = 11, //索道运距
            ULLAGE_RATE_COLUMN = 12,
            PACK_RATE_COLUMN = 13,
        }

        /// <summary>
        /// Project whose transport types are shown and changed in place; the constructor
        /// dereferences it through SetHiddenContent, so it has to be non-null at construction.
        /// </summary>
        ProjectEntity m_projectEntity = null;
        /// <summary>
        /// A single field serves both grids: BeforeEdit stores the cell's display text here and the
        /// AfterEdit that follows compares against it or restores it, then resets it to empty.
        /// </summary>
        private string m_strOldValue = string.Empty;//单元格修改前的值

        /// <summary>
        /// 构造函数
        /// </summary>
        public UserControlTransportParameterList(ProjectEntity projectEntity)
        {
            // Must run first, since every following line works on controls that
            // InitializeComponent creates.
            InitializeComponent();
            this.SetDoubleBuffered();
            m_projectEntity = projectEntity;

            C0FlexGridExtend.SetStyle(c1FlexGridSkyTransport);
            C0FlexGridExtend.SetStyle(c1FlexGridCableTransport);

            buttonSetting.Image = SystemPath.ImageList1616.Images["16-16-设置.png"];
            buttonClear.Image = SystemPath.ImageList1616.Images["16-16-删除.png"];

            // Row number and material name stay read-only at column level; the grid-level
            // AllowEditing flag set later by the permission handler is separate from these column
            // flags.
            c1FlexGridSkyTransport.Cols[0].AllowEditing = false;
            c1FlexGridSkyTransport.Cols[(int)COLUMNS.TRANSPORT_MATERIAL_COLUMN].AllowEditing = false;
            c1FlexGridSkyTransport.Cols[(int)COLUMNS.ULLAGE_RATE_COLUMN].AllowEditing = true;
            c1FlexGridCableTransport.Cols[0].AllowEditing = false;
            c1FlexGridCableTransport.Cols[(int)COLUMNS.TRANSPORT_MATERIAL_COLUMN].AllowEditing = false;
            c1FlexGridCableTransport.Cols[(int)COLUMNS.ULLAGE_RATE_COLUMN].AllowEditing = true;

            // Sorting is turned off because row order carries meaning: each row's UserData is its
            // entity and, in the tree layout, a child row belongs to the parent row above it.
            c1FlexGridSkyTransport.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            c1FlexGridCableTransport.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;

            // Decimal columns let the grid hold the decimal values written by the loaders and by
            // AfterEdit.
            SetDecimalColumns(c1FlexGridSkyTransport);
            SetDecimalColumns(c1FlexGridCableTransport);

            // Handlers for editing and collapsing are attached here rather than in the designer,
            // and RemoveEventBinding/AddEventBinding later detach and reattach this same set.
            AddEventBinding();

            // Reads m_projectEntity.BaseInfo, so it has to follow the assignment of
            // m_projectEntity above.
            SetHiddenContent();
        }

        /// <summary>
        /// 设置隐藏无用的控件和内容
        /// </summary>
        private void SetHiddenContent()
        {
            // Line-cost projects hide the tractor and cableway columns on both grids; all other
            // columns stay visible.
            if (m_projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)    //线路造价
            {
                c1FlexGridSkyTransport.Cols[(int)COLUMNS.TRACTOR_RATE_COLUMN].Visible = false;
                c1FlexGridSkyTransport.Cols[(int)COLUMNS.TRACTOR_TRANSPORT_COLUMN].Visible = false;
                c1FlexGridSkyTransport.Cols[(int)COLUMNS.CABLEWAY_RATE_COLUMN].Visible = false;
                c1FlexGridSkyTransport.Cols[(int)COLUMNS.CABLEWAY_TRANSPORT_COLUMN].Visible = false;

                c1FlexGridCableTransport.Cols[(int)COLUMNS.TRACTOR_RATE_COLUMN].Visible = false;
                c1FlexGridCableTransport.Cols[(int)COLUMNS.TRACTOR_TRANSPORT_COLUMN].Visible = false;
                c1FlexGridCableTransport.Cols[(int)COLUMNS.CABLEWAY_RATE_COLUMN].Visible = false;
                c1FlexGridCableTransport.Cols[(int)COLUMNS.CABLEWAY_TRANSPORT_COLUMN].Visible = false;
            }
            else if (m_projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN)  //技改大修
            {
                // Only the first tab stays for this software type; the cable grid remains a
                // control of the class and still receives any transport type whose name does not
                // match the first grid's names.
                c1DockingTabTransport.Controls.Remove(c1DockingTabPageCable);
                if (m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.IMP)
                {
                    // Only the tab caption changes for this project type; all columns remain
                    // visible.
                    c1DockingTabPageSky.Text = c1DockingTabPageSky.Text.Replace("架空", "技改");
                }
                else if (m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.MAIN)
                {
                    c1DockingTabPageSky.Text = c1DockingTabPageSky.Text.Replace("架空", "检修");
                    // This project type also hides car, ship, tractor and cableway columns,
                    // leaving labor, ullage and pack among the numeric columns.
                    c1FlexGridSkyTransport.Cols[(int)COLUMNS.CAR_RATE_COLUMN].Visible = false;
                    c1FlexGridSkyTransport.Cols[(int)COLUMNS.CAR_TRANSPORT_COLUMN].Visible = false;
                    c1FlexGridSkyTransport.Cols[(int)COLUMNS.SHIP_RATE_COLUMN].Visible = false;
                    c1FlexGridSkyTransport.Cols[(int)COLUMNS.SHIP_TRANSPORT_COLUMN].Visible = false;
                    c1FlexGridSkyTransport.Cols[(int)COLUMNS.TRACTOR_RATE_COLUMN].Visible = false;
                    c1FlexGridSkyTransport.Cols[(int)COLUMNS.TRACTOR_TRANSPORT_COLUMN].Visible = false;
                    c1FlexGridSkyTransport.Cols[(int)COLUMNS.CABLEWAY_RATE_COLUMN].Visible = false;
                    c1FlexGridSkyTransport.Cols[(int)COLUMNS.CABLEWAY_TRANSPORT_COLUMN].Visible = false;

                }
            }
        }

        /// <summary>
        /// 设置flexGrid的列数据类型
        /// </summary>
        /// <param name="flexGrid"></param>
        private void SetDecimalColumns(C1.Win.C1FlexGrid.C1FlexGrid flexGrid)
        {
            // All twelve numeric columns get the same decimal type; column 0 and the material name
            // column keep their designer settings.
            flexGrid.Cols[(int)COLUMNS.LABOR_RATE_COLUMN].DataType = typeof(Decimal);   //人工运价
            flexGrid.Cols[(int)COLUMNS.LABOR_TRANSPORT_COLUMN].DataType = typeof(Decimal);   //人工运距
            flexGrid.Cols[(int)COLUMNS.CAR_RATE_COLUMN].DataType = typeof(Decimal);   //汽车运价
            flexGrid.Cols[(int)COLUMNS.CAR_TRANSPORT_COLUMN].DataType = typeof(Decimal);   //汽车运距

            flexGrid.Cols[(int)COLUMNS.SHIP_RATE_COLUMN].DataType = typeof(Decimal);   //船舶运价
            flexGrid.Cols[(int)COLUMNS.SHIP_TRANSPORT_COLUMN].DataType = typeof(Decimal);   //船舶运距
            flexGrid.Cols[(int)COLUMNS.TRACTOR_RATE_COLUMN].DataType = typeof(Decimal);   //拖拉机运价
            flexGrid.Cols[(int)COLUMNS.TRACTOR_TRANSPORT_COLUMN].DataType = typeof(Decimal);   //拖拉机运距

            flexGrid.Cols[(int)COLUMNS.CABLEWAY_RATE_COLUMN].DataType = typeof(Decimal);   //索道运价
            flexGrid.Cols[(int)COLUMNS.CABLEWAY_TRANSPORT_COLUMN].DataType = typeof(Decimal);   //索道运距

            flexGrid.Cols[(int)COLUMNS.ULLAGE_RATE_COLUMN].DataType = typeof(Decimal);
            flexGrid.Cols[(int)COLUMNS.PACK_RATE_COLUMN].DataType = typeof(Decimal);
        }

        /// <summary>
        /// Also called directly by the batch-set and clear handlers to rebuild the grids. Software
        /// types other than the two checked leave the grids as they are. Each loader first cuts its
        /// target grid back to the header row, so if two transport types map to the same grid only
        /// the rows of the last one remain.
        /// </summary>
        void UserControlTransportParameterList_Load(object sender, EventArgs e)
        {
            if (m_projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN)
            {
                foreach (TransportTypeEntity transEntity in m_projectEntity.TransportTypeList)
                {
                    LoadFlexGrid(transEntity);
                }
            }
            else if (m_projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
            {
                foreach (TransportTypeEntity transEntity in m_projectEntity.TransportTypeList)
                {
                    LoadFlexGridTree(transEntity);
                }
            }
           

            // Permissions are applied again whenever visibility changes, and applied once right
            // now for the initial state.
            this.VisibleChanged += new EventHandler(UserControlTransportParameterList_Enter);
            UserControlTransportParameterList_Enter(null, null);
        }

        /// <summary>
        /// DisposeForm事件
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // After base handling, every handler attached by the designer, by Load and by
            // AddEventBinding is detached; any exception raised while detaching is swallowed.
            base.OnHandleDestroyed(e);
            try
            {
                buttonSetting.Click -= buttonSetting_Click;
                buttonClear.Click -= buttonClear_Click;
                this.Load -= UserControlTransportParameterList_Load;
                this.VisibleChanged -= UserControlTransportParameterList_Enter;
                c1FlexGridSkyTransport.BeforeEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGrid_BeforeEdit);
                c1FlexGridCableTransport.BeforeEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGrid_BeforeEdit);
                c1FlexGridSkyTransport.AfterEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGrid_AfterEdit);
                c1FlexGridCableTransport.AfterEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGrid_AfterEdit);
                c1FlexGridSkyTransport.AfterCollapse -= new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGrid_AfterCollapse);
                c1FlexGridCableTransport.AfterCollapse -= new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGrid_AfterCollapse);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Enter，根据权限设置是否可编辑
        /// </summary>
        void UserControlTransportParameterList_Enter(object sender, EventArgs e)
        {
            // Without a project there is nothing to decide, so the current enabled state is left
            // as is.
            if (m_projectEntity == null) return;
            // READ_WRITE enables the button bar and editing in both grids; any other authority
            // disables them.
            if (m_projectEntity.Password.Authority == PasswordEntity.PassWordAuthorityType.READ_WRITE)
            {
                flowLayoutPanel1.Enabled = true;

                c1FlexGridSkyTransport.AllowEditing = true;
                c1FlexGridCableTransport.AllowEditing = true;
            }
            else
            {
                flowLayoutPanel1.Enabled = false;

                c1FlexGridSkyTransport.AllowEditing = false;
                c1FlexGridCableTransport.AllowEditing = false;
            }

            // Checked after the authority test so it overrides it: a READ_WRITE user on a
            // settlement project that is not a new settlement project still gets a read-only view.
            if (m_projectEntity.BaseInfo.IsSettlement&&!m_projectEntity.BaseInfo.IsNewSettlementProject)  //判断是否是结算项目，不是新的项目才会禁用
            {
                flowLayoutPanel1.Enabled = false;

                c1FlexGridSkyTransport.AllowEditing = false;
                c1FlexGridCableTransport.AllowEditing = false;
            }
        }

        /// <summary>
        /// 加载TransportTypeEntity对象到FlexGrid中
        /// </summary>
        private void LoadFlexGrid(TransportTypeEntity entity)
        {
            //判断加载哪个grid
            C1.Win.C1FlexGrid.C1FlexGrid grid = null;
            // Transport types named "架空", "技改" or "检修" go to the first grid; every other name goes
            // to the cable grid.
            if (entity.Name.Equals("架空") || entity.Name.Equals("技改") || entity.Name.Equals("检修"))
            {
                grid = this.c1FlexGridSkyTransport;
            }
            else
            {
                grid = this.c1FlexGridCableTransport;
            }

            //加载TransportTypeEntity对象
            grid.Rows.Count = 1;
            // BeginUpdate and the EndUpdate at the end let the grid repaint once after all rows
            // are filled.
            grid.BeginUpdate();

            // After the reset to one header row, numbering starts at 1; for three items the rows
            // 1, 2 and 3 are filled, column 0 shows 1 to 3 and Rows.Count ends at 4.
            int rowIndex = grid.Rows.Count;
            foreach (TransportItemEntity itemEntity in entity.TransportItemList)
            {
                grid.Rows.Count++;
                // UserData links the row to its entity, and AfterEdit relies on it to write the
                // edited value back.
                grid.Rows[rowIndex].UserData = itemEntity;
                grid.Rows[rowIndex][0] = rowIndex;
                grid.Rows[rowIndex][(int)COLUMNS.TRANSPORT_MATERIAL_COLUMN] = itemEntity.Name;
                grid.Rows[rowIndex][(int)COLUMNS.LABOR_RATE_COLUMN] = itemEntity.LaborRate;
                grid.Rows[rowIndex][(int)COLUMNS.LABOR_TRANSPORT_COLUMN] = itemEntity.LaborDistance;
                grid.Rows[rowIndex][(int)COLUMNS.CAR_RATE_COLUMN] = itemEntity.CarRate;
                grid.Rows[rowIndex][(int)COLUMNS.CAR_TRANSPORT_COLUMN] = itemEntity.CarDistance;
                grid.Rows[rowIndex][(int)COLUMNS.SHIP_RATE_COLUMN] = itemEntity.ShipRate;
                grid.Rows[rowIndex][(int)COLUMNS.SHIP_TRANSPORT_COLUMN] = itemEntity.ShipDistance;
                grid.Rows[rowIndex][(int)COLUMNS.TRACTOR_RATE_COLUMN] = itemEntity.TractorRate;
                grid.Rows[rowIndex][(int)COLUMNS.TRACTOR_TRANSPORT_COLUMN] = itemEntity.TractorDistance;
                grid.Rows[rowIndex][(int)COLUMNS.CABLEWAY_RATE_COLUMN] = itemEntity.CablewayRate;
                grid.Rows[rowIndex][(int)COLUMNS.CABLEWAY_TRANSPORT_COLUMN] = itemEntity.CablewayDistance;
                grid.Rows[rowIndex][(int)COLUMNS.ULLAGE_RATE_COLUMN] = itemEntity.UllageRate;
                grid.Rows[rowIndex][(int)COLUMNS.PACK_RATE_COLUMN] = itemEntity.PackRate;

                rowIndex++;
            }
            grid.EndUpdate();
        }

        /// <summary>
        /// 加载TransportTypeEntity对象到FlexGrid中
        /// </summary>
        private void LoadFlexGridTree(TransportTypeEntity entity)
        {
            //判断加载哪个grid
            C1.Win.C1FlexGrid.C1FlexGrid grid = null;
            // Same grid choice by transport type name as in LoadFlexGrid.
            if (entity.Name.Equals("架空") || entity.Name.Equals("技改") || entity.Name.Equals("检修"))
            {
                grid = this.c1FlexGridSkyTransport;
            }
            else
            {
                grid = this.c1FlexGridCableTransport;
            }

            //加载TransportTypeEntity对象
            grid.Rows.Count = 1;

            // One counter numbers parent and child rows together, so column 0 shows a running
            // number across the whole tree.
            int rowIndex = grid.Rows.Count;

            // Tree symbols and lines are drawn in column 1, the material name column.
            grid.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.Symbols | C1.Win.C1FlexGrid.TreeStyleFlags.Lines;

            grid.Tree.Column = 1;

            grid.BeginUpdate();
            foreach (TransportItemExtendEntity extendEntity in entity.TransportItemExtendList)
            {
                // One level-0 parent row per extend group; it is read-only and gets no UserData,
                // so AfterEdit never finds an entity on it.
                C1.Win.C1FlexGrid.Row Row = grid.Rows.Add();

                Row.IsNode = true;
                Row.Node.Level = 0;
                Row[0] = rowIndex++;
                Row.AllowEditing = false;
  
                Row[(int)COLUMNS.TRANSPORT_MATERIAL_COLUMN] = extendEntity.Name;
                // rowIndex was just incremented, so rowIndex - 1 is this parent's grid row: the
                // first parent gets number 1, rowIndex becomes 2 and the open-tree image goes to
                // grid row 1 under the header.
                grid.SetCellImage(rowIndex - 1, 1, SystemPath.ImageList1514.Images["15-14-tree-open.gif"]);

                foreach (TransportItemEntity itemEntity in extendEntity.TransportItemList)
                {
                    // Level-1 child rows are editable and carry their TransportItemEntity, the
                    // same way the flat loader does.
                    C1.Win.C1FlexGrid.Row subRow = grid.Rows.Add();
                    subRow.IsNode = true;
                    subRow.Node.Level = 1;
                    subRow[0] = rowIndex++;
                    subRow.AllowEditing = true;
                    subRow.UserData = itemEntity;
                    subRow[(int)COLUMNS.TRANSPORT_MATERIAL_COLUMN] = itemEntity.Name;
                    subRow[(int)COLUMNS.TRANSPORT_MATERIAL_COLUMN] = itemEntity.Name;
                    subRow[(int)COLUMNS.LABOR_RATE_COLUMN] = itemEntity.LaborRate;
                    subRow[(int)COLUMNS.LABOR_TRANSPORT_COLUMN] = itemEntity.LaborDistance;
                    subRow[(int)COLUMNS.CAR_RATE_COLUMN] = itemEntity.CarRate;
                    subRow[(int)COLUMNS.CAR_TRANSPORT_COLUMN] = itemEntity.CarDistance;
                    subRow[(int)COLUMNS.SHIP_RATE_COLUMN] = itemEntity.ShipRate;
                    subRow[(int)COLUMNS.SHIP_TRANSPORT_COLUMN] = itemEntity.ShipDistance;
                    subRow[(int)COLUMNS.TRACTOR_RATE_COLUMN] = itemEntity.TractorRate;
                    subRow[(int)COLUMNS.TRACTOR_TRANSPORT_COLUMN] = itemEntity.TractorDistance;
                    subRow[(int)COLUMNS.CABLEWAY_RATE_COLUMN] = itemEntity.CablewayRate;
                    subRow[(int)COLUMNS.CABLEWAY_TRANSPORT_COLUMN] = itemEntity.CablewayDistance;
                    subRow[(int)COLUMNS.ULLAGE_RATE_COLUMN] = itemEntity.UllageRate;
                    subRow[(int)COLUMNS.PACK_RATE_COLUMN] = itemEntity.PackRate;
                }
            }
            grid.EndUpdate();
        }

        #region flexGrid 事件

        /// <summary>
        /// FlexGrid或者子树折叠后也改变对应图片
        /// </summary>
        void c1FlexGrid_AfterCollapse(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Handles both grids; it reads the node's current Expanded state, so it sets the open
            // or closed image to match whatever state the node is now in.
            C1.Win.C1FlexGrid.C1FlexGrid flexGrid = sender as C1.Win.C1FlexGrid.C1FlexGrid;
            if (null == flexGrid) return;

            // Negative row indices carry no node, so nothing is changed for them.
            if (e.Row < 0) return;

            if (flexGrid.Rows[e.Row].Node.Expanded)
            {
                flexGrid.SetCellImage(e.Row, 1, SystemPath.ImageList1514.Images["15-14-tree-open.gif"]);
            }
            else
            {
                flexGrid.SetCellImage(e.Row, 1, SystemPath.ImageList1514.Images["15-14-tree-close.gif"]);
            }
        }

        /// <summary>
        /// FlexGrid单元格编辑前
        /// </summary>
        void c1FlexGrid_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Row 0 is the header and is never tracked.
            if (e.Row <= 0) return;

            // The display text, not the raw cell value, is kept so that AfterEdit compares two
            // strings with the same formatting.
            C1.Win.C1FlexGrid.C1FlexGrid flexGrid = sender as C1.Win.C1FlexGrid.C1FlexGrid;

            //修改前的值
            m_strOldValue = flexGrid.GetDataDisplay(e.Row, e.Col);
        }

        /// <summary>
        /// flexGrid单元格编辑后事件
        /// </summary>
        void c1FlexGrid_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Header row edits are ignored.
            if (e.Row <= 0) return;

            C1.Win.C1FlexGrid.C1FlexGrid flexGrid = sender as C1.Win.C1FlexGrid.C1FlexGrid;

            // Parent tree rows have no entity, so an edit on them only shows a message and the
            // cell is not restored.
            TransportItemEntity item = flexGrid.Rows[e.Row].UserData as TransportItemEntity;
            if (null == item)
            {
                PopMessage.PopupMessage("请选中编辑列");
                return;
            }

            //修改后的值
            string strNewValue = flexGrid.GetDataDisplay(e.Row, e.Col);

            // An unchanged value exits without touching the entity or the project's edit flag.
            if (strNewValue.Equals(m_strOldValue))    //值没被修改过
            {
                m_strOldValue = string.Empty;
                return;
            }

            // Non-numeric text is replaced by the previous display text and the entity stays
            // unchanged.
            if (!StringExtend.IsNumeric(strNewValue))    //非法字符输入
            {
                PopMessage.PopupMessage("请输入数字");
                flexGrid.SetData(e.Row, e.Col,m_strOldValue);
                m_strOldValue = string.Empty;
                return;
            }

            bool bResult = true;
            decimal dNewValue = 0;
            // Labor, car, ship, ullage, tractor and cableway rates use CheckRange's default cap of
            // 100; distances and the pack rate use 1000. For example 150 is rejected in the car
            // rate column but accepted in the car distance column.
            if ((e.Col == (int)COLUMNS.LABOR_RATE_COLUMN) || (e.Col == (int)COLUMNS.CAR_RATE_COLUMN) || (e.Col == (int)COLUMNS.SHIP_RATE_COLUMN)
                || (e.Col == (int)COLUMNS.ULLAGE_RATE_COLUMN) || (e.Col == (int)COLUMNS.TRACTOR_RATE_COLUMN) || (e.Col == (int)COLUMNS.CABLEWAY_RATE_COLUMN))
            {
                bResult = CheckRange(strNewValue, out dNewValue);
            }

            else
            {
                bResult = CheckRange(strNewValue, out dNewValue, 1000);
            }

            // CheckRange has already shown its message; only the old text is put back.
            if (!bResult)
            {
                flexGrid.SetData(e.Row, e.Col, m_strOldValue);
                m_strOldValue = string.Empty;
                return;
            }

            // The cell gets the decimal CheckRange produced rather than the typed text.
            flexGrid.SetData(e.Row, e.Col, dNewValue);

            // Only the twelve numeric columns map to entity properties; any other column changes
            // nothing here.
            switch (e.Col)
            {
                case (int)COLUMNS.LABOR_RATE_COLUMN: item.LaborRate = dNewValue;        break;
                case (int)COLUMNS.LABOR_TRANSPORT_COLUMN: item.LaborDistance = dNewValue; break;
                case (int)COLUMNS.CAR_RATE_COLUMN: item.CarRate = dNewValue;     break;
                case (int)COLUMNS.CAR_TRANSPORT_COLUMN: item.CarDistance = dNewValue; break;
                case (int)COLUMNS.SHIP_RATE_COLUMN: item.ShipRate = dNewValue; break;
                case (int)COLUMNS.SHIP_TRANSPORT_COLUMN: item.ShipDistance = dNewValue; break;
                case (int)COLUMNS.TRACTOR_RATE_COLUMN: item.TractorRate = dNewValue; break;
                case (int)COLUMNS.TRACTOR_TRANSPORT_COLUMN: item.TractorDistance = dNewValue; break;
                case (int)COLUMNS.CABLEWAY_RATE_COLUMN: item.CablewayRate = dNewValue; break;
                case (int)COLUMNS.CABLEWAY_TRANSPORT_COLUMN: item.CablewayDistance = dNewValue; break;
                case (int)COLUMNS.ULLAGE_RATE_COLUMN: item.UllageRate = dNewValue; break;
                case (int)COLUMNS.PACK_RATE_COLUMN: item.PackRate = dNewValue; break;
            }
            // Marks the project as changed only after an accepted edit.
            m_projectEntity.IsEdit = true;
        }

        /// <summary>
        /// 检测输入范围
        /// </summary>
        private bool CheckRange(string strNewValue, out decimal dNewValue, decimal dMax = 100)
        {
            // The value is converted and rounded to two places before the range test, so the test
            // runs on the rounded number.
            bool bResult = true;
            dNewValue = CommonFunctions.ToDecimal(strNewValue).RoundAs(2);

            // Zero is always allowed; any other value must lie between 0.01 and dMax. With the
            // default cap, 0 and 100 pass, while 100.5 and -1 are rejected.
            if ((dNewValue > dMax || dNewValue < 0.01M) && dNewValue != 0)
            {
                PopMessage.PopupMessage("请勿输入小于0.01" + "或者大于" + dMax + "的数值！");
                bResult = false;
            }

            return bResult;
        }
        #endregion

        /// <summary>
        /// 批量设置按钮点击事件
        /// </summary>
        void buttonSetting_Click(object sender, EventArgs e)
        {
            // Anything but OK from the modal dialog leaves the project unchanged.
            FormBatchSetTransportParameter form = new FormBatchSetTransportParameter(m_projectEntity);
            if (DialogResult.OK != form.ShowDialog()) return;

            TransportTypeEntity transportTypeEntity = form.TransportType;
            // The name "全部" applies the dialog's values to every transport type in the project.
            if (transportTypeEntity.Name.Equals("全部"))
            {
                //遍历项目中的运输类型
                foreach (TransportTypeEntity displayType in m_projectEntity.TransportTypeList)
                {
                    ReplaceTransportType(displayType, transportTypeEntity);
                }
            }
            else
            {
                // Looked up by name; a missing type shows a message and nothing is changed or
                // reloaded.
                TransportTypeEntity projectTransType =
                    m_projectEntity.TransportTypeList[transportTypeEntity.Name];
                if (null == projectTransType)
                {
                    PopMessage.PopupMessage("找不到运输类型：" + transportTypeEntity.Name);
                    return;
                }

                ReplaceTransportType(projectTransType, transportTypeEntity);
            }

            // The grids are rebuilt from the changed entities while the grid handlers are
            // detached; detaching before reattaching keeps exactly one subscription of each
            // handler per grid.
            RemoveEventBinding();
            UserControlTransportParameterList_Load(null, null);
            AddEventBinding();

            m_projectEntity.IsEdit = true;
        }

        /// <summary>
        /// 替换运输类型
        /// </summary>
        private void ReplaceTransportType(TransportTypeEntity originalTransportType,TransportTypeEntity newTransportType)
        {
            // Only the first item of the dialog's transport type is used. If its name is "全部" its
            // values go to every flat item and every item in every extend group; otherwise they go
            // to the flat item with the same name and to all items of the extend group with that
            // name.
            TransportItemEntity newItemEntity = newTransportType.TransportItemList[0];  //单材一样，所以取一个新的运输单价即可
            if (newItemEntity.Name.Equals("全部"))
            {
                foreach (TransportItemEntity itemEntity in originalTransportType.TransportItemList)
                {
                    ReplaceTransportItem(newItemEntity, itemEntity);
                }

                foreach (TransportItemExtendEntity extendEntity in originalTransportType.TransportItemExtendList)
                {
                    foreach (TransportItemEntity itemEntity in extendEntity.TransportItemList)
                    {
                        ReplaceTransportItem(newItemEntity, itemEntity);
                    }
                }
            }
            else
            {
                // Find returns null when no flat item has this name, so that case is skipped.
                TransportItemEntity originalItemEntity = originalTransportType.TransportItemList.Find(p => p.Name.Equals(newItemEntity.Name));
                if (null != originalItemEntity)
                {
                    ReplaceTransportItem(newItemEntity, originalItemEntity);
                }

                // A group name match updates every child item in that group.
                TransportItemExtendEntity extendEntity = originalTransportType.TransportItemExtendList.Find(p =>
                    p.Name.Equals(newItemEntity.Name));
                if (null != extendEntity)
                {
                    foreach (TransportItemEntity itemEntity in extendEntity.TransportItemList)
                    {
                        ReplaceTransportItem(newItemEntity, itemEntity);
                    }
                }
            }
        }

        /// <summary>
        /// TransportItemEntity的值替换
        /// </summary>
        private void ReplaceTransportItem(TransportItemEntity srcEntity,TransportItemEntity dstEntity)
        {
            // A field is copied only when neither side is -1: a -1 in the source leaves the target
            // as it is, and a -1 in the target is never overwritten. UllageRate and PackRate are
            // not copied.
            if (srcEntity.LaborRate != -1 && dstEntity.LaborRate != -1) dstEntity.LaborRate = srcEntity.LaborRate;
            if (srcEntity.CarRate != -1 && dstEntity.CarRate != -1) dstEntity.CarRate = srcEntity.CarRate;
            if (srcEntity.ShipRate != -1 && dstEntity.ShipRate != -1) dstEntity.ShipRate = srcEntity.ShipRate;
            if (srcEntity.LaborDistance != -1 && dstEntity.LaborDistance != -1) dstEntity.LaborDistance = srcEntity.LaborDistance;
            if (srcEntity.CarDistance != -1 && dstEntity.CarDistance != -1) dstEntity.CarDistance = srcEntity.CarDistance;
            if (srcEntity.ShipDistance != -1 && dstEntity.ShipDistance != -1) dstEntity.ShipDistance = srcEntity.ShipDistance;
            if (srcEntity.TractorRate != -1 && dstEntity.TractorRate != -1) dstEntity.TractorRate = srcEntity.TractorRate;
            if (srcEntity.TractorDistance != -1 && dstEntity.TractorDistance != -1) dstEntity.TractorDistance = srcEntity.TractorDistance;
            if (srcEntity.CablewayRate != -1 && dstEntity.CablewayRate != -1) dstEntity.CablewayRate = srcEntity.CablewayRate;
            if (srcEntity.CablewayDistance != -1 && dstEntity.CablewayDistance != -1) dstEntity.CablewayDistance = srcEntity.CablewayDistance;
        }


        void buttonClear_Click(object sender, EventArgs e)
        {
            // Only an explicit Yes continues; any other answer returns without changes.
            DialogResult result = MessageBoxExtend.Show("确定要清空设置？", "清空设置", false);

            if (result != DialogResult.Yes) return;

            ClearTransportType();

            RemoveEventBinding();
            UserControlTransportParameterList_Load(null, null);
            AddEventBinding();

            m_projectEntity.IsEdit = true;
        }

        private void ClearTransportType()
        {
            // Projects of unknown software type are left untouched, although the grids are still
            // reloaded afterwards.
            if (m_projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.UNKNOW_TYPE) return;

            // Clears flat items and grouped items of every transport type, shown or not.
            foreach (TransportTypeEntity transportType in m_projectEntity.TransportTypeList)
            {
                foreach (TransportItemEntity item in transportType.TransportItemList)
                {
                    ClearTransportItem(item);
                }

                foreach (TransportItemExtendEntity extend in transportType.TransportItemExtendList)
                {
                    foreach (TransportItemEntity item in extend.TransportItemList)
                    {
                        ClearTransportItem(item);
                    }
                }
            }
        }

        private void ClearTransportItem(TransportItemEntity item)
        {
            // Each field that is not -1 becomes 0 and each -1 stays -1; for example LaborRate 5.2
            // becomes 0 while a CarRate of -1 stays -1. UllageRate and PackRate are not changed.
            item.LaborRate = item.LaborRate != -1 ? 0 : -1;
            item.CarRate = item.CarRate != -1 ? 0 : -1;
            item.ShipRate = item.ShipRate != -1 ? 0 : -1;

            item.LaborDistance = item.LaborDistance != -1 ? 0 : -1;
            item.CarDistance = item.CarDistance != -1 ? 0 : -1;
            item.ShipDistance = item.ShipDistance != -1 ? 0 : -1;

            item.TractorRate = item.TractorRate != -1 ? 0 : -1;
            item.TractorDistance = item.TractorDistance != -1 ? 0 : -1;
            item.CablewayRate = item.CablewayRate != -1 ? 0 : -1;
            item.CablewayDistance = item.CablewayDistance != -1 ? 0 : -1;
        }

        /// <summary>
        /// 解除事件绑定
        /// </summary>
        private void RemoveEventBinding()
        {
            // Must pair with AddEventBinding; removing a handler that is not attached has no
            // effect.
            c1FlexGridSkyTransport.BeforeEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGrid_BeforeEdit);
            c1FlexGridCableTransport.BeforeEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGrid_BeforeEdit);
            c1FlexGridSkyTransport.AfterEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGrid_AfterEdit);
            c1FlexGridCableTransport.AfterEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGrid_AfterEdit);
            c1FlexGridSkyTransport.AfterCollapse -= new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGrid_AfterCollapse);
            c1FlexGridCableTransport.AfterCollapse -= new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGrid_AfterCollapse);
        }

        /// <summary>
        /// 添加事件绑定
        /// </summary>
        private void AddEventBinding()
        {
            // Attaches one shared handler set to both grids, so each handler uses sender to find
            // the grid that raised the event.
            c1FlexGridSkyTransport.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGrid_BeforeEdit);
            c1FlexGridCableTransport.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGrid_BeforeEdit);
            c1FlexGridSkyTransport.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGrid_AfterEdit);
            c1FlexGridCableTransport.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGrid_AfterEdit);
            c1FlexGridSkyTransport.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGrid_AfterCollapse);
            c1FlexGridCableTransport.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGrid_AfterCollapse);
        }
    }
}
