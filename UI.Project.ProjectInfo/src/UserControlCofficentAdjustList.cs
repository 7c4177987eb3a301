/*
 * Shows and edits one rate-adjustment set: three labour percentages (build, install, backout), a
 * document-number text, and a grid of per-item material and machine rates. The constructor that
 * takes a RateAdjustTypeEntity leaves the project field null (tool mode); the constructor that
 * takes a ProjectEntity binds to that project and shows the import and export buttons. On Load,
 * LoadCofficentAdjust fills the controls and decides which boxes are visible, AddEventBinding
 * attaches the edit handlers, and the permission check runs. Every edit handler writes straight
 * into m_rateAdjustTypeEntity and raises Modified, the project's IsEdit, or both. Import replaces
 * the project's RateAdjustType and goes back through ReloadCofficentAdjust.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;

using Base.BaseSetting;
using Base.CustomControls;
using Model.ProjectModel;
using Base.BaseData;
using System.IO;
using Model.ResourceModel;

namespace UI.Project.ProjectInfo
{
    public partial class UserControlCofficentAdjustList : BaseUserControl
    {
        /// <summary>
        /// Decides whether the voltage-level column is visible. Initialize applies it once; nothing
        /// else reads it.
        /// </summary>
        private bool m_bDisplayVoltageLevel = false;
        /// <summary>
        /// The set being edited. When it is null the control is in template mode: every edit
        /// handler returns at once, and LoadCofficentAdjust shows zeros and blank rows.
        /// </summary>
        private RateAdjustTypeEntity m_rateAdjustTypeEntity;
        /// <summary>
        /// Only the project constructor sets this. When it is non-null, the permission checks,
        /// import and export become active, and edits also set the project's IsEdit flag.
        /// </summary>
        private ProjectEntity m_projectEntity = null;
        /// <summary>
        /// Display text captured by BeforeEdit so that AfterEdit can compare against it or put it
        /// back. Every AfterEdit path that reaches a decision clears it.
        /// </summary>
        private string m_strOldValue;

        /// <summary>
        /// Grid and labour-box edits set this to true. A non-template LoadCofficentAdjust resets it
        /// to false. Document-number edits set it only in tool mode.
        /// </summary>
        public bool Modified { get; set; }//系数表是否已经被修改

        /// <summary>
        /// Returns whichever set was last assigned by Initialize or ReloadCofficentAdjust. After an
        /// import that is the project's newly loaded set.
        /// </summary>
        public RateAdjustTypeEntity RateAdjustTypeEntity
        {
            get { return m_rateAdjustTypeEntity; }
        }

        /// <summary>
        /// Grid column indexes. Column 0 holds the 1-based row number. LoadCofficentAdjust writes
        /// to columns 1 to 5 by literal index, so changing these values means changing those lines
        /// too.
        /// </summary>
        private enum COLUMNS
        {
            SPECIALITY_COLUMN = 1,
            PROJECTTYPE_COLUMN,
            VOLTAGELEVEL_COLUMN,
            STUFF_RATE_COLUMN,
            MACHINE_RATE_COLUMN
        };

        /// <summary>
        /// Tool-mode constructor. isEditable only affects the build and install boxes. The import
        /// and export buttons stay hidden as the designer left them, and no VisibleChanged
        /// permission handler is attached.
        /// </summary>
        public UserControlCofficentAdjustList(RateAdjustTypeEntity rateAdjustTypeEntity, bool bDisplayVoltageLevel,
            bool isEditable = true)
        {
            InitializeComponent();
            this.SetDoubleBuffered();

            // This must run after InitializeComponent, because it configures the grid and text
            // boxes that the designer creates.
            Initialize(rateAdjustTypeEntity, bDisplayVoltageLevel);
            textBoxBuild.Enabled = isEditable;
            textBoxInstall.Enabled = isEditable;
        }

        public UserControlCofficentAdjustList(ProjectEntity project)
        {
            InitializeComponent();
            this.SetDoubleBuffered();
            // The button images are looked up by key in a shared 16x16 image list.
            c1ButtonImport.Image = SystemPath.ImageList1616.Images["16-16-导入.png"];
            c1ButtonExport.Image = SystemPath.ImageList1616.Images["16-16-导出.png"];
            c1ButtonImport.Visible = c1ButtonExport.Visible = true;

            // Project mode always hides the voltage-level column. Initialize does not read
            // m_projectEntity, so assigning it on the next line is still in time for Load.
            Initialize(project.RateAdjustType, false);
            m_projectEntity = project;
            // Permissions are re-applied every time visibility changes, whether the control is
            // shown or hidden. They are not applied on focus.
            this.VisibleChanged += UserControlCofficentAdjustList_Enter;
        }

        /// <summary>
        /// Turns editing of all inputs and the grid on or off in two passes. The first pass uses
        /// the project's password authority. The second locks everything for settlement projects
        /// that are not new settlement projects.
        /// </summary>
        void UserControlCofficentAdjustList_Enter(object sender, EventArgs e)
        {
            // In tool mode nothing is changed, so the enabled state set by the constructor stands.
            if (null == m_projectEntity)
                return;
            //无工改锁不允许修改
            if (m_projectEntity.Password.Authority != PasswordEntity.PassWordAuthorityType.READ_WRITE)
            {
                textBoxBuild.Enabled = false;
                textBoxInstall.Enabled = false;
                textBoxBackout.Enabled = false;
                textBoxFileAccordContent.Enabled = false;
                c1ButtonImport.Enabled = false;
                c1ButtonExport.Enabled = false;
                c1FlexGridCofficentAdjust.AllowEditing = false;
            }
            else//有工改锁允许修改
            {
                textBoxBuild.Enabled = true;
                textBoxInstall.Enabled = true;
                textBoxBackout.Enabled = true;
                textBoxFileAccordContent.Enabled = true;
                c1ButtonImport.Enabled = true;
                c1ButtonExport.Enabled = true;
                c1FlexGridCofficentAdjust.AllowEditing = true;
            }

            //非新结算的结算工程也不允许修改
            if (true == m_projectEntity.BaseInfo.IsSettlement && false == m_projectEntity.BaseInfo.IsNewSettlementProject)
            {
                // This block runs after the authority block on purpose. A settlement project that
                // is not a new settlement is locked even when the authority is READ_WRITE.
                textBoxBuild.Enabled = false;
                textBoxInstall.Enabled = false;
                textBoxBackout.Enabled = false;
                textBoxFileAccordContent.Enabled = false;
                c1ButtonImport.Enabled = false;
                c1ButtonExport.Enabled = false;
                c1FlexGridCofficentAdjust.AllowEditing = false;
            }
        }

        /// <summary>
        /// Stores the set and the voltage flag, then styles the grid. Columns 0 to 3 are made
        /// read-only, so users can edit only the material column (4) and the machine column (5);
        /// AfterEdit's switch depends on that.
        /// </summary>
        private void Initialize(RateAdjustTypeEntity rateAdjustTypeEntity, bool bDisplayVoltageLevel)
        {
            m_rateAdjustTypeEntity = rateAdjustTypeEntity;
            m_bDisplayVoltageLevel = bDisplayVoltageLevel;

            C0FlexGridExtend.SetStyle(c1FlexGridCofficentAdjust);
            // Free merging together with per-column AllowMerging joins runs of equal adjacent
            // cells, but only in the speciality and project-type columns.
            c1FlexGridCofficentAdjust.AllowMerging = AllowMergingEnum.Free;
            c1FlexGridCofficentAdjust.Rows[0].TextAlign = TextAlignEnum.LeftCenter;

            c1FlexGridCofficentAdjust.Cols[0].AllowEditing = false;
            c1FlexGridCofficentAdjust.Cols[(int)COLUMNS.SPECIALITY_COLUMN].AllowEditing = false;
            c1FlexGridCofficentAdjust.Cols[(int)COLUMNS.PROJECTTYPE_COLUMN].AllowEditing = false;
            c1FlexGridCofficentAdjust.Cols[(int)COLUMNS.VOLTAGELEVEL_COLUMN].AllowEditing = false;

            c1FlexGridCofficentAdjust.Cols[(int)COLUMNS.SPECIALITY_COLUMN].AllowMerging = true;
            c1FlexGridCofficentAdjust.Cols[(int)COLUMNS.PROJECTTYPE_COLUMN].AllowMerging = true;
            // Sorting is turned off so that row order keeps matching the order of
            // RateAdjustItemList and the row-number column.
            c1FlexGridCofficentAdjust.AllowSorting = AllowSortingEnum.None;

            c1FlexGridCofficentAdjust.Cols[(int)COLUMNS.VOLTAGELEVEL_COLUMN].Visible = m_bDisplayVoltageLevel;

            // The named style is created and assigned to the two rate columns only when the grid
            // does not already contain it. This avoids adding a style with a duplicate name.
            if (!c1FlexGridCofficentAdjust.Styles.Contains("EditorAlign"))
            {
                CellStyle style = c1FlexGridCofficentAdjust.Styles.Add("EditorAlign");
                style.TextAlign = TextAlignEnum.LeftCenter;
                c1FlexGridCofficentAdjust.Cols[(int)COLUMNS.STUFF_RATE_COLUMN].Style = style;
                c1FlexGridCofficentAdjust.Cols[(int)COLUMNS.MACHINE_RATE_COLUMN].Style = style;
            }

            // The shared ControlUntils key filter is attached once per construction and detached
            // again in OnHandleDestroyed.
            textBoxBuild.KeyPress += ControlUntils.InputOnlyNumberNoMinus;
            textBoxInstall.KeyPress += ControlUntils.InputOnlyNumberNoMinus;
            textBoxBackout.KeyPress += ControlUntils.InputOnlyNumberNoMinus;
        }

        /// <summary>
        /// Detaches the event handlers after the base teardown. Any exception thrown while
        /// detaching is swallowed, so destruction always completes.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            try
            {
                c1ButtonExport.Click -= c1ButtonExport_Click;
                c1ButtonImport.Click -= c1ButtonImport_Click;

                c1FlexGridCofficentAdjust.BeforeEdit -= c1FlexGridCofficentAdjust_BeforeEdit;
                c1FlexGridCofficentAdjust.AfterEdit -= c1FlexGridCofficentAdjust_AfterEdit;

                this.Load -= UserControlCofficentAdjustList_Load;
                this.VisibleChanged -= UserControlCofficentAdjustList_Enter;
                textBoxBuild.KeyPress -= ControlUntils.InputOnlyNumberNoMinus;
                textBoxInstall.KeyPress -= ControlUntils.InputOnlyNumberNoMinus;
                textBoxBackout.KeyPress -= ControlUntils.InputOnlyNumberNoMinus;

                c1FlexGridCofficentAdjust.BeforeEdit -= c1FlexGridCofficentAdjust_BeforeEdit;
                c1FlexGridCofficentAdjust.AfterEdit -= c1FlexGridCofficentAdjust_AfterEdit;

                textBoxBuild.TextChanged -= textBox_TextChanged;
                textBoxInstall.TextChanged -= textBox_TextChanged;
                textBoxBackout.TextChanged -= textBox_TextChanged;
                textBoxBuild.Leave -= textBox_Leave;
                textBoxInstall.Leave -= textBox_Leave;
                textBoxBackout.Leave -= textBox_Leave;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Each call goes through AddEventBinding, which unhooks the grid and text-box handlers
        /// before hooking them, so repeated calls keep one subscription each. The grid
        /// handlers wired in the designer are unhooked the same way, so each runs once per edit.
        /// </summary>
        public void ReloadCofficentAdjust(RateAdjustTypeEntity rateAdjustTypeEntity)
        {
            // The field must be assigned first, because LoadCofficentAdjust reads
            // m_rateAdjustTypeEntity rather than taking a parameter.
            m_rateAdjustTypeEntity = rateAdjustTypeEntity;
            LoadCofficentAdjust();
            AddEventBinding();
        }

        /// <summary>
        /// On first load the controls are filled before AddEventBinding attaches the text-box
        /// handlers. The permission handler is then called directly; it ignores its sender and
        /// event arguments, so nulls are fine.
        /// </summary>
        private void UserControlCofficentAdjustList_Load(object sender, EventArgs e)
        {
            LoadCofficentAdjust();
            AddEventBinding();
            UserControlCofficentAdjustList_Enter(null, null);
        }

        /// <summary>
        /// 添加事件绑定
        /// </summary>
        private void AddEventBinding()
        {
            // Removing a handler that is not attached does nothing, so this detach pass is
            // harmless on the first call.
            c1FlexGridCofficentAdjust.BeforeEdit -= c1FlexGridCofficentAdjust_BeforeEdit;
            c1FlexGridCofficentAdjust.AfterEdit -= c1FlexGridCofficentAdjust_AfterEdit;
            textBoxBuild.TextChanged -= textBox_TextChanged;
            textBoxInstall.TextChanged -= textBox_TextChanged;
            textBoxBackout.TextChanged -= textBox_TextChanged;
            textBoxBuild.Leave -= textBox_Leave;
            textBoxInstall.Leave -= textBox_Leave;
            textBoxBackout.Leave -= textBox_Leave;
            textBoxFileAccordContent.TextChanged -= textBoxFileAccordContent_TextChanged;
            textBoxFileAccordContent.Leave -= textBoxFileAccordContent_Leave;

            c1FlexGridCofficentAdjust.BeforeEdit += c1FlexGridCofficentAdjust_BeforeEdit;
            c1FlexGridCofficentAdjust.AfterEdit += c1FlexGridCofficentAdjust_AfterEdit;

            textBoxBuild.TextChanged += textBox_TextChanged;
            textBoxInstall.TextChanged += textBox_TextChanged;
            textBoxBackout.TextChanged += textBox_TextChanged;
            textBoxBuild.Leave += textBox_Leave;
            textBoxInstall.Leave += textBox_Leave;
            textBoxBackout.Leave += textBox_Leave;
            textBoxFileAccordContent.TextChanged += textBoxFileAccordContent_TextChanged;
            textBoxFileAccordContent.Leave += textBoxFileAccordContent_Leave;
        }

        /// <summary>
        /// Fills the labour boxes, the document number and the grid from m_rateAdjustTypeEntity. In
        /// project mode, box visibility and labels depend on the soft type, the project type and
        /// the sub-type. In tool mode, the build box appears only when BuildLabor is non-zero.
        /// </summary>
        private void LoadCofficentAdjust()
        {
            if (null == m_rateAdjustTypeEntity)//模板
            {
                // Template mode. It shows zeros, hides the document-number and backout inputs, and
                // does not touch Modified.
                textBoxInstall.Value = "0";
                textBoxBuild.Value = "0";
                textBoxFileAccordContent.Text = " ";
                textBoxFileAccordContent.Visible = false;
                labelFileAccord.Visible = false;
                labelBackout.Visible = false;
                textBoxBackout.Visible = false;

                // Setting the count to 1 first drops every data row. Setting it to 15 then adds 14
                // empty rows below the header.
                c1FlexGridCofficentAdjust.Rows.Count = 1;
                c1FlexGridCofficentAdjust.Rows.Count = 15;
            }
            else
            {
                if (null != m_projectEntity)
                {
                    textBoxFileAccordContent.ReadOnly = false;
                    // Distribution projects hide backout and show build and install. For soft
                    // types other than this one and the one below, none of the three boxes is
                    // given a value here, so they keep what they held.
                    if (m_projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)//如果属于配网就弄掉基础
                    {
                        labelBackout.Visible = false;
                        textBoxBackout.Visible = false;
                        textBoxBuild.Value = m_rateAdjustTypeEntity.BuildLabor;
                        textBoxInstall.Value = m_rateAdjustTypeEntity.InstallLabor;
                    }
                    else if (m_projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN)//如果属于改扩建
                    {
                        if (m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.MAIN)//检修
                        {
                            labelBuild.Visible = false;
                            labelBackout.Visible = false;
                            textBoxBuild.Visible = false;
                            textBoxBackout.Visible = false;
                            // Replace works only while the label still contains "安装". On a reload
                            // the text has already been rewritten, so calling it again changes
                            // nothing.
                            labelInstall.Text = labelInstall.Text.Replace("安装", "检修");
                            textBoxInstall.Value = m_rateAdjustTypeEntity.InstallLabor;
                        }
                        else if (m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.IMP)
                        {
                            // Substation and communication sub-types of this project type show all
                            // three labour values.
                            if (m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.SUBSTATION ||
                                m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.COMMUNICATION)//变配电工程和技材综合
                            {
                                textBoxBuild.Value = m_rateAdjustTypeEntity.BuildLabor;
                                textBoxInstall.Value = m_rateAdjustTypeEntity.InstallLabor;
                                textBoxBackout.Value = m_rateAdjustTypeEntity.BackoutLabor;
                            }
                            else if (m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.CABLES ||
                                m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.OVERHEADLINES)//电缆工程和架空工程
                            {
                                // Cable and overhead-line sub-types hide the build box and rename
                                // the install label after the sub-type. Backout stays visible.
                                labelBuild.Visible = false;
                                textBoxBuild.Visible = false;
                                if (m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.OVERHEADLINES)//架空工程
                                    labelInstall.Text = labelInstall.Text.Replace("安装", "架空");
                                else//电缆工程
                                    labelInstall.Text = labelInstall.Text.Replace("安装", "电缆");
                                textBoxInstall.Value = m_rateAdjustTypeEntity.InstallLabor;
                                textBoxBackout.Value = m_rateAdjustTypeEntity.BackoutLabor;
                            }
                        }
                    }
                }
                else//调整系数工具
                {
                    // Tool mode uses BuildLabor 0 to hide the build box. For example, 0 hides it
                    // and 5 shows it with the value 5.
                    if (m_rateAdjustTypeEntity.BuildLabor == 0)
                    {
                        labelBuild.Visible = false;
                        textBoxBuild.Visible = false;
                    }
                    else
                    {
                        labelBuild.Visible = true;
                        textBoxBuild.Visible = true;
                        textBoxBuild.Value = m_rateAdjustTypeEntity.BuildLabor;
                    }
                    labelBackout.Visible = false;
                    textBoxBackout.Visible = false;
                    textBoxInstall.Value = m_rateAdjustTypeEntity.InstallLabor;
                    textBoxFileAccordContent.ReadOnly = false;
                }
                // The document-number label and box are visible after every non-template load,
                // even if an earlier template load hid them.
                textBoxFileAccordContent.Visible = true;
                labelFileAccord.Visible = true;
                textBoxFileAccordContent.Text = m_rateAdjustTypeEntity.FileAccord;
                // Painting is suspended while rows are rebuilt. The header row is kept and all
                // data rows are cleared first.
                c1FlexGridCofficentAdjust.BeginUpdate();
                c1FlexGridCofficentAdjust.Rows.Count = 1;
                // i starts at 1, the first data row. It doubles as the row number, so the third
                // item goes in row 3 and shows 3 in column 0.
                int i = c1FlexGridCofficentAdjust.Rows.Count;
                foreach (RateAdjustEntity rateAdjustEntity in m_rateAdjustTypeEntity.RateAdjustItemList)
                {
                    c1FlexGridCofficentAdjust.Rows.Count++;
                    // The row keeps a reference to the entity, so that AfterEdit writes the edited
                    // rate back into the same object.
                    c1FlexGridCofficentAdjust.Rows[i].UserData = rateAdjustEntity;
                    c1FlexGridCofficentAdjust.Rows[i][0] = i;
                    c1FlexGridCofficentAdjust.Rows[i][1] = rateAdjustEntity.Speciality;
                    c1FlexGridCofficentAdjust.Rows[i][2] = rateAdjustEntity.ProjectType;
                    c1FlexGridCofficentAdjust.Rows[i][3] = rateAdjustEntity.VoltageLevel;
                    c1FlexGridCofficentAdjust.Rows[i][4] = rateAdjustEntity.StuffRate;
                    c1FlexGridCofficentAdjust.Rows[i][5] = rateAdjustEntity.MachineRate;

                    ++i;
                }
                c1FlexGridCofficentAdjust.AutoSizeCols();
                c1FlexGridCofficentAdjust.EndUpdate();
                // Values that were just loaded do not count as user edits.
                Modified = false;
            }
        }

        /// <summary>
        /// Captures a cell's display text before editing starts. It skips template mode and the
        /// header row (row 0).
        /// </summary>
        private void c1FlexGridCofficentAdjust_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if(null == m_rateAdjustTypeEntity)
                return;

            if(e.Row <= 0)
                return;
            m_strOldValue = c1FlexGridCofficentAdjust.GetDataDisplay(e.Row, e.Col);
        }

        /// <summary>
        /// Accepts a grid edit only when the new text is numeric and, once rounded to two places,
        /// is 0 or lies between 0.01 and 1000. For example, 0, 0.01 and 1000 are accepted, while
        /// 1000.01 and -5 are rejected. An unchanged text just clears the saved old value.
        /// </summary>
        private void c1FlexGridCofficentAdjust_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (null == m_rateAdjustTypeEntity)
                return;
            if (e.Row <= 0)
                return;
            string strData = c1FlexGridCofficentAdjust.GetDataDisplay(e.Row, e.Col);
            if (strData.Equals(m_strOldValue))
            {
                m_strOldValue = "";
                return;
            }
            else if (!strData.IsNumeric())
            {
                PopMessage.PopupMessage("请输入数字");
                // Puts the old display text back into the cell, so the rejected input disappears.
                c1FlexGridCofficentAdjust.SetData(e.Row, e.Col, m_strOldValue);
                m_strOldValue = "";
            }
            else
            {
                decimal decNumber = strData.ToDecimal().RoundAs(2);
                if ((decNumber > 1000 || decNumber < 0.01m) && decNumber != 0)
                {
                    PopMessage.PopupMessage("请勿输入小于0.01或者大于1000的数值！");
                    c1FlexGridCofficentAdjust.SetData(e.Row, e.Col, m_strOldValue);
                    m_strOldValue = "";
                    return;
                }

                // A row without an attached entity shows a message and returns without writing
                // anything back.
                var rateAdjustEntity = c1FlexGridCofficentAdjust.Rows[e.Row].UserData as RateAdjustEntity;
                if (null == rateAdjustEntity)
                {
                    PopMessage.PopupMessage("请选中系数");
                    m_strOldValue = "";
                    return;
                }

                // Only the two rate columns are editable, so these two cases cover every column
                // that can reach this point.
                switch (e.Col)
                {
                    case (int)COLUMNS.STUFF_RATE_COLUMN:
                        rateAdjustEntity.StuffRate = decNumber;
                        break;
                    case (int)COLUMNS.MACHINE_RATE_COLUMN:
                        rateAdjustEntity.MachineRate = decNumber;
                        break;
                }
                // Writes the rounded decimal back, so the cell shows the stored value rather than
                // the raw text that was typed.
                c1FlexGridCofficentAdjust.SetData(e.Row, e.Col, decNumber);
                Modified = true;
                if (null != m_projectEntity)
                {
                    m_projectEntity.IsEdit = true;
                }
            }
        }

        /// <summary>
        /// Writes the document number into the set on every change. Blank text shows a message, and
        /// the set keeps its last non-blank value. In project mode only IsEdit is set; in tool mode
        /// only Modified is set.
        /// </summary>
        private void textBoxFileAccordContent_TextChanged(object sender, EventArgs e)
        {
            if (null == m_rateAdjustTypeEntity)
                return;
            string newText = textBoxFileAccordContent.Text;
            if (newText.IsBlank())
            {
                PopMessage.PopupMessage("发文号不允许为空，请重新输入！");
                return;
            }
            m_rateAdjustTypeEntity.FileAccord = newText;
            if (null != m_projectEntity)
            {
                m_projectEntity.IsEdit = true;
            }
            else
            {
                Modified = true;
            }
        }

        /// <summary>
        /// On leaving the box, blank text is replaced by the stored number. Setting Text to a
        /// different non-blank value fires TextChanged, which writes the same value back.
        /// </summary>
        private void textBoxFileAccordContent_Leave(object sender, EventArgs e)
        {
            if (null == m_rateAdjustTypeEntity)
                return;
            string newText = textBoxFileAccordContent.Text;
            if (newText.IsBlank())
            {
                PopMessage.PopupMessage("发文号不允许为空，将还原为之前的发文号！");
                textBoxFileAccordContent.Text = m_rateAdjustTypeEntity.FileAccord;
                return;
            }
            m_rateAdjustTypeEntity.FileAccord = newText;
        }

        /// <summary>
        /// Validates each change to a labour box while the user types and commits valid values at
        /// once. Blank text returns before the handler is detached, so it never stays unbound.
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            if (null == m_rateAdjustTypeEntity)
                return;
            C1NumericEditExtend textNumberBox = sender as C1NumericEditExtend;
            string newText = textNumberBox.Text;
            if (CommonFunctions.IsBlank(newText))
                return;
            // Setting Value below changes Text. Without this detach, the handler would re-enter
            // itself.
            textNumberBox.TextChanged -= textBox_TextChanged;//解绑
            bool bIsValidNumber = true;
            decimal decNumber = newText.ToDecimal().RoundAs(2);
            // This is the same range rule as the grid: 0 is allowed, and otherwise the rounded
            // value must lie between 0.01 and 1000.
            if ((decNumber > 1000 || decNumber < 0.01m) && decNumber != 0)
            {
                PopMessage.PopupMessage("请勿输入小于0.01或者大于1000的数值！");
                bIsValidNumber = false;
            }

            // The box is identified by its designer Name string. Renaming a box in the designer
            // would make it match none of these branches, and nothing would be stored.
            if (textNumberBox.Name.Equals("textBoxBuild"))
            {
                if (!bIsValidNumber)
                {
                    textNumberBox.Value = m_rateAdjustTypeEntity.BuildLabor;
                }
                else if (!Equals(m_rateAdjustTypeEntity.BuildLabor, decNumber))
                {
                    m_rateAdjustTypeEntity.BuildLabor = decNumber;
                    textNumberBox.Value = decNumber;
                    Modified = true;
                }
                else
                {
                    // The value equals the stored one but the text differs, for example because it
                    // has extra decimals. The text is then reset to the stored value. A trailing
                    // "." is left alone so the user can keep typing decimals.
                    if (!decNumber.ToString().Equals(newText) && !newText.EndsWith("."))//用户输入的不符合小数点后两位的要求
                    {
                        textNumberBox.Value = m_rateAdjustTypeEntity.BuildLabor;
                    }
                }
            }
            else if (textNumberBox.Name.Equals("textBoxInstall"))
            {
                if (!bIsValidNumber)
                {
                    textNumberBox.Value = m_rateAdjustTypeEntity.InstallLabor;
                }
                else if (!Equals(m_rateAdjustTypeEntity.InstallLabor, decNumber))
                {
                    m_rateAdjustTypeEntity.InstallLabor = decNumber;
                    textNumberBox.Value = decNumber;
                    Modified = true;
                }
                else
                {
                    if (!decNumber.ToString().Equals(newText) && !newText.EndsWith("."))//用户输入的不符合小数点后两位的要求
                    {
                        textNumberBox.Value = m_rateAdjustTypeEntity.InstallLabor;
                    }
                }
            }
            else if (textNumberBox.Name.Equals("textBoxBackout"))
            {
                if (!bIsValidNumber)
                {
                    textNumberBox.Value = m_rateAdjustTypeEntity.BackoutLabor;
                }
                else if (!Equals(m_rateAdjustTypeEntity.BackoutLabor, decNumber))
                {
                    m_rateAdjustTypeEntity.BackoutLabor = decNumber;
                    textNumberBox.Value = decNumber;
                    Modified = true;
                }
                else
                {
                    if (!decNumber.ToString().Equals(newText) && !newText.EndsWith("."))//用户输入的不符合小数点后两位的要求
                    {
                        textNumberBox.Value = m_rateAdjustTypeEntity.BackoutLabor;
                    }
                }
            }
            // Reattaches the handler. In project mode, IsEdit is set for every non-blank change,
            // including rejected or unchanged ones.
            textNumberBox.TextChanged += textBox_TextChanged;//绑定
            if (null != m_projectEntity)
            {
                m_projectEntity.IsEdit = true;
            }
        }

        /// <summary>
        /// Commits or reverts a labour box when it loses focus. When the text differs from the
        /// stored value's string and passes the range rule, it is stored. In every other case,
        /// including invalid input, the box is reset to the stored value.
        /// </summary>
        private void textBox_Leave(object sender, EventArgs e)
        {
            if (null == m_rateAdjustTypeEntity)
                return;
            C1NumericEditExtend textNumberBox = sender as C1NumericEditExtend;
            bool bIsValidNumber = true;
            decimal decNumber = textNumberBox.Text.ToDecimal().RoundAs(2);
            if ((decNumber > 1000 || decNumber < 0.01m) && decNumber != 0)
            {
                PopMessage.PopupMessage("请勿输入小于0.01或者大于1000的数值！");
                bIsValidNumber = false;
            }

            if (textNumberBox.Name.Equals("textBoxBuild"))
            {
                // The comparison is between strings. If the text holds the same number in a
                // different format than ToString produces, it still counts as a change, and the
                // rounded value is stored again.
                if (!m_rateAdjustTypeEntity.BuildLabor.ToString().Equals(textNumberBox.Text) && bIsValidNumber)
                {
                    m_rateAdjustTypeEntity.BuildLabor = decNumber;
                    textNumberBox.Value = decNumber;
                    Modified = true;
                }
                else
                {
                    textNumberBox.Value = m_rateAdjustTypeEntity.BuildLabor;
                }
            }
            else if (textNumberBox.Name.Equals("textBoxInstall"))
            {
                if (!m_rateAdjustTypeEntity.InstallLabor.ToString().Equals(textNumberBox.Text) && bIsValidNumber)
                {
                    m_rateAdjustTypeEntity.InstallLabor = decNumber;
                    textNumberBox.Value = decNumber;
                    Modified = true;
                }
                else
                {
                    textNumberBox.Value = m_rateAdjustTypeEntity.InstallLabor;
                }
            }
            else if (textNumberBox.Name.Equals("textBoxBackout"))
            {
                if (!m_rateAdjustTypeEntity.BackoutLabor.ToString().Equals(textNumberBox.Text) && bIsValidNumber)
                {
                    m_rateAdjustTypeEntity.BackoutLabor = decNumber;
                    textNumberBox.Value = decNumber;
                    Modified = true;
                }
                else
                {
                    textNumberBox.Value = m_rateAdjustTypeEntity.BackoutLabor;
                }
            }
            if (null != m_projectEntity)
            {
                m_projectEntity.IsEdit = true;
            }
        }

        /// <summary>
        /// Saves the project's current set as a template file. Distribution projects open the
        /// dialog in a subfolder of the template path; other projects pass an empty starting path.
        /// </summary>
        private void c1ButtonExport_Click(object sender, EventArgs e)
        {
            if (null == m_projectEntity)
                return;
            string dirPath = string.Empty;
            if (m_projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
            {
                dirPath = SystemPath.AdjustRateTemplatePath + "\\配网";
            }
            FormExportFile form = new FormExportFile(dirPath);
            DialogResult result = form.ShowDialog();
            if(result != DialogResult.Yes)
                return ;
            string fileName = form.GetFileName();
            string folderPath = form.GetFolderPath();
            // The file path is the chosen folder, a backslash, the file name and the resource
            // extension.
            string path = folderPath + @"\" + fileName + SystemPath.RESOURCE_FILE_TYPE;
            // An existing file with the same name is never overwritten; the export stops with a
            // message.
            if (System.IO.File.Exists(path))
            {
                PopMessage.PopupMessage("已经存在同名模板！");
            }
            else
            {
                AdjustRateTemplateManager tm = new AdjustRateTemplateManager();
                tm.RateAdjustType = m_projectEntity.RateAdjustType;
                if (tm.Save(path))
                {
                    PopMessage.PopupMessage("导出调整系数模板成功！");
                }
                else
                {
                    PopMessage.PopupMessage("导出调整系数模板失败！");
                }
            }
        }

        /// <summary>
        /// Replaces the project's set with one loaded from a template, after the user confirms.
        /// Only paths ending in the resource extension are opened; other paths end the import
        /// without a message. Any exception is reported and logged.
        /// </summary>
        private void c1ButtonImport_Click(object sender, EventArgs e)
        {
            try
            {
                if(null == m_projectEntity)
                    return;
                // Builds the dialog's subfolder name. For example, the technical-improvement
                // project type with the cable sub-type gives "技改电缆", and an unlisted sub-type
                // falls back to "通信".
                string subPath = string.Empty;
                if (m_projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
                {
                    if (m_projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL)
                    {
                        subPath = "配网清单";
                    }
                    else
                    {
                        subPath = "配网定额";
                    }
                }
                else
                {
                    if (m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.IMP) // 技改
                    {
                        subPath = "技改";
                    }
                    else //检修
                    {
                        subPath = "检修";
                    }
                    switch (m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType)
                    {
                        case DefineEnum.SubProjectType.SUBSTATION: subPath += "变电"; break;
                        case DefineEnum.SubProjectType.CABLES: subPath += "电缆"; break;
                        case DefineEnum.SubProjectType.OVERHEADLINES: subPath += "架空"; break;
                        default: subPath += "通信"; break;
                    }
                }

                var formImport = new FormImportAdjustRate(subPath);
                if(DialogResult.OK != formImport.ShowDialog())
                    return;
                var filePath = formImport.AdjustRatePath;
                // An empty path from the dialog ends the import.
                if(filePath == "")
                    return;

                if (DialogResult.Yes != MessageBoxExtend.Show("确定将当前调整系数替换为‘" + Path.GetFileName(filePath) + "’吗？", "提示", false))
                    return;
                if (filePath.EndsWith(SystemPath.RESOURCE_FILE_TYPE))
                {
                    AdjustRateTemplateManager temp = new AdjustRateTemplateManager();
                    if (!temp.Open(filePath))
                    {
                        PopMessage.PopupMessage("打开文件：" + filePath + "失败");
                        return;
                    }
                    // The loaded set becomes the project's set before filtering, so the filtering
                    // below and the reload both work on that object.
                    m_projectEntity.RateAdjustType = temp.RateAdjustType;
                    // For this soft type, only items that match the project's speciality, sub-type
                    // and voltage level are kept. BuildLabor is zeroed for every maintenance
                    // sub-type and for the cable and overhead sub-types of the improvement type;
                    // these are the same cases in which LoadCofficentAdjust hides the build box.
                    if (m_projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN)
                    {
                        List<RateAdjustEntity> newRateAdjust = new List<RateAdjustEntity>();

                        if (m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.IMP)
                        {
                            // 变电
                            if (m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.SUBSTATION)
                            {
                                RefreshAdjustRate(m_projectEntity, temp.RateAdjustType.RateAdjustItemList, newRateAdjust, "技改", "变电");
                                RefreshAdjustRate(m_projectEntity, temp.RateAdjustType.RateAdjustItemList, newRateAdjust, "拆除", "变电");
                            }// 电缆
                            else if (m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.CABLES)
                            {
                                m_projectEntity.RateAdjustType.BuildLabor = 0;
                                RefreshAdjustRate(m_projectEntity, temp.RateAdjustType.RateAdjustItemList, newRateAdjust, "技改", "电缆");
                                RefreshAdjustRate(m_projectEntity, temp.RateAdjustType.RateAdjustItemList, newRateAdjust, "拆除", "电缆");
                            }// 架空
                            else if (m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.OVERHEADLINES)
                            {
                                m_projectEntity.RateAdjustType.BuildLabor = 0;
                                RefreshAdjustRate(m_projectEntity, temp.RateAdjustType.RateAdjustItemList, newRateAdjust, "技改", "架空");
                                RefreshAdjustRate(m_projectEntity, temp.RateAdjustType.RateAdjustItemList, newRateAdjust, "拆除", "架空");
                            } // 通信
                            else if (m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.COMMUNICATION)
                            {
                                RefreshAdjustRate(m_projectEntity, temp.RateAdjustType.RateAdjustItemList, newRateAdjust, "技改", "通信");
                            }
                        }
                        else if (m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.MAIN)
                        {
                            // 变电
                            if (m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.SUBSTATION)
                            {
                                m_projectEntity.RateAdjustType.BuildLabor = 0;
                                RefreshAdjustRate(m_projectEntity, temp.RateAdjustType.RateAdjustItemList, newRateAdjust, "检修", "变电");
                            }// 电缆
                            else if (m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.CABLES)
                            {
                                m_projectEntity.RateAdjustType.BuildLabor = 0;
                                RefreshAdjustRate(m_projectEntity, temp.RateAdjustType.RateAdjustItemList, newRateAdjust, "检修", "电缆");
                            }// 架空
                            else if (m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.OVERHEADLINES)
                            {
                                m_projectEntity.RateAdjustType.BuildLabor = 0;
                                RefreshAdjustRate(m_projectEntity, temp.RateAdjustType.RateAdjustItemList, newRateAdjust, "检修", "架空");
                            } // 通信
                            else if (m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.COMMUNICATION)
                            {
                                m_projectEntity.RateAdjustType.BuildLabor = 0;
                                RefreshAdjustRate(m_projectEntity, temp.RateAdjustType.RateAdjustItemList, newRateAdjust, "检修", "通信");
                            }
                        }
                        // If nothing matched, the full loaded list is kept but every material and
                        // machine rate is set to 0.
                        if (newRateAdjust.Count > 0)
                        {
                            m_projectEntity.RateAdjustType.RateAdjustItemList = newRateAdjust;
                        }
                        else
                        {
                            foreach (var item in m_projectEntity.RateAdjustType.RateAdjustItemList)
                            {
                                item.StuffRate = 0;
                                item.MachineRate = 0;
                            }
                        }
                    }
                    // Rebinds the grid and boxes to the new set before marking the project as
                    // edited.
                    ReloadCofficentAdjust(m_projectEntity.RateAdjustType);
                    m_projectEntity.IsEdit = true;
                }
            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage("导入模板失败!");
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// Appends to dest, in source order, the source items whose Speciality and ProjectType
        /// start with the given prefixes and whose VoltageLevel contains the project's voltage
        /// level. The same item objects are added. When it is called twice with the same dest, all
        /// items from the first prefix come before those from the second.
        /// </summary>
        private static void RefreshAdjustRate(ProjectEntity project, List<RateAdjustEntity> source, List<RateAdjustEntity> dest, string speciality, string projectType)
        {
            foreach (var item in source)
            {
                if (item.Speciality.StartsWith(speciality) && item.ProjectType.StartsWith(projectType)
                    && item.VoltageLevel.Contains(project.BaseInfo.ProjectPropertyInfo.VoltageLevel))
                    dest.Add(item);
            }
        }
    }
}
