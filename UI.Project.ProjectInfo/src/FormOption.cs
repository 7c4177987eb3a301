/*
 * Asks which prices to refresh after a material library price is set: material and equipment
 * prices, and labour and machine prices of sundry items. Both options start checked, and the
 * caller reads the two properties after the dialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseSetting;

namespace UI.Project.ProjectInfo
{
    /// <summary>
    /// 设置材料库价格后选择要刷新的内容
    /// </summary>
    public class FormOption : BaseC1From
    {
        private CheckBox checkBoxFlushMaterial = new CheckBox();
        private CheckBox checkBoxFlushLaborPrice = new CheckBox();

        public FormOption()
        {
            DialogLayout.Init(this, "刷新价格", 320, 130, buttonOk_Click);
            checkBoxFlushMaterial.Name = "checkBoxFlushMaterial";
            checkBoxFlushMaterial.Text = "刷新工程中材料、设备的价格";
            checkBoxFlushMaterial.Bounds = new Rectangle(30, 20, 270, 21);
            checkBoxFlushMaterial.Checked = true;
            checkBoxFlushLaborPrice.Name = "checkBoxFlushLaborPrice";
            checkBoxFlushLaborPrice.Text = "刷新零星项目的人工、台班价格";
            checkBoxFlushLaborPrice.Bounds = new Rectangle(30, 50, 270, 21);
            checkBoxFlushLaborPrice.Checked = true;
            Controls.Add(checkBoxFlushMaterial);
            Controls.Add(checkBoxFlushLaborPrice);
        }

        /// <summary>
        /// 刷新材料、设备价格
        /// </summary>
        public bool FlushMaterial
        {
            // This reads the live check box, so it is meaningful only after the user has pressed
            // OK.
            get { return checkBoxFlushMaterial.Checked; }
        }

        /// <summary>
        /// 刷新零星项目人工台班价格
        /// </summary>
        public bool FlushLaborPrice
        {
            get { return checkBoxFlushLaborPrice.Checked; }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The OK button has no DialogResult of its own (see DialogLayout.Init), so the result
            // must be set here before closing.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
