/*
 * Collects a transport type and a number for a bulk update of wastage rate or packing factor. The
 * type list starts with 全部, followed by every non-empty key from the global transport types.
 * Choosing a type copies its default from DefaultWasteRate into the box when one exists. OK
 * accepts only a parsable decimal and returns it, reformatted, along with the chosen type.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Base.BaseSetting;

namespace UI.Project.CommonForm
{
    /// <summary>
    /// 按运输类型批量设置损耗率(或包装系数): 选“全部”或某一运输类型, 输入数值; 选运输类型时填入其默认值.
    /// 确定返回 Yes, Value 为数值文字, TransportType 为所选运输类型
    /// </summary>
    public class FormWastageChoose : BaseC1From
    {
        private ComboBox m_transportType = new ComboBox { Name = "comboBoxTransportType", DropDownStyle = ComboBoxStyle.DropDownList };
        private TextBox m_value = new TextBox { Name = "textBoxValue", Text = "0" };

        /// <summary>
        /// 各运输类型的默认值(可为空)
        /// </summary>
        public DictionaryExtend<string, decimal> DefaultWasteRate { get; set; }

        /// <summary>
        /// 输入的数值
        /// </summary>
        public string Value { get; private set; }

        /// <summary>
        /// 所选运输类型, “全部”表示不限
        /// </summary>
        public string TransportType { get; private set; }

        /// <param name="itemName">设置项名称(损耗率、包装系数)</param>
        public FormWastageChoose(string itemName)
        {
            DialogHelper.Init(this, "批量设置" + itemName, 380, 120);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Controls.Add(new Label { Text = "运输类型：", AutoSize = true, Location = new System.Drawing.Point(12, 15) });
            this.Controls.Add(new Label { Text = itemName + "：", AutoSize = true, Location = new System.Drawing.Point(12, 47) });
            m_transportType.SetBounds(90, 12, 270, 20);
            m_value.SetBounds(90, 44, 270, 21);
            m_value.KeyPress += new KeyPressEventHandler(ControlUntils.InputOnlyNumber);
            this.Controls.AddRange(new Control[] { m_transportType, m_value });
            DialogHelper.AddButtonBar(this, buttonOk_Click);
            m_transportType.Items.Add("全部");
            foreach (DictionaryEntry item in GlobalVariables.Instance().GetTransportType())
            {
                // Entries with an empty key are left out, so no blank choice appears.
                if (item.Key.ToString() != "") m_transportType.Items.Add(item.Key);
            }
            m_transportType.SelectedIndexChanged += (s, e) =>
            {
                decimal rate;
                // When the chosen type has no default, the previous text stays.
                if (DefaultWasteRate != null && DefaultWasteRate.TryGetValue(m_transportType.Text, out rate)) m_value.Text = rate.ToString();
            };
            // Selecting here fires the handler before the caller can set DefaultWasteRate, so the
            // box starts at 0.
            m_transportType.SelectedIndex = 0;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            decimal value;
            if (!decimal.TryParse(m_value.Text.Trim(), out value))
            {
                PopMessage.PopupMessage("请输入数值！");
                return;
            }
            // Value is the parsed number turned back into text, so 05 comes back as 5.
            Value = value.ToString();
            TransportType = m_transportType.Text;
            this.DialogResult = DialogResult.Yes;
        }
    }
}
