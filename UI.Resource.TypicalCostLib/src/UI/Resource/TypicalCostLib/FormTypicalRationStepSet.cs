/*
 * Modal dialog that shows a ration name and lets the user edit a decimal step. The caller passes
 * the current step and name to the constructor and reads Step after the dialog closes. OK parses
 * the text box into Step and returns DialogResult.OK; Cancel returns DialogResult.Cancel and
 * leaves Step at the value passed in.
 */
using System;
using System.Windows.Forms;
using Base.BaseSetting;

namespace UI.Resource.TypicalCostLib
{
    /// <summary>
    /// 设置定额步距窗体
    /// </summary>
    public partial class FormTypicalRationStepSet : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// 步距
        /// </summary>
        private decimal m_step;

        #region 自定义方法

        /// <summary>
        /// 初始化一个<see cref="FormTypicalRationStepSet"/>类型的新实例
        /// </summary>
        /// <param name="step">步距</param>
        /// <param name="name">定额名称</param>
        public FormTypicalRationStepSet(decimal step, string name)
        {
            InitializeComponent();

            this.labelRationName.Text = name;
            this.textBoxStep.Text = step.ToString();
            // Set up front so that a cancelled dialog still reports the step it was given.
            this.Step = step;
            // Focusing and selecting the text lets the first keystroke replace the shown value.
            this.textBoxStep.Focus();
            this.textBoxStep.SelectAll();
            // Key presses are filtered by ControlUntils.InputOnlyNumber; OnHandleDestroyed removes
            // this handler again.
            this.textBoxStep.KeyPress += new KeyPressEventHandler(ControlUntils.InputOnlyNumber);
        }

        /// <summary>
        /// 当句柄被销毁时响应
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            try
            {
                // Any exception while detaching is swallowed so base teardown already done is not
                // disturbed.
                this.textBoxStep.KeyPress -= new KeyPressEventHandler(ControlUntils.InputOnlyNumber);
                this.buttonCancel.Click -= new EventHandler(this.c1ButtonCancel_Click);
                this.buttonOk.Click -= new EventHandler(this.c1ButtonOK_Click);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region 事件

        /// <summary>
        /// 点击确定按钮事件
        /// </summary>
        private void c1ButtonOK_Click(object sender, EventArgs e)
        {
            // The text is trimmed before ToDecimal.
            this.Step = this.textBoxStep.Text.Trim().ToDecimal();
            // Setting DialogResult on a modal form closes it.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 点击取消按钮事件
        /// </summary>
        private void c1ButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        #endregion 事件

        #region 属性

        /// <summary>
        /// 获取或设置步距
        /// </summary>
        public decimal Step
        {
            get { return this.m_step; }
            set { this.m_step = value; }
        }

        #endregion 属性
    }
}
