/*
 * Collects one value for a bulk change of a single material or equipment property. SelectTabToShow
 * has to be called before the form is shown. It sets the caption, decides whether the value must
 * be numeric, and either fills a fixed drop-down of allowed values or switches to a free-text box.
 * OK trims the text, checks that it is a number when required, and returns it in UpdateValue.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using Base.BaseSetting;

namespace UI.Project.CommonForm
{
    /// <summary>
    /// 批量设置主材设备的一项属性. SelectTabToShow 按属性给出可选值(供应方、计税类型、运输类型、计取与否…)
    /// 或数值、文字输入; 确定返回 OK, UpdateValue 为所选或输入的文字
    /// </summary>
    public class FormMaterialUpdateBatch : BaseC1From
    {
        /// <summary>
        /// 要求输入数值的属性
        /// </summary>
        private static readonly string[] NUMBER_ITEMS = { "单重", "运杂费率", "除税率", "运距" };

        private Label m_label = new Label { AutoSize = true, Location = new System.Drawing.Point(12, 15) };
        private ComboBox m_value = new ComboBox { Name = "comboBoxValue" };
        /// <summary>
        /// Set by SelectTabToShow from NUMBER_ITEMS and checked only on OK; typing itself is not
        /// restricted by this flag.
        /// </summary>
        private bool m_isNumber = false;

        /// <summary>
        /// 设置值
        /// </summary>
        public string UpdateValue { get; private set; }

        public FormMaterialUpdateBatch()
        {
            DialogHelper.Init(this, "批量设置", 380, 90);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            m_value.SetBounds(100, 12, 260, 20);
            this.Controls.AddRange(new Control[] { m_label, m_value });
            DialogHelper.AddButtonBar(this, buttonOk_Click);
            // Starts empty, so a cancelled dialog returns an empty value.
            UpdateValue = "";
        }

        /// <summary>
        /// 按要设置的属性准备输入
        /// </summary>
        /// <param name="strshowMode">属性名称(菜单文字)</param>
        public void SelectTabToShow(string strshowMode)
        {
            m_label.Text = strshowMode + "：";
            m_isNumber = Array.IndexOf(NUMBER_ITEMS, strshowMode) >= 0;
            // Cleared on each call so the form can be prepared again for another property.
            m_value.Items.Clear();
            ICollection values = null;
            switch (strshowMode)
            {
                case "供应方": values = GlobalVariables.Instance().GetSupperType().Keys; break;
                case "计税类型": values = GlobalVariables.Instance().GetMaterialTaxType().Keys; break;
                case "运输类型": values = GlobalVariables.Instance().GetTransportType().Keys; break;
                case "超运距类型": values = GlobalVariables.Instance().GetLongDistanceTypeDictionary().Keys; break;
                case "招标级别": values = GlobalVariables.Instance().GetTenderDictionary().Keys; break;
                // These three fee items share the same two fixed choices.
                case "配送费":
                case "采保费":
                case "卸车保管费": values = new[] { "计取", "不计取" }; break;
            }
            // Properties with a list get a pick-only drop-down; all others, numeric ones included,
            // get an editable box with no list.
            m_value.DropDownStyle = values == null ? ComboBoxStyle.Simple : ComboBoxStyle.DropDownList;
            if (values == null) return;
            foreach (object value in values)
            {
                m_value.Items.Add(value.ToString());
            }
            // The first value is preselected so OK always has something to return.
            m_value.SelectedIndex = 0;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            string value = m_value.Text.Trim();
            decimal number;
            // decimal.TryParse uses the current culture; the parsed number is discarded and the
            // trimmed text is returned as typed.
            if (m_isNumber && !decimal.TryParse(value, out number))
            {
                PopMessage.PopupMessage("请输入数值！");
                return;
            }
            UpdateValue = value;
            this.DialogResult = DialogResult.OK;
        }
    }
}
