/*
 * Formula calculator dialog. Every text change evaluates the formula with a new NetCalculator and
 * shows either the result to three decimals or an error text. OK closes the dialog only when the
 * formula is blank or evaluates without variables, and callers then read the accepted text through
 * GetFormula.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;
using Base.CustomControls;

namespace Tool.FormulaCalculator
{
    /// <summary>
    /// 计算器: 输入只含数字的计算式(+ - * / ^、括号、%、SQRT 等函数), 随输入显示计算结果;
    /// 确定时计算式有误则提示并留在窗体, 否则由 GetFormula 交回计算式
    /// </summary>
    public class FormFormulaCalculator : BaseC1From
    {
        public FormFormulaCalculator()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 计算当前计算式; 计算式不能计算或含变量时返回 false
        /// </summary>
        private bool Calculate(ref double result)
        {
            NetCalculator calculator = new NetCalculator();
            // Both conditions must hold: the calculation succeeds and no variable appears, so a
            // formula that parses but contains a variable counts as an error.
            return calculator.Calculate(txtFormula.Text.Trim(), ref result) && calculator.GetVariableCount() == 0;
        }

        private void txtFormula_TextChanged(object sender, EventArgs e)
        {
            double result = 0;
            // Blank input clears the result box instead of showing an error; for example, 1/3
            // shows 0.333.
            if (txtFormula.Text.Trim().IsBlank())
                txtResult.Text = "";
            else
                txtResult.Text = Calculate(ref result) ? result.ToString("0.000") : "计算式错误";
        }

        private void c1btnOK_Click(object sender, EventArgs e)
        {
            double result = 0;
            // A blank formula is accepted and closes with OK, so GetFormula can return an empty
            // string.
            if (!txtFormula.Text.Trim().IsBlank() && !Calculate(ref result))
            {
                PopMessage.PopupMessage("计算式错误，请重新输入！");
                txtFormula.Focus();
                return;
            }
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// 输入的计算式. 调用方会在其后接“/单位”或“*父项工程量”, 所以含运算符的计算式加上括号以保持运算次序
        /// </summary>
        public string GetFormula()
        {
            string formula = txtFormula.Text.Trim();
            // One operator anywhere wraps the whole text, so 2+3 becomes (2+3) and a following
            // /unit divides the sum, while a plain 5 is returned as is.
            foreach (char ch in formula)
            {
                if (FormulaUtil.IsOperator(ch))
                    return "(" + formula + ")";
            }
            return formula;
        }

        #region 窗体设计器生成的代码
        private Label lbFormula;
        private TextBox txtFormula;
        private Label lbResult;
        private TextBox txtResult;
        private C1ButtonExtendOK c1btnOK;
        private C1ButtonExtendCancel c1btnCancel;

        private void InitializeComponent()
        {
            this.lbFormula = new Label();
            this.txtFormula = new TextBox();
            this.lbResult = new Label();
            this.txtResult = new TextBox();
            this.c1btnOK = new C1ButtonExtendOK();
            this.c1btnCancel = new C1ButtonExtendCancel();
            this.SuspendLayout();
            this.lbFormula.AutoSize = true;
            this.lbFormula.Location = new Point(12, 15);
            this.lbFormula.Name = "lbFormula";
            this.lbFormula.Text = "计算式:";
            this.txtFormula.Location = new Point(71, 12);
            this.txtFormula.Name = "txtFormula";
            this.txtFormula.Size = new Size(300, 21);
            this.txtFormula.TabIndex = 0;
            this.txtFormula.TextChanged += new EventHandler(this.txtFormula_TextChanged);
            this.lbResult.AutoSize = true;
            this.lbResult.Location = new Point(12, 45);
            this.lbResult.Name = "lbResult";
            this.lbResult.Text = "计算结果:";
            this.txtResult.BackColor = Color.FromArgb(234, 242, 255);
            this.txtResult.Location = new Point(71, 42);
            this.txtResult.Name = "txtResult";
            this.txtResult.ReadOnly = true;
            this.txtResult.Size = new Size(150, 21);
            this.txtResult.TabStop = false;
            this.c1btnOK.Image = SystemPath.ImageList1616.Images["16-16-ok.png"];
            this.c1btnOK.ImageAlign = ContentAlignment.MiddleLeft;
            this.c1btnOK.Location = new Point(215, 78);
            this.c1btnOK.Name = "c1btnOK";
            this.c1btnOK.Size = new Size(75, 23);
            this.c1btnOK.TabIndex = 1;
            this.c1btnOK.Text = "  确定";
            this.c1btnOK.Click += new EventHandler(this.c1btnOK_Click);
            this.c1btnCancel.DialogResult = DialogResult.Cancel;
            this.c1btnCancel.Image = SystemPath.ImageList1616.Images["16-16-cancel.png"];
            this.c1btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.c1btnCancel.Location = new Point(296, 78);
            this.c1btnCancel.Name = "c1btnCancel";
            this.c1btnCancel.Size = new Size(75, 23);
            this.c1btnCancel.TabIndex = 2;
            this.c1btnCancel.Text = "  取消";
            this.AcceptButton = this.c1btnOK;
            this.CancelButton = this.c1btnCancel;
            this.ClientSize = new Size(384, 112);
            this.Controls.AddRange(new Control[] { this.lbFormula, this.txtFormula, this.lbResult, this.txtResult, this.c1btnOK, this.c1btnCancel });
            this.Font = new Font("宋体", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormFormulaCalculator";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "计算器";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
