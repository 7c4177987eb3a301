/*
 * Shows and edits the rate adjustment coefficients of one LibRateAdjustTypeEntity: three labor
 * percentage boxes above a grid with one row per LibRateAdjustEntity. The constructor runs
 * Initialize for grid styling and key filters, then Load runs LoadCofficentAdjust to fill the
 * boxes and grid, followed by AddEventBinding to attach the edit handlers. Grid edits and box
 * edits are rounded to two decimals and must be 0 or lie between 0.01 and 1000. Accepted values
 * are written into the entity, and Modified is mirrored into the manager's IsEdit. Import replaces
 * the manager's RateAdjustType from a template file and reloads the view, while export saves the
 * current RateAdjustType as a new template file.
 */
using System;
using C1.Win.C1FlexGrid;
using Model.ResourceModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using UI.Project.ProjectInfo;
using Base.BaseSetting;
using Base.CustomControls;

namespace UI.Resource.TypicalCostLib
{
    public partial class UserControlCofficentAdjustList : BaseUserControl
    {
        /// <summary>
        /// 上一次列表修改时的值
        /// </summary>
        private string m_strOldValue = "";

        /// <summary>
        /// 列表列定义
        /// </summary>
        private enum COLUMNS
        {
            /// <summary>
            /// Numbering starts at 1 because grid column 0 holds the row number. AfterEdit casts
            /// the grid column index straight to this enum, so the values must keep matching the
            /// grid's column order.
            /// </summary>
            SPECIALITY_COLUMN = 1,
            PROJECTTYPE_COLUMN,
            VOLTAGELEVEL_COLUMN,
            STUFF_RATE_COLUMN,
            MACHINE_RATE_COLUMN
        };
        
        /// <summary>
        /// 当前显示的系数调整项
        /// </summary>
        LibRateAdjustTypeEntity m_rateAdjustTypeEntity = null;

        /// <summary>
        /// 是否显示电压等级
        /// </summary>
        bool m_bDisplayVoltageLevel = false;

        /// <summary>
        /// 系数是否改变
        /// </summary>
        public bool Modified { get; set; }

        /// <summary>
        /// 资源库管理类
        /// </summary>
        private StandardDesignLibManager m_libManager = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public UserControlCofficentAdjustList(StandardDesignLibManager project)
        {
            // InitializeComponent must run first, because every control touched below is created
            // there.
            InitializeComponent();

            //减少闪烁
            SetDoubleBuffered();
            //按钮图片
            c1ButtonImport.Image = SystemPath.ImageList1616.Images["16-16-导入.png"];
            // Import and export are hidden in the designer and are shown here.
            c1ButtonExport.Image = SystemPath.ImageList1616.Images["16-16-导出.png"];
            c1ButtonImport.Visible = c1ButtonExport.Visible = true;


            // Initialize does not use m_libManager, so it can run before the manager is stored.
            // Passing false hides the voltage level column.
            Initialize(project.RateAdjustType, false);
            m_libManager = project;

            // The handler this attaches has an empty body, so visibility changes currently have no
            // effect. It is detached again in OnHandleDestroyed.
            this.VisibleChanged += UserControlCofficentAdjustList_Enter;

            // A read-only library turns off the labor boxes, import and grid editing. Export is
            // not disabled, so the current coefficients can still be written out as a template.
            if (m_libManager.ReadOnly)
            { 
                //不能编辑
                textBoxBuild.Enabled = false;
                textBoxInstall.Enabled = false;
                textBoxBackout.Enabled = false;
                c1ButtonImport.Enabled = false;

                c1FlexGridCofficentAdjust.AllowEditing = false;
            }
        }

        private void UserControlCofficentAdjustList_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="rateAdjustTypeEntity">系数调整项</param>
        /// <param name="bDisplayVoltageLevel">是否显示电压等级</param>
        private void Initialize(LibRateAdjustTypeEntity rateAdjustTypeEntity, bool bDisplayVoltageLevel)
        {
            // The entity stored here is the one LoadCofficentAdjust later displays and the edit
            // handlers write into.
            m_rateAdjustTypeEntity = rateAdjustTypeEntity;
            m_bDisplayVoltageLevel = bDisplayVoltageLevel;

            //Grid属性设置
            C0FlexGridExtend.SetStyle(c1FlexGridCofficentAdjust);
            // Free merging, together with AllowMerging on the speciality and project type columns,
            // joins vertically adjacent cells that hold equal text. Rows that share a speciality
            // therefore appear as one block.
            c1FlexGridCofficentAdjust.AllowMerging = AllowMergingEnum.Free;
            
            //定义列头文本对齐
            this.c1FlexGridCofficentAdjust.Rows[0].TextAlign = TextAlignEnum.LeftCenter;

            // Columns 0 to 3 are locked, which leaves only the stuff and machine rate columns
            // editable. These are the only two cases AfterEdit's switch writes back.
            c1FlexGridCofficentAdjust.Cols[0].AllowEditing = false;
            c1FlexGridCofficentAdjust.Cols[(int)COLUMNS.SPECIALITY_COLUMN].AllowEditing = false;
            c1FlexGridCofficentAdjust.Cols[(int)COLUMNS.PROJECTTYPE_COLUMN].AllowEditing = false;
            c1FlexGridCofficentAdjust.Cols[(int)COLUMNS.VOLTAGELEVEL_COLUMN].AllowEditing = false;

            c1FlexGridCofficentAdjust.Cols[(int)COLUMNS.SPECIALITY_COLUMN].AllowMerging = true;
            c1FlexGridCofficentAdjust.Cols[(int)COLUMNS.PROJECTTYPE_COLUMN].AllowMerging = true;
            c1FlexGridCofficentAdjust.AllowSorting = AllowSortingEnum.None;
            c1FlexGridCofficentAdjust.Cols[(int)COLUMNS.VOLTAGELEVEL_COLUMN].Visible = m_bDisplayVoltageLevel;

            //对齐4\5列
            if (!c1FlexGridCofficentAdjust.Styles.Contains("EditorAlign"))
            {
                CellStyle csEditorAlign = c1FlexGridCofficentAdjust.Styles.Add("EditorAlign");
                csEditorAlign.TextAlign = TextAlignEnum.LeftCenter;
                c1FlexGridCofficentAdjust.Cols[(int)COLUMNS.STUFF_RATE_COLUMN].Style = csEditorAlign;
                c1FlexGridCofficentAdjust.Cols[(int)COLUMNS.MACHINE_RATE_COLUMN].Style = csEditorAlign;
            }

            //过滤输入
            textBoxBuild.KeyPress += ControlUntils.InputOnlyNumberNoMinus;
            textBoxInstall.KeyPress += ControlUntils.InputOnlyNumberNoMinus;
            textBoxBackout.KeyPress += ControlUntils.InputOnlyNumberNoMinus;
        }

        /// <summary>
        /// Used after an import. It swaps in the new entity, refills the boxes and grid, and
        /// rebinds the handlers. Repeated calls do not stack handlers, because AddEventBinding
        /// removes each one before adding it again.
        /// </summary>
        public void ReloadCofficentAdjust(LibRateAdjustTypeEntity rateAdjustTypeEntity)
        {
            m_rateAdjustTypeEntity = rateAdjustTypeEntity;
            LoadCofficentAdjust();
            AddEventBinding();
        }

        /// <summary>
        /// Filling happens before binding. On the first load, setting the box values therefore
        /// cannot trigger textBox_TextChanged or write back to the entity.
        /// </summary>
        private void UserControlCofficentAdjustList_Load(object sender, EventArgs e)
        {
            LoadCofficentAdjust();
            AddEventBinding();

            UserControlCofficentAdjustList_Enter(null, null);
        }

        /// <summary>
        /// Each handler is removed and then added, so exactly one subscription remains. This
        /// matters because the designer has already attached BeforeEdit and AfterEdit. Without the
        /// removal those handlers would fire twice for every edit.
        /// </summary>
        private void AddEventBinding()
        {
            this.c1FlexGridCofficentAdjust.BeforeEdit -= new RowColEventHandler(this.c1FlexGridCofficentAdjust_BeforeEdit);
            this.c1FlexGridCofficentAdjust.AfterEdit -= new RowColEventHandler(this.c1FlexGridCofficentAdjust_AfterEdit);
            this.c1FlexGridCofficentAdjust.BeforeEdit += new RowColEventHandler(this.c1FlexGridCofficentAdjust_BeforeEdit);
            this.c1FlexGridCofficentAdjust.AfterEdit += new RowColEventHandler(this.c1FlexGridCofficentAdjust_AfterEdit);


            this.textBoxBuild.TextChanged -= new EventHandler(textBox_TextChanged);
            this.textBoxInstall.TextChanged -= new EventHandler(textBox_TextChanged);
            this.textBoxBackout.TextChanged -= new EventHandler(textBox_TextChanged);
            this.textBoxBuild.TextChanged += new EventHandler(textBox_TextChanged);
            this.textBoxInstall.TextChanged += new EventHandler(textBox_TextChanged);
            this.textBoxBackout.TextChanged += new EventHandler(textBox_TextChanged);


            this.textBoxBuild.Leave -= new EventHandler(textBox_Leave);
            this.textBoxInstall.Leave -= new EventHandler(textBox_Leave);
            this.textBoxBackout.Leave -= new EventHandler(textBox_Leave);
            this.textBoxBuild.Leave += new EventHandler(textBox_Leave);
            this.textBoxInstall.Leave += new EventHandler(textBox_Leave);
            this.textBoxBackout.Leave += new EventHandler(textBox_Leave);

        }

        /// <summary>
        /// 载入原始人材机待调整列表
        /// </summary>
        private void LoadCofficentAdjust()
        {
            // With no entity, the boxes show 0 and the grid is reset. Setting Count to 1 first
            // drops every old data row. Raising it to 15 then gives the header plus 14 blank rows.
            if (null == m_rateAdjustTypeEntity)
            {
                textBoxInstall.Text = "0";
                textBoxBuild.Text = "0";
                labelBackout.Visible = false;
                textBoxBackout.Visible = false;
                c1FlexGridCofficentAdjust.Rows.Count = 1;
                c1FlexGridCofficentAdjust.Rows.Count = 15;
            }
            else
            {
                // Because the shown constructor dereferences its manager argument, m_libManager is
                // set whenever the control is built through it, and this branch is taken. The
                // other branch hides the build labor box when BuildLabor is 0. The backout box is
                // hidden in both branches.
                if (null != m_libManager)
                {
                    labelBackout.Visible = false;
                    textBoxBackout.Visible = false;
                    this.textBoxBuild.Value = m_rateAdjustTypeEntity.BuildLabor;
                    this.textBoxInstall.Value = m_rateAdjustTypeEntity.InstallLabor;
                }
                else
                {
                    if (m_rateAdjustTypeEntity.BuildLabor == 0)
                    {
                        labelBuild.Visible = false;
                        textBoxBuild.Visible = false;
                    }
                    else
                    {
                        labelBuild.Visible = true;
                        textBoxBuild.Visible = true;
                        this.textBoxBuild.Value = m_rateAdjustTypeEntity.BuildLabor;
                    }
                    labelBackout.Visible = false;
                    textBoxBackout.Visible = false;
                    this.textBoxInstall.Value = m_rateAdjustTypeEntity.InstallLabor;
                }

                //开始更新
                this.c1FlexGridCofficentAdjust.BeginUpdate();

                // Cutting the grid back to the header row clears earlier data, so iRowIndex starts
                // at 1, the first data row.
                c1FlexGridCofficentAdjust.Rows.Count = 1;
                int iRowIndex = c1FlexGridCofficentAdjust.Rows.Count;

                foreach (LibRateAdjustEntity lbRateAdjust in m_rateAdjustTypeEntity.RateAdjustItemList)
                {

                    // Incrementing Count appends the row at index iRowIndex. UserData links the
                    // row to its entity, and AfterEdit uses that link to write edits back.
                    c1FlexGridCofficentAdjust.Rows.Count++;//增加一行

                    c1FlexGridCofficentAdjust.Rows[iRowIndex].UserData = lbRateAdjust;

                    //为每行设置数据
                    this.c1FlexGridCofficentAdjust.Rows[iRowIndex][0] = iRowIndex;
                    this.c1FlexGridCofficentAdjust.Rows[iRowIndex][(int)COLUMNS.SPECIALITY_COLUMN] = lbRateAdjust.Speciality;
                    this.c1FlexGridCofficentAdjust.Rows[iRowIndex][(int)COLUMNS.PROJECTTYPE_COLUMN] = lbRateAdjust.ProjectType;
                    this.c1FlexGridCofficentAdjust.Rows[iRowIndex][(int)COLUMNS.VOLTAGELEVEL_COLUMN] = lbRateAdjust.VoltageLevel;
                    this.c1FlexGridCofficentAdjust.Rows[iRowIndex][(int)COLUMNS.STUFF_RATE_COLUMN] = lbRateAdjust.StuffRate;
                    this.c1FlexGridCofficentAdjust.Rows[iRowIndex][(int)COLUMNS.MACHINE_RATE_COLUMN] = lbRateAdjust.MachineRate;

                    iRowIndex++;
                }
                // BeginUpdate and EndUpdate bracket the fill, so the grid redraws once. Columns
                // are sized to the new content before that redraw.
                this.c1FlexGridCofficentAdjust.AutoSizeCols();
                this.c1FlexGridCofficentAdjust.EndUpdate();

                // A fresh load counts as unmodified. This reset happens only when an entity is
                // present.
                Modified = false;
            }
        }

        /// <summary>
        /// 格子编辑前
        /// </summary>
        private void c1FlexGridCofficentAdjust_BeforeEdit(object sender, RowColEventArgs e)
        {
            // The display text is saved so AfterEdit can detect an unchanged cell and restore the
            // text when the new value is rejected. The header row (row 0) is skipped.
            if (null == m_rateAdjustTypeEntity)
                return;
            if (e.Row <= 0)
            {
                return;
            }
            this.m_strOldValue = this.c1FlexGridCofficentAdjust.GetDataDisplay(e.Row, e.Col);

        }

        /// <summary>
        /// 格子编辑后的保存操作
        /// </summary>
        private void c1FlexGridCofficentAdjust_AfterEdit(object sender, RowColEventArgs e)
        {
            if (null == m_rateAdjustTypeEntity)
                return;

            if (e.Row <= 0)
            {
                return;
            }
            // Text equal to the saved value ends the edit and only clears m_strOldValue. Nothing
            // is written back and Modified is left as it is.
            string newValue = this.c1FlexGridCofficentAdjust.GetDataDisplay(e.Row, e.Col);
            if (newValue.Equals(this.m_strOldValue))
            {
                this.m_strOldValue = "";
                return;
            }
            // Non-numeric, non-empty text triggers a message and restores the cell to the text
            // captured in BeforeEdit.
            if (!StringExtend.IsNumeric(newValue) && newValue != "")
            {
                PopMessage.PopupMessage("请输入数字");
                this.c1FlexGridCofficentAdjust.SetData(e.Row, e.Col, this.m_strOldValue);
                this.m_strOldValue = "";
                return;
            }

            // Later checks and the stored value both use the figure rounded to two decimals. For
            // example, "12.341" becomes 12.34.
            decimal roundValue = NumberExtend.RoundAs(CommonFunctions.ToDecimal(newValue), 2);//归约后的数据

            // Accepts exactly 0, or a rounded value from 0.01 to 1000. For example, 1000.5 is
            // rejected for being above 1000, and -5 is rejected because it is below 0.01 and not
            // 0.
            if ((roundValue > 1000 || roundValue < 0.01m) && roundValue != 0)
            {
                PopMessage.PopupMessage("请勿输入小于0.01或者大于1000的数值！");
                this.c1FlexGridCofficentAdjust.SetData(e.Row, e.Col, this.m_strOldValue);
                this.m_strOldValue = "";
                return;
            }

            //获取行对应的系数项
            LibRateAdjustEntity resourceRateAdjust = this.c1FlexGridCofficentAdjust.Rows[e.Row].UserData as LibRateAdjustEntity;
            // A row without an attached LibRateAdjustEntity cannot be saved. Unlike the other
            // rejections, this path does not restore the cell text.
            if (null == resourceRateAdjust)
            {
                PopMessage.PopupMessage("请选中系数");
                this.m_strOldValue = "";
                return;
            }
            else //保存到系数项
            {
                // Only the two rate columns have cases, since the other columns are not editable.
                switch ((COLUMNS)e.Col)
                {
                    case COLUMNS.STUFF_RATE_COLUMN:
                        resourceRateAdjust.StuffRate = roundValue;
                        break;
                    case COLUMNS.MACHINE_RATE_COLUMN:
                        resourceRateAdjust.MachineRate = roundValue;
                        break;
                }
                // The rounded number is written back, so a cell edited to "12.341" displays 12.34.
                this.c1FlexGridCofficentAdjust.SetData(e.Row, e.Col, roundValue);
            }
            Modified = true;

            // The manager's IsEdit follows Modified.
            if (null != m_libManager)
            {
                m_libManager.IsEdit = Modified;
            }

        }

        /// <summary>
        /// Runs on every keystroke in the three labor boxes. The box is identified by its Name, and
        /// the rounded value is compared against the matching labor field of the entity.
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            if (null == m_rateAdjustTypeEntity)
                return;

            C1NumericEditExtend textBox = sender as C1NumericEditExtend;
            string newValue = textBox.Text;

            // Blank text is ignored, so the user can clear a box while typing without it being
            // reset at once.
            if (CommonFunctions.IsBlank(newValue))
            {
                return;
            }

            // The handler detaches itself before setting textBox.Value, because that assignment
            // changes Text and would otherwise call this handler again. It is reattached at the
            // end. The blank check returns before this point, so no early return leaves the
            // handler off.
            textBox.TextChanged -= new EventHandler(textBox_TextChanged);

            bool bVaild = true;

            decimal roundValue = NumberExtend.RoundAs(CommonFunctions.ToDecimal(newValue), 2);

            // Uses the same range rule as the grid: 0, or 0.01 to 1000. An invalid value puts the
            // stored labor value back into the box.
            if ((roundValue > 1000 || roundValue < 0.01m) && roundValue != 0)
            {
                PopMessage.PopupMessage("请勿输入小于0.01或者大于1000的数值！");
                //修改textBox的显示
                bVaild = false;
            }

            if (textBox.Name.Equals("textBoxBuild"))
            {
                if (bVaild)
                {
                    if (m_rateAdjustTypeEntity.BuildLabor != roundValue)//改变
                    {
                        m_rateAdjustTypeEntity.BuildLabor = roundValue;
                        textBox.Value = roundValue;
                        Modified = true;
                    }
                    else
                    {
                        // When the rounded value equals the stored one but the text differs from
                        // it, the box is reset to the stored value. For example, with BuildLabor
                        // 12.34, typing "12.341" snaps back to 12.34. Text ending in "." such as
                        // "12." is left alone, so the user can keep typing decimals.
                        if (!roundValue.ToString().Equals(newValue) && !newValue.EndsWith("."))
                            textBox.Value = m_rateAdjustTypeEntity.BuildLabor;
                    }
                }
                else
                    textBox.Value = m_rateAdjustTypeEntity.BuildLabor;
            }
            else if (textBox.Name.Equals("textBoxInstall"))
            {
                if (bVaild)
                {
                    if (m_rateAdjustTypeEntity.InstallLabor != roundValue)//改变
                    {
                        m_rateAdjustTypeEntity.InstallLabor = roundValue;
                        textBox.Value = roundValue;
                        Modified = true;
                    }
                    else
                    {
                        if (!roundValue.ToString().Equals(newValue) && !newValue.EndsWith("."))
                            textBox.Value = m_rateAdjustTypeEntity.InstallLabor;
                    }
                }
                else
                    textBox.Value = m_rateAdjustTypeEntity.InstallLabor;
            }
            else if (textBox.Name.Equals("textBoxBackout"))
            {
                if (bVaild)
                {
                    if (m_rateAdjustTypeEntity.BackoutLabor != roundValue)//改变
                    {
                        m_rateAdjustTypeEntity.BackoutLabor = roundValue;
                        textBox.Value = roundValue;
                        Modified = true;
                    }
                    else
                    {
                        if (!roundValue.ToString().Equals(newValue) && !newValue.EndsWith("."))
                            textBox.Value = m_rateAdjustTypeEntity.BackoutLabor;
                    }
                }
                else
                    textBox.Value = m_rateAdjustTypeEntity.BackoutLabor;
            }
            textBox.TextChanged += new EventHandler(textBox_TextChanged);

            if (null != m_libManager)
            {
                m_libManager.IsEdit = Modified;
            }
        }

        /// <summary>
        /// Commits a labor box when focus leaves it. Blank text is not skipped here, unlike in
        /// textBox_TextChanged.
        /// </summary>
        private void textBox_Leave(object sender, EventArgs e)
        {
            if (null == m_rateAdjustTypeEntity)
                return;
            C1NumericEditExtend textBox = sender as C1NumericEditExtend;

            bool bVaild = true;

            decimal roundValue = NumberExtend.RoundAs(CommonFunctions.ToDecimal(textBox.Text), 2);

            if ((roundValue > 1000 || roundValue < 0.01m) && roundValue != 0)
            {
                PopMessage.PopupMessage("请勿输入小于0.01或者大于1000的数值！");
                bVaild = false;
            }

            if (textBox.Name.Equals("textBoxBuild"))
            {
                // If the text already equals the stored value's string form, or the value is out
                // of range, the box is reset to the stored value. Otherwise the rounded value is
                // stored and Modified is set.
                if (m_rateAdjustTypeEntity.BuildLabor.ToString().Equals(textBox.Text) || !bVaild)
                {
                    textBox.Value = m_rateAdjustTypeEntity.BuildLabor;
                }
                else
                {
                    m_rateAdjustTypeEntity.BuildLabor = roundValue;
                    textBox.Value = roundValue;
                    Modified = true;
                }
            }
            else if (textBox.Name.Equals("textBoxInstall"))
            {
                if (m_rateAdjustTypeEntity.InstallLabor.ToString().Equals(textBox.Text) || !bVaild)
                {
                    textBox.Value = m_rateAdjustTypeEntity.InstallLabor;
                }
                else
                {
                    m_rateAdjustTypeEntity.InstallLabor = roundValue;
                    textBox.Value = roundValue;
                    Modified = true;
                }
            }
            else if (textBox.Name.Equals("textBoxBackout"))
            {
                if (m_rateAdjustTypeEntity.BackoutLabor.ToString().Equals(textBox.Text) || !bVaild)
                {
                    textBox.Value = m_rateAdjustTypeEntity.BackoutLabor;
                }
                else
                {
                    m_rateAdjustTypeEntity.BackoutLabor = roundValue;
                    textBox.Value = roundValue;
                    Modified = true;
                }
            }

            if (null != m_libManager)
            {
                m_libManager.IsEdit = Modified;
            }
        }

        /// <summary>
        /// Does nothing without a library manager. The dialog must return Yes rather than OK.
        /// </summary>
        private void c1ButtonExport_Click(object sender, EventArgs e)
        {
            if (m_libManager == null)
                return; 
            string strFolder = SystemPath.AdjustRateTemplatePath + "\\配网";

            FormExportFile frm = new FormExportFile(strFolder);
            DialogResult dr = frm.ShowDialog();

            if (dr != DialogResult.Yes)
                return;
            string strTemplateName = frm.GetFileName();
            string strTemplateFolder = frm.GetFolderPath();
            // The full path is the chosen folder, a backslash, the chosen name and
            // RESOURCE_FILE_TYPE. An existing file with that path is never overwritten; the export
            // stops with a message.
            string strFullPath = strTemplateFolder + "\\" + strTemplateName + SystemPath.RESOURCE_FILE_TYPE;
            if (File.Exists(strFullPath))
            {
                PopMessage.PopupMessage("已经存在同名模板！");
                return;
            }

            LibAdjustRateTemplateManager templateManager = new LibAdjustRateTemplateManager();
            // The template is built from the manager's current RateAdjustType. Save's return value
            // decides which message is shown.
            templateManager.RateAdjustType = m_libManager.RateAdjustType;
            
            //保存调整系数文件
            if (templateManager.Save(strFullPath))
            {
                PopMessage.PopupMessage("导出调整系数模板成功！");
            }
            else
            {
                PopMessage.PopupMessage("导出调整系数模板失败！");
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Handlers attached by both the designer and AddEventBinding are detached after the
            // base call. Any exception during detaching is swallowed, so teardown continues.
            base.OnHandleDestroyed(e);
            try
            {
                this.VisibleChanged -= UserControlCofficentAdjustList_Enter;
                this.textBoxBuild.KeyPress -= ControlUntils.InputOnlyNumberNoMinus;
                this.textBoxInstall.KeyPress -= ControlUntils.InputOnlyNumberNoMinus;
                this.textBoxBackout.KeyPress -= ControlUntils.InputOnlyNumberNoMinus;
                this.c1FlexGridCofficentAdjust.BeforeEdit -= new RowColEventHandler(this.c1FlexGridCofficentAdjust_BeforeEdit);
                this.c1FlexGridCofficentAdjust.AfterEdit -= new RowColEventHandler(this.c1FlexGridCofficentAdjust_AfterEdit);
                this.textBoxBuild.TextChanged -= new EventHandler(textBox_TextChanged);
                this.textBoxInstall.TextChanged -= new EventHandler(textBox_TextChanged);
                this.textBoxBackout.TextChanged -= new EventHandler(textBox_TextChanged);
                this.textBoxBuild.Leave -= new EventHandler(textBox_Leave);
                this.textBoxInstall.Leave -= new EventHandler(textBox_Leave);
                this.textBoxBackout.Leave -= new EventHandler(textBox_Leave);
                this.c1ButtonExport.Click  -= new EventHandler(this.c1ButtonExport_Click);
                this.c1ButtonImport.Click -= new EventHandler(this.c1ButtonImport_Click);
                this.c1FlexGridCofficentAdjust.BeforeEdit -= new RowColEventHandler(this.c1FlexGridCofficentAdjust_BeforeEdit);
                this.c1FlexGridCofficentAdjust.AfterEdit -= new RowColEventHandler(this.c1FlexGridCofficentAdjust_AfterEdit);
                this.Load -= new System.EventHandler(this.UserControlCofficentAdjustList_Load);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Three steps must succeed in order: the dialog returns OK, the path is non-empty, and the
        /// user confirms Yes. Otherwise nothing changes.
        /// </summary>
        private void c1ButtonImport_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_libManager == null)
                    return; 

                FormImportAdjustRate form = new FormImportAdjustRate("配网清单");

                if (DialogResult.OK != form.ShowDialog())
                    return;

                string strFileName = form.AdjustRatePath;
                if (strFileName == "")
                    return;

                if (DialogResult.Yes != MessageBoxExtend.Show("确定将当前调整系数替换为‘" + Path.GetFileName(strFileName) + "’吗？", "提示", false))
                    return;

                // Only files ending in RESOURCE_FILE_TYPE are loaded. Any other path returns
                // silently.
                if (strFileName.EndsWith(SystemPath.RESOURCE_FILE_TYPE))
                {
                    LibAdjustRateTemplateManager fileManage = new LibAdjustRateTemplateManager();
                    if (!fileManage.Open(strFileName))
                    {
                        PopMessage.PopupMessage("打开文件：" + strFileName + "失败");
                        return;
                    }
                    // The manager gets the opened template's RateAdjustType and the view is
                    // reloaded from it. ReloadCofficentAdjust resets Modified to false, but IsEdit
                    // is then set to true so the manager still sees the import as a change.
                    m_libManager.RateAdjustType = fileManage.RateAdjustType;
                    ReloadCofficentAdjust(m_libManager.RateAdjustType);
                    m_libManager.IsEdit = true;
                }
            }
            catch (Exception exp)
            {
                // Any exception from the dialogs, the file open or the reload ends in a failure
                // message and is written to the log.
                PopMessage.PopupMessage("导入模板失败!");
                PopMessage.WriteLog(exp);
            }
        }
    }
}
