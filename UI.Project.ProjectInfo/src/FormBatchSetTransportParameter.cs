/*
 * Collects one set of transport parameters for a batch edit: a transport type name, a material
 * name, and for each carrier (labour, car, ship, tractor, cableway) a percentage rate and a
 * distance in kilometres. The constructor stores the project and hooks Load. Load attaches the
 * input handlers, builds a fresh TransportType holding a single item, and then SetControlAttribute
 * fills the two combos, removes the rows that the project's software and project type do not use,
 * and shrinks the window to match. While the user types, textBox_TextChanged and
 * checkBox_CheckedChanged warn about out-of-range values through CheckRange. buttonOk_Click
 * validates again and writes every field into TransportType, using -1 for any field that is
 * unticked or removed, before closing with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Model.ProjectModel;
using Base.BaseData;
using Base.BaseSetting;
using Base.CustomControls;



namespace UI.Project.ProjectInfo
{
    public partial class FormBatchSetTransportParameter : BaseC1From
    {
        /// <summary>
        /// Per-row switches that start true and are set false by SetControlAttribute when that
        /// row's controls are removed. buttonOk_Click tests them first, so a removed row's
        /// checkbox, which stays Checked from the designer, never causes its textbox to be read.
        /// </summary>
        private bool m_bLabourRateValidate = true;
        private bool m_bCarRateValidate = true;
        private bool m_bShipRateValidate = true;
        private bool m_bLabourDistanceValidate = true;
        private bool m_bCarDistanceValidate = true;
        private bool m_bShipDistanceValidate = true;
        private bool m_bTractorRateValidate = true;
        private bool m_bTractorDistanceValidate = true;
        private bool m_bCablewayRateValidate = true;
        private bool m_bCablewayDistanceValidate = true;

        /// <summary>
        /// Project passed to the constructor. SetControlAttribute reads its TransportTypeList and
        /// BaseInfo, so it must not be null when the form loads.
        /// </summary>
        private ProjectEntity m_projectEntity;
        private TransportTypeEntity m_transportType;

        /// <summary>
        /// Result of the dialog. Load replaces anything assigned here with a new entity holding
        /// exactly one TransportItemEntity, and every handler that writes values uses index 0 of
        /// its TransportItemList.
        /// </summary>
        public TransportTypeEntity TransportType
        {
            get
            {
                return m_transportType;
            }
            set
            {
                m_transportType = value;
            }
        }

        /// <summary>
        /// Only stores the project and hooks Load. All setup that depends on the project waits
        /// until Load, after InitializeComponent has created the controls.
        /// </summary>
        public FormBatchSetTransportParameter(ProjectEntity projectEntity)
        {
            InitializeComponent();

            this.Icon = SystemPath.FormIcon;
            this.StartPosition = FormStartPosition.CenterScreen;

            this.m_projectEntity = projectEntity;

            // Setup is deferred to Load, which runs once before the form is first shown.
            this.Load += new EventHandler(FormBatchSetTransportParameter_Load);
        }

        /// <summary>
        /// Detaches the Load handler attached in the constructor and every handler attached in
        /// AddEventBinding, so each += there needs a matching -= here. Any exception raised while
        /// detaching is caught and ignored.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            try
            {
                this.Load -= new EventHandler(FormBatchSetTransportParameter_Load);

                this.textBoxShipDistance.KeyPress -= ControlUntils.InputOnlyNumberNoMinus;
                this.textBoxShipRate.KeyPress -= ControlUntils.InputOnlyNumberNoMinus;
                this.textBoxCarDistance.KeyPress -= ControlUntils.InputOnlyNumberNoMinus;
                this.textBoxCarRate.KeyPress -= ControlUntils.InputOnlyNumberNoMinus;
                this.textBoxLabourDistance.KeyPress -= ControlUntils.InputOnlyNumberNoMinus;
                this.textBoxLabourRate.KeyPress -= ControlUntils.InputOnlyNumberNoMinus;

                this.textBoxTractorRate.KeyPress -= ControlUntils.InputOnlyNumberNoMinus;
                this.textBoxTractorDistance.KeyPress -= ControlUntils.InputOnlyNumberNoMinus;
                this.textBoxCablewayRate.KeyPress -= ControlUntils.InputOnlyNumberNoMinus;
                this.textBoxCablewayDistance.KeyPress -= ControlUntils.InputOnlyNumberNoMinus;

                this.textBoxShipDistance.TextChanged -= textBox_TextChanged;
                this.textBoxShipRate.TextChanged -= textBox_TextChanged;
                this.textBoxCarDistance.TextChanged -= textBox_TextChanged;
                this.textBoxCarRate.TextChanged -= textBox_TextChanged;
                this.textBoxLabourDistance.TextChanged -= textBox_TextChanged;
                this.textBoxLabourRate.TextChanged -= textBox_TextChanged;
                this.textBoxTractorRate.TextChanged -= textBox_TextChanged;
                this.textBoxTractorDistance.TextChanged -= textBox_TextChanged;
                this.textBoxCablewayRate.TextChanged -= textBox_TextChanged;
                this.textBoxCablewayDistance.TextChanged -= textBox_TextChanged;

                this.checkBoxShipDistance.CheckedChanged -= checkBox_CheckedChanged;
                this.checkBoxShipRate.CheckedChanged -= checkBox_CheckedChanged;
                this.checkBoxCarDistance.CheckedChanged -= checkBox_CheckedChanged;
                this.checkBoxCarRate.CheckedChanged -= checkBox_CheckedChanged;
                this.checkBoxLabourDistance.CheckedChanged -= checkBox_CheckedChanged;
                this.checkBoxLabourRate.CheckedChanged -= checkBox_CheckedChanged;
                this.checkBoxTractorRate.CheckedChanged -= checkBox_CheckedChanged;
                this.checkBoxTractorDistance.CheckedChanged -= checkBox_CheckedChanged;
                this.checkBoxCablewayRate.CheckedChanged -= checkBox_CheckedChanged;
                this.checkBoxCablewayDistance.CheckedChanged -= checkBox_CheckedChanged;
                
                this.comboBoxTansportType.TextChanged -= comboBoxTansportType_TextChanged;
                this.comboBoxTransportMaterial.TextChanged -= comboBoxTansportMaterial_TextChanged;
                
                this.buttonOk.Click -= buttonOk_Click;
                this.buttonCancel.Click -= buttonCancel_Click;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Order matters here: handlers are attached first, then TransportType is created, then
        /// SetControlAttribute edits the combo items. Because the combo TextChanged handlers write
        /// into TransportType, the entity has to exist before the item lists change.
        /// </summary>
        private void FormBatchSetTransportParameter_Load(object sender, EventArgs e)
        {
            //设置文本框可输入长度
            CommonFunctions.SetMaxLength(textBoxLabourRate, 10);
            CommonFunctions.SetMaxLength(textBoxCarRate, 10);
            CommonFunctions.SetMaxLength(textBoxShipRate, 10);
            CommonFunctions.SetMaxLength(textBoxLabourDistance, 10);
            CommonFunctions.SetMaxLength(textBoxCarDistance, 10);
            CommonFunctions.SetMaxLength(textBoxShipDistance, 10);
            CommonFunctions.SetMaxLength(textBoxTractorRate, 10);
            CommonFunctions.SetMaxLength(textBoxTractorDistance, 10);
            CommonFunctions.SetMaxLength(textBoxCablewayRate, 10);
            CommonFunctions.SetMaxLength(textBoxCablewayDistance, 10);

            // Every textbox gets the shared key filter and the live range check, and every
            // checkbox re-runs that check when ticked.
            AddEventBinding();

            // Single item whose rate and distance fields buttonOk_Click fills; the material combo
            // handler sets its name.
            TransportType = new TransportTypeEntity();
            TransportType.TransportItemList = new List<TransportItemEntity>();
            TransportItemEntity transportItemEntity = new TransportItemEntity();
            TransportType.TransportItemList.Add(transportItemEntity);

            SetControlAttribute();
        }

        /// <summary>
        /// Each binding here has its counterpart in OnHandleDestroyed; a handler added here without
        /// a removal there stays attached.
        /// </summary>
        private void AddEventBinding()
        {
            this.textBoxShipDistance.KeyPress +=ControlUntils.InputOnlyNumberNoMinus;
            this.textBoxShipRate.KeyPress += ControlUntils.InputOnlyNumberNoMinus;
            this.textBoxCarDistance.KeyPress +=ControlUntils.InputOnlyNumberNoMinus;
            this.textBoxCarRate.KeyPress += ControlUntils.InputOnlyNumberNoMinus;
            this.textBoxLabourDistance.KeyPress += ControlUntils.InputOnlyNumberNoMinus;
            this.textBoxLabourRate.KeyPress += ControlUntils.InputOnlyNumberNoMinus;
            this.textBoxTractorRate.KeyPress += ControlUntils.InputOnlyNumberNoMinus;
            this.textBoxTractorDistance.KeyPress += ControlUntils.InputOnlyNumberNoMinus;
            this.textBoxCablewayRate.KeyPress += ControlUntils.InputOnlyNumberNoMinus;
            this.textBoxCablewayDistance.KeyPress += ControlUntils.InputOnlyNumberNoMinus;

            this.textBoxShipDistance.TextChanged += textBox_TextChanged;
            this.textBoxShipRate.TextChanged += textBox_TextChanged;
            this.textBoxCarDistance.TextChanged += textBox_TextChanged;
            this.textBoxCarRate.TextChanged += textBox_TextChanged;
            this.textBoxLabourDistance.TextChanged += textBox_TextChanged;
            this.textBoxLabourRate.TextChanged += textBox_TextChanged;
            this.textBoxTractorRate.TextChanged += textBox_TextChanged;
            this.textBoxTractorDistance.TextChanged += textBox_TextChanged;
            this.textBoxCablewayRate.TextChanged += textBox_TextChanged;
            this.textBoxCablewayDistance.TextChanged += textBox_TextChanged;

            this.checkBoxShipDistance.CheckedChanged += checkBox_CheckedChanged;
            this.checkBoxShipRate.CheckedChanged += checkBox_CheckedChanged;
            this.checkBoxCarDistance.CheckedChanged += checkBox_CheckedChanged;
            this.checkBoxCarRate.CheckedChanged += checkBox_CheckedChanged;
            this.checkBoxLabourDistance.CheckedChanged += checkBox_CheckedChanged;
            this.checkBoxLabourRate.CheckedChanged += checkBox_CheckedChanged;
            this.checkBoxTractorRate.CheckedChanged += checkBox_CheckedChanged;
            this.checkBoxTractorDistance.CheckedChanged += checkBox_CheckedChanged;
            this.checkBoxCablewayRate.CheckedChanged += checkBox_CheckedChanged;
            this.checkBoxCablewayDistance.CheckedChanged += checkBox_CheckedChanged;
            
            this.comboBoxTansportType.TextChanged += comboBoxTansportType_TextChanged;
            this.comboBoxTransportMaterial.TextChanged += comboBoxTansportMaterial_TextChanged;

            this.buttonOk.Click += buttonOk_Click;
            this.buttonCancel.Click += buttonCancel_Click;
        }


        /// <summary>
        /// Fills the type and material lists and removes the rows that do not apply. The "全部" entry
        /// comes first in both combos. Type entries depend on SoftType: EDE adds two, IMPMAIN adds
        /// one chosen by ProjectType, and any other SoftType adds none.
        /// </summary>
        private void SetControlAttribute()
        {
            this.comboBoxTansportType.Items.Clear();
            this.comboBoxTansportType.Items.Add("全部");

            this.comboBoxTransportMaterial.Items.Clear();
            this.comboBoxTransportMaterial.Items.Add("全部");

            // Only the first transport type supplies material names. When the list is empty, the
            // material combo offers just the "全部" entry.
            if (m_projectEntity.TransportTypeList.Count > 0)
            {
                foreach (TransportItemExtendEntity transportItemExtendEntity in m_projectEntity.TransportTypeList[0].TransportItemExtendList)
                {
                    this.comboBoxTransportMaterial.Items.Add(transportItemExtendEntity.Name);
                }
            }

            // Height of one row: the textbox height plus a 10-pixel gap. With the designer height
            // of 19 this is 29, which matches the spacing of the rows at Y 70, 99, 128 and so on.
            int removedHeight = textBoxTractorRate.Height + 10;
            // Counts the rows removed below. In both branches the removed rows are the bottom ones
            // in the group box, so shrinking from the bottom leaves no gap between the remaining
            // rows and the buttons.
            int removedRows = 0;

            //电力系统
            if (m_projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
            {
                // EDE projects keep the labour, car and ship rows and lose the four tractor and
                // cableway rows.
                this.comboBoxTansportType.Items.Add("架空");
                this.comboBoxTansportType.Items.Add("电缆");

                //拖拉机比例
                m_bTractorRateValidate = false;
                // Removing a control from the group box hides its row, but the control object
                // still exists. The flag set just above is what stops buttonOk_Click from reading
                // it.
                this.groupBoxTransport.Controls.Remove(this.labelTractorRate);
                this.groupBoxTransport.Controls.Remove(this.textBoxTractorRate);
                this.groupBoxTransport.Controls.Remove(this.checkBoxTractorRate);
                removedRows += 1;

                //拖拉机运输
                m_bTractorDistanceValidate = false;
                this.groupBoxTransport.Controls.Remove(this.labelTractorDistance);
                this.groupBoxTransport.Controls.Remove(this.textBoxTractorDistance);
                this.groupBoxTransport.Controls.Remove(this.checkBoxTractorDistance);
                removedRows += 1;

                //索道比例
                m_bCablewayRateValidate = false;
                this.groupBoxTransport.Controls.Remove(this.labelCablewayRate);
                this.groupBoxTransport.Controls.Remove(this.textBoxCablewayRate);
                this.groupBoxTransport.Controls.Remove(this.checkBoxCablewayRate);
                removedRows += 1;

                //索道运输
                m_bCablewayDistanceValidate = false;
                this.groupBoxTransport.Controls.Remove(this.labelCablewayDistance);
                this.groupBoxTransport.Controls.Remove(this.textBoxCablewayDistance);
                this.groupBoxTransport.Controls.Remove(this.checkBoxCablewayDistance);
                removedRows += 1;
            }
            //通信系统
            else if (m_projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN)
            {
                // An IMP project keeps all ten rows, and a MAIN project keeps only the two labour
                // rows. Any other ProjectType adds no type entry and removes nothing.
                if (m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.IMP)
                {
                    this.comboBoxTansportType.Items.Add("技改");
                }
                else if (m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.MAIN)
                {
                    this.comboBoxTansportType.Items.Add("检修");

                    //汽车比例
                    m_bCarRateValidate = false;
                    this.groupBoxTransport.Controls.Remove(this.labelCarRate);
                    this.groupBoxTransport.Controls.Remove(this.textBoxCarRate);
                    this.groupBoxTransport.Controls.Remove(this.checkBoxCarRate);
                    removedRows += 1;

                    //汽车运输
                    m_bCarDistanceValidate = false;
                    this.groupBoxTransport.Controls.Remove(this.labelCarDistance);
                    this.groupBoxTransport.Controls.Remove(this.textBoxCarDistance);
                    this.groupBoxTransport.Controls.Remove(this.checkBoxCarDistance);
                    removedRows += 1;

                    //船舶比例
                    m_bShipRateValidate = false;
                    this.groupBoxTransport.Controls.Remove(this.labelShipRate);
                    this.groupBoxTransport.Controls.Remove(this.textBoxShipRate);
                    this.groupBoxTransport.Controls.Remove(this.checkBoxShipRate);
                    removedRows += 1;

                    //船舶运输
                    m_bShipDistanceValidate = false;
                    this.groupBoxTransport.Controls.Remove(this.labelShipDistance);
                    this.groupBoxTransport.Controls.Remove(this.textBoxShipDistance);
                    this.groupBoxTransport.Controls.Remove(this.checkBoxShipDistance);
                    removedRows += 1;

                    //拖拉机比例
                    m_bTractorRateValidate = false;
                    this.groupBoxTransport.Controls.Remove(this.labelTractorRate);
                    this.groupBoxTransport.Controls.Remove(this.textBoxTractorRate);
                    this.groupBoxTransport.Controls.Remove(this.checkBoxTractorRate);
                    removedRows += 1;

                    //拖拉机运输
                    m_bTractorDistanceValidate = false;
                    this.groupBoxTransport.Controls.Remove(this.labelTractorDistance);
                    this.groupBoxTransport.Controls.Remove(this.textBoxTractorDistance);
                    this.groupBoxTransport.Controls.Remove(this.checkBoxTractorDistance);
                    removedRows += 1;

                    //索道比例
                    m_bCablewayRateValidate = false;
                    this.groupBoxTransport.Controls.Remove(this.labelCablewayRate);
                    this.groupBoxTransport.Controls.Remove(this.textBoxCablewayRate);
                    this.groupBoxTransport.Controls.Remove(this.checkBoxCablewayRate);
                    removedRows += 1;

                    //索道运输
                    m_bCablewayDistanceValidate = false;
                    this.groupBoxTransport.Controls.Remove(this.labelCablewayDistance);
                    this.groupBoxTransport.Controls.Remove(this.textBoxCablewayDistance);
                    this.groupBoxTransport.Controls.Remove(this.checkBoxCablewayDistance);
                    removedRows += 1;
                }
            }

            // Total shrink in pixels. For a MAIN project, 8 rows give 8 * 29 = 232, so the group
            // box goes from 353 to 121 pixels high and the buttons move from Y 355 to 123. For
            // EDE, 4 rows give 116.
            removedHeight = removedHeight * removedRows;
            this.groupBoxTransport.Height -= removedHeight;
            this.panel1.Height -= removedHeight;

            // Location returns a Point struct, so the copy is edited and then assigned back;
            // changing the copy alone would not move the button.
            Point okLocation = buttonOk.Location;
            Point cancelLocation = buttonCancel.Location;
            okLocation.Y -= removedHeight;
            cancelLocation.Y -= removedHeight;
            buttonOk.Location = okLocation;
            buttonCancel.Location = cancelLocation;

            // The form height drops by the same amount as the group box and the buttons, so the
            // space below the buttons stays as designed.
            this.Height -= removedHeight;
        }


        /// <summary>
        /// Live check run on each text change, and again when a checkbox is ticked. The control's
        /// Name picks the limit: rate boxes allow 0 to 100 and distance boxes 0 to 1000. A failure,
        /// which CheckRange also reports for empty text, only shows a warning. The text is left as
        /// typed, and buttonOk_Click checks it again.
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            C1.Win.C1Input.C1TextBox textBox = sender as C1.Win.C1Input.C1TextBox;

            string strValue = textBox.Text;

            // Stays true for a sender whose Name matches no case, so such a control never gets a
            // warning.
            bool bValidateCheckRange = true;
            decimal dValue = 0;
            decimal dMax = 100;
            switch (textBox.Name)
            {
                case "textBoxLabourRate":
                case "textBoxCarRate":
                case "textBoxShipRate":
                case "textBoxTractorRate":
                case "textBoxCablewayRate":
                    dMax = 100;
                    bValidateCheckRange = CheckRange(strValue, out dValue, dMax);

                    break;
                case "textBoxLabourDistance":
                case "textBoxCarDistance":
                case "textBoxShipDistance":
                case "textBoxTractorDistance":
                case "textBoxCablewayDistance":
                    dMax = 1000;
                    bValidateCheckRange = CheckRange(strValue, out dValue, dMax);
                    break;
            }

            // dMax still holds the limit of the case taken, so the message names 100 or 1000.
            if (!bValidateCheckRange)
            {
                PopMessage.PopupMessage("请勿输入小于0或者大于" + dMax + "的数值！");
            }
        }

        /// <summary>
        /// Ticking a box re-runs the range check on its paired textbox, so the user sees a warning
        /// for a value that will now be read on OK. The null EventArgs is harmless because
        /// textBox_TextChanged never reads e.
        /// </summary>
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            C1.Win.C1Input.C1CheckBox checkBox = sender as C1.Win.C1Input.C1CheckBox;
            // Unticking does nothing, since buttonOk_Click does not read an unticked field.
            if (checkBox.Checked)
            {
                switch (checkBox.Name)
                {
                    case "checkBoxLabourRate":
                        textBox_TextChanged(textBoxLabourRate, null);
                        break;
                    case "checkBoxCarRate":
                        textBox_TextChanged(textBoxCarRate, null);
                        break;
                    case "checkBoxShipRate":
                        textBox_TextChanged(textBoxShipRate, null);
                        break;
                    case "checkBoxTractorRate":
                        textBox_TextChanged(textBoxTractorRate, null);
                        break;
                    case "checkBoxCablewayRate":
                        textBox_TextChanged(textBoxCablewayRate, null);
                        break;
                    case "checkBoxLabourDistance":
                        textBox_TextChanged(textBoxLabourDistance, null);
                        break;
                    case "checkBoxCarDistance":
                        textBox_TextChanged(textBoxCarDistance, null);
                        break;
                    case "checkBoxShipDistance":
                        textBox_TextChanged(textBoxShipDistance, null);
                        break;
                    case "checkBoxTractorDistance":
                        textBox_TextChanged(textBoxTractorDistance, null);
                        break;
                    case "checkBoxCablewayDistance":
                        textBox_TextChanged(textBoxCablewayDistance, null);
                        break;

                }
            }
        }

        /// <summary>
        /// Shared by the live checks and buttonOk_Click. Blank text returns false with dNewValue
        /// set to 0. Otherwise the text is converted, rounded to 2 decimal places and tested
        /// against 0 &lt;= value &lt;= dMax. Both ends are inclusive, so 0, 100 and 1000 pass at
        /// their limits. dNewValue carries the rounded number even when the check fails.
        /// </summary>
        private bool CheckRange(string strNewValue, out decimal dNewValue, decimal dMax = 100)
        {
            bool isPass = true;

            // Blank text is caught before any conversion. As a result, the live check warns as
            // soon as a box is cleared.
            if (strNewValue.IsBlank())
            {
                dNewValue = 0;
                return false;
            }

            // The bounds are tested against the rounded value, and that rounded value is what
            // buttonOk_Click stores, not the raw text.
            dNewValue = NumberExtend.RoundAs(CommonFunctions.ToDecimal(strNewValue), 2);

            if (dNewValue < 0 || dNewValue > dMax)
            {
                isPass = false;
            }

            return isPass;
        }


        /// <summary>
        /// Keeps TransportType.Name in step with the combo as the selection changes. buttonOk_Click
        /// assigns it again after its own blank check.
        /// </summary>
        private void comboBoxTansportType_TextChanged(object sender, EventArgs e)
        {
            TransportType.Name= comboBoxTansportType.Text;
        }

        /// <summary>
        /// Sets the name of the single item and relies on Load having created it at index 0.
        /// </summary>
        private void comboBoxTansportMaterial_TextChanged(object sender, EventArgs e)
        {
            TransportType.TransportItemList[0].Name = comboBoxTransportMaterial.Text;
        }

        /// <summary>
        /// Validates and writes in a fixed order: type, material, the five rates, then the five
        /// distances. The first failure shows a message and returns with the dialog still open.
        /// Values written before that failure stay in TransportType, and a later successful click
        /// overwrites all of them. A field is not read, and gets -1 instead, when its flag is false
        /// or its checkbox is unticked or disabled.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // With DropDownList style, the text is empty only while nothing is selected. This
            // rejects an untouched combo, while choosing "全部" passes.
            if (CommonFunctions.IsBlank(comboBoxTansportType.Text))
            {
                PopMessage.PopupMessage("运输类型未选择，请重新选择！");
                return;
            }
            TransportType.Name = comboBoxTansportType.Text;

            if (CommonFunctions.IsBlank(comboBoxTransportMaterial.Text))
            {
                PopMessage.PopupMessage("运输材料未选择，请重新选择！");
                return;
            }
            TransportType.TransportItemList[0].Name = comboBoxTransportMaterial.Text;

            // Reused by all ten checks; each CheckRange call overwrites it.
            decimal dValue = 0;

            //人力比例
            if (m_bLabourRateValidate && this.checkBoxLabourRate.Checked && checkBoxLabourRate.Enabled)
            {
                // No dMax is passed, so every rate check uses the default limit of 100.
                bool result = CheckRange(textBoxLabourRate.Text, out dValue);
                if (result)
                {
                    TransportType.TransportItemList[0].LaborRate = dValue;
                }
                else
                {
                    PopMessage.PopupMessage("(人力比例)不应小于0或者大于100，请重新输入！");
                    return;
                }
            }
            else
            {
                // -1 lies outside every accepted range, so a skipped field cannot be confused with
                // an entered value.
                TransportType.TransportItemList[0].LaborRate = -1;
            }

            //汽车比例
            if (m_bCarRateValidate && this.checkBoxCarRate.Checked && checkBoxCarRate.Enabled)
            {
                bool result = CheckRange(textBoxCarRate.Text, out dValue);
                if (result)
                {
                    TransportType.TransportItemList[0].CarRate = dValue;
                }
                else
                {
                    PopMessage.PopupMessage("(汽车比例)不应小于0或者大于100，请重新输入！");
                    return;
                }
            }
            else
            {
                TransportType.TransportItemList[0].CarRate = -1;
            }

            //船舶比例
            if (m_bShipRateValidate && this.checkBoxShipRate.Checked && checkBoxShipRate.Enabled)
            {
                bool result = CheckRange(textBoxShipRate.Text, out dValue);
                if (result)
                {
                    TransportType.TransportItemList[0].ShipRate = dValue;
                }
                else
                {
                    PopMessage.PopupMessage("(船舶比例)不应小于0或者大于100，请重新输入！");
                    return;
                }
            }
            else
            {
                TransportType.TransportItemList[0].ShipRate = -1;
            }

            //拖拉机比例
            if (m_bTractorRateValidate && this.checkBoxTractorRate.Checked && checkBoxTractorRate.Enabled)
            {
                bool result = CheckRange(textBoxTractorRate.Text, out dValue);
                if (result)
                {
                    TransportType.TransportItemList[0].TractorRate = dValue;
                }
                else
                {
                    PopMessage.PopupMessage("(拖拉机比例)不应小于0或者大于100，请重新输入！");
                    return;
                }
            }
            else
            {
                TransportType.TransportItemList[0].TractorRate = -1;
            }

            //索道比例
            if (m_bCablewayRateValidate && this.checkBoxCablewayRate.Checked && checkBoxCablewayRate.Enabled)
            {
                bool result = CheckRange(textBoxCablewayRate.Text, out dValue);
                if (result)
                {
                    TransportType.TransportItemList[0].CablewayRate = dValue;
                }
                else
                {
                    PopMessage.PopupMessage("(索道比例)不应小于0或者大于100，请重新输入！");
                    return;
                }
            }
            else
            {
                TransportType.TransportItemList[0].CablewayRate = -1;
            }

            //人力运输
            if (m_bLabourDistanceValidate && this.checkBoxLabourDistance.Checked && checkBoxLabourDistance.Enabled)
            {
                // Distances pass 1000 as the upper limit, the same limit the live check uses for
                // the kilometre rows.
                bool result = CheckRange(textBoxLabourDistance.Text, out dValue, 1000);
                if (result)
                {
                    TransportType.TransportItemList[0].LaborDistance = dValue;
                }
                else
                {
                    PopMessage.PopupMessage("(人力运输)不应小于0或者大于1000，请重新输入！");
                    return;
                }
            }
            else
            {
                TransportType.TransportItemList[0].LaborDistance = -1;
            }

            //汽车运输
            if (m_bCarDistanceValidate && this.checkBoxCarDistance.Checked && checkBoxCarDistance.Enabled)
            {
                bool result = CheckRange(textBoxCarDistance.Text, out dValue, 1000);
                if (result)
                {
                    TransportType.TransportItemList[0].CarDistance = dValue;
                }
                else
                {
                    PopMessage.PopupMessage("(汽车运输)不应小于0或者大于1000，请重新输入！");
                    return;
                }
            }
            else
            {
                TransportType.TransportItemList[0].CarDistance = -1;
            }

            //船舶运输
            if (m_bShipDistanceValidate && this.checkBoxShipDistance.Checked && checkBoxShipDistance.Enabled)
            {
                bool result = CheckRange(textBoxShipDistance.Text, out dValue, 1000);
                if (result)
                {
                    TransportType.TransportItemList[0].ShipDistance = dValue;
                }
                else
                {
                    PopMessage.PopupMessage("(船舶运输)不应小于0或者大于1000，请重新输入！");
                    return;
                }
            }
            else
            {
                TransportType.TransportItemList[0].ShipDistance = -1;
            }

            //拖拉机运输
            if (m_bTractorDistanceValidate && this.checkBoxTractorDistance.Checked && checkBoxTractorDistance.Enabled)
            {
                bool result = CheckRange(textBoxTractorDistance.Text, out dValue, 1000);
                if (result)
                {
                    TransportType.TransportItemList[0].TractorDistance = dValue;
                }
                else
                {
                    PopMessage.PopupMessage("(拖拉机运输)不应小于0或者大于1000，请重新输入！");
                    return;
                }
            }
            else
            {
                TransportType.TransportItemList[0].TractorDistance = -1;
            }

            //索道运输
            if (m_bCablewayDistanceValidate && this.checkBoxCablewayDistance.Checked && checkBoxCablewayDistance.Enabled)
            {
                bool result = CheckRange(textBoxCablewayDistance.Text, out dValue, 1000);
                if (result)
                {
                    TransportType.TransportItemList[0].CablewayDistance = dValue;
                }
                else
                {
                    PopMessage.PopupMessage("(索道运输)不应小于0或者大于1000，请重新输入！");
                    return;
                }
            }
            else
            {
                TransportType.TransportItemList[0].CablewayDistance = -1;
            }

            // Reached only when every check has passed. Setting OK before Close makes that the
            // result returned by ShowDialog, with TransportType fully populated.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Closes with Cancel, and the Escape key reaches here through the form's CancelButton.
        /// TransportType keeps whatever the combo handlers wrote while the dialog was open, so it
        /// is not cleared.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
