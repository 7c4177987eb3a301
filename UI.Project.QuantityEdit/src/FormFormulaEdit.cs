/*
 * A dialog for writing a quantity's formula as one sub-formula per line. The stored formula is
 * shown with the known suffixes removed, and the sum line is recalculated on every text change. On
 * OK, each line is checked before the lines are joined into SumFormula.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;
using Business.CalculateQuantity;
using Model.ProjectModel;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 编制计算式: 每行一个分项计算式, 下方显示合计. 确定后 SumFormula 为各行相加的计算式
    /// </summary>
    public class FormFormulaEdit : BaseC1From
    {
        /// <summary>
        /// AcceptsReturn makes Enter start a new line instead of pressing the dialog's OK button.
        /// </summary>
        private TextBox m_textBoxFormula = new TextBox { Name = "textBoxFormula", Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        private Label m_labelSum = new Label { Name = "labelSum", Dock = DockStyle.Bottom, Height = 24, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        /// <summary>
        /// The number of decimals used to round the shown sum. It stays 4 unless precision is
        /// enabled and the project has an entry for the quantity's unit.
        /// </summary>
        private int m_decimals = 4;

        /// <summary>
        /// 合计计算式
        /// </summary>
        public string SumFormula { get; private set; }

        /// <param name="quantity">工程量</param>
        /// <param name="precisionEnable">是否按单位控制工程量精度</param>
        public FormFormulaEdit(QuantityBaseEntity quantity, bool precisionEnable)
        {
            DialogLayout.Init(this, "编制计算式 - " + quantity.Name, 420, 260, buttonOk_Click);
            if (precisionEnable && quantity.Project != null && quantity.Project.ProjectPrecision.PrecisionList.ContainsKey(quantity.Unit))
            {
                m_decimals = quantity.Project.ProjectPrecision.PrecisionList[quantity.Unit].AmountPrecision;
            }
            SumFormula = "";
            this.Controls.Add(m_textBoxFormula);
            this.Controls.Add(m_labelSum);
            m_textBoxFormula.BringToFront();
            // 工程量公式末尾的上级量等后缀由计算时重新加上, 这里只编辑计算式本身
            string formula = quantity.Formula;
            // Every occurrence is removed, not only a trailing one: "2*3*定额量" becomes "2*3".
            foreach (string suffix in new string[] { "/单位", "*定额量", "*主材量", "*清单数量", "*组件量" })
            {
                formula = formula.Replace(suffix, "");
            }
            m_textBoxFormula.Text = formula;
            m_textBoxFormula.TextChanged += (s, e) => ShowSum();
            ShowSum();
        }

        /// <summary>
        /// 各行非空的计算式
        /// </summary>
        private List<string> GetLines()
        {
            List<string> lines = new List<string>();
            foreach (string line in m_textBoxFormula.Lines)
            {
                if (line.Trim() != "") lines.Add(line.Trim());
            }
            return lines;
        }

        /// <summary>
        /// 合计计算式: 一行时为该行, 多行时各行加括号相加
        /// </summary>
        private string GetSumFormula(List<string> lines)
        {
            // Lines "2*3" and "4+1" give "(2*3)+(4+1)", a single line stays bare, and no lines
            // give an empty string.
            if (lines.Count == 1) return lines[0];
            return lines.Count == 0 ? "" : "(" + string.Join(")+(", lines.ToArray()) + ")";
        }

        private void ShowSum()
        {
            double result = 0;
            string formula = GetSumFormula(GetLines());
            // An empty formula shows only the label; a formula that NetCalculator rejects shows
            // the error text instead of a number.
            m_labelSum.Text = formula == "" ? "合计：" : new NetCalculator().Calculate(formula, ref result)
                ? "合计：" + NumberExtend.RoundAs((decimal)result, m_decimals) : "合计：计算式错误";
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            List<string> lines = GetLines();
            foreach (string line in lines)
            {
                // The first line that fails CheckFormula returns without setting a DialogResult,
                // so the dialog stays open. An empty box passes and yields an empty SumFormula.
                if (!QuantityEditCommon.CheckFormula(line)) return;
            }
            SumFormula = GetSumFormula(lines);
            this.DialogResult = DialogResult.OK;
        }
    }
}
