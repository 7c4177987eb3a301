using System;
using System.Reflection;
using System.Windows.Forms;
using Base.BaseSetting;
using Tool.FormulaCalculator;
using Xunit;
using static ZalsaZa.Tests.UiDriver;

namespace ZalsaZa.Tests
{
    /// <summary>
    /// The formula calculator (Tool.FormulaCalculator) that the quantity screens open: the result shown while typing, the formula handed
    /// back, and a wrong formula kept in the dialog.
    /// </summary>
    [Collection("ProgramFolder")]
    public class FormulaCalculatorTests
    {
        [Fact]
        public void TypedFormulaIsComputedAndHandedBackInBrackets()
        {
            using (FormFormulaCalculator form = new FormFormulaCalculator())
            {
                form.Show();
                Field<TextBox>(form, "txtFormula").Text = "(3+4)*2.5+50%";
                Assert.Equal("18.000", Field<TextBox>(form, "txtResult").Text);
                Field<Button>(form, "c1btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                // The callers append "/单位" or the parent amount, so a formula with operators comes back bracketed.
                Assert.Equal("((3+4)*2.5+50%)", form.GetFormula());
                Field<TextBox>(form, "txtFormula").Text = "12.5";
                Assert.Equal("12.5", form.GetFormula());
            }
        }

        [Theory]
        [InlineData("3+*2")]
        [InlineData("2*长度")]
        public void WrongFormulaIsReportedAndKeepsTheDialogOpen(string formula)
        {
            using (FormFormulaCalculator form = new FormFormulaCalculator())
            {
                form.Show();
                Field<TextBox>(form, "txtFormula").Text = formula;
                Assert.Equal("计算式错误", Field<TextBox>(form, "txtResult").Text);
                Field<Button>(form, "c1btnOK").PerformClick();
                Assert.Equal("计算式错误，请重新输入！", PopMessage.messageForm.ContentBox.Text);
                Assert.Equal(DialogResult.None, form.DialogResult);
            }
        }
    }
}
