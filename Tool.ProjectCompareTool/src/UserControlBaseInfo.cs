/*
 * Shows one side of a project comparison, the left or right project of a ProjectCompareDetail, in
 * three read-only grids: five base parameters, the labour adjustment rates, and a per-specialty
 * table of material and machine rates. Init and LoadProjectInfo load the control. Both pick the
 * project and fill the grids in order: base parameters, then labour rates, then the rate table.
 * Compare pairs two instances: it stores the other control and marks differing cells through one
 * CellTextCompare per grid. After pairing, scroll positions and the show/hide state of the two
 * sections are pushed to the partner so both sides stay aligned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using Model.ProjectModel;

namespace Tool.ProjectCompareTool
{
    /// <summary>
    /// 工程基本信息
    /// </summary>
    public partial class UserControlBaseInfo : UserControl, IScrobar
    {
        /// <summary>
        /// Chooses which project of the comparison this control shows: true reads leftProject and
        /// false reads rightProject, in both Init and LoadProjectInfo.
        /// </summary>
        private bool m_showLeft = true;                                     //显示左侧数据

        /// <summary>
        /// Held from the constructor so the Load handler can fill the grids; each later
        /// LoadProjectInfo call replaces it.
        /// </summary>
        private ProjectCompareDetail m_compareDetail = null;                //对比数据
        /// <summary>
        /// The paired control set by Compare, to which scroll and toggle events are forwarded;
        /// while it is null nothing is forwarded.
        /// </summary>
        private IScrobar m_scrobar = null;                                  //滚动条
        private ProjectEntity m_project = null;                             //工程对象
        private InitControl m_initControl = null;                           //初始化控件
        /// <summary>
        /// One object reused by every AfterScroll handler, whose tag and position are overwritten
        /// before it is passed on. Position replaces it with the object it receives, so after a
        /// scroll from a partner of this class both controls hold the same instance.
        /// </summary>
        private ScroBarPoint m_scroBarPoint = new ScroBarPoint();           //滚动条

        /// <summary>
        /// One comparer per grid, each built in the constructor with that grid's cell style and its
        /// key column names.
        /// </summary>
        private CellTextCompare m_projectInfocompare = null;                //Compare
        private CellTextCompare m_labourRatecompare = null;                 //Compare
        private CellTextCompare m_adjustRatecompare = null;                 //Compare

        /// <summary>
        /// column
        /// </summary>
        enum COLUMNS
        {
            /// <summary>
            /// Values are column indexes of c1FlexGridCofficentAdjust, used in InitProjectAdjust
            /// for merging and styling; column 0 holds the row number.
            /// </summary>
            SPECIALITY_COLUMN = 1,                   //专业
            PROJECTTYPE_COLUMN = 2,                   //工程类别
            STUFF_RATE_COLUMN = 3,                   //材料系数（%）
            MACHINE_RATE_COLUMN = 4,                   //机械系数（%）
        }

        /// <summary>
        /// 滚动条类型
        /// </summary>
        enum SCROBARENUMN
        {
            /// <summary>
            /// Tags which grid a ScroBarPoint came from so Position scrolls the matching grid;
            /// UNKONW matches no branch and scrolls nothing.
            /// </summary>
            BASEPARAM = 1,
            BASELABORRATE = 2,
            BASEADJUSTRATE = 3,
            UNKONW = 4
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="compareDetail"></param>
        /// <param name="showLeft"></param>
        public UserControlBaseInfo(ProjectCompareDetail compareDetail,bool showLeft = true)
        {
            // Must run first, because the grids used for the cell styles and the buttons given
            // images below are created here.
            InitializeComponent();
            // Only stored here; the grids are filled later, when the Load event calls Init.
            m_compareDetail = compareDetail;

            m_showLeft = showLeft;

            m_initControl = new InitControl();

            //颜色比较
            var cellStyle1 = new C1CellStyle(this.c0ProjectBaseParam);
            var cellStyle2 = new C1CellStyle(this.c0FlexGridLabour);
            var cellStyle3 = new C1CellStyle(this.c1FlexGridCofficentAdjust);
            // Both name/value comparers get this same list; "Name" matches the Name given to
            // column 1 in InitProjectBaseParam and LoadCofficentAdjust.
            List<string> bindingList1 = new List<string>();
            bindingList1.Add("Name");
            m_projectInfocompare = new CellTextCompare(bindingList1, cellStyle1);
            m_labourRatecompare = new CellTextCompare(bindingList1, cellStyle2);
            List<string> bindingList3 = new List<string>();
            // These strings must match the column Names set in InitProjectAdjust. That method
            // overwrites the designer's column 1 Name with "Specility", so a rename there has to
            // be made here too.
            bindingList3.Add("Specility");
            bindingList3.Add("ProjectType");
            m_adjustRatecompare = new CellTextCompare(bindingList3, cellStyle3);

            // Both sections start visible, so both buttons start with the hide icon, the same one
            // SetControlState uses for a visible section.
            this.btnAdjustRate.Image = SystemPath.ImageList1616.Images["16-16-隐藏.png"];
            this.buttonBaseParameter.Image = SystemPath.ImageList1616.Images["16-16-隐藏.png"];
        }

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControlBaseInfo_Load(object sender, EventArgs e)
        {
            // The detail passed to the constructor must not be null here, because Init reads its
            // leftProject or rightProject.
            Init(m_compareDetail);
        }

        /// <summary>
        /// 根据对比数据初始化。
        /// </summary>
        /// <param name="compareDetail"></param>
        private void Init(ProjectCompareDetail compareDetail)
        {
            // Same steps as LoadProjectInfo; this private copy is the one the Load event uses.
            m_compareDetail = compareDetail;

            //工程对象
            m_project = m_showLeft ? m_compareDetail.leftProject : m_compareDetail.rightProject;

            //工程列表
            InitProjectBaseParam(m_project);

            //系数调整Entity
            LoadCofficentAdjust(m_project);
        }

        /// <summary>
        /// LoadProjectInfo
        /// </summary>
        /// <param name="compareDetail"></param>
        public void LoadProjectInfo(ProjectCompareDetail compareDetail)
        {
            // Public entry for reloading new comparison data after load. It does not call Compare,
            // so the caller has to call Compare again to refresh the difference colours.
            m_compareDetail = compareDetail;

            //工程对象
            m_project = m_showLeft ? m_compareDetail.leftProject : m_compareDetail.rightProject;

            //工程对象
            InitProjectBaseParam(m_project);

            //系数调整Entity
            LoadCofficentAdjust(m_project);
        }

        /// <summary>
        /// 工程对象
        /// </summary>
        /// <param name="project"></param>
        private void InitProjectBaseParam(ProjectEntity project)
        {
            C0FlexGridExtend.SetStyle(this.c0ProjectBaseParam);

            // Keeps only header row 0, so a reload starts from an empty grid instead of appending
            // to the old rows.
            this.c0ProjectBaseParam.Rows.Count = 1;

            // Column 0 is the row-number column; column 1 holds the parameter name and column 2
            // its value.
            this.c0ProjectBaseParam.Cols.Count = 3;
            this.c0ProjectBaseParam.Cols[1].TextAlign = TextAlignEnum.LeftCenter;
            this.c0ProjectBaseParam.Cols[2].TextAlign = TextAlignEnum.LeftCenter;

            this.c0ProjectBaseParam.Cols[1].Caption = "名称";
            // "Name" is also the key the constructor gives m_projectInfocompare.
            this.c0ProjectBaseParam.Cols[1].Name = "Name";
            this.c0ProjectBaseParam.Cols[2].Caption = "值";
            this.c0ProjectBaseParam.Cols[2].Name = "Value";

            this.c0ProjectBaseParam.Cols[1].AllowEditing = false;
            this.c0ProjectBaseParam.Cols[2].AllowEditing = false;

            this.c0ProjectBaseParam.Cols[1].AllowSorting = false;
            this.c0ProjectBaseParam.Cols[2].AllowSorting = false;

            this.c0ProjectBaseParam.Cols[1].Width = 100;
            // The value column takes the grid width minus 200; at the designer width of 476 that
            // is 276 pixels.
            this.c0ProjectBaseParam.Cols[2].Width = this.c0ProjectBaseParam.Width - 200;

            // With a null project the grid keeps only its header row. The values are read from
            // m_project, which both callers set to this same project just before the call.
            if (null != project)
            {
                // BeginUpdate and EndUpdate bracket the five appends so the grid repaints once.
                this.c0ProjectBaseParam.BeginUpdate();

                // Each block adds one row and fills it: column 0 gets the running number 1 to 5,
                // column 1 the label and column 2 the value. After all five blocks, Rows.Count is
                // 6.
                this.c0ProjectBaseParam.Rows.Count = this.c0ProjectBaseParam.Rows.Count + 1;
                this.c0ProjectBaseParam[this.c0ProjectBaseParam.Rows.Count - 1, 0] = 1;
                this.c0ProjectBaseParam[this.c0ProjectBaseParam.Rows.Count - 1, 1] = "工程名称";
                this.c0ProjectBaseParam[this.c0ProjectBaseParam.Rows.Count - 1, 2] = m_project.BaseInfo.ProjectPropertyInfo.ProjectName;

                this.c0ProjectBaseParam.Rows.Count = this.c0ProjectBaseParam.Rows.Count + 1;
                this.c0ProjectBaseParam[this.c0ProjectBaseParam.Rows.Count - 1, 0] = 2;
                this.c0ProjectBaseParam[this.c0ProjectBaseParam.Rows.Count - 1, 1] = "工程税率(%)";
                // The tax rate is stored as text, while the three rates below are stored as the
                // values themselves.
                this.c0ProjectBaseParam[this.c0ProjectBaseParam.Rows.Count - 1, 2] = m_project.BaseInfo.TaxRate.ToString();

                this.c0ProjectBaseParam.Rows.Count = this.c0ProjectBaseParam.Rows.Count + 1;
                this.c0ProjectBaseParam[this.c0ProjectBaseParam.Rows.Count - 1, 0] = 3;
                this.c0ProjectBaseParam[this.c0ProjectBaseParam.Rows.Count - 1, 1] = "设备运杂费率(%)";
                this.c0ProjectBaseParam[this.c0ProjectBaseParam.Rows.Count - 1, 2] = m_project.BaseInfo.EquipmentTransportMixRate;

                this.c0ProjectBaseParam.Rows.Count = this.c0ProjectBaseParam.Rows.Count + 1;
                this.c0ProjectBaseParam[this.c0ProjectBaseParam.Rows.Count - 1, 0] = 4;
                this.c0ProjectBaseParam[this.c0ProjectBaseParam.Rows.Count - 1, 1] = "装材配送费率(%)";
                this.c0ProjectBaseParam[this.c0ProjectBaseParam.Rows.Count - 1, 2] = m_project.BaseInfo.MaterialTransportRate;

                this.c0ProjectBaseParam.Rows.Count = this.c0ProjectBaseParam.Rows.Count + 1;
                this.c0ProjectBaseParam[this.c0ProjectBaseParam.Rows.Count - 1, 0] = 5;
                this.c0ProjectBaseParam[this.c0ProjectBaseParam.Rows.Count - 1, 1] = "装材采保费率(%)";
                this.c0ProjectBaseParam[this.c0ProjectBaseParam.Rows.Count - 1, 2] = m_project.BaseInfo.MaterialCustodyRate;

                this.c0ProjectBaseParam.EndUpdate();
            }

            // Runs after filling so the rows just added are styled; it also runs when project is
            // null.
            m_initControl.SetCellStyle(this.c0ProjectBaseParam);
        }

        /// <summary>
        /// InitProjectAdjust
        /// </summary>
        /// <param name="project"></param>
        private void InitProjectAdjust(ProjectEntity project)
        {
            C0FlexGridExtend.SetStyle(this.c1FlexGridCofficentAdjust);

            //格式化格子
            this.c1FlexGridCofficentAdjust.Rows.Count = 1;
            // Five columns: row number, specialty, project type, material rate and machine rate,
            // matching the COLUMNS indexes.
            this.c1FlexGridCofficentAdjust.Cols.Count = 5;

            // Free merging on the grid, together with AllowMerging on columns 1 and 2 only, lets
            // equal neighbouring specialty and project-type cells join into one while the rate
            // columns stay separate.
            this.c1FlexGridCofficentAdjust.AllowMerging = AllowMergingEnum.Free;
            this.c1FlexGridCofficentAdjust.Rows[0].TextAlign = TextAlignEnum.LeftCenter;

            this.c1FlexGridCofficentAdjust.Cols[0].AllowEditing = false;

            // Overwrites the designer's Name for column 1; m_adjustRatecompare is keyed on this
            // exact string.
            this.c1FlexGridCofficentAdjust.Cols[1].Name = "Specility";
            this.c1FlexGridCofficentAdjust.Cols[1].AllowEditing = false;

            this.c1FlexGridCofficentAdjust.Cols[2].AllowEditing = false;
            this.c1FlexGridCofficentAdjust.Cols[2].Name = "ProjectType";

            this.c1FlexGridCofficentAdjust.Cols[3].AllowEditing = false;
            this.c1FlexGridCofficentAdjust.Cols[3].Name = "StuffRate";

            this.c1FlexGridCofficentAdjust.Cols[4].AllowEditing = false;
            this.c1FlexGridCofficentAdjust.Cols[4].Name = "MachineRate";

            this.c1FlexGridCofficentAdjust.Cols[(int)COLUMNS.SPECIALITY_COLUMN].AllowMerging = true;
            this.c1FlexGridCofficentAdjust.Cols[(int)COLUMNS.PROJECTTYPE_COLUMN].AllowMerging = true;

            this.c1FlexGridCofficentAdjust.AllowSorting = AllowSortingEnum.None;

            //样式
            if (!this.c1FlexGridCofficentAdjust.Styles.Contains("EditorAlign"))
            {
                CellStyle style = this.c1FlexGridCofficentAdjust.Styles.Add("EditorAlign");
                style.TextAlign = TextAlignEnum.LeftCenter;
                this.c1FlexGridCofficentAdjust.Cols[(int)COLUMNS.STUFF_RATE_COLUMN].Style = style;
                this.c1FlexGridCofficentAdjust.Cols[(int)COLUMNS.MACHINE_RATE_COLUMN].Style = style;
            }

            // With no project the table keeps only the header row set above.
            if (null != project)
            {
                // The rate table comes from the project's RateAdjustType, the same object
                // LoadCofficentAdjust reads the labour rates from.
                LoadAjustRate(project.RateAdjustType);
            }
        }

        /// <summary>
        /// 价差调整系数
        /// </summary>
        /// <param name="project"></param>
        private void LoadCofficentAdjust(ProjectEntity project)
        {
            // Formats the labour grid the way InitProjectBaseParam formats its grid, with "Name"
            // and "Value" columns.
            C0FlexGridExtend.SetStyle(c0FlexGridLabour);

            //格式化格子
            this.c0FlexGridLabour.Rows.Count = 1;
            this.c0FlexGridLabour.Cols.Count = 3;
            this.c0FlexGridLabour.Cols[1].TextAlign = TextAlignEnum.LeftCenter;
            this.c0FlexGridLabour.Cols[2].TextAlign = TextAlignEnum.LeftCenter;

            this.c0FlexGridLabour.Cols[1].Caption = "名称";
            this.c0FlexGridLabour.Cols[1].Name = "Name";
            this.c0FlexGridLabour.Cols[2].Caption = "值";
            this.c0FlexGridLabour.Cols[2].Name = "Value";

            this.c0FlexGridLabour.Cols[1].AllowEditing = false;
            this.c0FlexGridLabour.Cols[2].AllowEditing = false;

            this.c0FlexGridLabour.Cols[1].AllowSorting = false;
            this.c0FlexGridLabour.Cols[2].AllowSorting = false;

            this.c0FlexGridLabour.Cols[1].Width = 100;
            this.c0FlexGridLabour.Cols[2].Width = this.c0FlexGridLabour.Width - 200;

            if (null != project)
            {
                this.c0FlexGridLabour.BeginUpdate();

                // Adds the first data row up front. AddAdjustLabourRate writes into the current
                // last row and then appends the next one, so n names give 1 + n + 1 rows with an
                // empty last row. When no branch below matches, only this single empty row is
                // added.
                this.c0FlexGridLabour.Rows.Count = this.c0FlexGridLabour.Rows.Count + 1;

                List<string> typeList = new List<string>();

                // Read once and passed to AddAdjustLabourRate, which takes BuildLabor,
                // InstallLabor and BackoutLabor from it.
                RateAdjustTypeEntity adjustType = project.RateAdjustType;

                //建筑安装工程
                if (project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
                {
                    // PROJECT_EDE lists two names, giving the build and install labour rows.
                    typeList.Add("建筑");
                    typeList.Add("安装");
                    AddAdjustLabourRate(typeList, adjustType);
                }
                else if (project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN)
                {
                    //检修工程
                    if (project.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.MAIN)
                    {
                        // A single "检修" row, which AddAdjustLabourRate fills with InstallLabor.
                        typeList.Add("检修");
                        AddAdjustLabourRate(typeList, adjustType);
                    }
                    //配电网工程
                    else if (project.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.IMP)
                    {
                        //配电网建筑安装工程
                        if (project.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.SUBSTATION ||
                            project.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.COMMUNICATION)
                        {
                            // SUBSTATION and COMMUNICATION sub-types get three rows; the third,
                            // "拆除", shows BackoutLabor.
                            typeList.Add("建筑");
                            typeList.Add("安装");
                            typeList.Add("拆除");
                            AddAdjustLabourRate(typeList, adjustType);
                        }
                        //配电网架空电缆工程
                        else if (project.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.OVERHEADLINES ||
                            project.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.CABLES)
                        {
                            // Overhead lines and cables share this branch: the first row is "架空"
                            // or "电缆", both filled with InstallLabor, followed by a "拆除" row.
                            if (project.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.OVERHEADLINES)
                                typeList.Add("架空");
                            else
                                typeList.Add("电缆");
                            typeList.Add("拆除");
                            AddAdjustLabourRate(typeList, adjustType);
                        }
                    }
                }

                // Sits inside the null check, so it pairs only with a BeginUpdate that actually
                // ran.
                this.c0FlexGridLabour.EndUpdate();
            }

            //初始化价差调整系数
            InitProjectAdjust(project);

            // Both grids are styled only after both are filled, including the rate table just
            // filled by InitProjectAdjust.
            m_initControl.SetCellStyle(c0FlexGridLabour);
            m_initControl.SetCellStyle(c1FlexGridCofficentAdjust);

        }

        /// <summary>
        /// AddAdjustLabourRate
        /// </summary>
        /// <param name="typeList"></param>
        /// <param name="adjustType"></param>
        private void AddAdjustLabourRate(List<string> typeList, RateAdjustTypeEntity adjustType)
        {
            // i starts at 1 so it doubles as the 1-based row number written to column 0;
            // typeList[i - 1] is the matching name.
            for (int i = 1; i <= typeList.Count; i++)
            {
                string name = typeList[i - 1];
                // The row label is the name followed by the "人工系数(%)" suffix.
                string textName = name + "人工系数(%)";
                c0FlexGridLabour[c0FlexGridLabour.Rows.Count - 1, 0] = i;
                c0FlexGridLabour[c0FlexGridLabour.Rows.Count - 1, 1] = textName;

                // The value is chosen by substring, checked in this order: "建筑" takes BuildLabor;
                // "安装", "架空", "电缆" or "检修" take InstallLabor; "拆除" takes BackoutLabor. A name
                // matching none of these leaves column 2 empty.
                if (name.Contains("建筑"))
                {
                    c0FlexGridLabour[c0FlexGridLabour.Rows.Count - 1, 2] = adjustType.BuildLabor.ToString();
                }
                else if (name.Contains("安装") || name.Contains("架空") || name.Contains("电缆") || name.Contains("检修"))
                {
                    c0FlexGridLabour[c0FlexGridLabour.Rows.Count - 1, 2] = adjustType.InstallLabor.ToString();
                }
                else if (name.Contains("拆除"))
                {
                    c0FlexGridLabour[c0FlexGridLabour.Rows.Count - 1, 2] = adjustType.BackoutLabor.ToString();
                }
                // Appends the row the next name is written to. Example: three names on a grid of 2
                // rows fill rows 1 to 3 and end with Rows.Count 5, the last row empty.
                this.c0FlexGridLabour.Rows.Count = this.c0FlexGridLabour.Rows.Count + 1;
            }
        }

        /// <summary>
        /// LoadAjust
        /// </summary>
        /// <param name="rateAdjustTypeEntity"></param>
        void LoadAjustRate(RateAdjustTypeEntity rateAdjustTypeEntity)
        {
            // A null entity leaves the table with only the header row that InitProjectAdjust set.
            if (null == rateAdjustTypeEntity) return;
            this.c1FlexGridCofficentAdjust.BeginUpdate();
            // Resets to the header row so the table is rebuilt rather than appended to; index then
            // starts at 1, the first data row.
            c1FlexGridCofficentAdjust.Rows.Count = 1;
            int index = this.c1FlexGridCofficentAdjust.Rows.Count;

            // Each item gets one row, in list order. The row keeps the entity in UserData and
            // shows its index in column 0, so three items fill rows 1 to 3 numbered 1 to 3.
            foreach (RateAdjustEntity adjustEntity in rateAdjustTypeEntity.RateAdjustItemList)
            {
                this.c1FlexGridCofficentAdjust.Rows.Count = this.c1FlexGridCofficentAdjust.Rows.Count + 1;
                c1FlexGridCofficentAdjust.Rows[index].UserData = adjustEntity;
                this.c1FlexGridCofficentAdjust.Rows[index][0] = index;
                this.c1FlexGridCofficentAdjust.Rows[index][1] = adjustEntity.Speciality;
                this.c1FlexGridCofficentAdjust.Rows[index][2] = adjustEntity.ProjectType;
                this.c1FlexGridCofficentAdjust.Rows[index][3] = adjustEntity.StuffRate;
                this.c1FlexGridCofficentAdjust.Rows[index][4] = adjustEntity.MachineRate;
                index++;
            }
            // Column widths are fitted to the loaded text before EndUpdate repaints.
            this.c1FlexGridCofficentAdjust.AutoSizeCols();
            this.c1FlexGridCofficentAdjust.EndUpdate();
        }

        /// <summary>
        /// compare
        /// </summary>
        /// <param name="scrobar"></param>
        public void Compare(IScrobar scrobar)
        {
            // The partner is stored even when it is not a UserControlBaseInfo, so Position still
            // receives scroll points. Only this side's link is set; for scrolling and toggles to
            // flow back, Compare must also be called on the partner with this control.
            m_scrobar = scrobar;

            UserControlBaseInfo userControl = scrobar as UserControlBaseInfo;
            // Cell comparison needs the partner's grids, so it is skipped for other IScrobar
            // types.
            if (null == userControl) return;
            // Each pair of matching grids is compared by its own comparer, which carries this
            // side's cell style and key columns.
            m_projectInfocompare.Compare(c0ProjectBaseParam, userControl.c0ProjectBaseParam);
            m_labourRatecompare.Compare(c0FlexGridLabour, userControl.c0FlexGridLabour);
            m_adjustRatecompare.Compare(c1FlexGridCofficentAdjust, userControl.c1FlexGridCofficentAdjust);
        }

        /// <summary>
        /// 滚动条对比
        /// </summary>
        /// <param name="obj"></param>
        public void Position(Object obj)
        {
            // Takes over the sender's ScroBarPoint object; its tag decides which grid scrolls, and
            // UNKONW scrolls none.
            m_scroBarPoint = obj as ScroBarPoint;

            if (m_scroBarPoint.scrobarColumn == SCROBARENUMN.BASEPARAM)
            {
                this.c0ProjectBaseParam.ScrollPosition = m_scroBarPoint.point;
            }
            else if (m_scroBarPoint.scrobarColumn == SCROBARENUMN.BASEADJUSTRATE)
            {
                this.c1FlexGridCofficentAdjust.ScrollPosition = m_scroBarPoint.point;
            }
            else if (m_scroBarPoint.scrobarColumn == SCROBARENUMN.BASELABORRATE)
            {
                this.c0FlexGridLabour.ScrollPosition = m_scroBarPoint.point;
            }
        }

        /// <summary>
        /// 滚动条
        /// </summary>
        class ScroBarPoint
        {
            /// <summary>
            /// Stays UNKONW, which Position ignores, until an AfterScroll handler tags it.
            /// </summary>
            public SCROBARENUMN scrobarColumn = SCROBARENUMN.UNKONW;
            public Point point;
        }

        /// <summary>
        /// SizeChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControlBaseInfo_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 工程信息滚动条
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c0ProjectBaseParam_AfterScroll(object sender, RangeEventArgs e)
        {
            // Records this grid's scroll position, tags it as the base-parameter grid and hands it
            // to the partner. A partner of this class then scrolls its matching grid to the same
            // point; without a partner nothing is sent.
            Point point = this.c0ProjectBaseParam.ScrollPosition;
            m_scroBarPoint.scrobarColumn = SCROBARENUMN.BASEPARAM;
            m_scroBarPoint.point = point;
            if (null != m_scrobar)
            {
                m_scrobar.Position(m_scroBarPoint);
            }

        }

        /// <summary>
        /// 价差调整系数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c0FlexGridLabour_AfterScroll(object sender, RangeEventArgs e)
        {
            // Same as the base-parameter handler, but tagged BASELABORRATE so the partner scrolls
            // its labour grid.
            Point point = this.c0FlexGridLabour.ScrollPosition;
            m_scroBarPoint.scrobarColumn = SCROBARENUMN.BASELABORRATE;
            m_scroBarPoint.point = point;
            if (null != m_scrobar)
            {
                m_scrobar.Position(m_scroBarPoint);
            }
        }

        /// <summary>
        /// 价差调整系数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1FlexGridCofficentAdjust_AfterScroll(object sender, RangeEventArgs e)
        {
            // Same pattern, tagged BASEADJUSTRATE for the rate table.
            Point point = this.c1FlexGridCofficentAdjust.ScrollPosition;
            m_scroBarPoint.scrobarColumn = SCROBARENUMN.BASEADJUSTRATE;
            m_scroBarPoint.point = point;
            if (null != m_scrobar)
            {
                m_scrobar.Position(m_scroBarPoint);
            }
        }

        /// <summary>
        /// 工程基本参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void buttonBaseParameter_Click(object sender, EventArgs e)
        {
            // Toggles this side, then the partner, so both collapse or expand together. Each side
            // flips from its own current state, so the two stay in step only if they started in
            // step.
            SetBaseParameterButton();

            if (null != m_scrobar)
            {
                UserControlBaseInfo userControl = m_scrobar as UserControlBaseInfo;
                userControl.SetBaseParameterButton();
            }
        }

        /// <summary>
        /// SetBaseParameter
        /// </summary>
        public void SetBaseParameterButton()
        {
            // Flips visibility first, so SetControlState sees the new state when it sets the
            // height and icon.
            panelTop.Visible = !panelTop.Visible;

            SetControlState(panelTop, buttonBaseParameter, 150);
        }

        /// <summary>
        /// 价差调整系数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void btnAdjustRate_Click(object sender, EventArgs e)
        {
            // Same pairing as the base-parameter button, applied to the rate section.
            SetAdjustRateButton();

            if (null != m_scrobar)
            {
                UserControlBaseInfo userControl = m_scrobar as UserControlBaseInfo;
                userControl.SetAdjustRateButton();
            }
        }

        /// <summary>
        /// SetAdjustRate
        /// </summary>
        public void SetAdjustRateButton()
        {
            // Hides or shows the labour grid and the rate table together, since both sit in this
            // split container.
            splitContainerAdjustRate.Visible = !splitContainerAdjustRate.Visible;

            SetControlState(splitContainerAdjustRate, btnAdjustRate, 150);
        }

        /// <summary>
        /// SetControlState
        /// </summary>
        /// <param name="control"></param>
        /// <param name="btn"></param>
        /// <param name="height"></param>
        private void SetControlState(Control control, Button btn, int height)
        {
            // Nothing happens if either argument is null.
            if (control == null || null == btn) return;

            // A shown section is reset to the given height, 150 from both callers, and its button
            // gets the hide icon; a hidden section keeps its height and its button gets the show
            // icon.
            if (control.Visible)
            {
                control.Height = height;
                btn.Image = SystemPath.ImageList1616.Images["16-16-隐藏.png"];
            }
            else
            {
                btn.Image = SystemPath.ImageList1616.Images["16-16-显示.png"];
            }
        }
    }
}
