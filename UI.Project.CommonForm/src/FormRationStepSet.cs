/*
 * Asks for the actual value of a ration step, showing the ration name with a numeric text box;
 * Step holds the base until OK replaces it with the typed value.
 */
using System;
using System.Windows.Forms;
using Base.BaseSetting;

namespace UI.Project.CommonForm
{
    /// <summary>
    /// 定额步距调增: 显示定额名称, 输入实际值. 确定后 Step 为输入值, 取消时仍为传入的基数
    /// </summary>
    public class FormRationStepSet : BaseC1From
    {
        private TextBox m_textBoxStep = new TextBox { Name = "textBoxStep", Dock = DockStyle.Top };

        /// <summary>
        /// 步距(输入的实际值)
        /// </summary>
        public decimal Step { get; set; }

        /// <summary>
        /// step 为定额步距的基数, name 为定额名称
        /// </summary>
        public FormRationStepSet(decimal step, string name)
        {
            DialogHelper.Init(this, "定额步距调增", 302, 109);
            Step = step;
            m_textBoxStep.Text = step.ToString();
            m_textBoxStep.KeyPress += ControlUntils.InputOnlyNumber;
            this.Controls.Add(m_textBoxStep);
            this.Controls.Add(new Label { Name = "labelRationName", Text = name, Dock = DockStyle.Top, Height = 33 });
            DialogHelper.AddButtonBar(this, buttonOk_Click);
            // Selecting all the text once the form is shown lets the first keystroke replace the
            // base value.
            this.Shown += (s, e) => m_textBoxStep.SelectAll();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The trimmed text goes through ToDecimal, and the dialog closes with OK whatever was
            // typed.
            Step = m_textBoxStep.Text.Trim().ToDecimal();
            this.DialogResult = DialogResult.OK;
        }
    }
}
