/*
 * A user control edits four rates held in a StandardDesignLibManager's BaseInfo: a tax rate in an
 * editable combo box and three percentage numeric edits. The constructor disables every input when
 * the manager is read-only. Load fills the controls from BaseInfo and only afterwards attaches the
 * change handlers, so filling them neither runs validation nor marks the manager edited. The
 * text-change and leave handlers check input against CheckRange(100). On bad input they restore a
 * stored value. Accepted values are written back to BaseInfo and IsEdit is set.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Base.BaseSetting;
using Model.ResourceModel;

namespace UI.Resource.TypicalCostLib
{
    /// <summary>
    /// 典型设计工程综合参数使用控件
    /// </summary>
    public partial class UserControlProjectBaseParam : BaseUserControl
    {
        /// <summary>
        /// Every accepted value is written into this manager's BaseInfo, and IsEdit is set whenever
        /// one is saved.
        /// </summary>
        private StandardDesignLibManager m_libManager = null;

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public UserControlProjectBaseParam(StandardDesignLibManager libManager)
        {
            InitializeComponent();
            SetDoubleBuffered();

            m_libManager = libManager;

            // This handler is removed again in OnHandleDestroyed.
            comboBoxTaxRate.KeyPress += new KeyPressEventHandler(ControlUntils.ComboBoxInputOnlyNumberNoMinus);

            // Inputs are only disabled here; the change handlers are still attached at Load.
            if (libManager.ReadOnly)
            {
                comboBoxTaxRate.Enabled = false;

                numericEditEquipmentTransportMixRate.Enabled = false;
                numericEditMaterialCustodyRate.Enabled = false;
                numericEditMaterialTransportRate.Enabled = false;
            }
        }
        #endregion

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Unsubscribes the handlers added in the constructor, in AddEventBinding and in the
            // designer. Removing a delegate that was never added has no effect, so this also works
            // if Load never ran. Any exception is swallowed.
            try
            {
                comboBoxTaxRate.KeyPress -= new KeyPressEventHandler(ControlUntils.ComboBoxInputOnlyNumberNoMinus);
                comboBoxTaxRate.TextChanged -= new EventHandler(comboBoxTaxRate_TextChanged);
                comboBoxTaxRate.Leave -= new EventHandler(comboBoxTaxRate_Leave);
                comboBoxTaxRate.SelectedIndexChanged -= new EventHandler(comboBoxTaxRate_SelectedIndexChanged);
                numericEditMaterialCustodyRate.TextChanged -= new EventHandler(c1NumericEdit_TextChanged);
                numericEditMaterialTransportRate.TextChanged -= new EventHandler(c1NumericEdit_TextChanged);
                numericEditEquipmentTransportMixRate.TextChanged -= new EventHandler(c1NumericEdit_TextChanged);
                numericEditMaterialCustodyRate.Leave -= new EventHandler(c1NumericEdit_Leave);
                numericEditMaterialTransportRate.Leave -= new EventHandler(c1NumericEdit_Leave);
                numericEditEquipmentTransportMixRate.Leave -= new EventHandler(c1NumericEdit_Leave);
                this.Load -= new EventHandler(UserControlProjectBaseParam_Load);
            }
            catch (Exception)
            {
            }
        }

        #region 事件处理
        private void UserControlProjectBaseParam_Load(object sender, EventArgs e)
        {
            // Values are set before AddEventBinding, so these assignments do not reach the
            // TextChanged validators or set IsEdit.
            comboBoxTaxRate.SetMaxLength(20);
            this.numericEditMaterialCustodyRate.SetMaxLength(20);
            this.numericEditMaterialTransportRate.SetMaxLength(20);
            this.numericEditEquipmentTransportMixRate.SetMaxLength(20);

            numericEditMaterialCustodyRate.Value = m_libManager.BaseInfo.MaterialCustodyRate;
            numericEditMaterialTransportRate.Value = m_libManager.BaseInfo.MaterialTransportRate;
            numericEditEquipmentTransportMixRate.Value = m_libManager.BaseInfo.EquipmentTransportMixRate;

            comboBoxTaxRate.Text = m_libManager.BaseInfo.TaxRate.ToString();

            AddEventBinding();

        }

        /// <summary>
        /// 增加绑定事件
        /// </summary>
        private void AddEventBinding()
        {
            comboBoxTaxRate.TextChanged += new EventHandler(comboBoxTaxRate_TextChanged);
            comboBoxTaxRate.Leave += new EventHandler(comboBoxTaxRate_Leave);
            comboBoxTaxRate.SelectedIndexChanged += new EventHandler(comboBoxTaxRate_SelectedIndexChanged);
            numericEditMaterialCustodyRate.TextChanged += new EventHandler(c1NumericEdit_TextChanged);
            numericEditMaterialTransportRate.TextChanged += new EventHandler(c1NumericEdit_TextChanged);
            numericEditEquipmentTransportMixRate.TextChanged += new EventHandler(c1NumericEdit_TextChanged);
        }


        /// <summary>
        /// Validates typed tax text. Entries found in TaxList return at once and are stored by
        /// SelectedIndexChanged instead. Blank text, or text whose ToDecimal is 0, only shows a
        /// message and leaves the stored rate unchanged. For 0, IsNumeric picks which message
        /// appears.
        /// </summary>
        private void comboBoxTaxRate_TextChanged(object sender, EventArgs e)
        {
            string str = comboBoxTaxRate.Text;

            if (GlobalVariables.TaxList.Contains( str))
            {
                return;
            }

            if (str.IsBlank())
            {
                PopMessage.PopupMessage("典设库税金不能为空，请输入0-100之间的数字", "典设库税金不合法");
                return;
            }

            decimal dTaxRate = str.ToDecimal();

            if (dTaxRate == 0)
            {
                if (str.IsNumeric() == true)
                    PopMessage.PopupMessage("典设库税金应大于0，请输入0-100之间的数字！", "典设库税金不合法");
                else
                    PopMessage.PopupMessage("除下拉项外，手动输入时请输入数字！", "典设库税金不合法");

                return;
            }

            // Out-of-range text is replaced with the stored TaxRate. The handler is detached
            // during the assignment so this method is not re-entered. The caret is put at the end
            // of the restored text.
            if (!dTaxRate.CheckRange(100))
            {
                PopMessage.PopupMessage("请输入0-100之间的数字", "典设库税金不合法");

                comboBoxTaxRate.TextChanged -= new EventHandler(comboBoxTaxRate_TextChanged);
                comboBoxTaxRate.Text = m_libManager.BaseInfo.TaxRate.ToString();
                
                comboBoxTaxRate.SelectionStart = comboBoxTaxRate.Text.Length;
                comboBoxTaxRate.TextChanged += new EventHandler(comboBoxTaxRate_TextChanged);
            }
            else
            {
                // No decimal's ToString ends in a dot, so rewriting would remove a dot the user
                // has just typed. The rate is saved either way.
                if (!str.EndsWith("."))
                {
                    comboBoxTaxRate.TextChanged -= new EventHandler(comboBoxTaxRate_TextChanged);
                    comboBoxTaxRate.Text = dTaxRate.ToString();
                    comboBoxTaxRate.SelectionStart = comboBoxTaxRate.Text.Length;
                    comboBoxTaxRate.TextChanged += new EventHandler(comboBoxTaxRate_TextChanged);
                }
                m_libManager.BaseInfo.TaxRate = dTaxRate;
                m_libManager.IsEdit = true;
            }
        }

        /// <summary>
        /// When focus leaves, TaxList entries are kept. A valid typed value is rewritten in its
        /// ToDecimal().ToString() form. Anything else is reset to the stored TaxRate. Setting Text
        /// here fires comboBoxTaxRate_TextChanged, which runs its own checks on the new text.
        /// </summary>
        private void comboBoxTaxRate_Leave(object sender, EventArgs e)
        {
            string taxRate = comboBoxTaxRate.Text;

            if (GlobalVariables.TaxList.Contains(taxRate))
            {
                return;
            }

            decimal dTaxRate = taxRate.ToDecimal();

            // Unlike TextChanged, this branch also catches zero and blank text, which TextChanged
            // only reports without replacing.
            if (dTaxRate > 0 && dTaxRate.CheckRange(100))
            {
                if (!taxRate.Equals(dTaxRate.ToString()))
                    comboBoxTaxRate.Text = dTaxRate.ToString();
            }
            else
                comboBoxTaxRate.Text = m_libManager.BaseInfo.TaxRate.ToString();
        }

        /// <summary>
        /// Only the part before the first "(" is parsed; text "9(x)" gives "9". The rate is stored
        /// here even though TextChanged returns early for TaxList entries.
        /// </summary>
        private void comboBoxTaxRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox box = sender as ComboBox;
            string str = box.Text;
            string[] strs = str.Split(new char[]{'('});
            m_libManager.BaseInfo.TaxRate = strs[0].ToDecimal();
            m_libManager.IsEdit = true;
        }

        /// <summary>
        /// When focus leaves a numeric edit, the text is converted, passed through RoundAs and
        /// checked with CheckRange(100). On failure, the value saved for this control in
        /// BaseInfoUserControlDictionary under its Name is restored, or 0 if none is saved. On
        /// success, UpdateNumericEdit commits the rounded value.
        /// </summary>
        private void c1NumericEdit_Leave(object sender, EventArgs e)
        {
            C1.Win.C1Input.C1NumericEdit numericEdit = sender as C1.Win.C1Input.C1NumericEdit;
            string strText = numericEdit.Text;
            decimal value = (NumberExtend.RoundAs(strText.ToDecimal(), 2));
            if (!value.CheckRange(100))
            {
                PopMessage.PopupMessage("请输入0-100之间的数字", "输入错误");
                string userValue = m_libManager.BaseInfo.BaseInfoUserControlDictionary.ContainsKey(numericEdit.Name) ? m_libManager.BaseInfo.BaseInfoUserControlDictionary[numericEdit.Name] : "0";
                numericEdit.Value = userValue.ToDecimal();
            }
            else
                this.UpdateNumericEdit(numericEdit, value, true);
        }

        /// <summary>
        /// Checks the text after each change but never saves it, because saving happens only on
        /// Leave. Blank text is skipped so the field can be cleared while typing.
        /// </summary>
        private void c1NumericEdit_TextChanged(object sender, EventArgs e)
        {
            C1.Win.C1Input.C1NumericEdit numericEdit = sender as C1.Win.C1Input.C1NumericEdit;

            string strText = numericEdit.Text;
            if (strText.IsBlank())
                return;
            // The handler detaches itself so that setting Value during a revert does not re-enter
            // it. Both branches reattach it.
            numericEdit.TextChanged -= new EventHandler(c1NumericEdit_TextChanged);
            decimal value = (NumberExtend.RoundAs(strText.ToDecimal(), 2));
            if (!value.CheckRange(100))
            {
                PopMessage.PopupMessage("请输入0-100之间的数字", "输入错误");

                string userValue = m_libManager.BaseInfo.BaseInfoUserControlDictionary.ContainsKey(numericEdit.Name) ? m_libManager.BaseInfo.BaseInfoUserControlDictionary[numericEdit.Name] : "0";
                numericEdit.Value = userValue.ToDecimal();
                numericEdit.TextChanged += new EventHandler(c1NumericEdit_TextChanged);
            }
            else
                numericEdit.TextChanged += new EventHandler(c1NumericEdit_TextChanged);
        }

        /// <summary>
        /// Commits an accepted rate. It can write the rate back to the control, records it in
        /// BaseInfoUserControlDictionary as the value to restore after later bad input, and sets
        /// IsEdit. It then copies the rate to the BaseInfo field chosen by the control's Name.
        /// </summary>
        private void UpdateNumericEdit(C1.Win.C1Input.C1NumericEdit numericEdit, decimal newValue, bool bUpdateControl)
        {
            if (bUpdateControl)
            {
                numericEdit.Value = newValue;
            }

            m_libManager.BaseInfo.BaseInfoUserControlDictionary[numericEdit.Name] = newValue.ToString();
            m_libManager.IsEdit = true;
            // The case strings must equal the designer Names. For an unmatched name, only the
            // dictionary entry and IsEdit change.
            switch (numericEdit.Name)
            {
                case "numericEditMaterialCustodyRate":
                    m_libManager.BaseInfo.MaterialCustodyRate = newValue;
                    break;
                case "numericEditMaterialTransportRate":
                    m_libManager.BaseInfo.MaterialTransportRate = newValue;
                    break;
                case "numericEditEquipmentTransportMixRate":
                    m_libManager.BaseInfo.EquipmentTransportMixRate = newValue;
                    break;
            }
        }
        #endregion
    }
}
