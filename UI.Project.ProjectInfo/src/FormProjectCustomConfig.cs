/*
 * Edits the current project's calculation options: five switches and six default decimal-place
 * counts. The constructor copies them from the project's property info into the controls. OK
 * writes them back, records the digit settings in the base info and marks the project edited.
 * Cancel writes nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseSetting;
using Model.ProjectModel;

namespace UI.Project.ProjectInfo
{
    /// <summary>
    /// 工程选项：当前工程的计算设置（【自定义设置】-【计算】的设置只对新建工程生效）
    /// </summary>
    public class FormProjectCustomConfig : BaseC1From
    {
        private ProjectEntity m_projectEntity;
        private CheckBox radioButtonDivideUnit = new CheckBox();
        private CheckBox radioButtonAddParentAmount = new CheckBox();
        private CheckBox cIgnoreWhenParentZero = new CheckBox();
        private CheckBox radioButtonRefreshEquipmentRate = new CheckBox();
        private CheckBox radioButtonCalcRealTime = new CheckBox();
        private NumericUpDown numericQuantityPrice = new NumericUpDown();
        private NumericUpDown numericTotalPriceDigit = new NumericUpDown();
        private NumericUpDown numericCostTableDigit = new NumericUpDown();
        private NumericUpDown numericOtherFeeTableDigit = new NumericUpDown();
        private NumericUpDown numericTotalBudgetTableDigit = new NumericUpDown();
        private NumericUpDown numericModulsDigit = new NumericUpDown();

        /// <summary>
        /// The controls are laid out before their values are loaded, because each spinner's Maximum
        /// must be 6 before its Value is assigned.
        /// </summary>
        public FormProjectCustomConfig(ProjectEntity projectEntity)
        {
            m_projectEntity = projectEntity;
            DialogLayout.Init(this, "工程选项", 460, 420, buttonOk_Click);
            GroupBox groupCalc = new GroupBox();
            groupCalc.Text = "计算";
            groupCalc.Bounds = new Rectangle(10, 10, 440, 160);
            // The checks, names and captions arrays are parallel: index i in each describes the
            // same box. They must stay the same length and order, and the boxes are placed 26
            // pixels apart.
            CheckBox[] checks = { radioButtonDivideUnit, radioButtonAddParentAmount, cIgnoreWhenParentZero, radioButtonRefreshEquipmentRate, radioButtonCalcRealTime };
            string[] names = { "radioButtonDivideUnit", "radioButtonAddParentAmount", "cIgnoreWhenParentZero", "radioButtonRefreshEquipmentRate", "radioButtonCalcRealTime" };
            string[] captions = { "工程量计算式除以单位", "工程量计算式乘上级数量", "上级数量为0时，子级数量没乘上级数量的也强制转为0", "刷新台班价格", "实时计算" };
            for (int i = 0; i < checks.Length; i++)
            {
                checks[i].Name = names[i];
                checks[i].Text = captions[i];
                checks[i].Bounds = new Rectangle(20, 22 + i * 26, 410, 21);
                groupCalc.Controls.Add(checks[i]);
            }
            GroupBox groupDigit = new GroupBox();
            groupDigit.Text = "计算默认小数位";
            groupDigit.Bounds = new Rectangle(10, 180, 440, 190);
            NumericUpDown[] digits = { numericQuantityPrice, numericTotalPriceDigit, numericCostTableDigit, numericOtherFeeTableDigit, numericTotalBudgetTableDigit, numericModulsDigit };
            names = new string[] { "numericQuantityPrice", "numericTotalPriceDigit", "numericCostTableDigit", "numericOtherFeeTableDigit", "numericTotalBudgetTableDigit", "numericModulsDigit" };
            captions = new string[] { "工程量单价小数位：", "工程量合价小数位：", "取费表合价小数位：", "其他费用表小数位：", "总算表小数位：", "定额、地形系数小数位：" };
            for (int i = 0; i < digits.Length; i++)
            {
                digits[i].Name = names[i];
                // With the default Minimum of 0, each digit count is limited to 0..6. A stored
                // setting outside that range makes the Value assignment below throw
                // ArgumentOutOfRangeException.
                digits[i].Maximum = 6;
                // Each digit row is 27 pixels lower than the previous one, with a 200-wide caption
                // and an 80-wide spinner.
                DialogLayout.Add(groupDigit, captions[i], digits[i], 20, 22 + i * 27, 200, 80);
            }
            Controls.Add(groupCalc);
            Controls.Add(groupDigit);

            PropertyInfoEntity info = m_projectEntity.BaseInfo.ProjectPropertyInfo;
            radioButtonDivideUnit.Checked = info.IsDivideUnit;
            radioButtonAddParentAmount.Checked = info.IsAddParentAmount;
            cIgnoreWhenParentZero.Checked = info.IsIgnoreWhenParentZero;
            radioButtonRefreshEquipmentRate.Checked = info.IsRefreshEquipmentRate;
            radioButtonCalcRealTime.Checked = info.IsCalcRealTime;
            numericQuantityPrice.Value = info.UnitDigit;
            numericTotalPriceDigit.Value = info.TotalPriceDigit;
            numericCostTableDigit.Value = info.CostTableDigit;
            numericOtherFeeTableDigit.Value = info.OtherFeeTableDigit;
            numericTotalBudgetTableDigit.Value = info.TotalBudgetTableDigit;
            numericModulsDigit.Value = info.ModulsDigit;
        }

        /// <summary>
        /// 写回工程，并记入基本信息的控件值字典（随工程保存）
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            PropertyInfoEntity info = m_projectEntity.BaseInfo.ProjectPropertyInfo;
            info.IsDivideUnit = radioButtonDivideUnit.Checked;
            info.IsAddParentAmount = radioButtonAddParentAmount.Checked;
            info.IsIgnoreWhenParentZero = cIgnoreWhenParentZero.Checked;
            info.IsRefreshEquipmentRate = radioButtonRefreshEquipmentRate.Checked;
            info.IsCalcRealTime = radioButtonCalcRealTime.Checked;
            // NumericUpDown.Value is decimal. With no decimal places set, it holds whole numbers,
            // so the cast to int loses nothing.
            info.UnitDigit = (int)numericQuantityPrice.Value;
            info.TotalPriceDigit = (int)numericTotalPriceDigit.Value;
            info.CostTableDigit = (int)numericCostTableDigit.Value;
            info.OtherFeeTableDigit = (int)numericOtherFeeTableDigit.Value;
            info.TotalBudgetTableDigit = (int)numericTotalBudgetTableDigit.Value;
            info.ModulsDigit = (int)numericModulsDigit.Value;
            // The digit settings are recorded in the base info, which is saved with the project.
            // Setting IsEdit marks the project as modified.
            m_projectEntity.BaseInfo.SaveDigitSetting();
            m_projectEntity.IsEdit = true;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
