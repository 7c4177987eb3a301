/*
 * Small fixed-size dialog that builds a new ResLSMEntity from typed fields. The user picks a type
 * and enters code, name, spec, unit and price. The OK handler validates the input, raises
 * SelectUserDefineLsmItemEvent with the new entity and then closes with OK. Cancel closes without
 * raising the event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using Model.ResourceModel;

namespace UI.Resource.LabourStuffMachineLib
{
    /// <summary>
    /// 自定义人材机选中后通知的委托，参数为新建的ResLSMEntity
    /// </summary>
    public delegate void SelectUserDefineLsmItemDelegate(object lsmData);

    /// <summary>
    /// 添加自定义人材机：录入类别、编码、名称、规格、单位、单价，确定后通过事件交出新的人材机
    /// </summary>
    public class FormLabourStuffMachineAddByUser : BaseC1From
    {
        /// <summary>
        /// Raised only from the OK handler and only after validation succeeds, so subscribers never
        /// receive an entity with a blank code or name.
        /// </summary>
        public event SelectUserDefineLsmItemDelegate SelectUserDefineLsmItemEvent;

        private ComboBox m_comboType = new ComboBox();
        private TextBox m_textCode = new TextBox();
        private TextBox m_textName = new TextBox();
        private TextBox m_textSpec = new TextBox();
        private TextBox m_textUnit = new TextBox();
        private TextBox m_textPrice = new TextBox();

        public FormLabourStuffMachineAddByUser()
        {
            this.Text = "添加【自定义人材机】";
            this.Font = new Font("宋体", 9F);
            this.ClientSize = new Size(300, 230);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MaximizeBox = this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            m_comboType.DropDownStyle = ComboBoxStyle.DropDownList;
            m_comboType.Items.AddRange(new object[] { "人工", "材料", "机械" });
            // Preselects the middle entry of the three types.
            m_comboType.SelectedIndex = 1;
            // Starts at zero so the price check passes unless the user enters something
            // non-numeric.
            m_textPrice.Text = "0";
            string[] captions = { "类别：", "编码：", "名称：", "规格：", "单位：", "单价：" };
            Control[] boxes = { m_comboType, m_textCode, m_textName, m_textSpec, m_textUnit, m_textPrice };
            // Captions and boxes are paired by index, so both arrays must keep the same order and
            // length; row i sits 28 pixels below row i-1, and the last row (i = 5) spans y 152 to
            // 173, above the buttons at 195.
            for (int i = 0; i < boxes.Length; i++)
            {
                this.Controls.Add(new Label { Text = captions[i], Location = new Point(12, 15 + i * 28), AutoSize = true });
                boxes[i].SetBounds(70, 12 + i * 28, 215, 21);
                this.Controls.Add(boxes[i]);
            }
            C1ButtonExtendOK ok = new C1ButtonExtendOK { Name = "buttonOk", Text = "确定" };
            ok.SetBounds(129, 195, 75, 23);
            // The OK button has no DialogResult of its own, so the dialog stays open until the
            // handler sets one; Cancel closes through its DialogResult without running any code.
            ok.Click += new EventHandler(buttonOk_Click);
            C1ButtonExtendCancel cancel = new C1ButtonExtendCancel { Name = "buttonCancel", Text = "取消", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(210, 195, 75, 23);
            this.Controls.AddRange(new Control[] { ok, cancel });
            this.AcceptButton = ok;
            this.CancelButton = cancel;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            decimal price;
            // Validation stops at the first failure and leaves the dialog open so the user can
            // correct the input.
            if (m_textCode.Text.Trim().IsBlank() || m_textName.Text.Trim().IsBlank())
            {
                PopMessage.PopupMessage("编码和名称不能为空！");
                return;
            }
            // Accepts any text that decimal.TryParse reads under the current culture, e.g. "12.5";
            // an empty price box fails here.
            if (!decimal.TryParse(m_textPrice.Text.Trim(), out price))
            {
                PopMessage.PopupMessage("单价必须为数字！");
                return;
            }
            ResLSMEntity lsmEntity = new ResLSMEntity();
            // Stores the displayed type text, not its index.
            lsmEntity.LabourStuffType = m_comboType.Text;
            lsmEntity.Code = m_textCode.Text.Trim();
            lsmEntity.Name = m_textName.Text.Trim();
            lsmEntity.SpecType = m_textSpec.Text.Trim();
            lsmEntity.Unit = m_textUnit.Text.Trim();
            lsmEntity.Singleprice = price;
            if (null != SelectUserDefineLsmItemEvent)
            {
                // The event is raised before the dialog closes, so a handler runs while the form
                // is still open.
                SelectUserDefineLsmItemEvent(lsmEntity);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
