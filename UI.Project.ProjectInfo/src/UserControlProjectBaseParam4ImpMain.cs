/*
 * Lets the user view and edit the basic parameters and loan-interest settings of one
 * ProjectEntity, writing each accepted change into that entity and setting its IsEdit flag. The
 * constructor fills the tax list and normalises the loan mode. Load copies the entity's values
 * into the controls and only then calls AddEventBinding, so the initial fill raises no change
 * handlers. The numeric and text handlers round and range-check input, and they revert a rejected
 * entry to the last accepted text, kept in BaseInfoUserControlDictionary under the control's Name.
 * Tax and budget-type changes also recalculate fee tables, and OnHandleDestroyed detaches the
 * handlers again.
 */
namespace UI.Project.ProjectInfo
{
    using Base.BaseData;
    using Base.BaseSetting;
    using Base.CustomControls;
    using IniClass;
    using Model.ProjectModel;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Collections.Generic;

    /// <summary>
    /// Holds a single ProjectEntity, which is set once in the constructor and read or written by
    /// every handler. SetDoubleBuffered comes from BaseUserControl.
    /// </summary>
    public class UserControlProjectBaseParam4ImpMain : BaseUserControl
    {
        private IContainer components = null;
        private GroupBox groupBoxProjectInfo;
        private Panel panelProjectInfo;
        private Label label17;
        private Label labelMaterialCustodyRate;
        private Label labelMaterialTransportRate;
        private Label labelEquipmentTransportMixRate;
        private Label labelTaxRate;
        private Label labelBudgetType;
        private Label labelProjectName;
        private Label labelProjectCode;
        private C1NumericEditExtend numericEditMaterialCustodyRate;
        private C1NumericEditExtend numericEditMaterialTransportRate;
        private C1NumericEditExtend numericEditEquipmentTransportMixRate;
        private GroupBox groupBoxAccrualInfo;
        private Panel panelAccrualInfo;
        private C1NumericEditExtend numericEditAccrualYearRate;
        private C1NumericEditExtend numericEditAccrualRate;
        private Label label14;
        private Label label13;
        private Label label12;
        private Label label11;
        private RadioButton radioButtonAccrualTypeA;
        private RadioButton radioButtonAccrualTypeB;
        private Label label4;
        private Label label3;
        private Label label2;
        private Label label1;
        private ComboBoxExtend comboBoxProjectType;
        private ComboBoxExtend comboBoxProjectItemType;
        private ComboBoxExtend comboBoxCityType;
        private ComboBoxExtend comboBoxVoltageLevel;
        private ComboBoxExtend comboBoxBudgetType;
        private C1.Win.C1Input.C1TextBox textBoxProjectName;
        private C1.Win.C1Input.C1TextBox textBoxProjectCode;
        private C1.Win.C1Input.C1TextBox textBoxAccrualTotal;
        private C1.Win.C1Input.C1TextBox textBoxAccrualTotalTime;
        private C1NumericEditExtend numericEditConstructCapacity;
        private C1NumericEditExtend numericEditLineLength;
        private Label label6;
        private Label label5;
        private ComboBoxExtend comboBoxTaxRate;
        private C1NumericEditExtend numericEditEquipmentSafekeepingRate;
        private Label label22;
        private C1NumericEditExtend numericEditMaterialSafekeepingRate;
        private Label label7;
        /// <summary>
        /// The entity that every handler writes to. It is assigned only in the constructor and is
        /// never replaced, so all controls edit the same project.
        /// </summary>
        private ProjectEntity m_projectEntity;
        /// <summary>
        /// Shared by the TextChanged events of all nine numeric editors. Keeping one instance lets
        /// c1NumericEdit_TextChanged detach and re-attach the exact delegate it was called through.
        /// </summary>
        private EventHandler m_c1NumbericEditChangeEventHandler;
        /// <summary>
        /// Used only for removal. The designer subscribes c1NumericEdit_Leave with its own delegate
        /// instances, and those still match this one because delegates compare by target and
        /// method.
        /// </summary>
        private EventHandler m_c1NumbericEditLeaveEventHandler;
        /// <summary>
        /// Attached to TextChanged of the two loan text boxes only. textBox_TextChanged toggles
        /// this same instance around its own Text writes.
        /// </summary>
        private EventHandler m_textBoxChangeEventHandler;
        private EventHandler m_textBoxLeaveEventHandler;
        /// <summary>
        /// Both tax-box delegates are kept so that OnHandleDestroyed removes exactly what
        /// AddEventBinding added.
        /// </summary>
        private EventHandler m_taxRateLeaveEventHandler;
        private EventHandler m_taxRateSelectedIndexChangeHandler;

        /// <summary>
        /// Handler delegates are cached in fields so that the same instances can be removed later.
        /// A new delegate instance would also work for removal, but these fields are nulled once
        /// teardown is done.
        /// </summary>
        public UserControlProjectBaseParam4ImpMain(ProjectEntity projectEntity)
        {
            this.InitializeComponent();
            base.SetDoubleBuffered();
            // The six delegates exist before Load reaches AddEventBinding. A field still null at
            // that point would silently subscribe nothing.
            this.m_c1NumbericEditChangeEventHandler = new EventHandler(this.c1NumericEdit_TextChanged);
            this.m_c1NumbericEditLeaveEventHandler = new EventHandler(this.c1NumericEdit_Leave);
            this.m_textBoxChangeEventHandler = new EventHandler(this.textBox_TextChanged);
            this.m_textBoxLeaveEventHandler = new EventHandler(this.textBox_Leave);
            this.m_taxRateLeaveEventHandler = new EventHandler(this.comboBoxTaxRate_Leave);
            this.m_taxRateSelectedIndexChangeHandler = new EventHandler(this.comboBoxTaxRate_SelectedIndexChanged);
            // The designer's three hard-coded tax items are replaced by GlobalVariables.TaxList.
            // The list shown is then the same list that comboBoxTaxRate_Leave tests with Contains
            // to tell a picked item from typed text.
            this.comboBoxTaxRate.Items.Clear();
            foreach (string str in GlobalVariables.TaxList)
            {
                this.comboBoxTaxRate.Items.Add(str);
            }
            // Stored before the loan-mode check below, which reads the entity's AccrualType and
            // may rewrite it.
            this.m_projectEntity = projectEntity;
            // The keystroke filters go on here rather than in AddEventBinding. They only block
            // characters and write no project data, so having them active during Load changes
            // nothing.
            this.comboBoxTaxRate.KeyPress += new KeyPressEventHandler(ControlUntils.ComboBoxInputOnlyNumberNoMinus);
            this.textBoxAccrualTotal.KeyPress += new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
            this.textBoxAccrualTotalTime.KeyPress += new KeyPressEventHandler(ControlUntils.InputOnlyNumber);
            this.textBoxAccrualTotal.KeyPress += new KeyPressEventHandler(ControlUntils.InputOnlyNumber);
            this.textBoxAccrualTotalTime.DataType = typeof(decimal?);
            this.textBoxAccrualTotal.DataType = typeof(decimal?);
            this.textBoxAccrualTotalTime.DataType = typeof(decimal?);
            this.textBoxAccrualTotal.DataType = typeof(decimal?);
            // Only two loan-interest modes exist. Any other stored value, including an empty one,
            // is forced to the lump-sum mode so that the radio buttons in Load always match one
            // case.
            if (!this.m_projectEntity.BaseInfo.CreditInfo.AccrualType.Equals("一笔性建贷利息") && !this.m_projectEntity.BaseInfo.CreditInfo.AccrualType.Equals("按参数计算"))
            {
                // After this line AccrualType holds one of the two mode strings, which Load and
                // radioButton_CheckedChanged compare against with an exact Equals.
                this.m_projectEntity.BaseInfo.CreditInfo.AccrualType = "一笔性建贷利息";
            }
        }

        /// <summary>
        /// Disposes the components container only on an explicit Dispose call, then lets the base
        /// class dispose the child controls created in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds nothing to the base behaviour. Event wiring waits for Load rather than for handle
        /// creation.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Unhooking mirrors AddEventBinding and the designer wiring. The static PopMessage event
        /// in particular would otherwise keep this control alive after its handle is gone.
        /// Exceptions are swallowed so that teardown always reaches the finally block.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            try
            {
                try
                {
                    // Each removal uses either a cached field or a new delegate over the same
                    // method, and both forms detach because delegates compare equal by target and
                    // method. Removing a handler that was never added does nothing and throws
                    // nothing.
                    PopMessage.updateMessageEvent -= new PostMessageDelegate(this.PopMessage_updateMessageEvent);
                    this.numericEditConstructCapacity.Leave -= this.m_c1NumbericEditLeaveEventHandler;
                    this.numericEditLineLength.Leave -= this.m_c1NumbericEditLeaveEventHandler;
                    this.textBoxProjectName.Leave -= this.m_textBoxLeaveEventHandler;
                    this.textBoxProjectCode.Leave -= this.m_textBoxLeaveEventHandler;
                    this.numericEditMaterialCustodyRate.Leave -= this.m_c1NumbericEditLeaveEventHandler;
                    this.numericEditMaterialTransportRate.Leave -= this.m_c1NumbericEditLeaveEventHandler;
                    this.numericEditEquipmentTransportMixRate.Leave -= this.m_c1NumbericEditLeaveEventHandler;
                    this.numericEditEquipmentSafekeepingRate.Leave -= this.m_c1NumbericEditLeaveEventHandler;
                    this.numericEditMaterialSafekeepingRate.Leave -= this.m_c1NumbericEditLeaveEventHandler;
                    this.textBoxAccrualTotal.Leave -= this.m_textBoxLeaveEventHandler;
                    this.textBoxAccrualTotalTime.Leave -= this.m_textBoxLeaveEventHandler;
                    this.numericEditAccrualYearRate.Leave -= this.m_c1NumbericEditLeaveEventHandler;
                    this.numericEditAccrualRate.Leave -= this.m_c1NumbericEditLeaveEventHandler;
                    base.Load -= new EventHandler(this.UserControlProjectBaseParam_Load);
                    this.comboBoxTaxRate.KeyPress -= new KeyPressEventHandler(ControlUntils.ComboBoxInputOnlyNumberNoMinus);
                    this.textBoxAccrualTotal.KeyPress -= new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
                    this.textBoxAccrualTotalTime.KeyPress -= new KeyPressEventHandler(ControlUntils.InputOnlyNumber);
                    this.textBoxAccrualTotal.KeyPress -= new KeyPressEventHandler(ControlUntils.InputOnlyNumber);
                    // From here on the removals match AddEventBinding entry for entry, so a
                    // handler added there must also be removed here.
                    this.radioButtonAccrualTypeA.CheckedChanged -= new EventHandler(this.radioButton_CheckedChanged);
                    this.radioButtonAccrualTypeB.CheckedChanged -= new EventHandler(this.radioButton_CheckedChanged);
                    this.comboBoxTaxRate.Leave -= this.m_taxRateLeaveEventHandler;
                    this.comboBoxTaxRate.SelectedIndexChanged -= this.m_taxRateSelectedIndexChangeHandler;
                    this.comboBoxBudgetType.TextChanged -= new EventHandler(this.comboBoxBudgetType_TextChanged);
                    this.textBoxAccrualTotalTime.TextChanged -= this.m_textBoxChangeEventHandler;
                    this.textBoxAccrualTotal.TextChanged -= this.m_textBoxChangeEventHandler;
                    this.numericEditMaterialCustodyRate.TextChanged -= this.m_c1NumbericEditChangeEventHandler;
                    this.numericEditMaterialTransportRate.TextChanged -= this.m_c1NumbericEditChangeEventHandler;
                    this.numericEditEquipmentTransportMixRate.TextChanged -= this.m_c1NumbericEditChangeEventHandler;
                    this.numericEditEquipmentSafekeepingRate.TextChanged -= this.m_c1NumbericEditChangeEventHandler;
                    this.numericEditMaterialSafekeepingRate.TextChanged -= this.m_c1NumbericEditChangeEventHandler;
                    this.numericEditLineLength.TextChanged -= this.m_c1NumbericEditChangeEventHandler;
                    this.numericEditConstructCapacity.TextChanged -= this.m_c1NumbericEditChangeEventHandler;
                    this.numericEditAccrualYearRate.TextChanged -= this.m_c1NumbericEditChangeEventHandler;
                    this.numericEditAccrualRate.TextChanged -= this.m_c1NumbericEditChangeEventHandler;
                    PopMessage.updateMessageEvent -= new PostMessageDelegate(this.PopMessage_updateMessageEvent);
                    this.textBoxProjectName.VisibleChanged -= new EventHandler(this.textBoxProjectName_VisibleChanged);
                    base.VisibleChanged -= new EventHandler(this.UserControl_Enter);
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                // The cached delegates are cleared even when a removal throws. Any later += or -=
                // with these fields passes null, which adds or removes nothing.
                this.m_c1NumbericEditChangeEventHandler = null;
                this.m_c1NumbericEditLeaveEventHandler = null;
                this.m_textBoxChangeEventHandler = null;
                this.m_textBoxLeaveEventHandler = null;
                this.m_taxRateLeaveEventHandler = null;
                this.m_taxRateSelectedIndexChangeHandler = null;
            }
        }

        /// <summary>
        /// Also called for VisibleChanged and directly from Load. Editing is allowed only for the
        /// super-administrator role. A settled project that is not a new settlement project is
        /// locked for every role, which overrides the first check.
        /// </summary>
        private void UserControl_Enter(object sender, EventArgs e)
        {
            // Any authority other than READ_WRITE disables both group boxes, and with them every
            // input inside. The state is recomputed on every call, so it follows authority changes
            // on the next VisibleChanged.
            if (this.m_projectEntity.Password.Authority != Model.ProjectModel.PasswordEntity.PassWordAuthorityType.READ_WRITE)
            {
                this.groupBoxProjectInfo.Enabled = false;
                this.groupBoxAccrualInfo.Enabled = false;
            }
            else
            {
                this.groupBoxProjectInfo.Enabled = true;
                this.groupBoxAccrualInfo.Enabled = true;
            }
            // Runs after the authority check, so its result wins. Trace: READ_WRITE with
            // IsSettlement true and IsNewSettlementProject false first enables both boxes, then
            // disables them. With IsNewSettlementProject true, the first result stands.
            if (this.m_projectEntity.BaseInfo.IsSettlement && !this.m_projectEntity.BaseInfo.IsNewSettlementProject)
            {
                this.groupBoxProjectInfo.Enabled = false;
                this.groupBoxAccrualInfo.Enabled = false;
            }
        }

        /// <summary>
        /// Each time the name box becomes visible and editable, it is refreshed from the project
        /// data, because the name may have been changed elsewhere while the box was hidden.
        /// </summary>
        private void textBoxProjectName_VisibleChanged(object sender, EventArgs e)
        {
            // Nothing happens for a read-only or hidden box, or before the entity exists. The name
            // box has no TextChanged handler, so this write neither validates nor sets IsEdit.
            if ((!this.textBoxProjectName.ReadOnly && this.textBoxProjectName.Visible) && (this.m_projectEntity != null))
            {
                this.textBoxProjectName.TextDetached = true;
                this.textBoxProjectName.Text = this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName;
            }
        }

        /// <summary>
        /// Listens for broadcast messages. "ReloadProjectName:" makes the name box reload, and the
        /// name is taken from the project entity whenever one is set.
        /// </summary>
        private void PopMessage_updateMessageEvent(string msg)
        {
            // Null and empty broadcasts are dropped before any prefix test.
            if ((msg != null) && !(msg == string.Empty))
            {
                // All four conditions must hold: the reload prefix, an entity, and a name box that
                // is editable and visible. Other prefixes do nothing here, including the
                // "UpdateProjectName:" that textBox_Leave posts.
                if ((msg.StartsWith("ReloadProjectName:") && (this.m_projectEntity != null)) && (!this.textBoxProjectName.ReadOnly && this.textBoxProjectName.Visible))
                {
                    this.textBoxProjectName.TextDetached = true;
                    this.textBoxProjectName.Text = (this.m_projectEntity == null) ? msg.Replace("ReloadProjectName:", "") : this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName;
                }
            }
        }

        /// <summary>
        /// Fields are filled before AddEventBinding runs, so this initial population raises none of
        /// the change handlers and does not mark the project as edited.
        /// </summary>
        private void UserControlProjectBaseParam_Load(object sender, EventArgs e)
        {
            // Length limits are applied in Load, after InitializeComponent: 100 for the name, 15
            // for the lump-sum total, 10 for the loan time, and 20 for the tax box and each
            // numeric editor.
            CommonFunctions.SetMaxLength(this.textBoxProjectName, 100);
            CommonFunctions.SetMaxLength(this.textBoxAccrualTotal, 15);
            this.comboBoxTaxRate.SetMaxLength(20);
            this.numericEditMaterialCustodyRate.SetMaxLength(20);
            this.numericEditMaterialTransportRate.SetMaxLength(20);
            this.numericEditEquipmentTransportMixRate.SetMaxLength(20);
            this.numericEditEquipmentSafekeepingRate.SetMaxLength(20);
            this.numericEditMaterialSafekeepingRate.SetMaxLength(20);
            this.numericEditAccrualYearRate.SetMaxLength(20);
            this.numericEditAccrualRate.SetMaxLength(20);
            this.numericEditConstructCapacity.SetMaxLength(20);
            this.numericEditLineLength.SetMaxLength(20);
            CommonFunctions.SetMaxLength(this.textBoxAccrualTotalTime, 10);
            // Of the combo boxes set here, only the budget type stays editable. Project type, item
            // type, voltage level and area class only display values derived from the entity and
            // have no change handlers.
            this.comboBoxBudgetType.Enabled = true;
            this.comboBoxProjectType.Enabled = false;
            this.comboBoxProjectItemType.Enabled = false;
            this.comboBoxVoltageLevel.Enabled = false;
            this.comboBoxCityType.Enabled = false;
            // Project code and name are shown as stored, with no trimming or checks. textBox_Leave
            // applies those rules only when the user leaves a box.
            this.textBoxProjectCode.Text = this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCode;
            this.textBoxProjectName.Text = this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName;
            // The budget box is a fixed drop-down list of four entries. Its handler is attached
            // later, so this assignment neither recalculates the reserve rate nor shows the popup.
            this.comboBoxBudgetType.Text = this.m_projectEntity.BaseInfo.BudgetType;
            this.numericEditMaterialCustodyRate.Value = this.m_projectEntity.BaseInfo.MaterialCustodyRate;
            this.numericEditMaterialTransportRate.Value = this.m_projectEntity.BaseInfo.MaterialTransportRate;
            this.numericEditEquipmentTransportMixRate.Value = this.m_projectEntity.BaseInfo.EquipmentTransportMixRate;
            this.numericEditEquipmentSafekeepingRate.Value = this.m_projectEntity.BaseInfo.EquipmentSafekeepingRate;
            this.numericEditMaterialSafekeepingRate.Value = this.m_projectEntity.BaseInfo.MaterialSafekeepingRate;
            this.numericEditLineLength.Value = this.m_projectEntity.BaseInfo.LineLength;
            this.numericEditConstructCapacity.Value = this.m_projectEntity.BaseInfo.ConstructCapacity;
            // The stored decimal is shown as plain text, so 3.47 appears as "3.47" with no
            // bracketed suffix. It matches a TaxList entry only if the list holds that bare text.
            this.comboBoxTaxRate.Text = this.m_projectEntity.BaseInfo.TaxRate.ToString();
            // Enum values map to fixed display strings. Any project type other than IMP or MAIN
            // falls through to the third, fallback string.
            if (Base.BaseData.DefineEnum.ProjectType.IMP == this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType)
            {
                this.comboBoxProjectType.Text = "技改工程";
            }
            else if (Base.BaseData.DefineEnum.ProjectType.MAIN == this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType)
            {
                this.comboBoxProjectType.Text = "检修工程";
            }
            else
            {
                this.comboBoxProjectType.Text = "未知工程";
            }
            // The same mapping for the four sub-project kinds, with a fallback string for any
            // other value.
            if (Base.BaseData.DefineEnum.SubProjectType.SUBSTATION == this.m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType)
            {
                this.comboBoxProjectItemType.Text = "变电站";
            }
            else if (Base.BaseData.DefineEnum.SubProjectType.OVERHEADLINES == this.m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType)
            {
                this.comboBoxProjectItemType.Text = "架空线路";
            }
            else if (Base.BaseData.DefineEnum.SubProjectType.CABLES == this.m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType)
            {
                this.comboBoxProjectItemType.Text = "电缆线路";
            }
            else if (Base.BaseData.DefineEnum.SubProjectType.COMMUNICATION == this.m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType)
            {
                this.comboBoxProjectItemType.Text = "通信工程";
            }
            else
            {
                this.comboBoxProjectItemType.Text = "未知项目";
            }
            // Voltage level is copied as the entity's own text, with no mapping.
            this.comboBoxVoltageLevel.Text = this.m_projectEntity.BaseInfo.ProjectPropertyInfo.VoltageLevel;
            // The five area classes show Roman numerals one to five. Any other AreaType shows the
            // fallback string.
            if (Base.BaseData.DefineEnum.AreaType.ONE == this.m_projectEntity.BaseInfo.ProjectPropertyInfo.AreaType)
            {
                this.comboBoxCityType.Text = "Ⅰ类";
            }
            else if (Base.BaseData.DefineEnum.AreaType.TWO == this.m_projectEntity.BaseInfo.ProjectPropertyInfo.AreaType)
            {
                this.comboBoxCityType.Text = "Ⅱ类";
            }
            else if (Base.BaseData.DefineEnum.AreaType.THREE == this.m_projectEntity.BaseInfo.ProjectPropertyInfo.AreaType)
            {
                this.comboBoxCityType.Text = "Ⅲ类";
            }
            else if (Base.BaseData.DefineEnum.AreaType.FOUR == this.m_projectEntity.BaseInfo.ProjectPropertyInfo.AreaType)
            {
                this.comboBoxCityType.Text = "Ⅳ类";
            }
            else if (Base.BaseData.DefineEnum.AreaType.FIVE == this.m_projectEntity.BaseInfo.ProjectPropertyInfo.AreaType)
            {
                this.comboBoxCityType.Text = "Ⅴ类";
            }
            else
            {
                this.comboBoxCityType.Text = "未知地区";
            }
            // An empty stored value is shown as "0" rather than as a blank box.
            this.textBoxAccrualTotalTime.Text = this.m_projectEntity.BaseInfo.CreditInfo.AccrualTotalTime.Equals("") ? "0" : this.m_projectEntity.BaseInfo.CreditInfo.AccrualTotalTime;
            // The two loan rates go in as stored decimals. Their editors' TextChanged is not
            // attached yet, so no rounding to two decimals happens at this point.
            this.numericEditAccrualYearRate.Value = this.m_projectEntity.BaseInfo.CreditInfo.AccrualYearRate;
            this.numericEditAccrualRate.Value = this.m_projectEntity.BaseInfo.CreditInfo.AccrualRate;
            this.textBoxAccrualTotal.Text = this.m_projectEntity.BaseInfo.CreditInfo.AccrualTotal.Equals("") ? "0" : this.m_projectEntity.BaseInfo.CreditInfo.AccrualTotal;
            // The radio state and the enabled fields must agree. Parameter mode edits loan ratio,
            // annual rate and loan time; lump-sum mode edits only the total.
            if (this.m_projectEntity.BaseInfo.CreditInfo.AccrualType.Equals("按参数计算"))
            {
                // Both buttons are set explicitly instead of relying on the designer, where A
                // starts checked. In lump-sum mode B must be set and A cleared.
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
            // Handlers are attached only after every control holds the entity's values. Moving
            // this call earlier would make the fill above mark the project edited and push the
            // values through the validators.
            this.AddEventBinding();
            // Applies the access rules once now, and VisibleChanged repeats them from here on.
            // UserControl_Enter does not use the null arguments.
            this.UserControl_Enter(null, null);
            // The global tax rate is cleared so that no value lingers from another project's fee
            // update.
            GlobalVariables.TaxRate = 0M;
        }

        /// <summary>
        /// Attached here rather than in the constructor, so that values assigned during Load do not
        /// trigger validation or IsEdit. Teardown in OnHandleDestroyed must detach the same set.
        /// </summary>
        private void AddEventBinding()
        {
            // Both buttons share one handler, which reads only A's Checked state.
            this.radioButtonAccrualTypeA.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            this.radioButtonAccrualTypeB.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            this.comboBoxTaxRate.Leave += this.m_taxRateLeaveEventHandler;
            this.comboBoxTaxRate.SelectedIndexChanged += this.m_taxRateSelectedIndexChangeHandler;
            this.comboBoxBudgetType.TextChanged += new EventHandler(this.comboBoxBudgetType_TextChanged);
            // Of the four C1 text boxes, only the two loan boxes get TextChanged validation.
            // Project code and name are checked only on Leave.
            this.textBoxAccrualTotalTime.TextChanged += this.m_textBoxChangeEventHandler;
            this.textBoxAccrualTotal.TextChanged += this.m_textBoxChangeEventHandler;
            // All nine numeric editors share one delegate, and c1NumericEdit_TextChanged and
            // UpdateNumericEdit tell them apart by Name. A renamed editor would fall back to the
            // 100 bound and update no entity field.
            this.numericEditMaterialCustodyRate.TextChanged += this.m_c1NumbericEditChangeEventHandler;
            this.numericEditMaterialTransportRate.TextChanged += this.m_c1NumbericEditChangeEventHandler;
            this.numericEditEquipmentTransportMixRate.TextChanged += this.m_c1NumbericEditChangeEventHandler;
            this.numericEditEquipmentSafekeepingRate.TextChanged += this.m_c1NumbericEditChangeEventHandler;
            this.numericEditMaterialSafekeepingRate.TextChanged += this.m_c1NumbericEditChangeEventHandler;
            this.numericEditLineLength.TextChanged += this.m_c1NumbericEditChangeEventHandler;
            this.numericEditConstructCapacity.TextChanged += this.m_c1NumbericEditChangeEventHandler;
            this.numericEditAccrualYearRate.TextChanged += this.m_c1NumbericEditChangeEventHandler;
            this.numericEditAccrualRate.TextChanged += this.m_c1NumbericEditChangeEventHandler;
            // Because the subscription is made here, broadcasts sent before Load are not seen by
            // this control.
            PopMessage.updateMessageEvent += new PostMessageDelegate(this.PopMessage_updateMessageEvent);
            this.textBoxProjectName.VisibleChanged += new EventHandler(this.textBoxProjectName_VisibleChanged);
            // Each show or hide re-runs UserControl_Enter, so the enabled state follows the entity
            // whenever the control appears again.
            base.VisibleChanged += new EventHandler(this.UserControl_Enter);
        }

        /// <summary>
        /// Both radio buttons raise this event on a switch, so the body runs twice; it depends only
        /// on the final Checked state. Switching modes reloads the stored values for the newly
        /// enabled fields and always marks the project as edited.
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // The writes below go through controls whose TextChanged handlers are attached. They
            // can therefore re-run validation and store the same values again.
            if (this.radioButtonAccrualTypeA.Checked)
            {
                this.numericEditAccrualRate.Enabled = true;
                this.numericEditAccrualYearRate.Enabled = true;
                this.textBoxAccrualTotalTime.Enabled = true;
                this.textBoxAccrualTotal.Enabled = false;
                // Example: a stored loan time of "" is shown as "0". If the box held other text,
                // the TextChanged handler then accepts "0" and stores it as the loan time.
                this.textBoxAccrualTotalTime.Text = this.m_projectEntity.BaseInfo.CreditInfo.AccrualTotalTime.Equals("") ? "0" : this.m_projectEntity.BaseInfo.CreditInfo.AccrualTotalTime;
                this.numericEditAccrualYearRate.Value = this.m_projectEntity.BaseInfo.CreditInfo.AccrualYearRate;
                this.numericEditAccrualRate.Value = this.m_projectEntity.BaseInfo.CreditInfo.AccrualRate;
                this.m_projectEntity.BaseInfo.CreditInfo.AccrualType = "按参数计算";
                // The mode is also recorded in BaseInfoUserControlDictionary under the key
                // "c1ComboProjectType", beside the per-control entries.
                this.m_projectEntity.BaseInfo.BaseInfoUserControlDictionary["c1ComboProjectType"] = "按参数计算";
            }
            else
            {
                this.numericEditAccrualRate.Enabled = false;
                this.numericEditAccrualYearRate.Enabled = false;
                this.textBoxAccrualTotalTime.Enabled = false;
                this.textBoxAccrualTotal.Enabled = true;
                // Lump-sum mode reloads only the total. The disabled parameter fields keep
                // whatever text they had.
                this.textBoxAccrualTotal.Text = this.m_projectEntity.BaseInfo.CreditInfo.AccrualTotal.Equals("") ? "0" : this.m_projectEntity.BaseInfo.CreditInfo.AccrualTotal;
                this.m_projectEntity.BaseInfo.CreditInfo.AccrualType = "一笔性建贷利息";
                this.m_projectEntity.BaseInfo.BaseInfoUserControlDictionary["c1ComboProjectType"] = "一笔性建贷利息";
            }
            // Set on every call, so switching modes once marks the project edited even if the user
            // switches back.
            this.m_projectEntity.IsEdit = true;
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            // This handler is attached only to the two loan boxes, so sender is always one of
            // them.
            C1.Win.C1Input.C1TextBox textBox = sender as C1.Win.C1Input.C1TextBox;
            // Blank input after trimming is ignored entirely. Nothing is stored, the previous
            // entity value stays, and IsEdit is untouched.
            string strValue = textBox.Text.Trim();
            if (!strValue.IsBlank())
            {
                // The handler is detached before the text is rewritten, since assigning Text
                // raises TextChanged again. Every return path below re-attaches it.
                textBox.TextChanged -= this.m_textBoxChangeEventHandler;
                decimal RateValue = 0M;
                if (textBox.Name.Equals("textBoxAccrualTotalTime"))
                {
                    // Loan time is kept as a whole number, so "12.6" is stored as "13". Anything
                    // outside 0–99 after rounding is rejected.
                    RateValue = strValue.ToDecimal().RoundAs(0);
                    if (!RateValue.CheckRange(99M))
                    {
                        PopMessage.PopupMessage("请输入0-99之间的数字", "输入错误");
                        string defaultRate = this.m_projectEntity.BaseInfo.BaseInfoUserControlDictionary.ContainsKey(textBox.Name) ? this.m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[textBox.Name] : "0";
                        // The fallback value is rounded to a whole number even for the lump-sum
                        // field. A stored value of "12.34" would show as "12".
                        textBox.Text = defaultRate.IsBlank() ? "0" : defaultRate.ToDecimal().RoundAs(0).ToString();
                        textBox.SelectionStart = textBox.Text.Length;
                        textBox.TextChanged += this.m_textBoxChangeEventHandler;
                        return;
                    }
                }
                else if (textBox.Name.Equals("textBoxAccrualTotal"))
                {
                    // The lump-sum interest keeps two decimals, while the range check below uses
                    // the unrounded input.
                    RateValue = strValue.ToDecimal().RoundAs(2);
                    // Trace: "1234.567" rounds to 1234.57, passes the range check, and is written
                    // back and stored as "1234.57".
                    if (!StringExtend.ToDecimal(strValue).CheckRange(0x38d7ea4c68000L))
                    {
                        PopMessage.PopupMessage("请输入0-" + 0x38d7ea4c68000L.ToString() + "之间的数字", "输入错误");
                        string defaultRate = this.m_projectEntity.BaseInfo.BaseInfoUserControlDictionary.ContainsKey(textBox.Name) ? this.m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[textBox.Name] : "0";
                        textBox.Text = defaultRate.IsBlank() ? "0" : defaultRate.ToDecimal().RoundAs(0).ToString();
                        textBox.SelectionStart = textBox.Text.Length;
                        textBox.TextChanged += this.m_textBoxChangeEventHandler;
                        return;
                    }
                }
                // Writing the normalised text back moves the caret to the end so that typing can
                // continue after the rewrite.
                strValue = RateValue.ToString();
                textBox.Text = strValue;
                textBox.SelectionStart = strValue.Length;
                textBox.TextChanged += this.m_textBoxChangeEventHandler;
                // The dictionary, keyed by control Name, holds the last accepted text. The revert
                // paths in this class read it back.
                this.m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[textBox.Name] = strValue;
                this.m_projectEntity.IsEdit = true;
                // Routing by Name: the total goes to CreditInfo.AccrualTotal and the time to
                // AccrualTotalTime. Trace: typing "12.6" as loan time gives 13, shows "13", and
                // stores "13" in both the dictionary and the entity.
                string textBoxName = textBox.Name;
                if (textBoxName != null)
                {
                    if (!(textBoxName == "textBoxAccrualTotal"))
                    {
                        if (textBoxName == "textBoxAccrualTotalTime")
                        {
                            this.m_projectEntity.BaseInfo.CreditInfo.AccrualTotalTime = strValue;
                            return;
                        }
                        return;
                    }
                    this.m_projectEntity.BaseInfo.CreditInfo.AccrualTotal = strValue;
                }
            }
        }

        private void textBox_Leave(object sender, EventArgs e)
        {
            string input;
            C1.Win.C1Input.C1TextBox textBox = sender as C1.Win.C1Input.C1TextBox;
            // Leave runs for project code, project name and the two loan boxes, all wired in
            // InitializeComponent.
            string strValue = textBox.Text.Trim();
            // TextDetached lets Text be set directly without going through the C1 data-type
            // conversion, so the trimmed string is shown as-is.
            textBox.TextDetached = true;
            textBox.Text = strValue;
            // Unlike TextChanged, this path range-checks the loan time before rounding. A rejected
            // entry is restored from the stored text as it is, without rounding.
            if (textBox.Name.Equals("textBoxAccrualTotalTime"))
            {
                if (!StringExtend.ToDecimal(strValue).CheckRange(99M))
                {
                    PopMessage.PopupMessage("请输入0-99之间的数字", "输入错误");
                    input = this.m_projectEntity.BaseInfo.BaseInfoUserControlDictionary.ContainsKey(textBox.Name) ? this.m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[textBox.Name] : "0";
                    textBox.Text = input;
                    return;
                }
                // An accepted time is rounded to a whole number; for example "3.2" becomes "3".
                strValue = StringExtend.ToDecimal(strValue).RoundAs(0).ToString();
                textBox.Text = strValue;
            }
            // The lump-sum total follows the same order: a range check on the trimmed text, then
            // rounding to two decimals before storing.
            if (textBox.Name.Equals("textBoxAccrualTotal"))
            {
                if (!StringExtend.ToDecimal(strValue).CheckRange(0x38d7ea4c68000L))
                {
                    PopMessage.PopupMessage("请输入0-100之间的数字", "输入错误");
                    input = this.m_projectEntity.BaseInfo.BaseInfoUserControlDictionary.ContainsKey(textBox.Name) ? this.m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[textBox.Name] : "0";
                    textBox.Text = input;
                    return;
                }
                strValue = StringExtend.ToDecimal(strValue).RoundAs(2).ToString();
                textBox.Text = strValue;
            }
            // A project name may double as a file name, so it must be non-blank and free of
            // characters that are illegal in file names. On failure the stored name is restored.
            if (textBox.Name.Equals("textBoxProjectName"))
            {
                if (strValue.IsBlank())
                {
                    this.textBoxProjectName.Text = this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName;
                    PopMessage.PopupMessage("工程名称不能为空");
                    return;
                }
                if (!strValue.IsLegalFileName())
                {
                    this.textBoxProjectName.Text = this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName;
                    PopMessage.PopupMessage("工程名不能包含下列任何字符之一：\\ / : * ? \" < > |");
                    return;
                }
                // system.ini is read from the application folder on every Leave of the name box.
                // The same setting is read again in the switch below.
                INIClass iniClass = new INIClass(SystemPath.ApplicationPath + @"\system.ini");
                // Only when system.ini enables AutoReplaceFileName is a clash checked. A file with
                // the new name in the project's folder blocks the rename, unless that file is the
                // project's own temp file.
                if ((iniClass.IniReadValue("ProjectParameter", "AutoReplaceFileName") != null) && iniClass.IniReadValue("ProjectParameter", "AutoReplaceFileName").Equals("1"))
                {
                    // The candidate keeps the project file's folder and extension and swaps in the
                    // new name. For a FilePath of dir\Old.ext and the name "New", it is
                    // dir\New.ext.
                    string destFilePath = Path.GetDirectoryName(this.m_projectEntity.BaseInfo.FilePath) + @"\" + strValue + Path.GetExtension(this.m_projectEntity.BaseInfo.FilePath);
                    // A clash with the project's own temp file is not counted, so that file does
                    // not block the rename.
                    if (File.Exists(destFilePath) && !destFilePath.FilePathEquals(this.m_projectEntity.BaseInfo.TempFilePath))
                    {
                        this.textBoxProjectName.Text = this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName;
                        PopMessage.PopupMessage(destFilePath + "工程文件已经存在，请重新输入！");
                        return;
                    }
                }
            }
            // Only input that passed every check above reaches this point, because each rejection
            // returns early.
            this.m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[textBox.Name] = strValue;
            // Every Leave that passes the checks stores the text and sets IsEdit, even when the
            // text is unchanged.
            this.m_projectEntity.IsEdit = true;
            string textBoxName = textBox.Name;
            switch (textBoxName)
            {
                // The project code gets only the trim applied above. Its length is bounded by the
                // designer's MaxLength of 20.
                case "textBoxProjectCode":
                    this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCode = strValue;
                    break;
                case "textBoxProjectName":
                    {
                        // The name is saved in the entity before NewFilePath and the broadcast are
                        // built, whether or not auto-replace is on.
                        this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName = strValue;
                        bool autoReplaceOn = false;
                        INIClass iniClass = new INIClass(SystemPath.ApplicationPath + @"\system.ini");
                        if (iniClass.IniReadValue("ProjectParameter", "AutoReplaceFileName") != null)
                        {
                            autoReplaceOn = iniClass.IniReadValue("ProjectParameter", "AutoReplaceFileName").Equals("1");
                        }
                        // With auto-replace on, the new path is built from the current file's
                        // directory and extension plus the new name. It is then broadcast as
                        // "UpdateProjectName:" so other views can follow.
                        if (autoReplaceOn)
                        {
                            this.m_projectEntity.BaseInfo.NewFilePath = (Path.GetDirectoryName(this.m_projectEntity.BaseInfo.FilePath) + @"\" + strValue + Path.GetExtension(this.m_projectEntity.BaseInfo.FilePath)).FormatPath();
                            // The broadcast carries the new name plus the old file's extension,
                            // for example "UpdateProjectName:New.ext". This control's own listener
                            // reacts only to "ReloadProjectName:" and ignores it.
                            PopMessage.PostMessageEvent("UpdateProjectName:" + strValue + Path.GetExtension(this.m_projectEntity.BaseInfo.FilePath));
                        }
                        // The cover entry titled 工程名称 mirrors the project name, so it is kept in
                        // step when that entry exists.
                        CoverEntity entity = this.m_projectEntity.CoverList.Find(p => p.Name.Equals("工程名称"));
                        if (null != entity)
                        {
                            // The cover entry keeps the name in its Rate field. If no entry has
                            // that title, only the entity's ProjectName changes.
                            entity.Rate = this.m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName;
                        }
                    }
                    break;
                // Loan values accepted here are written to CreditInfo again; TextChanged already
                // stored them while the user was typing.
                case "textBoxAccrualTotal":
                    this.m_projectEntity.BaseInfo.CreditInfo.AccrualTotal = strValue;
                    break;
                case "textBoxAccrualTotalTime":
                    this.m_projectEntity.BaseInfo.CreditInfo.AccrualTotalTime = strValue;
                    break;
            }
        }

        /// <summary>
        /// The budget-type box is a drop-down list, so every text change is a real selection. Each
        /// change recalculates the basic reserve rate in the other-fee table and tells the user.
        /// </summary>
        private void comboBoxBudgetType_TextChanged(object sender, EventArgs e)
        {
            // sender is the budget box, the only control this handler is attached to.
            ComboBox comboBox = sender as ComboBox;
            string strValue = comboBox.Text;
            if (!comboBox.Name.IsBlank())
            {
                // The selected text is stored and IsEdit is set before the name test, so these two
                // steps happen for any non-blank Name.
                this.m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[comboBox.Name] = strValue;
                this.m_projectEntity.IsEdit = true;
                string comboBoxName = comboBox.Name;
                if (comboBoxName == "comboBoxBudgetType")
                {
                    this.m_projectEntity.BaseInfo.BudgetType = strValue;
                    // BudgetType is set before the recalculation call, so the entity already holds
                    // the new type when UpdateOtherFeeTableBasicReserveRate runs.
                    this.m_projectEntity.UpdateOtherFeeTableBasicReserveRate();
                    PopMessage.PopupMessage("工程其他费用表的基本预备费已变更！", "提示");
                }
            }
        }

        private void comboBoxTaxRate_Leave(object sender, EventArgs e)
        {
            // The handler reads comboBoxTaxRate directly rather than sender, so it serves that box
            // only.
            string strRate = this.comboBoxTaxRate.Text;
            // Entries from TaxList are left to SelectedIndexChanged. Only hand-typed text is
            // validated here.
            if (!GlobalVariables.TaxList.Contains<string>(strRate))
            {
                if (strRate.IsBlank())
                {
                    // Blank input stores nothing and leaves the box empty. The entity keeps its
                    // previous TaxRate.
                    PopMessage.PopupMessage("工程税率不能为空，请输入0-100之间的数字", "工程税率不合法");
                }
                else
                {
                    decimal rateValue = strRate.ToDecimal();
                    // ToDecimal gives zero for non-numeric text, so IsNumeric tells a typed "0"
                    // apart from garbage. Either way the entry is rejected and nothing is saved.
                    if (decimal.Zero == rateValue)
                    {
                        if (strRate.IsNumeric())
                        {
                            PopMessage.PopupMessage("工程税率应大于0，请输入0-100之间的数字！", "工程税率不合法");
                        }
                        else
                        {
                            PopMessage.PopupMessage("除下拉项外，手动输入时请输入数字！", "工程税率不合法");
                        }
                    }
                    else if (!rateValue.CheckRange(100M))
                    {
                        PopMessage.PopupMessage("请输入0-100之间的数字", "工程税率不合法");
                        this.comboBoxTaxRate.Text = this.m_projectEntity.BaseInfo.TaxRate.ToString();
                        this.comboBoxTaxRate.SelectionStart = this.comboBoxTaxRate.Text.Length;
                    }
                    else
                    {
                        // As in the numeric editors, a trailing dot is left in place so the user
                        // can keep typing decimals.
                        if (!strRate.EndsWith("."))
                        {
                            // The box shows the parsed decimal's text, with the caret moved to its
                            // end.
                            this.comboBoxTaxRate.Text = rateValue.ToString();
                            this.comboBoxTaxRate.SelectionStart = this.comboBoxTaxRate.Text.Length;
                        }
                        this.m_projectEntity.BaseInfo.TaxRate = rateValue;
                        // GlobalVariables.TaxRate carries the new rate only for the duration of
                        // UpdateCollectFeeTableTaxRate, and is reset to 0 afterwards. Keep this
                        // set/call/reset order together.
                        GlobalVariables.TaxRate = rateValue;
                        this.m_projectEntity.UpdateCollectFeeTableTaxRate();
                        GlobalVariables.TaxRate = 0M;
                        this.m_projectEntity.IsEdit = true;
                    }
                }
            }
        }

        private void comboBoxTaxRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Fires when a list entry is picked. Its text is then in TaxList, so the Leave that
            // follows skips validation, and this handler is the one that stores the rate.
            ComboBox comboBox = sender as ComboBox;
            string strValue = comboBox.Text;
            // List items look like "3.47(市区)". The part before '(' is the numeric rate, so this
            // split yields 3.47. Plain typed text has no '(' and passes through whole.
            string[] array = strValue.Split(new char[] { '(' });
            // No range check is made here, since entries come from the list filled in the
            // constructor.
            this.m_projectEntity.BaseInfo.TaxRate = array[0].ToDecimal();
            GlobalVariables.TaxRate = this.m_projectEntity.BaseInfo.TaxRate;
            this.m_projectEntity.UpdateCollectFeeTableTaxRate();
            GlobalVariables.TaxRate = 0M;
            this.m_projectEntity.IsEdit = true;
        }

        /// <summary>
        /// Final check when focus leaves. The input is rounded to two decimals and range-checked
        /// with the same bounds as the live check in TextChanged.
        /// </summary>
        private void c1NumericEdit_Leave(object sender, EventArgs e)
        {
            decimal valueToDecimal;
            C1.Win.C1Input.C1NumericEdit numericEdit = sender as C1.Win.C1Input.C1NumericEdit;
            string rateStr = numericEdit.Text;
            decimal rateValue = rateStr.ToDecimal().RoundAs(2);
            // Line length and construction capacity share the large upper bound; every other
            // numeric field here is a percentage and is capped at 100.
            decimal highRange = new decimal(0);
            if (numericEdit.Name.Equals("numericEditLineLength") || numericEdit.Name.Equals("numericEditConstructCapacity"))
            {
                highRange = 0x38d7ea4c68000L;
            }
            else
            {
                highRange = 100;
            }
            if (!rateValue.CheckRange(highRange))
            {
                PopMessage.PopupMessage("请输入0-" + highRange.ToString() + "之间的数字", "输入错误");
                string defaultRate = this.m_projectEntity.BaseInfo.BaseInfoUserControlDictionary.ContainsKey(numericEdit.Name) ? this.m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[numericEdit.Name] : "0";
                valueToDecimal = defaultRate.ToDecimal();
                // Writing Value while TextChanged is attached can re-enter
                // c1NumericEdit_TextChanged, which checks the restored value and stores it again
                // through UpdateNumericEdit.
                numericEdit.Value = valueToDecimal;
            }
            else
            {
                // Passing true writes the rounded value back into the control, so a trailing dot
                // left in place by TextChanged is dropped when focus leaves.
                this.UpdateNumericEdit(numericEdit, rateValue, true);
            }
        }

        private void c1NumericEdit_TextChanged(object sender, EventArgs e)
        {
            decimal valueToDecimal;
            C1.Win.C1Input.C1NumericEdit numericEdit = sender as C1.Win.C1Input.C1NumericEdit;
            string input = numericEdit.Text;
            // Blank text is ignored, so clearing an editor leaves the stored value unchanged here.
            if (!input.IsBlank())
            {
                decimal highRate = new decimal(0);
                // The bound is chosen by Name exactly as in c1NumericEdit_Leave, so the two
                // methods must be changed together.
                if (numericEdit.Name.Equals("numericEditLineLength") || numericEdit.Name.Equals("numericEditConstructCapacity"))
                {
                    highRate = 0x38d7ea4c68000L;
                }
                else
                {
                    highRate = 100;
                }
                // The handler is unhooked while the control's value is rewritten, because setting
                // Value raises TextChanged again and would re-enter this method. Every branch
                // below must re-attach it.
                numericEdit.TextChanged -= this.m_c1NumbericEditChangeEventHandler;
                // Rounding happens before the range check. For example, "99.996" becomes 100.00
                // and is then tested against 100.
                decimal rateValue = input.ToDecimal().RoundAs(2);
                if (!rateValue.CheckRange(highRate))
                {
                    PopMessage.PopupMessage("请输入0-" + highRate.ToString() + "之间的数字", "输入错误");
                    // On rejection the control reverts to the last accepted value stored under its
                    // Name in BaseInfoUserControlDictionary, or to "0" if that control has never
                    // stored a value.
                    string defaultRate = this.m_projectEntity.BaseInfo.BaseInfoUserControlDictionary.ContainsKey(numericEdit.Name) ? this.m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[numericEdit.Name] : "0";
                    valueToDecimal = defaultRate.ToDecimal();
                    // Value is written while the handler is detached, so the restore does not
                    // trigger a second check.
                    numericEdit.Value = valueToDecimal;
                    numericEdit.TextChanged += this.m_c1NumbericEditChangeEventHandler;
                }
                else
                {
                    // A trailing dot means the user is still typing a decimal. Pushing the rounded
                    // value back would drop the dot, so only the project data is updated and the
                    // control text is left as typed.
                    if (input.EndsWith("."))
                    {
                        // Trace: typing "3." gives 3, which is stored, while the box keeps "3." so
                        // the user can go on to type "3.5".
                        this.UpdateNumericEdit(numericEdit, rateValue, false);
                    }
                    else
                    {
                        this.UpdateNumericEdit(numericEdit, rateValue, true);
                    }
                    // Both accepted paths re-attach here, after UpdateNumericEdit, so the Value
                    // write inside it does not recurse.
                    numericEdit.TextChanged += this.m_c1NumbericEditChangeEventHandler;
                }
            }
        }

        /// <summary>
        /// Stores the value for one numeric editor in the project field matched by the control's
        /// Name. An unknown Name updates only the dictionary and IsEdit. When bUpdateControl is
        /// false, the control's text is left as the user typed it.
        /// </summary>
        private void UpdateNumericEdit(C1.Win.C1Input.C1NumericEdit numericEdit, decimal newValue, bool bUpdateControl)
        {
            // c1NumericEdit_TextChanged passes false only while the text ends in a dot. In every
            // other call the rounded value replaces the text.
            if (bUpdateControl)
            {
                numericEdit.Value = newValue;
            }
            // The dictionary keeps newValue as text, and the revert paths parse it back with
            // ToDecimal.
            this.m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[numericEdit.Name] = newValue.ToString();
            this.m_projectEntity.IsEdit = true;
            // Name picks the destination field. The nine Names map to seven BaseInfo fields and
            // two CreditInfo fields.
            string numericEditName = numericEdit.Name;
            if (numericEditName != null)
            {
                if (!(numericEditName == "numericEditMaterialCustodyRate"))
                {
                    if (numericEditName == "numericEditMaterialTransportRate")
                    {
                        this.m_projectEntity.BaseInfo.MaterialTransportRate = newValue;
                        return;
                    }
                    if (numericEditName == "numericEditEquipmentTransportMixRate")
                    {
                        this.m_projectEntity.BaseInfo.EquipmentTransportMixRate = newValue;
                        return;
                    }
                    if (numericEditName == "numericEditEquipmentSafekeepingRate")
                    {
                        this.m_projectEntity.BaseInfo.EquipmentSafekeepingRate = newValue;
                        return;
                    }
                    if (numericEditName == "numericEditMaterialSafekeepingRate")
                    {
                        this.m_projectEntity.BaseInfo.MaterialSafekeepingRate = newValue;
                        return;
                    }
                    if (numericEditName == "numericEditAccrualYearRate")
                    {
                        this.m_projectEntity.BaseInfo.CreditInfo.AccrualYearRate = newValue;
                        return;
                    }
                    if (numericEditName == "numericEditAccrualRate")
                    {
                        this.m_projectEntity.BaseInfo.CreditInfo.AccrualRate = newValue;
                        return;
                    }
                    if (numericEditName == "numericEditLineLength")
                    {
                        this.m_projectEntity.BaseInfo.LineLength = newValue;
                        return;
                    }
                    if (numericEditName == "numericEditConstructCapacity")
                    {
                        this.m_projectEntity.BaseInfo.ConstructCapacity = newValue;
                    }
                    return;
                }
                // Reached only for numericEditMaterialCustodyRate, the one Name the outer test
                // lets through.
                this.m_projectEntity.BaseInfo.MaterialCustodyRate = newValue;
            }
        }

        /// <summary>
        /// Designer-generated layout: two group boxes, project info on top and loan info below,
        /// each holding a panel of labels and editors. It subscribes Load plus the Leave handlers
        /// of several numeric editors and all four C1 text boxes, while the TextChanged handlers
        /// come later from AddEventBinding. The constructor clears the tax items added here, the
        /// budget box is a four-entry DropDownList, and radio A starts checked until Load sets the
        /// stored mode.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxProjectInfo = new System.Windows.Forms.GroupBox();
            this.panelProjectInfo = new System.Windows.Forms.Panel();
            this.numericEditEquipmentSafekeepingRate = new Base.CustomControls.C1NumericEditExtend();
            this.label22 = new System.Windows.Forms.Label();
            this.comboBoxTaxRate = new Base.CustomControls.ComboBoxExtend();
            this.numericEditConstructCapacity = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditLineLength = new Base.CustomControls.C1NumericEditExtend();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxProjectName = new C1.Win.C1Input.C1TextBox();
            this.textBoxProjectCode = new C1.Win.C1Input.C1TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxProjectType = new Base.CustomControls.ComboBoxExtend();
            this.comboBoxProjectItemType = new Base.CustomControls.ComboBoxExtend();
            this.comboBoxCityType = new Base.CustomControls.ComboBoxExtend();
            this.comboBoxVoltageLevel = new Base.CustomControls.ComboBoxExtend();
            this.comboBoxBudgetType = new Base.CustomControls.ComboBoxExtend();
            this.numericEditMaterialCustodyRate = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditMaterialTransportRate = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditEquipmentTransportMixRate = new Base.CustomControls.C1NumericEditExtend();
            this.label17 = new System.Windows.Forms.Label();
            this.labelMaterialCustodyRate = new System.Windows.Forms.Label();
            this.labelMaterialTransportRate = new System.Windows.Forms.Label();
            this.labelEquipmentTransportMixRate = new System.Windows.Forms.Label();
            this.labelTaxRate = new System.Windows.Forms.Label();
            this.labelBudgetType = new System.Windows.Forms.Label();
            this.labelProjectName = new System.Windows.Forms.Label();
            this.labelProjectCode = new System.Windows.Forms.Label();
            this.groupBoxAccrualInfo = new System.Windows.Forms.GroupBox();
            this.panelAccrualInfo = new System.Windows.Forms.Panel();
            this.textBoxAccrualTotal = new C1.Win.C1Input.C1TextBox();
            this.textBoxAccrualTotalTime = new C1.Win.C1Input.C1TextBox();
            this.numericEditAccrualYearRate = new Base.CustomControls.C1NumericEditExtend();
            this.numericEditAccrualRate = new Base.CustomControls.C1NumericEditExtend();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.radioButtonAccrualTypeA = new System.Windows.Forms.RadioButton();
            this.radioButtonAccrualTypeB = new System.Windows.Forms.RadioButton();
            this.numericEditMaterialSafekeepingRate = new Base.CustomControls.C1NumericEditExtend();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBoxProjectInfo.SuspendLayout();
            this.panelProjectInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditEquipmentSafekeepingRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditConstructCapacity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditLineLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxProjectName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxProjectCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditMaterialCustodyRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditMaterialTransportRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditEquipmentTransportMixRate)).BeginInit();
            this.groupBoxAccrualInfo.SuspendLayout();
            this.panelAccrualInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxAccrualTotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxAccrualTotalTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditAccrualYearRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditAccrualRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditMaterialSafekeepingRate)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxProjectInfo
            // 
            this.groupBoxProjectInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxProjectInfo.Controls.Add(this.panelProjectInfo);
            this.groupBoxProjectInfo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBoxProjectInfo.Location = new System.Drawing.Point(13, 9);
            this.groupBoxProjectInfo.Name = "groupBoxProjectInfo";
            this.groupBoxProjectInfo.Size = new System.Drawing.Size(695, 513);
            this.groupBoxProjectInfo.TabIndex = 1;
            this.groupBoxProjectInfo.TabStop = false;
            this.groupBoxProjectInfo.Text = "工程信息";
            // 
            // panelProjectInfo
            // 
            this.panelProjectInfo.Controls.Add(this.numericEditMaterialSafekeepingRate);
            this.panelProjectInfo.Controls.Add(this.label7);
            this.panelProjectInfo.Controls.Add(this.numericEditEquipmentSafekeepingRate);
            this.panelProjectInfo.Controls.Add(this.label22);
            this.panelProjectInfo.Controls.Add(this.comboBoxTaxRate);
            this.panelProjectInfo.Controls.Add(this.numericEditConstructCapacity);
            this.panelProjectInfo.Controls.Add(this.numericEditLineLength);
            this.panelProjectInfo.Controls.Add(this.label6);
            this.panelProjectInfo.Controls.Add(this.label5);
            this.panelProjectInfo.Controls.Add(this.textBoxProjectName);
            this.panelProjectInfo.Controls.Add(this.textBoxProjectCode);
            this.panelProjectInfo.Controls.Add(this.label4);
            this.panelProjectInfo.Controls.Add(this.label3);
            this.panelProjectInfo.Controls.Add(this.label2);
            this.panelProjectInfo.Controls.Add(this.label1);
            this.panelProjectInfo.Controls.Add(this.comboBoxProjectType);
            this.panelProjectInfo.Controls.Add(this.comboBoxProjectItemType);
            this.panelProjectInfo.Controls.Add(this.comboBoxCityType);
            this.panelProjectInfo.Controls.Add(this.comboBoxVoltageLevel);
            this.panelProjectInfo.Controls.Add(this.comboBoxBudgetType);
            this.panelProjectInfo.Controls.Add(this.numericEditMaterialCustodyRate);
            this.panelProjectInfo.Controls.Add(this.numericEditMaterialTransportRate);
            this.panelProjectInfo.Controls.Add(this.numericEditEquipmentTransportMixRate);
            this.panelProjectInfo.Controls.Add(this.label17);
            this.panelProjectInfo.Controls.Add(this.labelMaterialCustodyRate);
            this.panelProjectInfo.Controls.Add(this.labelMaterialTransportRate);
            this.panelProjectInfo.Controls.Add(this.labelEquipmentTransportMixRate);
            this.panelProjectInfo.Controls.Add(this.labelTaxRate);
            this.panelProjectInfo.Controls.Add(this.labelBudgetType);
            this.panelProjectInfo.Controls.Add(this.labelProjectName);
            this.panelProjectInfo.Controls.Add(this.labelProjectCode);
            this.panelProjectInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelProjectInfo.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panelProjectInfo.Location = new System.Drawing.Point(3, 17);
            this.panelProjectInfo.Name = "panelProjectInfo";
            this.panelProjectInfo.Size = new System.Drawing.Size(689, 493);
            this.panelProjectInfo.TabIndex = 0;
            // 
            // numericEditEquipmentSafekeepingRate
            // 
            this.numericEditEquipmentSafekeepingRate.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(214)))));
            this.numericEditEquipmentSafekeepingRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // numericEditEquipmentSafekeepingRate.Calculator
            // 
            this.numericEditEquipmentSafekeepingRate.Calculator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.numericEditEquipmentSafekeepingRate.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditEquipmentSafekeepingRate.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditEquipmentSafekeepingRate.Location = new System.Drawing.Point(176, 372);
            this.numericEditEquipmentSafekeepingRate.Name = "numericEditEquipmentSafekeepingRate";
            this.numericEditEquipmentSafekeepingRate.Size = new System.Drawing.Size(497, 21);
            this.numericEditEquipmentSafekeepingRate.TabIndex = 53;
            this.numericEditEquipmentSafekeepingRate.Tag = null;
            this.numericEditEquipmentSafekeepingRate.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditEquipmentSafekeepingRate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label22.Location = new System.Drawing.Point(28, 376);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(107, 12);
            this.label22.TabIndex = 52;
            this.label22.Text = "卸车保管费率(%)：";
            // 
            // comboBoxTaxRate
            // 
            this.comboBoxTaxRate.FormattingEnabled = true;
            this.comboBoxTaxRate.Items.AddRange(new object[] {
            "3.47(市区)",
            "3.41(城镇)",
            "3.28(其他)"});
            this.comboBoxTaxRate.Location = new System.Drawing.Point(177, 241);
            this.comboBoxTaxRate.Name = "comboBoxTaxRate";
            this.comboBoxTaxRate.Size = new System.Drawing.Size(496, 21);
            this.comboBoxTaxRate.TabIndex = 7;
            // 
            // numericEditConstructCapacity
            // 
            this.numericEditConstructCapacity.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(214)))));
            this.numericEditConstructCapacity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // numericEditConstructCapacity.Calculator
            // 
            this.numericEditConstructCapacity.Calculator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.numericEditConstructCapacity.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditConstructCapacity.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditConstructCapacity.Location = new System.Drawing.Point(177, 464);
            this.numericEditConstructCapacity.Name = "numericEditConstructCapacity";
            this.numericEditConstructCapacity.Size = new System.Drawing.Size(497, 21);
            this.numericEditConstructCapacity.TabIndex = 12;
            this.numericEditConstructCapacity.Tag = null;
            this.numericEditConstructCapacity.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditConstructCapacity.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditConstructCapacity.Leave += new System.EventHandler(this.c1NumericEdit_Leave);
            // 
            // numericEditLineLength
            // 
            this.numericEditLineLength.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(214)))));
            this.numericEditLineLength.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // numericEditLineLength.Calculator
            // 
            this.numericEditLineLength.Calculator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.numericEditLineLength.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditLineLength.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditLineLength.Location = new System.Drawing.Point(177, 434);
            this.numericEditLineLength.Name = "numericEditLineLength";
            this.numericEditLineLength.Size = new System.Drawing.Size(497, 21);
            this.numericEditLineLength.TabIndex = 11;
            this.numericEditLineLength.Tag = null;
            this.numericEditLineLength.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditLineLength.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditLineLength.Leave += new System.EventHandler(this.c1NumericEdit_Leave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new System.Drawing.Point(29, 468);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(95, 12);
            this.label6.TabIndex = 50;
            this.label6.Text = "建设容量(kVA)：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(29, 438);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 12);
            this.label5.TabIndex = 51;
            this.label5.Text = "线路长度(kM)：";
            // 
            // textBoxProjectName
            // 
            this.textBoxProjectName.Location = new System.Drawing.Point(177, 43);
            this.textBoxProjectName.MaxLength = 200;
            this.textBoxProjectName.Name = "textBoxProjectName";
            this.textBoxProjectName.Size = new System.Drawing.Size(497, 23);
            this.textBoxProjectName.TabIndex = 1;
            this.textBoxProjectName.Tag = null;
            this.textBoxProjectName.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // textBoxProjectCode
            // 
            this.textBoxProjectCode.Location = new System.Drawing.Point(177, 11);
            this.textBoxProjectCode.MaxLength = 20;
            this.textBoxProjectCode.Name = "textBoxProjectCode";
            this.textBoxProjectCode.Size = new System.Drawing.Size(496, 23);
            this.textBoxProjectCode.TabIndex = 0;
            this.textBoxProjectCode.Tag = null;
            this.textBoxProjectCode.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(29, 212);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 46;
            this.label4.Text = "地区类别：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(29, 179);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 45;
            this.label3.Text = "电压等级：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(29, 146);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 44;
            this.label2.Text = "项目类型：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(29, 113);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 43;
            this.label1.Text = "工程类型：";
            // 
            // comboBoxProjectType
            // 
            this.comboBoxProjectType.Enabled = false;
            this.comboBoxProjectType.FormattingEnabled = true;
            this.comboBoxProjectType.Location = new System.Drawing.Point(177, 109);
            this.comboBoxProjectType.Name = "comboBoxProjectType";
            this.comboBoxProjectType.Size = new System.Drawing.Size(496, 21);
            this.comboBoxProjectType.TabIndex = 3;
            // 
            // comboBoxProjectItemType
            // 
            this.comboBoxProjectItemType.Enabled = false;
            this.comboBoxProjectItemType.FormattingEnabled = true;
            this.comboBoxProjectItemType.Location = new System.Drawing.Point(178, 142);
            this.comboBoxProjectItemType.Name = "comboBoxProjectItemType";
            this.comboBoxProjectItemType.Size = new System.Drawing.Size(496, 21);
            this.comboBoxProjectItemType.TabIndex = 4;
            // 
            // comboBoxCityType
            // 
            this.comboBoxCityType.Enabled = false;
            this.comboBoxCityType.FormattingEnabled = true;
            this.comboBoxCityType.Location = new System.Drawing.Point(177, 208);
            this.comboBoxCityType.Name = "comboBoxCityType";
            this.comboBoxCityType.Size = new System.Drawing.Size(496, 21);
            this.comboBoxCityType.TabIndex = 6;
            // 
            // comboBoxVoltageLevel
            // 
            this.comboBoxVoltageLevel.Enabled = false;
            this.comboBoxVoltageLevel.FormattingEnabled = true;
            this.comboBoxVoltageLevel.Location = new System.Drawing.Point(177, 175);
            this.comboBoxVoltageLevel.Name = "comboBoxVoltageLevel";
            this.comboBoxVoltageLevel.Size = new System.Drawing.Size(496, 21);
            this.comboBoxVoltageLevel.TabIndex = 5;
            // 
            // comboBoxBudgetType
            // 
            this.comboBoxBudgetType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBudgetType.FormattingEnabled = true;
            this.comboBoxBudgetType.Items.AddRange(new object[] {
            "估算",
            "概算",
            "预算",
            "结算"});
            this.comboBoxBudgetType.Location = new System.Drawing.Point(177, 76);
            this.comboBoxBudgetType.Name = "comboBoxBudgetType";
            this.comboBoxBudgetType.Size = new System.Drawing.Size(496, 21);
            this.comboBoxBudgetType.TabIndex = 2;
            // 
            // numericEditMaterialCustodyRate
            // 
            this.numericEditMaterialCustodyRate.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(214)))));
            this.numericEditMaterialCustodyRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // numericEditMaterialCustodyRate.Calculator
            // 
            this.numericEditMaterialCustodyRate.Calculator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.numericEditMaterialCustodyRate.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditMaterialCustodyRate.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditMaterialCustodyRate.Location = new System.Drawing.Point(177, 340);
            this.numericEditMaterialCustodyRate.Name = "numericEditMaterialCustodyRate";
            this.numericEditMaterialCustodyRate.Size = new System.Drawing.Size(497, 21);
            this.numericEditMaterialCustodyRate.TabIndex = 10;
            this.numericEditMaterialCustodyRate.Tag = null;
            this.numericEditMaterialCustodyRate.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditMaterialCustodyRate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditMaterialCustodyRate.Leave += new System.EventHandler(this.c1NumericEdit_Leave);
            // 
            // numericEditMaterialTransportRate
            // 
            this.numericEditMaterialTransportRate.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(214)))));
            this.numericEditMaterialTransportRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // numericEditMaterialTransportRate.Calculator
            // 
            this.numericEditMaterialTransportRate.Calculator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.numericEditMaterialTransportRate.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditMaterialTransportRate.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditMaterialTransportRate.Location = new System.Drawing.Point(177, 307);
            this.numericEditMaterialTransportRate.Name = "numericEditMaterialTransportRate";
            this.numericEditMaterialTransportRate.Size = new System.Drawing.Size(497, 21);
            this.numericEditMaterialTransportRate.TabIndex = 9;
            this.numericEditMaterialTransportRate.Tag = null;
            this.numericEditMaterialTransportRate.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditMaterialTransportRate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditMaterialTransportRate.Leave += new System.EventHandler(this.c1NumericEdit_Leave);
            // 
            // numericEditEquipmentTransportMixRate
            // 
            this.numericEditEquipmentTransportMixRate.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(214)))));
            this.numericEditEquipmentTransportMixRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // numericEditEquipmentTransportMixRate.Calculator
            // 
            this.numericEditEquipmentTransportMixRate.Calculator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.numericEditEquipmentTransportMixRate.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditEquipmentTransportMixRate.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditEquipmentTransportMixRate.Location = new System.Drawing.Point(177, 274);
            this.numericEditEquipmentTransportMixRate.Name = "numericEditEquipmentTransportMixRate";
            this.numericEditEquipmentTransportMixRate.Size = new System.Drawing.Size(497, 21);
            this.numericEditEquipmentTransportMixRate.TabIndex = 8;
            this.numericEditEquipmentTransportMixRate.Tag = null;
            this.numericEditEquipmentTransportMixRate.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditEquipmentTransportMixRate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditEquipmentTransportMixRate.Leave += new System.EventHandler(this.c1NumericEdit_Leave);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label17.ForeColor = System.Drawing.Color.Red;
            this.label17.Location = new System.Drawing.Point(99, 47);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(11, 12);
            this.label17.TabIndex = 26;
            this.label17.Text = "*";
            // 
            // labelMaterialCustodyRate
            // 
            this.labelMaterialCustodyRate.AutoSize = true;
            this.labelMaterialCustodyRate.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelMaterialCustodyRate.Location = new System.Drawing.Point(29, 344);
            this.labelMaterialCustodyRate.Name = "labelMaterialCustodyRate";
            this.labelMaterialCustodyRate.Size = new System.Drawing.Size(107, 12);
            this.labelMaterialCustodyRate.TabIndex = 6;
            this.labelMaterialCustodyRate.Text = "装材采保费率(%)：";
            // 
            // labelMaterialTransportRate
            // 
            this.labelMaterialTransportRate.AutoSize = true;
            this.labelMaterialTransportRate.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelMaterialTransportRate.Location = new System.Drawing.Point(29, 311);
            this.labelMaterialTransportRate.Name = "labelMaterialTransportRate";
            this.labelMaterialTransportRate.Size = new System.Drawing.Size(107, 12);
            this.labelMaterialTransportRate.TabIndex = 5;
            this.labelMaterialTransportRate.Text = "装材配送费率(%)：";
            // 
            // labelEquipmentTransportMixRate
            // 
            this.labelEquipmentTransportMixRate.AutoSize = true;
            this.labelEquipmentTransportMixRate.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEquipmentTransportMixRate.Location = new System.Drawing.Point(29, 278);
            this.labelEquipmentTransportMixRate.Name = "labelEquipmentTransportMixRate";
            this.labelEquipmentTransportMixRate.Size = new System.Drawing.Size(107, 12);
            this.labelEquipmentTransportMixRate.TabIndex = 4;
            this.labelEquipmentTransportMixRate.Text = "设备运杂费率(%)：";
            // 
            // labelTaxRate
            // 
            this.labelTaxRate.AutoSize = true;
            this.labelTaxRate.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelTaxRate.Location = new System.Drawing.Point(29, 245);
            this.labelTaxRate.Name = "labelTaxRate";
            this.labelTaxRate.Size = new System.Drawing.Size(83, 12);
            this.labelTaxRate.TabIndex = 3;
            this.labelTaxRate.Text = "工程税率(%)：";
            // 
            // labelBudgetType
            // 
            this.labelBudgetType.AutoSize = true;
            this.labelBudgetType.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelBudgetType.Location = new System.Drawing.Point(29, 80);
            this.labelBudgetType.Name = "labelBudgetType";
            this.labelBudgetType.Size = new System.Drawing.Size(65, 12);
            this.labelBudgetType.TabIndex = 2;
            this.labelBudgetType.Text = "预算类型：";
            // 
            // labelProjectName
            // 
            this.labelProjectName.AutoSize = true;
            this.labelProjectName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelProjectName.Location = new System.Drawing.Point(29, 47);
            this.labelProjectName.Name = "labelProjectName";
            this.labelProjectName.Size = new System.Drawing.Size(65, 12);
            this.labelProjectName.TabIndex = 1;
            this.labelProjectName.Text = "工程名称：";
            // 
            // labelProjectCode
            // 
            this.labelProjectCode.AutoSize = true;
            this.labelProjectCode.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelProjectCode.Location = new System.Drawing.Point(29, 14);
            this.labelProjectCode.Name = "labelProjectCode";
            this.labelProjectCode.Size = new System.Drawing.Size(65, 12);
            this.labelProjectCode.TabIndex = 0;
            this.labelProjectCode.Text = "工程编号：";
            // 
            // groupBoxAccrualInfo
            // 
            this.groupBoxAccrualInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxAccrualInfo.Controls.Add(this.panelAccrualInfo);
            this.groupBoxAccrualInfo.Controls.Add(this.radioButtonAccrualTypeA);
            this.groupBoxAccrualInfo.Controls.Add(this.radioButtonAccrualTypeB);
            this.groupBoxAccrualInfo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBoxAccrualInfo.Location = new System.Drawing.Point(14, 535);
            this.groupBoxAccrualInfo.Name = "groupBoxAccrualInfo";
            this.groupBoxAccrualInfo.Size = new System.Drawing.Size(691, 185);
            this.groupBoxAccrualInfo.TabIndex = 3;
            this.groupBoxAccrualInfo.TabStop = false;
            this.groupBoxAccrualInfo.Text = "贷款信息";
            // 
            // panelAccrualInfo
            // 
            this.panelAccrualInfo.Controls.Add(this.textBoxAccrualTotal);
            this.panelAccrualInfo.Controls.Add(this.textBoxAccrualTotalTime);
            this.panelAccrualInfo.Controls.Add(this.numericEditAccrualYearRate);
            this.panelAccrualInfo.Controls.Add(this.numericEditAccrualRate);
            this.panelAccrualInfo.Controls.Add(this.label14);
            this.panelAccrualInfo.Controls.Add(this.label13);
            this.panelAccrualInfo.Controls.Add(this.label12);
            this.panelAccrualInfo.Controls.Add(this.label11);
            this.panelAccrualInfo.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panelAccrualInfo.Location = new System.Drawing.Point(4, 36);
            this.panelAccrualInfo.Name = "panelAccrualInfo";
            this.panelAccrualInfo.Size = new System.Drawing.Size(690, 144);
            this.panelAccrualInfo.TabIndex = 0;
            // 
            // textBoxAccrualTotal
            // 
            this.textBoxAccrualTotal.Location = new System.Drawing.Point(176, 105);
            this.textBoxAccrualTotal.Name = "textBoxAccrualTotal";
            this.textBoxAccrualTotal.Size = new System.Drawing.Size(496, 23);
            this.textBoxAccrualTotal.TabIndex = 3;
            this.textBoxAccrualTotal.Tag = null;
            this.textBoxAccrualTotal.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // textBoxAccrualTotalTime
            // 
            this.textBoxAccrualTotalTime.Location = new System.Drawing.Point(176, 72);
            this.textBoxAccrualTotalTime.Name = "textBoxAccrualTotalTime";
            this.textBoxAccrualTotalTime.Size = new System.Drawing.Size(495, 23);
            this.textBoxAccrualTotalTime.TabIndex = 2;
            this.textBoxAccrualTotalTime.Tag = null;
            this.textBoxAccrualTotalTime.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // numericEditAccrualYearRate
            // 
            this.numericEditAccrualYearRate.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(214)))));
            this.numericEditAccrualYearRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // numericEditAccrualYearRate.Calculator
            // 
            this.numericEditAccrualYearRate.Calculator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.numericEditAccrualYearRate.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditAccrualYearRate.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditAccrualYearRate.Location = new System.Drawing.Point(176, 42);
            this.numericEditAccrualYearRate.Name = "numericEditAccrualYearRate";
            this.numericEditAccrualYearRate.Size = new System.Drawing.Size(497, 21);
            this.numericEditAccrualYearRate.TabIndex = 1;
            this.numericEditAccrualYearRate.Tag = null;
            this.numericEditAccrualYearRate.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditAccrualYearRate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditAccrualYearRate.Leave += new System.EventHandler(this.c1NumericEdit_Leave);
            // 
            // numericEditAccrualRate
            // 
            this.numericEditAccrualRate.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(214)))));
            this.numericEditAccrualRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // numericEditAccrualRate.Calculator
            // 
            this.numericEditAccrualRate.Calculator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.numericEditAccrualRate.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditAccrualRate.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditAccrualRate.Location = new System.Drawing.Point(176, 12);
            this.numericEditAccrualRate.Name = "numericEditAccrualRate";
            this.numericEditAccrualRate.Size = new System.Drawing.Size(497, 21);
            this.numericEditAccrualRate.TabIndex = 0;
            this.numericEditAccrualRate.Tag = null;
            this.numericEditAccrualRate.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditAccrualRate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditAccrualRate.Leave += new System.EventHandler(this.c1NumericEdit_Leave);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label14.Location = new System.Drawing.Point(29, 105);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(89, 12);
            this.label14.TabIndex = 5;
            this.label14.Text = "建贷利息(元)：";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label13.Location = new System.Drawing.Point(29, 76);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(89, 12);
            this.label13.TabIndex = 4;
            this.label13.Text = "贷款时间(月)：";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label12.Location = new System.Drawing.Point(29, 44);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(71, 12);
            this.label12.TabIndex = 3;
            this.label12.Text = "年利率(%)：";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label11.Location = new System.Drawing.Point(29, 15);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(83, 12);
            this.label11.TabIndex = 2;
            this.label11.Text = "贷款比例(%)：";
            // 
            // radioButtonAccrualTypeA
            // 
            this.radioButtonAccrualTypeA.AutoSize = true;
            this.radioButtonAccrualTypeA.Checked = true;
            this.radioButtonAccrualTypeA.Location = new System.Drawing.Point(181, 14);
            this.radioButtonAccrualTypeA.Name = "radioButtonAccrualTypeA";
            this.radioButtonAccrualTypeA.Size = new System.Drawing.Size(83, 16);
            this.radioButtonAccrualTypeA.TabIndex = 0;
            this.radioButtonAccrualTypeA.TabStop = true;
            this.radioButtonAccrualTypeA.Text = "按参数计算";
            this.radioButtonAccrualTypeA.UseVisualStyleBackColor = true;
            // 
            // radioButtonAccrualTypeB
            // 
            this.radioButtonAccrualTypeB.AutoSize = true;
            this.radioButtonAccrualTypeB.Location = new System.Drawing.Point(313, 14);
            this.radioButtonAccrualTypeB.Name = "radioButtonAccrualTypeB";
            this.radioButtonAccrualTypeB.Size = new System.Drawing.Size(107, 16);
            this.radioButtonAccrualTypeB.TabIndex = 1;
            this.radioButtonAccrualTypeB.Text = "一笔性建贷利息";
            this.radioButtonAccrualTypeB.UseVisualStyleBackColor = true;
            // 
            // numericEditMaterialSafekeepingRate
            // 
            this.numericEditMaterialSafekeepingRate.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(214)))));
            this.numericEditMaterialSafekeepingRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // numericEditMaterialSafekeepingRate.Calculator
            // 
            this.numericEditMaterialSafekeepingRate.Calculator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.numericEditMaterialSafekeepingRate.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditMaterialSafekeepingRate.Location = new System.Drawing.Point(176, 403);
            this.numericEditMaterialSafekeepingRate.Name = "numericEditMaterialSafekeepingRate";
            this.numericEditMaterialSafekeepingRate.Size = new System.Drawing.Size(497, 21);
            this.numericEditMaterialSafekeepingRate.TabIndex = 55;
            this.numericEditMaterialSafekeepingRate.Tag = null;
            this.numericEditMaterialSafekeepingRate.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.numericEditMaterialSafekeepingRate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.Location = new System.Drawing.Point(28, 407);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(107, 12);
            this.label7.TabIndex = 54;
            this.label7.Text = "卸车保管费率(%)：";
            // 
            // UserControlProjectBaseParam4ImpMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.groupBoxAccrualInfo);
            this.Controls.Add(this.groupBoxProjectInfo);
            this.Name = "UserControlProjectBaseParam4ImpMain";
            this.Size = new System.Drawing.Size(722, 738);
            this.Load += new System.EventHandler(this.UserControlProjectBaseParam_Load);
            this.groupBoxProjectInfo.ResumeLayout(false);
            this.panelProjectInfo.ResumeLayout(false);
            this.panelProjectInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditEquipmentSafekeepingRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditConstructCapacity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditLineLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxProjectName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxProjectCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditMaterialCustodyRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditMaterialTransportRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditEquipmentTransportMixRate)).EndInit();
            this.groupBoxAccrualInfo.ResumeLayout(false);
            this.groupBoxAccrualInfo.PerformLayout();
            this.panelAccrualInfo.ResumeLayout(false);
            this.panelAccrualInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxAccrualTotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxAccrualTotalTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditAccrualYearRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditAccrualRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditMaterialSafekeepingRate)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
