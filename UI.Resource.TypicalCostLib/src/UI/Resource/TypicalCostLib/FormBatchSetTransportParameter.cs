/*
 * Collects one batch of transport parameters: a transport type name, plus a percentage rate (0 to
 * 100) and a distance (0 to 1000) for each transport mode whose check box is ticked. The
 * constructor hooks the Load handler, and Load does the setup: it caps input length, binds every
 * event, creates the result entity with one item, and removes the tractor and cableway rows. While
 * the user types, a shared TextChanged handler warns about out-of-range values but blocks nothing.
 * The OK button validates again and writes each value into TransportType.TransportItemList[0],
 * using -1 for fields that are unticked or hidden, then closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Input;

using Model.ResourceModel;
using Base.BaseSetting;

namespace UI.Resource.TypicalCostLib
{
    public partial class FormBatchSetTransportParameter : C1.Win.C1Ribbon.C1RibbonForm
    {
        #region 自定义变量

        /// <summary>
        /// Gates for the OK handler: a value is read only while its flag is true. All start true,
        /// and SetControlAttribute clears the four tractor and cableway flags so those fields
        /// always come out as -1. The TextChanged warning handler never reads or changes these
        /// flags.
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

        private StandardDesignLibManager m_libManager;
        private LibTransportTypeEntity t;
        /// <summary>
        /// Result of the dialog. It stays null until the Load handler creates it, so the combo box
        /// handler and the OK handler both depend on Load having run first.
        /// </summary>
        public LibTransportTypeEntity TransportType
        {
            get { return t; }
            set { t = value; }
        }

        #endregion

        #region 窗体初始化及关闭

        /// <summary>
        /// Only does construction-time setup; control setup that needs the entity is deferred to
        /// the Load handler hooked here.
        /// </summary>
        public FormBatchSetTransportParameter(StandardDesignLibManager libManager)
        {
            //初始化界面控件
            InitializeComponent();
            //.窗体icon初始化
            this.Icon = SystemPath.FormIcon;
            //窗体居中显示
            this.StartPosition = FormStartPosition.CenterScreen;
            m_libManager = libManager;
            this.Load += new EventHandler(FormBatchSetTransportParameter_Load);
        }

        /// <summary>
        /// Caps every numeric text box at 10 characters before binding events, so the limit is in
        /// place before any user input.
        /// </summary>
        private void FormBatchSetTransportParameter_Load(object sender, EventArgs e)
        {
            //数据校验控件赋值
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

            AddEventBinding();

            // The entity gets exactly one transport item, and the OK handler always writes to
            // index 0 of this list. It is created before SetControlAttribute changes the combo box
            // items, because the combo box TextChanged handler bound just above dereferences
            // TransportType.
            TransportType = new LibTransportTypeEntity();
            TransportType.TransportItemList = new System.Collections.Generic.List<LibTransportItemEntity>();
            LibTransportItemEntity transportItem = new LibTransportItemEntity();
            TransportType.TransportItemList.Add(transportItem);
            SetControlAttribute();
        }

        /// <summary>
        /// Attaches handlers to all ten text boxes and check boxes, including the tractor and
        /// cableway controls that SetControlAttribute removes later. OnHandleDestroyed mirrors this
        /// list, so a handler added here must also be removed there.
        /// </summary>
        private void AddEventBinding()
        {
            textBoxShipDistance.KeyPress += new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
            textBoxShipRate.KeyPress += new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
            textBoxCarDistance.KeyPress += new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
            textBoxCarRate.KeyPress += new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
            textBoxLabourDistance.KeyPress += new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
            textBoxLabourRate.KeyPress += new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);

            textBoxTractorRate.KeyPress += new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
            textBoxTractorDistance.KeyPress += new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
            textBoxCablewayRate.KeyPress += new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
            textBoxCablewayDistance.KeyPress += new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);


            // A single handler serves all ten boxes; it picks the range from the sender's Name, so
            // renaming a control silently skips its validation.
            textBoxShipDistance.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxShipRate.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxCarDistance.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxCarRate.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxLabourDistance.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxLabourRate.TextChanged += new EventHandler(textBox_TextChanged);


            textBoxTractorRate.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxTractorDistance.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxCablewayRate.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxCablewayDistance.TextChanged += new EventHandler(textBox_TextChanged);

            // Ticking a box re-runs validation on its paired text box; see
            // checkBox_CheckedChanged.
            checkBoxShipDistance.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
            checkBoxShipRate.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
            checkBoxCarDistance.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
            checkBoxCarRate.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
            checkBoxLabourDistance.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
            checkBoxLabourRate.CheckedChanged += new EventHandler(checkBox_CheckedChanged);

            checkBoxTractorRate.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
            checkBoxTractorDistance.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
            checkBoxCablewayRate.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
            checkBoxCablewayDistance.CheckedChanged+=new EventHandler(checkBox_CheckedChanged);

            // Keeps TransportType.Name in step with the selection as it changes; the OK handler
            // assigns it again anyway.
            comboBoxTansportType.TextChanged+=new EventHandler(comboBoxTansportType_TextChanged);

            buttonOk.Click += new EventHandler(buttonOk_Click);
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
        }

        /// <summary>
        /// Detaches everything AddEventBinding attached, plus the Load handler. Removing a newly
        /// built delegate works because delegates compare equal when their target and method match.
        /// Any exception during this cleanup is swallowed, so teardown never throws from here.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            try
            {
                this.Load -= new EventHandler(FormBatchSetTransportParameter_Load);

                textBoxShipDistance.KeyPress -= new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
                textBoxShipRate.KeyPress -= new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
                textBoxCarDistance.KeyPress -= new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
                textBoxCarRate.KeyPress -= new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
                textBoxLabourDistance.KeyPress -= new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
                textBoxLabourRate.KeyPress -= new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);

                textBoxTractorRate.KeyPress -= new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
                textBoxTractorDistance.KeyPress -= new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
                textBoxCablewayRate.KeyPress -= new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);
                textBoxCablewayDistance.KeyPress -= new KeyPressEventHandler(ControlUntils.InputOnlyNumberNoMinus);

                textBoxShipDistance.TextChanged -= new EventHandler(textBox_TextChanged);
                textBoxShipRate.TextChanged -= new EventHandler(textBox_TextChanged);
                textBoxCarDistance.TextChanged -= new EventHandler(textBox_TextChanged);
                textBoxCarRate.TextChanged -= new EventHandler(textBox_TextChanged);
                textBoxLabourDistance.TextChanged -= new EventHandler(textBox_TextChanged);
                textBoxLabourRate.TextChanged -= new EventHandler(textBox_TextChanged);

                textBoxTractorRate.TextChanged -= new EventHandler(textBox_TextChanged);
                textBoxTractorDistance.TextChanged -= new EventHandler(textBox_TextChanged);
                textBoxCablewayRate.TextChanged -= new EventHandler(textBox_TextChanged);
                textBoxCablewayDistance.TextChanged -= new EventHandler(textBox_TextChanged);

                checkBoxShipDistance.CheckedChanged -= new EventHandler(checkBox_CheckedChanged);
                checkBoxShipRate.CheckedChanged -= new EventHandler(checkBox_CheckedChanged);
                checkBoxCarDistance.CheckedChanged -= new EventHandler(checkBox_CheckedChanged);
                checkBoxCarRate.CheckedChanged -= new EventHandler(checkBox_CheckedChanged);
                checkBoxLabourDistance.CheckedChanged -= new EventHandler(checkBox_CheckedChanged);
                checkBoxLabourRate.CheckedChanged -= new EventHandler(checkBox_CheckedChanged);

                checkBoxTractorRate.CheckedChanged -= new EventHandler(checkBox_CheckedChanged);
                checkBoxTractorDistance.CheckedChanged -= new EventHandler(checkBox_CheckedChanged);
                checkBoxCablewayRate.CheckedChanged -= new EventHandler(checkBox_CheckedChanged);
                checkBoxCablewayDistance.CheckedChanged -= new EventHandler(checkBox_CheckedChanged);

                comboBoxTansportType.TextChanged -= new EventHandler(comboBoxTansportType_TextChanged);

                buttonOk.Click -= new EventHandler(buttonOk_Click);
                buttonCancel.Click -= new EventHandler(buttonCancel_Click);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Runs once from Load, after the entity exists.
        /// </summary>
        private void SetControlAttribute()
        {
            // Clears the items first so the list holds exactly these three entries; with
            // DropDownList style the text starts blank until the user picks one, which the OK
            // handler rejects.
            comboBoxTansportType.Items.Clear();
            comboBoxTansportType.Items.Add("全部");
            comboBoxTansportType.Items.Add("架空");
            comboBoxTansportType.Items.Add("电缆");
            
            // Each hidden row gets the same three steps: clear its validate flag, remove its
            // label, text box and check box from the group box, and shrink the group box. The
            // controls stay alive as fields, so their handlers stay attached.
            m_bTractorRateValidate = false;
            groupBoxTransport.Controls.Remove(labelTractorRate);
            groupBoxTransport.Controls.Remove(textBoxTractorRate);
            groupBoxTransport.Controls.Remove(checkBoxTractorRate);
            // The four removed rows are the bottom four in the designer layout, from y 219 to 306,
            // so shrinking the height only trims empty space. With the designer text box height of
            // 19, each row takes off 29 pixels, 116 in all, so 333 becomes 217.
            groupBoxTransport.Height -= textBoxTractorRate.Height + 10;

            m_bTractorDistanceValidate = false;
            groupBoxTransport.Controls.Remove(labelTractorDistance);
            groupBoxTransport.Controls.Remove(textBoxTractorDistance);
            groupBoxTransport.Controls.Remove(checkBoxTractorDistance);
            groupBoxTransport.Height -= textBoxTractorDistance.Height + 10;

            m_bCablewayRateValidate = false;
            groupBoxTransport.Controls.Remove(labelCablewayRate);
            groupBoxTransport.Controls.Remove(textBoxCablewayRate);
            groupBoxTransport.Controls.Remove(checkBoxCablewayRate);
            groupBoxTransport.Height -= textBoxCablewayRate.Height + 10;

            m_bCablewayDistanceValidate = false;
            groupBoxTransport.Controls.Remove(labelCablewayDistance);
            groupBoxTransport.Controls.Remove(textBoxCablewayDistance);
            groupBoxTransport.Controls.Remove(checkBoxCablewayDistance);
            groupBoxTransport.Height -= textBoxCablewayDistance.Height + 10;
        }
        #endregion
        #region 输入校验
        /// <summary>
        /// Shows a warning as soon as a value is out of range or blank, but changes no state: it
        /// does not touch the validate flags or the entity. It is also called directly by
        /// checkBox_CheckedChanged with a null EventArgs, which is harmless because e is never
        /// read.
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            C1TextBox c1TextBox = sender as C1TextBox;
            string newValue = c1TextBox.Text;
            bool bValid = true;
            decimal dInputValue = 0;
            decimal dMax = 100;

            // Rate boxes allow up to 100 and distance boxes up to 1000. For example, 150 triggers
            // a warning in a rate box but passes in a distance box. Any other name keeps bValid
            // true, so no warning appears.
            switch (c1TextBox.Name)
            {

                case "textBoxLabourRate":
                case "textBoxCarRate":
                case "textBoxShipRate":
                case "textBoxTractorRate":
                case "textBoxCablewayRate":
                  dMax = 100;
                  bValid = this.CheckRange(newValue , out dInputValue, dMax);
                  break;
                case "textBoxLabourDistance":
                case "textBoxCarDistance":
                case "textBoxShipDistance":
                case "textBoxTractorDistance":
                case "textBoxCablewayDistance":
                  dMax = 1000;
                  bValid = this.CheckRange(newValue , out dInputValue, dMax);  
                  break;
            }

            // A blank box also lands here, because CheckRange returns false for blank text.
            // Clearing a field before typing a new value therefore produces one warning. The
            // number in the message comes from dMax, for example 1000.
            if (!bValid)
            {
                PopMessage.PopupMessage("请勿输入小于0或者大于" + dMax + "的数值！");
            }
        }

        /// <summary>
        /// Lets a value that was typed while its box was unticked be checked the moment the box is
        /// ticked again.
        /// </summary>
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            C1CheckBox currentBox = sender as C1CheckBox;
            // Unticking does nothing here; the OK handler then writes -1 for that field.
            if (currentBox.Checked==true)
            {
                switch (currentBox.Name)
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

                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Shared by live validation and the OK handler. The range is inclusive, 0 to dMax, after
        /// rounding to two decimals, and dMax defaults to 100, so the rate checks in the OK handler
        /// leave it out.
        /// </summary>
        private bool CheckRange(string strNewValue, out decimal dNewValue, decimal dMax = 100)
        {
            bool bValid = true;

            // Blank input counts as invalid rather than as zero. dNewValue is still assigned
            // because it is an out parameter.
            if (StringExtend.IsBlank(strNewValue))
            {
               dNewValue = 0;
               return false;
            }
            else
            {
               // The parsed value is rounded before the range test, and the OK handler stores this
               // rounded value, not the raw text.
               dNewValue = NumberExtend.RoundAs(CommonFunctions.ToDecimal(strNewValue), 2);
                // Bounds are inclusive: 0 and 100 pass for a rate, while 100.5 fails because it
                // stays above 100 after rounding.
                if (dNewValue < 0.00m || dNewValue > dMax)
                {
                    bValid = false;
                }
            }
            return bValid;
        }
        
        #endregion
        /// <summary>
        /// Assumes Load has already created TransportType.
        /// </summary>
        private void comboBoxTansportType_TextChanged(object sender, EventArgs e)
        {
            TransportType.Name = comboBoxTansportType.Text;
        }
        #region 按钮响应事件处理

        /// <summary>
        /// Checks the fields in a fixed order: the five rates, then the five distances. Validation
        /// stops at the first bad value with a message, so fields checked before it keep their new
        /// values in the entity and the dialog stays open.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {

            // An empty selection cancels the whole OK action before any item field is written.
            if (CommonFunctions.IsBlank(comboBoxTansportType.Text))
            {
                PopMessage.PopupMessage("运输类型未选择，请重新选择！");
                return;
            }
            TransportType.Name = comboBoxTansportType.Text;
            decimal dValue = 0;
            // A field is read only when its validate flag is set, its check box is ticked and the
            // check box is enabled. Otherwise the field gets -1, so a real value of 0 stays
            // distinct from "not set".
            if (m_bLabourRateValidate && checkBoxLabourRate.Checked && checkBoxLabourRate.Enabled)
            {
                if (this.CheckRange(textBoxLabourRate.Text, out dValue))
                {
                    TransportType.TransportItemList[0].LaborRate = dValue;
                }
                else
                {
                    // The limit appears as a literal here because the rate checks rely on
                    // CheckRange's default of 100.
                    PopMessage.PopupMessage("(人力比例)不应小于0或者大于" + 100 + "，请重新输入！");
                    return;
                }
            }
            else
                TransportType.TransportItemList[0].LaborRate = -1;

            if (m_bCarRateValidate && checkBoxCarRate.Checked && checkBoxCarRate.Enabled)
            {
                if (this.CheckRange(textBoxCarRate.Text, out dValue))
                {
                    TransportType.TransportItemList[0].CarRate = dValue;
                }
                else
                {
                    PopMessage.PopupMessage("(汽车比例)不应小于0或者大于" + 100 + "，请重新输入！");
                    return;
                }
            }
            else
                TransportType.TransportItemList[0].CarRate = -1;

            if (m_bShipRateValidate && checkBoxShipRate.Checked && checkBoxShipRate.Enabled)
            {
                if (this.CheckRange(textBoxShipRate.Text, out dValue))
                {
                    TransportType.TransportItemList[0].ShipRate = dValue;
                }
                else
                {
                    PopMessage.PopupMessage("(船舶比例)不应小于0或者大于" + 100 + "，请重新输入！");
                    return;
                }
            }
            else
                TransportType.TransportItemList[0].ShipRate = -1;

            if (m_bTractorRateValidate && checkBoxTractorRate.Checked && checkBoxTractorRate.Enabled)
            {
                if (this.CheckRange(textBoxTractorRate.Text, out dValue))
                {
                    TransportType.TransportItemList[0].TractorRate = dValue;
                }
                else
                {
                    PopMessage.PopupMessage("(拖拉机比例)不应小于0或者大于" + 100 + "，请重新输入！");
                    return;
                }
            }
            else
                TransportType.TransportItemList[0].TractorRate = -1;

            if (m_bCablewayRateValidate && checkBoxCablewayRate.Checked && checkBoxCablewayRate.Enabled)
            {
                if (this.CheckRange(textBoxCablewayRate.Text, out dValue))
                {
                    TransportType.TransportItemList[0].CablewayRate = dValue;
                }
                else
                {
                    PopMessage.PopupMessage("(索道比例)不应小于0或者大于" + 100 + "，请重新输入！");
                    return;
                }
            }
            else
                TransportType.TransportItemList[0].CablewayRate = -1;

            // Distance checks pass 1000 explicitly; without it CheckRange would fall back to 100
            // and reject distances between 100 and 1000.
            if (m_bLabourDistanceValidate && checkBoxLabourDistance.Checked && checkBoxLabourDistance.Enabled)
            {
                if (this.CheckRange(textBoxLabourDistance.Text, out dValue, 1000))
                {
                    TransportType.TransportItemList[0].LaborDistance = dValue;
                }
                else
                {
                    PopMessage.PopupMessage("(人力运输)不应小于0或者大于" + 1000 + "，请重新输入！");
                    return;
                }
            }
            else
                TransportType.TransportItemList[0].LaborDistance = -1;
            
            if ( m_bCarDistanceValidate && checkBoxCarDistance.Checked && checkBoxCarDistance.Enabled)
            {
                if (this.CheckRange(textBoxCarDistance.Text, out dValue, 1000))
                {
                    TransportType.TransportItemList[0].CarDistance = dValue;
                }
                else
                {
                    PopMessage.PopupMessage("(汽车运输)不应小于0或者大于" + 1000 + "，请重新输入！");
                    return;
                }
            }
            else
                TransportType.TransportItemList[0].CarDistance =-1;

            if (m_bShipDistanceValidate && checkBoxShipDistance.Checked && checkBoxShipDistance.Enabled)
            {
                if (this.CheckRange(textBoxShipDistance.Text, out dValue, 1000))
                {
                    TransportType.TransportItemList[0].ShipDistance = dValue;
                }
                else
                {
                    PopMessage.PopupMessage("(船舶运输)不应小于0或者大于" + 1000 + "，请重新输入！");
                    return;
                }
            }
            else
                TransportType.TransportItemList[0].ShipDistance = -1;

            if ( m_bTractorDistanceValidate && checkBoxTractorDistance.Checked && checkBoxTractorDistance.Enabled)
            {
                if (this.CheckRange(textBoxTractorDistance.Text, out dValue, 1000))
                {
                    TransportType.TransportItemList[0].TractorDistance = dValue;
                }
                else
                {
                    PopMessage.PopupMessage("(拖拉机运输)不应小于0或者大于" + 1000 + "，请重新输入！");
                    return;
                }
            }
            else
                TransportType.TransportItemList[0].TractorDistance = -1;

            if (m_bCablewayDistanceValidate && checkBoxCablewayDistance.Checked && checkBoxCablewayDistance.Enabled)
            {
                if (this.CheckRange(textBoxCablewayDistance.Text, out dValue, 1000))
                {
                    TransportType.TransportItemList[0].CablewayDistance = dValue;
                }
                else
                {
                    PopMessage.PopupMessage("(索道运输)不应小于0或者大于" + 1000 + "，请重新输入！");
                    return;
                }
            }
            else
                TransportType.TransportItemList[0].CablewayDistance = -1;

            // Reached only when the type name and all included fields are valid; the item at index
            // 0 is then complete, with a value or -1 in each field.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Leaves TransportType as it is, possibly partly filled by an earlier failed OK, and
        /// reports Cancel so the caller can tell the outcome apart.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion
    }
}
