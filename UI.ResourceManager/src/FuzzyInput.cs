/*
 * Shows a popup lookup grid for fuzzy input. A keyword query fills a three-column grid with a
 * hidden GUID, a code and a name, and the grid is then placed on the caller's control at given
 * coordinates. FuzzyInputOperate runs the query on the calling thread and uses Invoke to run the
 * grid reset and refresh on the thread that owns parentUI. Double-click or Enter on a row looks up
 * the GUID in the m_dataList that the query filled, then passes that entity to the resource
 * manager control. Losing focus or HideMe hides the grid and raises QuantityAfterEdit with the
 * stored old value, unless m_focusMark shows the mouse is over the grid.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Base.BaseData;
using Base.CustomControls;
using Model.ResourceModel;
using System.Collections.Generic;
using System.Drawing;

namespace UI.ResourceManager
{
    /// <summary>
    /// Owns a single grid, created on the first InitFlexGrid call and reused and reparented for
    /// every lookup.
    /// </summary>
    public class FuzzyInput : IDisposable
    {
        #region 委托定义
        public delegate void AfterEdit(C1.Win.C1FlexGrid.RowColEventArgs e, object oldValue, bool isShowBaseRoot);

        /// <summary>
        /// Matches RefreshFlexGridData so it can be passed to Control.Invoke and run on the UI
        /// thread.
        /// </summary>
        private delegate void RefleshFlexGrid(DataTable dtTemp, System.Windows.Forms.Control parentUI, Coordinates coordinates);

        private delegate void InitFlexGridDelegate();
        #endregion

        #region 坐标类型
        public class Coordinates
        {
            private int m_Left;

            public int Left
            {
                get { return m_Left; }
                set { m_Left = value; }
            }

            private int m_Top;

            public int Top
            {
                get { return m_Top; }
                set { m_Top = value; }
            }
        }
        #endregion

        #region 事件
        public event AfterEdit QuantityAfterEdit;
        #endregion

        #region FlexGrid界面定义
        public const string GUID_COL = "GUID";
        public const string CODE_COL = "Code";
        public const string NAME_COL = "Name";
        #endregion

        #region 筛选框的有关坐标定义
        /// <summary>
        /// Vertical gap in pixels added below the edited cell when placing the popup.
        /// </summary>
        private const int OFFSET_DISTANCE = 0 + 20;
        #endregion
        #region 字段定义
        private UserControlResourceManager m_ucResourceSelect;
        private DefineEnum.QuantityType m_quantityType;
        public C0FlexGridExtend FlexGrid; 
        #endregion

        /// <summary>
        /// True while the mouse is over the grid, so HideMe leaves the grid open and
        /// FuzzyInputOperate clears it after each call.
        /// </summary>
        private bool m_focusMark = false;

        public bool FocusMark
        {
            get { return m_focusMark; }
            set { m_focusMark = value; }
        }

        /// <summary>
        /// Turned off during a double-click replacement so hiding the grid there does not also
        /// raise QuantityAfterEdit.
        /// </summary>
        public bool IsRaiseAfterEditEvent = true;

        /// <summary>
        /// FlexGrid中显示数据集合，Dictionary<string,List<T>>类型
        /// </summary>
        private object m_dataList = null;
        /// <summary>
        /// Value from before the edit, passed back through QuantityAfterEdit whenever the popup is
        /// dismissed.
        /// </summary>
        private string m_oldValue = "";

        /// <summary>
        /// 把构造函数单独不要放到FlexGrid_Init中，因为会导致调了几次就调用了几次构造函数
        /// </summary>
        public FuzzyInput()
        {
            m_focusMark = false;
            // Creates the grid here because the handlers below need an existing instance.
            InitFlexGrid();
            FlexGrid.Visible = false;
            FlexGrid.AllowEditing = false;

            // Removing each handler before adding it keeps every handler subscribed once.
            FlexGrid.GotFocus -= new EventHandler(FlexGrid_GotFocus);
            FlexGrid.GotFocus += new EventHandler(FlexGrid_GotFocus);

            FlexGrid.LostFocus -= new EventHandler(FlexGrid_LostFocus);
            FlexGrid.LostFocus += new EventHandler(FlexGrid_LostFocus);

            FlexGrid.MouseMove -= new MouseEventHandler(FlexGrid_MouseMove);
            FlexGrid.MouseMove += new MouseEventHandler(FlexGrid_MouseMove);

            FlexGrid.MouseLeave -= new EventHandler(FlexGrid_MouseLeave);
            FlexGrid.MouseLeave += new EventHandler(FlexGrid_MouseLeave);

            // Leave goes to the same handler as LostFocus, and the Visible check there stops a
            // second event when both fire.
            FlexGrid.Leave -= new EventHandler(FlexGrid_LostFocus);
            FlexGrid.Leave += new EventHandler(FlexGrid_LostFocus);

            FlexGrid.DoubleClick -= new EventHandler(FlexGrid_DoubleClick);
            FlexGrid.DoubleClick += new EventHandler(FlexGrid_DoubleClick);

            FlexGrid.KeyDown -= new KeyEventHandler(FlexGrid_KeyDown);
            FlexGrid.KeyDown += new KeyEventHandler(FlexGrid_KeyDown);
        }

        #region 函数
        /// <summary>
        /// 根据关键字进行数据库查询操作
        /// </summary>
        /// <param name="inputStr">肯定是非空字符串</param>
        /// <param name="ucResourceSelect">一定是UserControlResourceManager类型，以便进行后续的替换等操作</param>
        /// <param name="parentUI">针对用户控件BasicInfo（属性）,则为Splitter.SplitterPanel;针对用户控件ResourceSelect，则为C0FlexGridResourceSelect</param>
        public void FuzzyInputOperate(string strOldValue, string inputStr, InputType inputType, Control parentUI, Coordinates coordinates, DefineEnum.QuantityType quantityType, UserControlResourceManager ucResourceSelect)
        {
            RefleshFlexGrid myUI = new RefleshFlexGrid(RefreshFlexGridData);
            // Blank input runs RefreshFlexGridData with nulls, and its ShowData call hides the
            // grid, leaves it at height 0 and skips positioning.
            if (inputStr.Trim() == "")
            {
                parentUI.Invoke(myUI, new object[] { null, null, null });
                m_focusMark = false;
                return;
            }
            
            // Stored before the query because the double-click handler later reads the control and
            // quantity type.
            m_oldValue = strOldValue;
            m_ucResourceSelect = ucResourceSelect;
            m_quantityType = quantityType;

            InitFlexGridDelegate myInitFlexGrid = new InitFlexGridDelegate(InitFlexGrid);

            ResourceQuery resourceQuery = new ResourceQuery();
            // m_dataList is passed by ref, so the query can replace it, and GetEntityFromGuid
            // later resolves GUIDs against it.
            DataTable dtTemp = resourceQuery.GetResourceDataByKeyWord(inputStr, quantityType, ucResourceSelect, inputType, ref  m_dataList);

            // The two Invoke calls run in order: first hide and clear the old rows, then fill and
            // place the grid.
            parentUI.Invoke(myInitFlexGrid);
            parentUI.Invoke(myUI, new object[] { dtTemp, parentUI, coordinates });
            m_focusMark = false;
        }
        //刷新FlexGrid数据，以及设置FlexGrid的位置
        public void RefreshFlexGridData(DataTable dtTemp, System.Windows.Forms.Control parentUI, Coordinates coordinates)
        {
            ShowData(dtTemp);
            // A non-null but empty table is still positioned and shown, only with height 0.
            if (dtTemp != null)
            {
                SetFlexGridPos(parentUI, coordinates);
            }
        }

        public void SetFlexGridPos(System.Windows.Forms.Control parentUI, Coordinates coordinates)
        {
            // Reparenting moves the one shared grid into whichever control asked for the lookup.
            FlexGrid.Parent = parentUI;
            FlexGrid.Dock = DockStyle.None;
            FlexGrid.Visible = true;
            FlexGrid.Left = coordinates.Left;
            FlexGrid.Top = coordinates.Top;
            FlexGrid.BringToFront();
        }

        /// <summary>
        /// 从一般的FlexGrid中获取坐标位置
        /// </summary>
        public Coordinates GetCoordinatesFromFlexGrid(C1.Win.C1FlexGrid.C1FlexGrid tempFlexGrid, int iRow, int iCol)
        {
            Coordinates coordinates = new Coordinates();
            coordinates.Left = tempFlexGrid.Left;
            coordinates.Top = tempFlexGrid.Top;

            // For an out-of-range cell the grid's own top-left corner is returned.
            if (iRow < 0 || iRow >= tempFlexGrid.Rows.Count || iCol < 0 || iCol >= tempFlexGrid.Cols.Count)
            {
                return coordinates;
            }

            Rectangle rect = tempFlexGrid.GetCellRect(iRow, iCol);

            coordinates.Left = rect.Left;
            // Example: a cell at Top 40 in a row 20 high gives 40 + 20 + 20 = 80.
            coordinates.Top = rect.Top + tempFlexGrid.Rows[iRow].Height + OFFSET_DISTANCE;
            return coordinates;
        }
        #endregion

        #region 控件事件
        private void FlexGrid_GotFocus(object sender, EventArgs e)
        {

        }
        private void FlexGrid_LostFocus(object sender, EventArgs e)
        {
            // An already hidden grid does nothing, so a Leave after a LostFocus raises no second
            // event.
            if (!FlexGrid.Visible)
            {
            }
            else
            {
                m_focusMark = false;
                FlexGrid.Visible = false;
                if (IsRaiseAfterEditEvent)
                {
                    QuantityAfterEdit(null, m_oldValue, false);
                }
            }
        }

        private void FlexGrid_MouseMove(object sender, MouseEventArgs e)
        {
            m_focusMark = true;
        }
        private void FlexGrid_MouseLeave(object sender, EventArgs e)
        {
            m_focusMark = false;
        }

        private void FlexGrid_DoubleClick(object sender, EventArgs e)
        {
            //所选择行的序号
            int iRow = FlexGrid.Row;
            // Row 0 is the fixed row, hidden in InitFlexGrid, so a current row below Rows.Fixed is
            // not data and is ignored.
            if (iRow < FlexGrid.Rows.Fixed)
            {
                return;
            }
            // The GUID comes from the hidden first column and is resolved against the data list of
            // the last query.
            string strGUID = FlexGrid.GetDataDisplay(iRow, GUID_COL);
            object InputEntity = GetEntityFromGuid(strGUID, m_quantityType);
            if (InputEntity == null)
            {
                return;
            }
            // m_focusMark is cleared before HideMe so the grid really hides, and the flag stops
            // the after-edit event for this path.
            IsRaiseAfterEditEvent = false;
            //用该实体对象替换原来的资源
            if (m_ucResourceSelect != null)
            {
                m_ucResourceSelect.FuzzyInputReplace(InputEntity, m_quantityType);
            }
            m_focusMark = false;
            HideMe();
            IsRaiseAfterEditEvent = true;
        }

        private void FlexGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter reuses the double-click path on the current row and marks the key handled.
            if (e.KeyData == Keys.Enter)
            {
                FlexGrid_DoubleClick(null, null);
                e.Handled = true;
            }
        }

        #endregion

        #region FlexGrid
        //初始化FlexGrid
        public void InitFlexGrid()
        {
            // The first call builds the layout: a hidden GUID column, a 100-pixel Code column and
            // a Name column that stretches to the right.
            if (FlexGrid == null)
            {
                FlexGrid = new C0FlexGridExtend();
                FlexGrid.Dock = DockStyle.None;
                C0FlexGridExtend.SetStyle(FlexGrid);
                FlexGrid.Width = 600;
                FlexGrid.Cols.Count = 3;
                FlexGrid.Cols.Fixed = 0;
                FlexGrid.Cols[0].Name = GUID_COL;
				FlexGrid.Cols[1].Width = 100;
				FlexGrid.Cols[0].Visible=false;
				FlexGrid.Cols[1].Name = CODE_COL;
				FlexGrid.Cols[1].Caption = "编号";
				FlexGrid.Cols[2].Name = NAME_COL;
				FlexGrid.Cols[2].Caption = "名称";
				FlexGrid.ExtendLastCol = true;
				FlexGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
				FlexGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
				// Hiding the fixed header row makes data rows appear from the top of the popup.
				FlexGrid.Rows[0].Visible = false;

            }
            else
            {
                FlexGrid.Visible = false;
                // Later calls keep only the fixed rows, which drops the previous results.
                FlexGrid.Rows.Count = FlexGrid.Rows.Fixed;
            }
        }

        public void HideMe()
        {
            if (!FlexGrid.Visible)
                return;
            // While the mouse is over the grid, the request is ignored and the popup stays open.
            if (!m_focusMark)
            {
                FlexGrid.Visible = false;
                if (IsRaiseAfterEditEvent)
                {
                    QuantityAfterEdit(null, m_oldValue, false);
                }
            }
        }

        //FlexGrid中显示数据
        private void ShowData(DataTable dtTemp)
        {
            InitFlexGrid();

            // With no rows the grid keeps zero height, so nothing is visible even if it is shown.
            if (dtTemp == null || dtTemp.Rows.Count == 0)
            {
                FlexGrid.Height = 0;
            }
            else
            {
                // Data rows start just after the fixed rows, so table row i goes to grid row i +
                // Rows.Fixed.
                int iTopIndex = FlexGrid.Rows.Fixed;
                FlexGrid.Rows.Count = iTopIndex + dtTemp.Rows.Count;

                for (int i = 0; i < dtTemp.Rows.Count; i++)
                {
                    C0FlexGridExtend.ShowFlexRow(dtTemp, FlexGrid, i + iTopIndex, i);
                }
                // A temporary extra row is added so its Top gives the bottom edge of the last data
                // row, and 3 pixels are added for the height. The row is then removed.
                FlexGrid.Rows.Count = FlexGrid.Rows.Count + 1;
                FlexGrid.Height = FlexGrid.Rows[FlexGrid.Rows.Count - 1].Top + 3;
                FlexGrid.Rows.Count = FlexGrid.Rows.Count - 1;
            }
        }
        
        #endregion
        public void Dispose()
        {
            // Only drops the reference to the resource manager control, and the grid itself is not
            // disposed here.
            m_ucResourceSelect = null;
            return;
        }
        #region 根据GUID获得其他页面的实体对象
        public object GetEntityFromGuid(string strGUID, DefineEnum.QuantityType quantityType)
        {
            // Searches the data list stored by the most recent FuzzyInputOperate query, using the
            // given quantity type.
            return ResourceQuery.searchEntity(strGUID, m_dataList, quantityType);
        }
        #endregion
    }
}
