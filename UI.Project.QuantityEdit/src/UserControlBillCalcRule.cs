/*
 * Shows one bill's guide rule in a single grid cell and reports user edits to subscribers.
 * InitControl stores the bill, writes its GuideRule into row 1 and decides whether the cell may be
 * edited. BeforeEdit caches the cell's displayed text. AfterEdit then sends the flag "GuideRule",
 * the new text, the cached old text and the stored bill through BillCalcRuleChangeEvent.
 * InitControl must run before any edit so that the event carries a bill.
 */
using System;
using System.Windows.Forms;
using Base.BaseData;
using Model.ProjectModel;



namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 清单计价规则
    /// </summary>
    public partial class UserControlBillCalcRule : UserControl
    {
        public event CalcRuleChangeHandle BillCalcRuleChangeEvent;
        /// <summary>
        /// Read only inside InitControl, so it must be set before that call to affect whether the
        /// grid can be edited.
        /// </summary>
        public bool UIEnable = true;

        public UserControlBillCalcRule()
        {
            InitializeComponent();
            this.C0FlexGridCalcRule.BeforeEdit += BillUC_BeforeEdit;
        }

        private Model.ProjectModel.BillEntity m_currentBill;

        /// <summary>
        /// Filled by BillUC_BeforeEdit so that OnbillCalcRuleChange can pass the pre-edit text; it
        /// starts empty.
        /// </summary>
        private string m_oldValue = "";

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="bill"></param>
        public void InitControl(BillEntity bill)
        {
            m_currentBill = bill;
            this.C0FlexGridCalcRule.BeginInit();
            this.C0FlexGridCalcRule.Rows.Count = 2;
            this.C0FlexGridCalcRule.Rows[1]["CalcRule"] = bill.GuideRule;
            // Editing is on only when all three conditions hold; for example, a settlement-locked
            // bill stays read-only even when Editable and UIEnable are both true.
            this.C0FlexGridCalcRule.AllowEditing =  bill.Editable && UIEnable&&!bill.IsSettlementLock;
            this.C0FlexGridCalcRule.EndInit();
        }

        /// <summary>
        /// 缓存原值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BillUC_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            m_oldValue = this.C0FlexGridCalcRule.GetDataDisplay(e.Row, e.Col);
        }

       

        protected override void OnHandleDestroyed(EventArgs e)
        {
            try
            {
                base.OnHandleDestroyed(e);
                // AfterEdit was attached in InitializeComponent and BeforeEdit in the constructor,
                // so both are detached here.
                this.C0FlexGridCalcRule.BeforeEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(BillUC_BeforeEdit);
                this.C0FlexGridCalcRule.AfterEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(this.OnbillCalcRuleChange);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 处理定额计算规则变更控制UI变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnbillCalcRuleChange(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            string v_newValue =this.C0FlexGridCalcRule.GetDataDisplay(e.Row, e.Col);

            if (this.BillCalcRuleChangeEvent != null)
            {
                this.BillCalcRuleChangeEvent("GuideRule", v_newValue, m_oldValue, this.m_currentBill);
            }
        }

        #region BillCalcRuleChangeHandle 费用计算规则改变事件定义
        public delegate void CalcRuleChangeHandle(string flag, string newValue, string oldValue, BillEntity bill);
        #endregion

    }
}
