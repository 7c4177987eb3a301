/*
 * Shows and edits one project's basic parameters, bound to the ProjectEntity given to the
 * constructor. Those parameters are the code and name, the equipment and material rates, capacity
 * and line lengths, tax rate, budget type, line and cable terrain factors, and construction-loan
 * interest. The constructor fills the tax list and normalises the interest type. The Load handler
 * then cleans the project code, copies entity values into the controls, writes defaults back where
 * the entity is empty, and only then calls AddEventBinding, so filling the controls does not fire
 * the edit handlers. Edit access is recomputed on Enter and on every visibility change, and a
 * static PopMessage subscription keeps the name current until the handle is destroyed.
 */
using System;
using System.Windows.Forms;

using Model.ProjectModel;

using Base.BaseSetting;
using Base.CustomControls;
using Base.BaseData;

using C1.Win.C1Input;

using Tool.EarthSetTool;
using Business.CalculateQuantity;
using Base.BaseInterface;
using Model.ResourceModel;
using UI.Project.CommonForm;
using C1.Win.C1FlexGrid;
using Model.FeeTableModel;
using Business.Command;

namespace UI.Project.ProjectInfo
{
  	public partial class UserControlProjectBaseParam : BaseUserControl
    {
        /// <summary>
        /// The entity whose BaseInfo every handler reads and writes directly. It is set once in the
        /// constructor and never replaced.
        /// </summary>
        private ProjectEntity m_projectEntity;
        /// <summary>
        /// 进入输入框时的文字，离开时据此判断设备运杂费率是否真的改了
        /// </summary>
        private string m_oldValue = "";
        /// <summary>
        /// Delegates are built once in the constructor and reused. The same TextChanged instance is
        /// attached to every rate, terrain, accrual, capacity and length editor in AddEventBinding,
        /// and the Leave instance to the capacity and length editors only.
        /// </summary>
        private EventHandler m_c1NumbericEditChangeEventHandler;
        private EventHandler m_c1NumbericEditLeaveEventHandler;
        private EventHandler m_textBoxChangeEventHandler;
        /// <summary>
        /// Attached to comboBoxTaxRate.Leave in AddEventBinding.
        /// </summary>
        private EventHandler m_taxRateLeaveEventHandler;

        /// <summary>
        /// 工程基本参数
        /// </summary>
        public UserControlProjectBaseParam(ProjectEntity projectEntity)
        {
            // Must run first, because every following line touches controls that
            // InitializeComponent creates.
            InitializeComponent();
            this.SetDoubleBuffered();
            // The delegates exist before Load, so AddEventBinding can attach them.
            m_c1NumbericEditChangeEventHandler = new EventHandler(c1NumericEdit_TextChanged);
            m_c1NumbericEditLeaveEventHandler = new EventHandler(c1NumericEdit_Leave);
            m_textBoxChangeEventHandler = new EventHandler(textBox_TextChanged);
            m_taxRateLeaveEventHandler = new EventHandler(comboBoxTaxRate_Leave);
            // Clears the designer items so the list holds exactly the GlobalVariables.TaxList
            // entries in their order. A duplicate in that list would appear twice.
            comboBoxTaxRate.Items.Clear();
            foreach (string tax in GlobalVariables.TaxList)
            {
                comboBoxTaxRate.Items.Add(tax);
            }
            m_projectEntity = projectEntity;
            // The key filters are attached here rather than in AddEventBinding, so they are active
            // from the start. The tax combo and the accrual total reject a minus sign, while the
            // total time uses the InputOnlyNumber filter.
            comboBoxTaxRate.KeyPress += new KeyPressEventHandler(ControlUntils.ComboBoxInputOnlyNumberNoMinus);
            textBoxAccrualTotal.KeyPress += new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
            textBoxAccrualTotalTime.KeyPress += new KeyPressEventHandler(ControlUntils.InputOnlyNumber);
            // 只有两种建贷利息方式，其他值按一笔性建贷利息处理
            if (!m_projectEntity.BaseInfo.CreditInfo.AccrualType.Equals("按参数计算"))
            {
                // The entity itself is rewritten, not just the display. For example, an unknown
                // type becomes 一笔性建贷利息 before Load reads it, so Load picks the lump-sum radio
                // button.
                m_projectEntity.BaseInfo.CreditInfo.AccrualType = "一笔性建贷利息";
            }
        }

        /// <summary>
        /// 静态的消息事件须退订，否则本控件销毁后仍被引用
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // A freshly built delegate with the same target and method compares equal in C#, so
            // this -= removes the subscription added in AddEventBinding.
            base.OnHandleDestroyed(e);
            PopMessage.updateMessageEvent -= new PostMessageDelegate(PopMessage_updateMessageEvent);
        }

        /// <summary>
        /// 完全控制权限才可编辑；非新结算的结算工程一律锁定
        /// </summary>
        private void UserControl_Enter(object sender, EventArgs e)
        {
            // Worked cases: READ_WRITE on a non-settlement project gives true; READ_WRITE on a
            // settlement that is not a new settlement gives false; any other authority gives
            // false. sender and e are unused, so Load calls it with nulls and VisibleChanged
            // reuses it.
            bool enabled = m_projectEntity.Password.Authority == PasswordEntity.PassWordAuthorityType.READ_WRITE
                && !(m_projectEntity.BaseInfo.IsSettlement && !m_projectEntity.BaseInfo.IsNewSettlementProject);
            // All four panels share one flag; there is no per-panel permission.
            panelInfo.Enabled = panelRate.Enabled = panelTerrian.Enabled = panelAccrual.Enabled = enabled;
        }

        /// <summary>
        /// 工程名称可能在别处改过，显示时重新取
        /// </summary>
        private void textBoxProjectName_VisibleChanged(object sender, EventArgs e)
        {
            // ReadOnly or hidden boxes are left alone, and the null check keeps the handler from
            // failing if the entity is missing. TextDetached is set before Text, the same sequence
            // the message handler uses.
            if (!textBoxProjectName.ReadOnly && textBoxProjectName.Visible && m_projectEntity != null)
            {
                textBoxProjectName.TextDetached = true;
                textBoxProjectName.Text = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName;
            }
        }

        /// <summary>
        /// "ReloadProjectName:" 消息：重新显示工程名称
        /// </summary>
        private void PopMessage_updateMessageEvent(string msg)
        {
            // Only the prefix is checked; the text after it is ignored, and the name is re-read
            // from the entity. A null or empty message returns at once.
            if (string.IsNullOrEmpty(msg) || !msg.StartsWith("ReloadProjectName:") || m_projectEntity == null) return;
            if (!textBoxProjectName.ReadOnly && textBoxProjectName.Visible)
            {
                textBoxProjectName.TextDetached = true;
                textBoxProjectName.Text = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName;
            }
        }

        /// <summary>
        /// 工程税率可能在取费表中改过，重新显示
        /// </summary>
        public void RefreshTaxRate()
        {
            // No conversion or check is done: the combo shows whatever TaxRate.ToString() yields,
            // even text that is not a TaxList item.
            comboBoxTaxRate.Text = m_projectEntity.BaseInfo.TaxRate.ToString();
        }

        #region 初始化事件
        // <summary>
        // 加载事件
        // </summary>
        // <param name="sender"></param>
        // <param name="e"></param>
        private void UserControlProjectBaseParam_Load(object sender, EventArgs e)
        {
            #region 设置长度
            // Limits: the name is 100 characters, the accrual total 15, the total time 10, and the
            // tax combo and every numeric editor 20.
            CommonFunctions.SetMaxLength(this.textBoxProjectName, 100);
            CommonFunctions.SetMaxLength(this.textBoxAccrualTotal, 15);
            CommonFunctions.SetMaxLength(this.comboBoxTaxRate, 20);
            CommonFunctions.SetMaxLength(this.numericEditMaterialCustodyRate, 20);
            CommonFunctions.SetMaxLength(this.numericEditMaterialTransportRate, 20);
            CommonFunctions.SetMaxLength(this.numericEditEquipmentTransportMixRate, 20);
            CommonFunctions.SetMaxLength(this.numericEditEquipmentSafekeepingRate, 20);
            CommonFunctions.SetMaxLength(this.numericEditMaterialSafekeepingRate, 20);
            CommonFunctions.SetMaxLength(this.numericEditMountainRate, 20);
            CommonFunctions.SetMaxLength(this.numericEditCountryRate, 20);
            CommonFunctions.SetMaxLength(this.numericEditHillRate, 20);
            CommonFunctions.SetMaxLength(this.numericEditPlainRate, 20);
            CommonFunctions.SetMaxLength(this.numericEditMarshRate, 20);
            CommonFunctions.SetMaxLength(this.numericEditDesertRate, 20);
            CommonFunctions.SetMaxLength(this.numericEditCableMountainRate, 20);
            CommonFunctions.SetMaxLength(this.numericEditCableCountryRate, 20);
            CommonFunctions.SetMaxLength(this.numericEditCableHillRate, 20);
            CommonFunctions.SetMaxLength(this.numericEditCablePlainRate, 20);
            CommonFunctions.SetMaxLength(this.numericEditCableMarshRate, 20);
            CommonFunctions.SetMaxLength(this.numericEditCableDesertRate, 20);
            CommonFunctions.SetMaxLength(this.numericEditAccrualYearRate, 20);
            CommonFunctions.SetMaxLength(this.numericEditAccrualRate, 20);
            CommonFunctions.SetMaxLength(this.numericEditCurrentUnitNumber, 20);
            CommonFunctions.SetMaxLength(this.numericEditSingleCapacity, 20);
            CommonFunctions.SetMaxLength(this.numericEditCurrentCapacity, 20);
            CommonFunctions.SetMaxLength(this.numericEdit10kVSkyLineLength, 20);
            CommonFunctions.SetMaxLength(this.numericEdit1kVSkyLineLength, 20);
            CommonFunctions.SetMaxLength(this.numericEditCableLineLength, 20);
            CommonFunctions.SetMaxLength(this.textBoxAccrualTotalTime, 10);
            #endregion 设置长度

            #region 初始化
            // Re-enabled on every load, whatever the designer set.
            this.comboBoxBudgetType.Enabled = true;
            // An illegal code is corrected in the entity, not only in the box, and the user gets a
            // popup. The character string below only feeds the message text.
            if (!CommonFunctions.IsLegalFileName(m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCode))
            {
                m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCode = CommonFunctions.DelIllegalString(m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCode);

                string fileIllegalString = @"\/:*?<>|""";
                PopMessage.PopupMessage(string.Format("非法字符{0}不允许作为工程编号，已被修正！", fileIllegalString));
            }
            this.textBoxProjectCode.Text = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCode;

            // Rates pass through CommonFunctions.ToDecimal, whereas the capacity and length values
            // below are assigned as stored.
            this.numericEditMaterialCustodyRate.Value = CommonFunctions.ToDecimal(m_projectEntity.BaseInfo.MaterialCustodyRate);
            this.numericEditMaterialTransportRate.Value = CommonFunctions.ToDecimal(m_projectEntity.BaseInfo.MaterialTransportRate);
            this.numericEditEquipmentTransportMixRate.Value = CommonFunctions.ToDecimal(m_projectEntity.BaseInfo.EquipmentTransportMixRate);
            this.numericEditEquipmentSafekeepingRate.Value = CommonFunctions.ToDecimal(m_projectEntity.BaseInfo.EquipmentSafekeepingRate);
            this.numericEditMaterialSafekeepingRate.Value = CommonFunctions.ToDecimal(m_projectEntity.BaseInfo.MaterialSafekeepingRate);

            // Every capacity and length editor and its label is forced visible on each load.
            this.comboBoxConstructionType.Visible = true;
            this.numericEditCurrentUnitNumber.Visible = true;
            this.numericEditSingleCapacity.Visible = true;
            this.numericEditCurrentCapacity.Visible = true;
            this.numericEdit10kVSkyLineLength.Visible = true;
            this.numericEdit1kVSkyLineLength.Visible = true;
            this.numericEditCableLineLength.Visible = true;
            this.labelConstructionType.Visible = true;
            this.labelCurrentUnitNumber.Visible = true;
            this.labelSingleCapacity.Visible = true;
            this.labelCurrentCapacity.Visible = true;
            this.label10kVSkyLineLength.Visible = true;
            this.label1kVSkyLineLength.Visible = true;
            this.labelCableLineLength.Visible = true;
            this.comboBoxConstructionType.Text = m_projectEntity.BaseInfo.ConstructionType;
            this.numericEditCurrentUnitNumber.Value = m_projectEntity.BaseInfo.CurrentUnitNumber;
            this.numericEditSingleCapacity.Value = m_projectEntity.BaseInfo.SingleCapacity;
            // The current capacity is recomputed and stored before it is shown. For example, 3
            // units of 50 give 150, which overwrites any saved CurrentCapacity.
            m_projectEntity.BaseInfo.CurrentCapacity = m_projectEntity.BaseInfo.CurrentUnitNumber * m_projectEntity.BaseInfo.SingleCapacity;
            this.numericEditCurrentCapacity.Value = m_projectEntity.BaseInfo.CurrentCapacity;
            this.numericEdit10kVSkyLineLength.Value = m_projectEntity.BaseInfo.TenkVSkyLineLength;
            this.numericEdit1kVSkyLineLength.Value = m_projectEntity.BaseInfo.OnekVSkyLineLength;
            this.numericEditCableLineLength.Value = m_projectEntity.BaseInfo.CableLineLength;

            this.comboBoxTaxRate.Text = m_projectEntity.BaseInfo.TaxRate.ToString();
            this.comboBoxBudgetType.Text = m_projectEntity.BaseInfo.BudgetType;

            string checkBudgetValue;

            // Budget-type normalisation applies only when the combo text is still blank after
            // BudgetType was assigned above, and it writes the result back to the entity. Take a
            // bill or bill rush-repair project of EDE soft type with the 隐藏预决算类型 feature on: a
            // plain 预算 becomes 施工图预算.
            if ((m_projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL || m_projectEntity.IsBillRushRepair()) &&
                m_projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE && GlobalVariables.GetFeatures(DefineEnum.Features.隐藏预决算类型))
            {
                if (this.comboBoxBudgetType.Text.IsBlank() && m_projectEntity.BaseInfo.BudgetType.Equals("预算"))
                {
                    this.comboBoxBudgetType.Text = m_projectEntity.BaseInfo.BudgetType = checkBudgetValue = "施工图预算";
                }
            }
            else
            {
                // In every other case, 施工图预算 or 无图纸预算 collapses back to 预算.
                if (this.comboBoxBudgetType.Text.IsBlank() && (m_projectEntity.BaseInfo.BudgetType.Equals("施工图预算") ||
                    m_projectEntity.BaseInfo.BudgetType.Equals("无图纸预算")))
                {
                    this.comboBoxBudgetType.Text = m_projectEntity.BaseInfo.BudgetType = checkBudgetValue = "预算";
                }
            }

            // The code is shown again after the budget logic, along with the name.
            this.textBoxProjectCode.Text = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCode;
            this.textBoxProjectName.Text = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName;

            // Each of the three property combos follows one rule. A non-empty entity value is
            // shown. An empty one takes the combo's current text and stores it in the entity.
            if (m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectAttribute != string.Empty)
                this.comboBoxProjectAttribute.Text = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectAttribute;
            else
                m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectAttribute = this.comboBoxProjectAttribute.Text;

            if (m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCategory != string.Empty)
                this.comboBoxProjectCategory.Text = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCategory;
            else
                m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCategory = this.comboBoxProjectCategory.Text;

            if (m_projectEntity.BaseInfo.ProjectPropertyInfo.VoltageLevel != string.Empty)
                this.comboBoxVoltageLevel.Text = m_projectEntity.BaseInfo.ProjectPropertyInfo.VoltageLevel;
            else
                m_projectEntity.BaseInfo.ProjectPropertyInfo.VoltageLevel = this.comboBoxVoltageLevel.Text;

            // The displayed result is the stored rate plus 1; for example, a stored 0.15 shows
            // 1.15. The six terrain ratios follow.
            this.terrainResult.Text = (m_projectEntity.BaseInfo.TerrainFactor.TerrainRate + 1).ToString();
            this.numericEditPlainRate.Value = CommonFunctions.ToDecimal(m_projectEntity.BaseInfo.TerrainFactor.PlainRate);
            this.numericEditMountainRate.Value = CommonFunctions.ToDecimal(m_projectEntity.BaseInfo.TerrainFactor.MountainRate);
            this.numericEditCountryRate.Value = CommonFunctions.ToDecimal(m_projectEntity.BaseInfo.TerrainFactor.CountryRate);
            this.numericEditHillRate.Value = CommonFunctions.ToDecimal(m_projectEntity.BaseInfo.TerrainFactor.HillRate);
            this.numericEditMarshRate.Value = CommonFunctions.ToDecimal(m_projectEntity.BaseInfo.TerrainFactor.MarshRate);
            this.numericEditDesertRate.Value = CommonFunctions.ToDecimal(m_projectEntity.BaseInfo.TerrainFactor.DesertRate);

            // Cable terrain uses the same plus-1 display as line terrain.
            this.cableTerrainResult.Text = (m_projectEntity.BaseInfo.CableTerrainFactor.TerrainRate + 1).ToString();
            this.numericEditCablePlainRate.Value = CommonFunctions.ToDecimal(m_projectEntity.BaseInfo.CableTerrainFactor.PlainRate);
            this.numericEditCableMountainRate.Value = CommonFunctions.ToDecimal(m_projectEntity.BaseInfo.CableTerrainFactor.MountainRate);
            this.numericEditCableCountryRate.Value = CommonFunctions.ToDecimal(m_projectEntity.BaseInfo.CableTerrainFactor.CountryRate);
            this.numericEditCableHillRate.Value = CommonFunctions.ToDecimal(m_projectEntity.BaseInfo.CableTerrainFactor.HillRate);
            this.numericEditCableMarshRate.Value = CommonFunctions.ToDecimal(m_projectEntity.BaseInfo.CableTerrainFactor.MarshRate);
            this.numericEditCableDesertRate.Value = CommonFunctions.ToDecimal(m_projectEntity.BaseInfo.CableTerrainFactor.DesertRate);

            // An empty stored total time or total shows "0" in the box, but the entity keeps its
            // empty value.
            this.textBoxAccrualTotalTime.Text = m_projectEntity.BaseInfo.CreditInfo.AccrualTotalTime.Equals("") ? "0" : m_projectEntity.BaseInfo.CreditInfo.AccrualTotalTime;
            this.numericEditAccrualYearRate.Value = CommonFunctions.ToDecimal(m_projectEntity.BaseInfo.CreditInfo.AccrualYearRate);
            this.numericEditAccrualRate.Value = CommonFunctions.ToDecimal(m_projectEntity.BaseInfo.CreditInfo.AccrualRate);
            this.textBoxAccrualTotal.Text = m_projectEntity.BaseInfo.CreditInfo.AccrualTotal.Equals("") ? "0" : m_projectEntity.BaseInfo.CreditInfo.AccrualTotal;

            // The enabling here matches radioButton_CheckedChanged. Parameter mode enables the
            // rate, year rate and time; lump-sum mode enables only the total. Checked is set
            // before AddEventBinding, so no change handler runs yet.
            if (m_projectEntity.BaseInfo.CreditInfo.AccrualType.Equals("按参数计算"))
            {
                this.radioButtonAccrualTypeA.Checked = true;
                this.radioButtonAccrualTypeB.Checked = false;
                this.numericEditAccrualRate.Enabled = true;
                this.numericEditAccrualYearRate.Enabled = true;
                this.textBoxAccrualTotalTime.Enabled = true;
                this.textBoxAccrualTotal.Enabled = false;
            }
            else
            {
                this.radioButtonAccrualTypeA.Checked = false;
                this.radioButtonAccrualTypeB.Checked = true;
                this.numericEditAccrualRate.Enabled = false;
                this.numericEditAccrualYearRate.Enabled = false;
                this.textBoxAccrualTotalTime.Enabled = false;
                this.textBoxAccrualTotal.Enabled = true;
            }
            #endregion

            // Binding comes after every value is set, so the assignments above do not look like
            // user edits. Access is then applied at once, since Enter may not have fired yet.
            AddEventBinding();
            UserControl_Enter(null, null);

            // GlobalVariables.TaxRate is reset to 0 at the end of every load.
            GlobalVariables.TaxRate = 0;
        }

        // <summary>
        // 添加事件绑定
        // </summary>
        private void AddEventBinding()
        {
            //累计建设贷款利息选项切换
            radioButtonAccrualTypeA.CheckedChanged += new EventHandler(radioButton_CheckedChanged);
            // Both buttons share one handler. It reads only radioButtonAccrualTypeA.Checked, so it
            // chooses the same mode whichever button raised it.
            radioButtonAccrualTypeB.CheckedChanged += new EventHandler(radioButton_CheckedChanged);

            // The tax rate reacts both when focus leaves the combo and when a list item is picked.
            this.comboBoxTaxRate.Leave += m_taxRateLeaveEventHandler;
            this.comboBoxTaxRate.SelectedIndexChanged += new EventHandler(comboBoxTaxRate_SelectedIndexChanged);
            this.comboBoxProjectAttribute.SelectedIndexChanged += new EventHandler(comboBoxProjectAttribute_SelectedIndexChanged);
            this.comboBoxVoltageLevel.SelectedIndexChanged += new EventHandler(comboBoxVoltageLevel_SelectedIndexChanged);
            this.comboBoxProjectCategory.SelectedIndexChanged += new EventHandler(comboBoxProjectCategory_SelectedIndexChanged);
            this.comboBoxConstructionType.SelectedIndexChanged += new EventHandler(comboBoxConstructionType_SelectedIndexChanged);

            // Budget-type text changes are handled only for non-settlement projects.
            if (m_projectEntity != null && !m_projectEntity.BaseInfo.IsSettlement)
            {
                this.comboBoxBudgetType.TextChanged += new EventHandler(comboBoxBudgetType_TextChanged);
            }

            // The two interest text boxes share the plain TextBox handler.
            this.textBoxAccrualTotalTime.TextChanged += m_textBoxChangeEventHandler;
            this.textBoxAccrualTotal.TextChanged += m_textBoxChangeEventHandler;

            // Every rate, terrain and accrual editor shares one TextChanged delegate.
            this.numericEditMaterialCustodyRate.TextChanged += m_c1NumbericEditChangeEventHandler;
            this.numericEditMaterialTransportRate.TextChanged += m_c1NumbericEditChangeEventHandler;
            this.numericEditEquipmentTransportMixRate.TextChanged += m_c1NumbericEditChangeEventHandler;
            this.numericEditEquipmentSafekeepingRate.TextChanged += m_c1NumbericEditChangeEventHandler;
            this.numericEditMaterialSafekeepingRate.TextChanged += m_c1NumbericEditChangeEventHandler;
            this.numericEditDesertRate.TextChanged += m_c1NumbericEditChangeEventHandler;
            this.numericEditMarshRate.TextChanged += m_c1NumbericEditChangeEventHandler;
            this.numericEditMountainRate.TextChanged += m_c1NumbericEditChangeEventHandler;
            this.numericEditCountryRate.TextChanged += m_c1NumbericEditChangeEventHandler;
            this.numericEditHillRate.TextChanged += m_c1NumbericEditChangeEventHandler;
            this.numericEditCableDesertRate.TextChanged += m_c1NumbericEditChangeEventHandler;
            this.numericEditCableMarshRate.TextChanged += m_c1NumbericEditChangeEventHandler;
            this.numericEditCableMountainRate.TextChanged += m_c1NumbericEditChangeEventHandler;
            this.numericEditCableCountryRate.TextChanged += m_c1NumbericEditChangeEventHandler;
            this.numericEditCableHillRate.TextChanged += m_c1NumbericEditChangeEventHandler;
            this.numericEditAccrualYearRate.TextChanged += m_c1NumbericEditChangeEventHandler;
            this.numericEditAccrualRate.TextChanged += m_c1NumbericEditChangeEventHandler;

            // Capacity and length editors get Leave as well as the TextChanged handler below; the
            // rate editors get only TextChanged.
            this.numericEditCurrentUnitNumber.Leave += m_c1NumbericEditLeaveEventHandler;
            this.numericEditSingleCapacity.Leave += m_c1NumbericEditLeaveEventHandler;
            this.numericEditCurrentCapacity.Leave += m_c1NumbericEditLeaveEventHandler;
            this.numericEdit10kVSkyLineLength.Leave += m_c1NumbericEditLeaveEventHandler;
            this.numericEdit1kVSkyLineLength.Leave += m_c1NumbericEditLeaveEventHandler;
            this.numericEditCableLineLength.Leave += m_c1NumbericEditLeaveEventHandler;

            this.numericEditCurrentUnitNumber.TextChanged += m_c1NumbericEditChangeEventHandler;
            this.numericEditSingleCapacity.TextChanged += m_c1NumbericEditChangeEventHandler;
            this.numericEditCurrentCapacity.TextChanged += m_c1NumbericEditChangeEventHandler;
            this.numericEdit10kVSkyLineLength.TextChanged += m_c1NumbericEditChangeEventHandler;
            this.numericEdit1kVSkyLineLength.TextChanged += m_c1NumbericEditChangeEventHandler;
            this.numericEditCableLineLength.TextChanged += m_c1NumbericEditChangeEventHandler;

            // This static subscription is removed in OnHandleDestroyed.
            PopMessage.updateMessageEvent += new PostMessageDelegate(PopMessage_updateMessageEvent);
            this.textBoxProjectName.VisibleChanged += new EventHandler(textBoxProjectName_VisibleChanged);
            // Access is re-evaluated whenever the control is shown or hidden, not only on Enter.
            this.VisibleChanged += new EventHandler(UserControl_Enter);
        }

        /// <summary>
        /// 累计建设贷款利息选项切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Switching to parameter mode reloads the rate, year rate and total time from the
            // entity. Switching to lump-sum mode reloads only the total.
            if (this.radioButtonAccrualTypeA.Checked)
            {
                this.numericEditAccrualRate.Enabled = true;
                this.numericEditAccrualYearRate.Enabled = true;
                this.textBoxAccrualTotalTime.Enabled = true;
                this.textBoxAccrualTotal.Enabled = false;
                this.textBoxAccrualTotalTime.Text = m_projectEntity.BaseInfo.CreditInfo.AccrualTotalTime.Equals("") ? "0" : m_projectEntity.BaseInfo.CreditInfo.AccrualTotalTime;
                this.numericEditAccrualYearRate.Value = CommonFunctions.ToDecimal(m_projectEntity.BaseInfo.CreditInfo.AccrualYearRate);
                this.numericEditAccrualRate.Value = CommonFunctions.ToDecimal(m_projectEntity.BaseInfo.CreditInfo.AccrualRate);

                // The mode string goes both to CreditInfo.AccrualType and to the dictionary under
                // "radioButtonAccrualType", and the two always hold the same value.
                m_projectEntity.BaseInfo.CreditInfo.AccrualType = "按参数计算";
                m_projectEntity.BaseInfo.BaseInfoUserControlDictionary["radioButtonAccrualType"] = "按参数计算";
            }
            else
            {
                this.numericEditAccrualRate.Enabled = false;
                this.numericEditAccrualYearRate.Enabled = false;
                this.textBoxAccrualTotalTime.Enabled = false;
                this.textBoxAccrualTotal.Enabled = true;
                this.textBoxAccrualTotal.Text = m_projectEntity.BaseInfo.CreditInfo.AccrualTotal.Equals("") ? "0" : m_projectEntity.BaseInfo.CreditInfo.AccrualTotal;

                m_projectEntity.BaseInfo.CreditInfo.AccrualType = "一笔性建贷利息";
                m_projectEntity.BaseInfo.BaseInfoUserControlDictionary["radioButtonAccrualType"] = "一笔性建贷利息";
            }
            // The project is marked edited on every switch, even when the user toggles back to the
            // original mode.
            m_projectEntity.IsEdit = true;
        }
        #endregion 初始化事件
    }
}
