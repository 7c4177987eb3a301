/*
 * A dialog that edits one project's calculation options on up to three tab pages. The 计算 page sets
 * loss options for delivery and storage fees. The 调价 page back-solves labour, material and machine
 * coefficients toward a target total. The 安全文明施工费 page drives the building and installation safety
 * fees toward typed values. The constructor keeps the requested page, loads each remaining page
 * from the shared project entity, and the trial buttons recalculate that entity on the spot. OK
 * writes the selected page's settings and recalculates; RateModify carries coefficients from a
 * trial to OK, and m_isInnderOpeate keeps the paired total and percentage boxes from feeding each
 * other.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using Model.ProjectModel;
using Business.CalculateQuantity;
using Model.FeeTableModel;
using Base.BaseData;

namespace UI.Project.ProjectFee
{
    /// <summary>
    /// Both buttons close the form, with OK setting DialogResult.OK and Cancel setting
    /// DialogResult.Cancel; a failed safety-fee check is the one case where OK leaves the form
    /// open.
    /// </summary>
    public class FormCalcCustomConfig : BaseC1From
    {
        /// <summary>
        /// Set to true by a successful total-price trial and by CalcSafeFee. OK on the 计算 or 调价
        /// page does not set it, so it is not the same as the dialog having been accepted.
        /// </summary>
        public bool IsChange = false;
        /// <summary>
        /// The project is changed in place. Every initialiser, trial and OK path writes its
        /// properties and calls CalculateProject on it, so its state reflects the last of those
        /// calls.
        /// </summary>
        private Model.ProjectModel.ProjectEntity m_projectEntity;

        /// <summary>
        /// showTag names the one tab to keep; every other tab page is removed. Tab pages are
        /// matched by their Text, so the captions 计算, 调价 and 安全文明施工费 must stay in step with these
        /// comparisons. A blank tag keeps all pages and initialises each of them.
        /// </summary>
        public FormCalcCustomConfig(Model.ProjectModel.ProjectEntity projectEntity, string showTag = "")
        {
            // The tab pages, labels and text boxes used below only exist after this call.
            this.InitializeComponent();
            m_projectEntity = projectEntity;
            if (StringExtend.IsNotBlank(showTag))
            {
                // Loops backward so that removing a page does not shift the indexes still to be
                // visited.
                for (int i = c1DockingTabType.TabPages.Count - 1; i >= 0; i--)
                {
                    // The tag is compared with each page's caption, not its control name. A
                    // non-blank tag that matches none of the three captions removes every page and
                    // then falls through to the final branch below.
                    if (c1DockingTabType.TabPages[i].Text != showTag)
                    {
                        c1DockingTabType.TabPages.Remove(c1DockingTabType.TabPages[i]);
                    }
                }
            }
            // Only the 调价 branch can show the warning, and only for the GUANG_ZHOU area version.
            labelwarning.Visible = false;
            if (showTag == "计算")
            {
                // This branch only loads radio buttons and does not recalculate the project,
                // unlike the 调价 branch.
                InitCalcPage();
            }
            else if (showTag == "调价")
            {
                this.Text = "调整总价";
                labelTitle.Text = "调整总价";
                labelDescrib.Text = "设置工程总费用，程序反算出工程量的系数。使得计算结果接近设置的值。";
                if (GlobalVariables.SoftWareAreaType == DefineEnum.SoftAreaVersion.GUANG_ZHOU)
                {
                    labelwarning.Visible = true;
                }
                // Runs the project calculation twice, once with neutral coefficients and once with
                // the saved ones.
                InitEditTotalPrice();
            }
            else if (showTag == "安全文明施工费")
            {
                this.Text = "调整安全文明施工费";
                labelTitle.Text = "调整安全文明施工费";
                labelDescrib.Text = "设置工程安全文明施工费，程序反算出各清单的安全文明施工费。" + Environment.NewLine + "使得计算结果接近设置的值。";
                InitEditSafeFee();
            }
            else
            {
                // With a blank tag all three pages are loaded; the total-price initialiser leaves
                // the project recalculated.
                InitCalcPage();
                InitEditTotalPrice();
                InitEditSafeFee();
            }
            // With a single page left, the tab strip is hidden.
            if (c1DockingTabType.TabPages.Count == 1)
            {
                c1DockingTabType.ShowTabs = false;
            }

            // Hidden for every tag; label8_Click is the only code here that shows it again.
            groupBoxTransportIncludeUllage.Visible = false;
            label8.Cursor = Cursors.Hand;
        }

        #region 方法

        /// <summary>
        /// Copies three project flags onto their radio-button pairs, setting both buttons of each
        /// pair explicitly.
        /// </summary>
        private void InitCalcPage()
        {
            // The 是 button of each pair is the one buttonOk_Click reads back, so that button alone
            // decides the stored flag.
            if (m_projectEntity.BaseInfo.IsNoTaxIncludeTransport)
            {
                radioButtonCalc.Checked = true;
                radioButtonNoCalc.Checked = false;
            }
            else
            {
                radioButtonCalc.Checked = false;
                radioButtonNoCalc.Checked = true;
            }
            if (m_projectEntity.BaseInfo.TransportIncludeUllage)
            {
                radioButtonhasWaste.Checked = true;
                radioButtonwithoutWaste.Checked = false;
            }
            else
            {
                radioButtonhasWaste.Checked = false;
                radioButtonwithoutWaste.Checked = true;
            }
            if (m_projectEntity.BaseInfo.SafekeepingFeeIncludeUllage)
            {
                radioButtonSafeKeephasWaste.Checked = true;
                radioButtonSafeKeepwithoutWaste.Checked = false;
            }
            else
            {
                radioButtonSafeKeephasWaste.Checked = false;
                radioButtonSafeKeepwithoutWaste.Checked = true;
            }
        }

        /// <summary>
        /// Computes the unadjusted total by running the project once with every coefficient set to
        /// 1, then runs it again with the saved coefficients to show the current adjusted total.
        /// RateModify is seeded with the saved values, so OK without a trial run reapplies them
        /// unchanged.
        /// </summary>
        private void InitEditTotalPrice()
        {
            // The saved coefficients are kept in locals because the next lines overwrite the
            // project's values with 1.
            decimal oldlaborRateModify = m_projectEntity.BaseInfo.LaborRateModify;
            decimal oldstuffRateModify = m_projectEntity.BaseInfo.StuffRateModify;
            decimal oldmachineRateModify = m_projectEntity.BaseInfo.MachineRateModify;
            RateModify[0] = oldlaborRateModify;
            RateModify[1] = oldstuffRateModify;
            RateModify[2] = oldmachineRateModify;

            m_projectEntity.BaseInfo.LaborRateModify = 1;
            m_projectEntity.BaseInfo.StuffRateModify = 1;
            m_projectEntity.BaseInfo.MachineRateModify = 1;
            m_projectEntity.CalculateProject();
            // 结算总造价 is read only after CalculateProject, so it reflects the coefficients set just
            // above.
            decimal beforecost = m_projectEntity.GetVariable("结算总造价");
            // This must be filled before txtAfterCost below, because that write raises the
            // TextChanged handler, which divides by this box. Example: a base of 2000 and an
            // adjusted total of 1800 put 90.00 into txtRate.
            txtBeforeCost.Text = beforecost.ToString();

            // A zero base total makes both inputs read-only, since the percentage would otherwise
            // divide by zero. In that case the coefficients stay at 1 in the project until OK
            // writes back RateModify.
            if (beforecost != 0)
            {
                txtAfterCost.ReadOnly = false;
                txtRate.ReadOnly = false;

                m_projectEntity.BaseInfo.LaborRateModify = oldlaborRateModify;
                m_projectEntity.BaseInfo.StuffRateModify = oldstuffRateModify;
                m_projectEntity.BaseInfo.MachineRateModify = oldmachineRateModify;
                m_projectEntity.CalculateProject();
                decimal aftercost = m_projectEntity.GetVariable("结算总造价");
                txtAfterCost.Text = aftercost.ToString();
            }
            else
            {
                txtAfterCost.ReadOnly = true;
                txtRate.ReadOnly = true;
            }
            // Passes the saved values, so the detail label stays empty for a project whose three
            // coefficients are all 1.
            ShowText(oldlaborRateModify, oldstuffRateModify, oldmachineRateModify);
        }

        private void InitEditSafeFee()
        {
            // Fills the read-only current-fee boxes; CalcSafeFee calls this again after applying
            // new fees.
            var oldBuildSafeFee = m_projectEntity.GetSafeFeeTableFee(DefineEnum.SpecialityType.BUILD, true);
            var oldInstalltSafeFee = m_projectEntity.GetSafeFeeTableFee(DefineEnum.SpecialityType.INSTALL, true);
            tbBuildSafeFee.Text = oldBuildSafeFee.ToString();
            tbInstallSafeFee.Text = oldInstalltSafeFee.ToString();
        }

        private void FormCalcConfig_Load(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Detaches the handlers once the window handle is gone. Any exception during removal is
        /// swallowed.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The base handler runs first, then the four handlers the designer attached are
            // removed.
            base.OnHandleDestroyed(e);
            try
            {
                c1ButtonExtendCancel.Click -= new EventHandler(buttonCancel_Click);
                c1ButtonExtendOK.Click -= new EventHandler(buttonOk_Click);
                this.Load -= new EventHandler(FormCalcConfig_Load);
                this.Paint -= new PaintEventHandler(FormCalcConfig_Paint);
            }
            catch (Exception)
            {
            }
        }

        private void FormCalcConfig_Paint(object sender, PaintEventArgs e)
        {
            // The designer attaches this handler to the form's own Paint event, so the sender is
            // this form.
            Form form = sender as Form;
            Base.BaseSetting.ColorStyle.SetBackground(form.ClientRectangle, System.Drawing.Drawing2D.LinearGradientMode.Vertical, e);
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Only the selected tab's settings are applied. Changes made on other tabs are
            // discarded, apart from the trial-run recalculations, which have already touched the
            // project.
            if (c1DockingTabType.SelectedTab.Text == "计算")
            {
                // Each flag is taken from the 是 button of its pair, matching how InitCalcPage
                // loaded them.
                m_projectEntity.BaseInfo.IsNoTaxIncludeTransport = this.radioButtonCalc.Checked;
                m_projectEntity.BaseInfo.TransportIncludeUllage = this.radioButtonhasWaste.Checked;
                m_projectEntity.BaseInfo.SafekeepingFeeIncludeUllage = this.radioButtonSafeKeephasWaste.Checked;
                // Recalculates at once so the project's totals agree with the new flags before the
                // dialog closes.
                m_projectEntity.CalculateProject();
                m_projectEntity.IsEdit = true;
            }
            if (c1DockingTabType.SelectedTab.Text == "调价")
            {
                // RateModify holds either the saved coefficients from InitEditTotalPrice or the
                // result of the last trial run.
                m_projectEntity.BaseInfo.LaborRateModify = RateModify[0];
                m_projectEntity.BaseInfo.StuffRateModify = RateModify[1];
                m_projectEntity.BaseInfo.MachineRateModify = RateModify[2];
                m_projectEntity.CalculateProject();
                m_projectEntity.IsEdit = true;
            }
            if (c1DockingTabType.SelectedTab.Text == "安全文明施工费")
            {
                // On a failed check this returns before DialogResult is set, so the form stays
                // open for correction.
                if (!CalcSafeFee()) return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Nothing is rolled back here; the project keeps the state that the initialisers and any
        /// trial runs left.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Builds the coefficient detail line. Example: 1, 1.05 and 1 give 调整明细（人系：1；材系：1.05；机系：1）,
        /// while three values of 1 clear the label.
        /// </summary>
        private void ShowText(decimal laborRate, decimal stuffRate, decimal machineRate)
        {
            if (laborRate != 1 || stuffRate != 1 || machineRate != 1)
            {
                lbText.Text = "调整明细（人系：" + laborRate + "；材系：" + stuffRate + "；机系：" + machineRate + "）";
            }
            else
            {
                lbText.Text = "";
            }
        }

        /// <summary>
        /// Switching to the 计算 tab reloads its radio buttons from the project, which throws away
        /// unsaved choices on that tab.
        /// </summary>
        private void c1DockingTabType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Pages are told apart by caption. The 调价 case does nothing, and the 安全文明施工费 page
            // matches no case, so neither page is reloaded on switching.
            switch (this.c1DockingTabType.SelectedTab.Text)
            {
                case "计算":
                    InitCalcPage();
                    break;
                case "调价":
                    break;
            }
        }
        /// <summary>
        /// Holds the labour, material and machine coefficients, in that order, that OK will write
        /// to the project.
        /// </summary>
        private decimal[] RateModify = new decimal[3];

        private void c1ButtonRecalc_Click(object sender, EventArgs e)
        {
            // A snapshot of the project's coefficients, restored after the trial so only
            // RateModify carries the result forward.
            decimal[] oldRateModify = new decimal[3];
            oldRateModify[0] = m_projectEntity.BaseInfo.LaborRateModify;
            oldRateModify[1] = m_projectEntity.BaseInfo.StuffRateModify;
            oldRateModify[2] = m_projectEntity.BaseInfo.MachineRateModify;
            try
            {
                // The calculator is built on the current project. The code below reads its
                // ExpectCost, CalcCost, OriginalCost and three coefficient properties after
                // Calculate runs.
                FloatRateCalculate floatRateCalculate = new FloatRateCalculate(m_projectEntity);
                m_isInnderOpeate = true;
                // Rounds the typed target to the project's total-price digits before it becomes
                // ExpectCost. The guard flag stops this write from recalculating txtRate through
                // the TextChanged handler.
                txtAfterCost.Text = txtAfterCost.Text.ToDecimal().RoundAs(m_projectEntity.GetTotalPriceDigit()).ToString();
                m_isInnderOpeate = false;
                // ExpectCost is read back from the rounded text, so the calculator works toward
                // the same value the user now sees.
                floatRateCalculate.ExpectCost = txtAfterCost.Text.ToDecimal();
                floatRateCalculate.Calculate();
                // When the calculator's result equals the original cost, all three coefficients
                // are reset to 1. The user is told there is nothing to adjust only when the target
                // actually differed from that cost.
                if (floatRateCalculate.CalcCost == floatRateCalculate.OriginalCost)
                {
                    floatRateCalculate.LaborRateModify = 1;
                    floatRateCalculate.StuffRateModify = 1;
                    floatRateCalculate.MachineRateModify = 1;
                    if (floatRateCalculate.ExpectCost != floatRateCalculate.CalcCost)
                    {
                        PopMessage.PopupMessage("当前工程没有定额可以调整总价！");
                    }
                }
                // The calculator's coefficients are applied and the project recalculated, because
                // the total actually reached can differ from the target and must be read from the
                // project.
                m_projectEntity.BaseInfo.LaborRateModify = floatRateCalculate.LaborRateModify;
                m_projectEntity.BaseInfo.StuffRateModify = floatRateCalculate.StuffRateModify;
                m_projectEntity.BaseInfo.MachineRateModify = floatRateCalculate.MachineRateModify;
                m_projectEntity.CalculateProject();
                // Example: a target of 1500 may come back as a slightly different total, and both
                // figures appear in the message box.
                decimal AfterCost = m_projectEntity.GetVariable("结算总造价");
                string strText = "期望的总造价：" + txtAfterCost.Text;
                strText += Environment.NewLine + "调整后总造价：" + AfterCost.ToString();
                MessageBox.Show(strText, "计算结果");
                // Replaces the typed target with the cost actually reached. Because the guard flag
                // is not set here, the TextChanged handler runs and txtRate is refreshed to match.
                txtAfterCost.Text = AfterCost.ToString();
                // Reads the coefficients from the project while they still hold the trial values,
                // before they are restored below.
                ShowText(m_projectEntity.BaseInfo.LaborRateModify, m_projectEntity.BaseInfo.StuffRateModify, m_projectEntity.BaseInfo.MachineRateModify);
                // OK writes these three values to the project, so a trial followed by OK applies
                // exactly this result.
                RateModify[0] = floatRateCalculate.LaborRateModify;
                RateModify[1] = floatRateCalculate.StuffRateModify;
                RateModify[2] = floatRateCalculate.MachineRateModify;

                // Puts back the coefficients the project had before the trial, so Cancel leaves
                // the project's rates unchanged. The recalculated totals from the trial run stay
                // in the project, however.
                m_projectEntity.BaseInfo.LaborRateModify = oldRateModify[0];
                m_projectEntity.BaseInfo.StuffRateModify = oldRateModify[1];
                m_projectEntity.BaseInfo.MachineRateModify = oldRateModify[2];

                // Marked as edited even though the coefficients are restored, because the trial
                // recalculation has already changed the project.
                m_projectEntity.IsEdit = true;
                IsChange = true;
            }
            catch (Exception ex)
            {
                // Clears the guard flag so that a failure during rounding does not leave both text
                // boxes permanently ignoring edits.
                m_isInnderOpeate = false;
                // The failure is only logged. No message is shown, and RateModify keeps whatever
                // it held before this trial.
                PopMessage.WriteLog(ex);
            }
        }

        ///sender是txtAfterCost ----调整后合价 
        ///sender是txtRate     ----调整比例
        bool m_isInnderOpeate = false;
        /// <summary>
        /// Shared TextChanged handler that keeps the target total and the percentage in step.
        /// m_isInnderOpeate is set around every programmatic write, so each edit updates the other
        /// box once instead of bouncing between them.
        /// </summary>
        private void txtAfterCost_TextChanged(object sender, EventArgs e)
        {
            // Programmatic writes made while the flag is set are ignored here.
            if (m_isInnderOpeate)
            {
            }
            else
            {
                // One handler serves both boxes, so the sender decides which box is the source and
                // which is recomputed.
                if (sender == txtAfterCost)
                {
                    var newValue = txtAfterCost.Text;
                    // Non-numeric input is replaced with "0". That assignment raises this handler
                    // again, and the second pass then recomputes the other box from zero.
                    if (!newValue.IsNumeric())
                    {
                        txtAfterCost.Text = "0";
                        return;
                    }
                    // Set before writing txtRate so that write's TextChanged event falls into the
                    // empty branch above.
                    m_isInnderOpeate = true;
                    // Example: a base of 2000 with a target of 1500 gives 1500 / 2000 * 100 =
                    // 75.00, rounded to 2 places.
                    txtRate.Text = (newValue.ToDecimal() / txtBeforeCost.Text.ToDecimal() * 100).RoundAs(2).ToString();
                    m_isInnderOpeate = false;
                    return;
                }
                else if (sender == txtRate)
                {
                    // Mirrors the branch above, with the percentage as the source and the total as
                    // the target.
                    var newValue = txtRate.Text;
                    if (!newValue.IsNumeric())
                    {
                        txtRate.Text = "0";
                        return;
                    }
                    // Guards the write to txtAfterCost in the same way, so it does not recompute
                    // txtRate in turn.
                    m_isInnderOpeate = true;
                    // Example: a base of 2000 at 75 percent gives 2000 * 75 / 100 = 1500, rounded
                    // to the project's total-price digits.
                    txtAfterCost.Text = (txtBeforeCost.Text.ToDecimal() * txtRate.Text.ToDecimal() / 100).RoundAs(m_projectEntity.GetTotalPriceDigit()).ToString();
                    m_isInnderOpeate = false;
                    return;
                }
            }
        }

        /// <summary>
        /// The hidden link reveals the no-tax group box, which the constructor always hides. The
        /// designer also starts label8 itself hidden.
        /// </summary>
        private void label8_Click(object sender, EventArgs e)
        {
            // Shows the no-tax group box; nothing in this class hides it again while the form is
            // open.
            groupBoxTransportIncludeUllage.Visible = true;
        }

        /// <summary>
        /// Trial only: TrySafeFeeValue returns the fee the project would reach and shows it, while
        /// CalcSafeFee is what applies the value on OK.
        /// </summary>
        private void btReCalcSafeFee_Click(object sender, EventArgs e)
        {
            // The trial runs when at least one expected fee is numeric; with neither numeric, the
            // user is prompted and nothing is tried.
            if (!tbExpertBuildSafeFee.Text.IsNumeric() && !tbExpertInstallSafeFee.Text.IsNumeric())
            {
                PopMessage.PopupMessage("请输入数值！");
                return;
            }
            // Each speciality is tried on its own. A non-numeric field leaves that speciality's
            // current-fee box unchanged.
            if (tbExpertBuildSafeFee.Text.IsNumeric())
            {
                // The value TrySafeFeeValue returns goes only into the read-only current-fee box;
                // it is not stored anywhere here.
                var newValue = m_projectEntity.TrySafeFeeValue(tbExpertBuildSafeFee.Text.ToDecimal(), DefineEnum.SpecialityType.BUILD);
                tbBuildSafeFee.Text = newValue.ToString();
            }
            if (tbExpertInstallSafeFee.Text.IsNumeric())
            {
                var newValue = m_projectEntity.TrySafeFeeValue(tbExpertInstallSafeFee.Text.ToDecimal(), DefineEnum.SpecialityType.INSTALL);
                tbInstallSafeFee.Text = newValue.ToString();
            }
        }

        /// <summary>
        /// After the numeric check, the collect-fee entities are switched to the plain 安全文明施工费
        /// formula at a rate of 100. If the check fails, nothing is changed and false keeps the
        /// dialog open.
        /// </summary>
        private bool CalcSafeFee()
        {
            // At least one expected fee must be numeric; a field left blank leaves that
            // speciality's fee as it is.
            if (!tbExpertBuildSafeFee.Text.IsNumeric() && !tbExpertInstallSafeFee.Text.IsNumeric())
            {
                PopMessage.PopupMessage("请输入期望的安全文明施工费数值！");
                return false;
            }

            // Both collect entities are fetched whichever fields are filled, so both are switched
            // even when only one expected fee is given.
            var buildCollect = m_projectEntity.GetSafeCollectFeeEntity(DefineEnum.SpecialityType.BUILD, true);
            var installCollect = m_projectEntity.GetSafeCollectFeeEntity(DefineEnum.SpecialityType.INSTALL, true);
            // A speciality whose tender table has no safety-fee row has no collect fee to switch.
            foreach (var collect in new[] { buildCollect, installCollect })
            {
                if (collect == null) continue;
                // The formula text, the rate formula text and the numeric rate are set together,
                // so the text and the number agree.
                collect.Formula = "安全文明施工费";
                collect.RateFormula = "100";
                collect.Rate = 100;
            }

            if (tbExpertBuildSafeFee.Text.IsNumeric())
            {
                // Runs after the formula switch above, so the new value is set on entities already
                // using the 安全文明施工费 formula.
                m_projectEntity.SetSafeFeeValue(tbExpertBuildSafeFee.Text.ToDecimal(), DefineEnum.SpecialityType.BUILD);
            }
            if (tbExpertInstallSafeFee.Text.IsNumeric())
            {
                m_projectEntity.SetSafeFeeValue(tbExpertInstallSafeFee.Text.ToDecimal(), DefineEnum.SpecialityType.INSTALL);
            }
            // The completion message appears before the recalculation below runs.
            PopMessage.PopupMessage("安全文明施工费设置完成！");
            // Recalculates the project and refreshes the current-fee boxes so they show the fees
            // actually reached.
            m_projectEntity.CalculateProject();
            // Runs after CalculateProject so the current-fee boxes show the recalculated fees.
            InitEditSafeFee();
            m_projectEntity.IsEdit = true;
            this.IsChange = true;
            return true;
        }
        #endregion

        #region 界面布局

        private System.Windows.Forms.Label labelDescrib;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        /// <summary>
        /// Code here matches pages by caption, never by these page field names.
        /// </summary>
        private C1.Win.C1Command.C1DockingTab c1DockingTabType;
        private Base.CustomControls.C1ButtonExtendOK c1ButtonExtendOK;
        private Base.CustomControls.C1ButtonExtendCancel c1ButtonExtendCancel;
        /// <summary>
        /// The page captioned 计算.
        /// </summary>
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageCalc;
        private System.Windows.Forms.GroupBox groupBoxTransportIncludeUllage;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.RadioButton radioButtonNoCalc;
        private System.Windows.Forms.RadioButton radioButtonCalc;
        private System.Windows.Forms.Panel panelCal;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton radioButtonwithoutWaste;
        private System.Windows.Forms.RadioButton radioButtonhasWaste;
        /// <summary>
        /// The page captioned 调价, which holds the total-price controls.
        /// </summary>
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox txtBeforeCost;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtRate;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Shares the TextChanged handler with txtRate; both are wired in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.TextBox txtAfterCost;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// The underlined 高级 link. The designer starts it hidden, and its click reveals
        /// groupBoxTransportIncludeUllage.
        /// </summary>
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button c1ButtonRecalc;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lbText;
        private System.Windows.Forms.Label labelwarning;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radioButtonSafeKeepwithoutWaste;
        private System.Windows.Forms.RadioButton radioButtonSafeKeephasWaste;
        /// <summary>
        /// The page captioned 安全文明施工费, with the expected and current safety-fee boxes.
        /// </summary>
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage2;
        private System.Windows.Forms.TextBox tbExpertInstallSafeFee;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox tbExpertBuildSafeFee;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox tbInstallSafeFee;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tbBuildSafeFee;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btReCalcSafeFee;

        /// <summary>
        /// Stays null unless the designer adds components, which is why Dispose checks it before
        /// disposing.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCalcCustomConfig));
            this.panel2 = new System.Windows.Forms.Panel();
            this.c1DockingTabType = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lbText = new System.Windows.Forms.Label();
            this.c1ButtonRecalc = new System.Windows.Forms.Button();
            this.txtBeforeCost = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtRate = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtAfterCost = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.c1DockingTabPageCalc = new C1.Win.C1Command.C1DockingTabPage();
            this.panelCal = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.radioButtonSafeKeepwithoutWaste = new System.Windows.Forms.RadioButton();
            this.radioButtonSafeKeephasWaste = new System.Windows.Forms.RadioButton();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.radioButtonwithoutWaste = new System.Windows.Forms.RadioButton();
            this.radioButtonhasWaste = new System.Windows.Forms.RadioButton();
            this.groupBoxTransportIncludeUllage = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.radioButtonNoCalc = new System.Windows.Forms.RadioButton();
            this.radioButtonCalc = new System.Windows.Forms.RadioButton();
            this.c1DockingTabPage2 = new C1.Win.C1Command.C1DockingTabPage();
            this.tbExpertInstallSafeFee = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tbExpertBuildSafeFee = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbInstallSafeFee = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbBuildSafeFee = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btReCalcSafeFee = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labelwarning = new System.Windows.Forms.Label();
            this.labelDescrib = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.c1ButtonExtendCancel = new Base.CustomControls.C1ButtonExtendCancel();
            this.c1ButtonExtendOK = new Base.CustomControls.C1ButtonExtendOK();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabType)).BeginInit();
            this.c1DockingTabType.SuspendLayout();
            this.c1DockingTabPage1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.c1DockingTabPageCalc.SuspendLayout();
            this.panelCal.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBoxTransportIncludeUllage.SuspendLayout();
            this.c1DockingTabPage2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.c1DockingTabType);
            this.panel2.Location = new System.Drawing.Point(0, 82);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(440, 245);
            this.panel2.TabIndex = 1;
            // 
            // c1DockingTabType
            // 
            this.c1DockingTabType.Controls.Add(this.c1DockingTabPage1);
            this.c1DockingTabType.Controls.Add(this.c1DockingTabPageCalc);
            this.c1DockingTabType.Controls.Add(this.c1DockingTabPage2);
            this.c1DockingTabType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTabType.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTabType.Name = "c1DockingTabType";
            this.c1DockingTabType.SelectedIndex = 2;
            this.c1DockingTabType.Size = new System.Drawing.Size(440, 245);
            this.c1DockingTabType.TabIndex = 6;
            this.c1DockingTabType.TabsSpacing = 5;
            this.c1DockingTabType.TabStyle = C1.Win.C1Command.TabStyleEnum.Lotus;
            this.c1DockingTabType.VisualStyle = C1.Win.C1Command.VisualStyle.Office2003;
            this.c1DockingTabType.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2003;
            this.c1DockingTabType.SelectedIndexChanged += new System.EventHandler(this.c1DockingTabType_SelectedIndexChanged);
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.Controls.Add(this.groupBox3);
            this.c1DockingTabPage1.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Size = new System.Drawing.Size(438, 219);
            this.c1DockingTabPage1.TabIndex = 2;
            this.c1DockingTabPage1.Text = "调价";
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.Transparent;
            this.groupBox3.Controls.Add(this.lbText);
            this.groupBox3.Controls.Add(this.c1ButtonRecalc);
            this.groupBox3.Controls.Add(this.txtBeforeCost);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.txtRate);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.txtAfterCost);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Location = new System.Drawing.Point(7, 17);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(428, 176);
            this.groupBox3.TabIndex = 14;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "快速调价";
            // 
            // lbText
            // 
            this.lbText.AutoSize = true;
            this.lbText.Location = new System.Drawing.Point(38, 148);
            this.lbText.Name = "lbText";
            this.lbText.Size = new System.Drawing.Size(0, 12);
            this.lbText.TabIndex = 21;
            // 
            // c1ButtonRecalc
            // 
            this.c1ButtonRecalc.Location = new System.Drawing.Point(254, 111);
            this.c1ButtonRecalc.Name = "c1ButtonRecalc";
            this.c1ButtonRecalc.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonRecalc.TabIndex = 20;
            this.c1ButtonRecalc.Text = "试 算";
            this.c1ButtonRecalc.UseVisualStyleBackColor = true;
            this.c1ButtonRecalc.Click += new System.EventHandler(this.c1ButtonRecalc_Click);
            // 
            // txtBeforeCost
            // 
            this.txtBeforeCost.Location = new System.Drawing.Point(121, 40);
            this.txtBeforeCost.Name = "txtBeforeCost";
            this.txtBeforeCost.ReadOnly = true;
            this.txtBeforeCost.Size = new System.Drawing.Size(92, 21);
            this.txtBeforeCost.TabIndex = 19;
            this.txtBeforeCost.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(168, 117);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(11, 12);
            this.label7.TabIndex = 18;
            this.label7.Text = "%";
            // 
            // txtRate
            // 
            this.txtRate.Location = new System.Drawing.Point(121, 113);
            this.txtRate.Name = "txtRate";
            this.txtRate.Size = new System.Drawing.Size(42, 21);
            this.txtRate.TabIndex = 17;
            this.txtRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtRate.TextChanged += new System.EventHandler(this.txtAfterCost_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(38, 117);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 16;
            this.label6.Text = "调整比例：";
            // 
            // txtAfterCost
            // 
            this.txtAfterCost.Location = new System.Drawing.Point(121, 76);
            this.txtAfterCost.Name = "txtAfterCost";
            this.txtAfterCost.Size = new System.Drawing.Size(92, 21);
            this.txtAfterCost.TabIndex = 15;
            this.txtAfterCost.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtAfterCost.TextChanged += new System.EventHandler(this.txtAfterCost_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(38, 80);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 14;
            this.label5.Text = "调整后合价：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(38, 44);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "调整前合价：";
            // 
            // c1DockingTabPageCalc
            // 
            this.c1DockingTabPageCalc.BackColor = System.Drawing.Color.White;
            this.c1DockingTabPageCalc.Controls.Add(this.panelCal);
            this.c1DockingTabPageCalc.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageCalc.Name = "c1DockingTabPageCalc";
            this.c1DockingTabPageCalc.Size = new System.Drawing.Size(438, 219);
            this.c1DockingTabPageCalc.TabIndex = 1;
            this.c1DockingTabPageCalc.Text = "计算";
            // 
            // panelCal
            // 
            this.panelCal.Controls.Add(this.groupBox2);
            this.panelCal.Controls.Add(this.label9);
            this.panelCal.Controls.Add(this.label8);
            this.panelCal.Controls.Add(this.groupBox1);
            this.panelCal.Controls.Add(this.groupBoxTransportIncludeUllage);
            this.panelCal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCal.Location = new System.Drawing.Point(0, 0);
            this.panelCal.Name = "panelCal";
            this.panelCal.Size = new System.Drawing.Size(438, 219);
            this.panelCal.TabIndex = 9;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.radioButtonSafeKeepwithoutWaste);
            this.groupBox2.Controls.Add(this.radioButtonSafeKeephasWaste);
            this.groupBox2.Location = new System.Drawing.Point(5, 65);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(428, 54);
            this.groupBox2.TabIndex = 15;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "卸车保管费计算损耗";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(149, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "卸车保管费是否计算损耗：";
            // 
            // radioButtonSafeKeepwithoutWaste
            // 
            this.radioButtonSafeKeepwithoutWaste.AutoSize = true;
            this.radioButtonSafeKeepwithoutWaste.Location = new System.Drawing.Point(367, 21);
            this.radioButtonSafeKeepwithoutWaste.Name = "radioButtonSafeKeepwithoutWaste";
            this.radioButtonSafeKeepwithoutWaste.Size = new System.Drawing.Size(35, 16);
            this.radioButtonSafeKeepwithoutWaste.TabIndex = 4;
            this.radioButtonSafeKeepwithoutWaste.Text = "否";
            this.radioButtonSafeKeepwithoutWaste.UseVisualStyleBackColor = true;
            // 
            // radioButtonSafeKeephasWaste
            // 
            this.radioButtonSafeKeephasWaste.AutoSize = true;
            this.radioButtonSafeKeephasWaste.Location = new System.Drawing.Point(310, 21);
            this.radioButtonSafeKeephasWaste.Name = "radioButtonSafeKeephasWaste";
            this.radioButtonSafeKeephasWaste.Size = new System.Drawing.Size(35, 16);
            this.radioButtonSafeKeephasWaste.TabIndex = 3;
            this.radioButtonSafeKeephasWaste.Text = "是";
            this.radioButtonSafeKeephasWaste.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 190);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(329, 12);
            this.label9.TabIndex = 14;
            this.label9.Text = "注意：本页设置为是了满足特殊计算要求。不建议用户修改。";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.ForeColor = System.Drawing.Color.Blue;
            this.label8.Location = new System.Drawing.Point(376, 190);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(29, 12);
            this.label8.TabIndex = 13;
            this.label8.Text = "高级";
            this.label8.Visible = false;
            this.label8.Click += new System.EventHandler(this.label8_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.radioButtonwithoutWaste);
            this.groupBox1.Controls.Add(this.radioButtonhasWaste);
            this.groupBox1.Location = new System.Drawing.Point(5, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(428, 54);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "配送费计算损耗";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(125, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "配送费是否计算损耗：";
            // 
            // radioButtonwithoutWaste
            // 
            this.radioButtonwithoutWaste.AutoSize = true;
            this.radioButtonwithoutWaste.Location = new System.Drawing.Point(365, 23);
            this.radioButtonwithoutWaste.Name = "radioButtonwithoutWaste";
            this.radioButtonwithoutWaste.Size = new System.Drawing.Size(35, 16);
            this.radioButtonwithoutWaste.TabIndex = 1;
            this.radioButtonwithoutWaste.Text = "否";
            this.radioButtonwithoutWaste.UseVisualStyleBackColor = true;
            // 
            // radioButtonhasWaste
            // 
            this.radioButtonhasWaste.AutoSize = true;
            this.radioButtonhasWaste.Location = new System.Drawing.Point(308, 23);
            this.radioButtonhasWaste.Name = "radioButtonhasWaste";
            this.radioButtonhasWaste.Size = new System.Drawing.Size(35, 16);
            this.radioButtonhasWaste.TabIndex = 0;
            this.radioButtonhasWaste.Text = "是";
            this.radioButtonhasWaste.UseVisualStyleBackColor = true;
            // 
            // groupBoxTransportIncludeUllage
            // 
            this.groupBoxTransportIncludeUllage.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxTransportIncludeUllage.Controls.Add(this.label13);
            this.groupBoxTransportIncludeUllage.Controls.Add(this.radioButtonNoCalc);
            this.groupBoxTransportIncludeUllage.Controls.Add(this.radioButtonCalc);
            this.groupBoxTransportIncludeUllage.Location = new System.Drawing.Point(5, 124);
            this.groupBoxTransportIncludeUllage.Name = "groupBoxTransportIncludeUllage";
            this.groupBoxTransportIncludeUllage.Size = new System.Drawing.Size(428, 54);
            this.groupBoxTransportIncludeUllage.TabIndex = 11;
            this.groupBoxTransportIncludeUllage.TabStop = false;
            this.groupBoxTransportIncludeUllage.Text = "不计税设置";
            this.groupBoxTransportIncludeUllage.Visible = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(24, 25);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(281, 12);
            this.label13.TabIndex = 2;
            this.label13.Text = "不计税主材是否包含不计税配送费和不计税采保费：";
            // 
            // radioButtonNoCalc
            // 
            this.radioButtonNoCalc.AutoSize = true;
            this.radioButtonNoCalc.Location = new System.Drawing.Point(365, 23);
            this.radioButtonNoCalc.Name = "radioButtonNoCalc";
            this.radioButtonNoCalc.Size = new System.Drawing.Size(35, 16);
            this.radioButtonNoCalc.TabIndex = 1;
            this.radioButtonNoCalc.Text = "否";
            this.radioButtonNoCalc.UseVisualStyleBackColor = true;
            // 
            // radioButtonCalc
            // 
            this.radioButtonCalc.AutoSize = true;
            this.radioButtonCalc.Location = new System.Drawing.Point(308, 23);
            this.radioButtonCalc.Name = "radioButtonCalc";
            this.radioButtonCalc.Size = new System.Drawing.Size(35, 16);
            this.radioButtonCalc.TabIndex = 0;
            this.radioButtonCalc.Text = "是";
            this.radioButtonCalc.UseVisualStyleBackColor = true;
            // 
            // c1DockingTabPage2
            // 
            this.c1DockingTabPage2.Controls.Add(this.tbExpertInstallSafeFee);
            this.c1DockingTabPage2.Controls.Add(this.label12);
            this.c1DockingTabPage2.Controls.Add(this.tbExpertBuildSafeFee);
            this.c1DockingTabPage2.Controls.Add(this.label11);
            this.c1DockingTabPage2.Controls.Add(this.tbInstallSafeFee);
            this.c1DockingTabPage2.Controls.Add(this.label10);
            this.c1DockingTabPage2.Controls.Add(this.tbBuildSafeFee);
            this.c1DockingTabPage2.Controls.Add(this.label3);
            this.c1DockingTabPage2.Controls.Add(this.btReCalcSafeFee);
            this.c1DockingTabPage2.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage2.Name = "c1DockingTabPage2";
            this.c1DockingTabPage2.Size = new System.Drawing.Size(438, 219);
            this.c1DockingTabPage2.TabIndex = 3;
            this.c1DockingTabPage2.Text = "安全文明施工费";
            // 
            // tbExpertInstallSafeFee
            // 
            this.tbExpertInstallSafeFee.Location = new System.Drawing.Point(121, 66);
            this.tbExpertInstallSafeFee.Name = "tbExpertInstallSafeFee";
            this.tbExpertInstallSafeFee.Size = new System.Drawing.Size(92, 21);
            this.tbExpertInstallSafeFee.TabIndex = 29;
            this.tbExpertInstallSafeFee.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(19, 70);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(101, 12);
            this.label12.TabIndex = 28;
            this.label12.Text = "期望安装安措费：";
            // 
            // tbExpertBuildSafeFee
            // 
            this.tbExpertBuildSafeFee.Location = new System.Drawing.Point(121, 28);
            this.tbExpertBuildSafeFee.Name = "tbExpertBuildSafeFee";
            this.tbExpertBuildSafeFee.Size = new System.Drawing.Size(92, 21);
            this.tbExpertBuildSafeFee.TabIndex = 27;
            this.tbExpertBuildSafeFee.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(19, 32);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(101, 12);
            this.label11.TabIndex = 26;
            this.label11.Text = "期望建筑安措费：";
            // 
            // tbInstallSafeFee
            // 
            this.tbInstallSafeFee.Location = new System.Drawing.Point(336, 66);
            this.tbInstallSafeFee.Name = "tbInstallSafeFee";
            this.tbInstallSafeFee.ReadOnly = true;
            this.tbInstallSafeFee.Size = new System.Drawing.Size(92, 21);
            this.tbInstallSafeFee.TabIndex = 25;
            this.tbInstallSafeFee.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(240, 70);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(101, 12);
            this.label10.TabIndex = 24;
            this.label10.Text = "当前安装安措费：";
            // 
            // tbBuildSafeFee
            // 
            this.tbBuildSafeFee.Location = new System.Drawing.Point(336, 28);
            this.tbBuildSafeFee.Name = "tbBuildSafeFee";
            this.tbBuildSafeFee.ReadOnly = true;
            this.tbBuildSafeFee.Size = new System.Drawing.Size(92, 21);
            this.tbBuildSafeFee.TabIndex = 23;
            this.tbBuildSafeFee.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(238, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 12);
            this.label3.TabIndex = 22;
            this.label3.Text = "当前建筑安措费：";
            // 
            // btReCalcSafeFee
            // 
            this.btReCalcSafeFee.Location = new System.Drawing.Point(353, 125);
            this.btReCalcSafeFee.Name = "btReCalcSafeFee";
            this.btReCalcSafeFee.Size = new System.Drawing.Size(75, 23);
            this.btReCalcSafeFee.TabIndex = 21;
            this.btReCalcSafeFee.Text = "试 算";
            this.btReCalcSafeFee.UseVisualStyleBackColor = true;
            this.btReCalcSafeFee.Click += new System.EventHandler(this.btReCalcSafeFee_Click);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage")));
            this.panel3.Controls.Add(this.labelwarning);
            this.panel3.Controls.Add(this.labelDescrib);
            this.panel3.Controls.Add(this.labelTitle);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(443, 84);
            this.panel3.TabIndex = 6;
            // 
            // labelwarning
            // 
            this.labelwarning.AutoSize = true;
            this.labelwarning.BackColor = System.Drawing.Color.Transparent;
            this.labelwarning.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelwarning.ForeColor = System.Drawing.Color.Red;
            this.labelwarning.Location = new System.Drawing.Point(44, 52);
            this.labelwarning.Name = "labelwarning";
            this.labelwarning.Size = new System.Drawing.Size(401, 12);
            this.labelwarning.TabIndex = 2;
            this.labelwarning.Text = "广州基建系统导入工程会重新计算。如果工程要导入系统请不要使用本功能";
            this.labelwarning.Visible = false;
            // 
            // labelDescrib
            // 
            this.labelDescrib.AutoSize = true;
            this.labelDescrib.BackColor = System.Drawing.Color.Transparent;
            this.labelDescrib.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelDescrib.Location = new System.Drawing.Point(44, 35);
            this.labelDescrib.Name = "labelDescrib";
            this.labelDescrib.Size = new System.Drawing.Size(161, 12);
            this.labelDescrib.TabIndex = 1;
            this.labelDescrib.Text = "用于设置当前工程的计算设置";
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelTitle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelTitle.Location = new System.Drawing.Point(13, 14);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(96, 12);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "用户自定义设置";
            // 
            // c1ButtonExtendCancel
            // 
            this.c1ButtonExtendCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.c1ButtonExtendCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendCancel.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendCancel.Image")));
            this.c1ButtonExtendCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendCancel.Location = new System.Drawing.Point(357, 338);
            this.c1ButtonExtendCancel.Name = "c1ButtonExtendCancel";
            this.c1ButtonExtendCancel.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonExtendCancel.TabIndex = 8;
            this.c1ButtonExtendCancel.Text = "取消";
            this.c1ButtonExtendCancel.UseVisualStyleBackColor = true;
            this.c1ButtonExtendCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2003;
            this.c1ButtonExtendCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2003;
            this.c1ButtonExtendCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // c1ButtonExtendOK
            // 
            this.c1ButtonExtendOK.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendOK.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendOK.Image")));
            this.c1ButtonExtendOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendOK.Location = new System.Drawing.Point(262, 338);
            this.c1ButtonExtendOK.Name = "c1ButtonExtendOK";
            this.c1ButtonExtendOK.Size = new System.Drawing.Size(75, 23);
            this.c1ButtonExtendOK.TabIndex = 7;
            this.c1ButtonExtendOK.Text = "确定";
            this.c1ButtonExtendOK.UseVisualStyleBackColor = true;
            this.c1ButtonExtendOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2003;
            this.c1ButtonExtendOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2003;
            this.c1ButtonExtendOK.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // FormCalcCustomConfig
            // 
            this.AcceptButton = this.c1ButtonExtendOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.c1ButtonExtendCancel;
            this.ClientSize = new System.Drawing.Size(443, 371);
            this.Controls.Add(this.c1ButtonExtendCancel);
            this.Controls.Add(this.c1ButtonExtendOK);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCalcCustomConfig";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "【工程选项】自定义设置";
            this.Load += new System.EventHandler(this.FormCalcConfig_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormCalcConfig_Paint);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabType)).EndInit();
            this.c1DockingTabType.ResumeLayout(false);
            this.c1DockingTabPage1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.c1DockingTabPageCalc.ResumeLayout(false);
            this.panelCal.ResumeLayout(false);
            this.panelCal.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxTransportIncludeUllage.ResumeLayout(false);
            this.groupBoxTransportIncludeUllage.PerformLayout();
            this.c1DockingTabPage2.ResumeLayout(false);
            this.c1DockingTabPage2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
