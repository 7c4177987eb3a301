/*
 * Works out a project's design fee and writes every result back into the project's
 * DesignFee4ImpMain entity. Each fee item's base formula is converted to postfix and evaluated,
 * and the item totals are summed into a billing amount. That amount is mapped through a fixed
 * breakpoint table by linear interpolation to get the base fee. Adjustment coefficients are folded
 * into one rate, and the total is the base fee times that rate. Operands in a formula can be
 * numeric literals, project parameters, or "parent[child]" references into the other-fee table.
 */
using System;
using System.Collections.Generic;
using Model.ProjectModel;
using Model.FeeTableModel;
using Model.CommonModel;
using Base.BaseSetting;
using System.Collections;
using Base.BaseData.CymerioException;

namespace Business.CalculateQuantity
{
    public class DesignFeeCalculate4ImpMain : Base.BaseInterface.ICalculate
    {
        // 工程项目
        private ProjectEntity m_project;

        /// <summary>
        /// 插值表数组
        /// </summary>
        internal decimal[,] InterpolationData;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="project">工程实体</param>
        public DesignFeeCalculate4ImpMain(ProjectEntity project)
        {
            //设置好插值表的数组InterpolationData.
            InterpolationData = new decimal[,] {
                { 0, 0 },
                { 2000000, 90000}, 
                { 5000000, 209000}, 
                { 10000000, 388000}, 
                { 30000000, 1038000}, 
                { 50000000, 1639000}, 
                { 80000000, 2496000},
                { 100000000, 3048000}, 
                { 200000000, 5668000}, 
                { 400000000, 10540000}, 
                { 600000000, 15152000}, 
                { 800000000, 19601000},
                { 1000000000, 23934000}, 
                { 2000000000, 44508000},
                { 4000000000, 82767000},
                { 6000000000, 118975000}, 
                { 8000000000, 153914000}, 
                { 10000000000, 187938000}, 
                { 20000000000, 349489000}};

            m_project = project;
        }

        /// <summary>
        /// 住房城乡建设部文件建设[2007]165号
        /// 住房城乡建设部发布"建筑信息模型应用统一标准"GB50268-2016
        /// </summary>
        public void Calculate()
        {
            //获取工程内保留小数的位数(默认为2).
            int digit = m_project.GetOtherFeeTableDigit();
            DesignFeeEntity4ImpMain designFeeEntity = m_project.DesignFee4ImpMain;
            //计费金额=建安工程费(同其他费用C1至C8之和减CA.2)+设备工器具购置费
            designFeeEntity.BillingAmount = 0;
            // The billing amount was reset to 0 just above, so repeated runs do not accumulate.
            // Each CalculateFeeItem call also stores that item's own TotalPrice as a side effect.
            foreach (FeeAmountEntity item in designFeeEntity.FeeAmountEntityList)
            {
                designFeeEntity.BillingAmount += CalculateFeeItem(item);
            }

            //计算公式基本设计费   采用插值算法 
            designFeeEntity.BasePrice = FormulaUtil.CalculateInterpolation(InterpolationData, designFeeEntity.BillingAmount).RoundAs(digit);
            // GetFomula reads BillingAmount from the project rather than taking it as a parameter,
            // so it must run after the summing loop.
            designFeeEntity.Fomula = GetFomula();

            //调整系数
            designFeeEntity.Rate = 1;
            // Coefficients are applied in list order, and zero rates are skipped. A "连加"
            // coefficient adds its excess over 1, while a "连乘" coefficient multiplies. For
            // example, 1.1 (add) and then 0.9 (multiply) gives (1+0.1)*0.9 = 0.99, but the reverse
            // order gives 0.9+0.1 = 1.0.
            foreach (CoefficientEntity item in designFeeEntity.CoefficientEntityList)
            {
                if (item.ModulusType == "连加" && item.Rate != 0)
                    designFeeEntity.Rate += item.Rate - 1;
                if (item.ModulusType == "连乘" && item.Rate != 0)
                    designFeeEntity.Rate *= item.Rate;
            }
            // The rate is always rounded to three places, independent of the project's digit
            // setting.
            designFeeEntity.Rate = designFeeEntity.Rate.RoundAs(3);

            /* 序号	工程项目	公式
             * 1	设计费	基本设计费*调整系数 */
            //设计费=基本设计费*调整系数
            if (!designFeeEntity.IsCustom)
            {
                // When IsCustom is set, TotalPrice keeps its entered value, although BasePrice and
                // Rate are still refreshed.
                designFeeEntity.TotalPrice = (designFeeEntity.BasePrice * designFeeEntity.Rate).RoundAs(digit);
            }
        }

        /// <summary>
        /// 获取基本设计费查询公式
        /// </summary>
        /// <returns></returns>
        private string GetFomula()
        {
            var interpolationData = InterpolationData;
            decimal billingAmount = m_project.DesignFee4ImpMain.BillingAmount;

            // 计算计费额小于插值表计费额最小值，计算结果为插值表中最小计费额对应金额
            if (billingAmount <= interpolationData[0, 0])
            {
                // The first breakpoint is 0, so zero or negative amounts yield its fee as a plain
                // number.
                return interpolationData[0, 1].ToString();
            }
            // 计算计费额大于插值表计费额最大值，计算结果为插值表中最大计费额对应金额
            else if (billingAmount > interpolationData[interpolationData.GetLength(0) - 1, 0])
            {
                // Amounts above the last breakpoint are capped at the top fee, with no
                // extrapolation.
                return interpolationData[interpolationData.GetLength(0) - 1, 1].ToString();
            }
            else
            {
                for (int i = 1; i < interpolationData.GetLength(0); i++)
                {
                    // This picks the first breakpoint strictly above the amount. For 3000000 that
                    // is row 2 (5000000, 209000), paired with row 1 (2000000, 90000). The
                    // resulting string is "209000-(3000000-2000000) * (209000-90000) /
                    // (5000000-2000000)".
                    if (billingAmount < interpolationData[i, 0])
                    {
                        //根据线性插值公式计算: y = min+(x-max1) * (max-min)/(max1-max)
                        return interpolationData[i, 1].ToString() + "-(" + billingAmount.ToString() + "-" + interpolationData[i - 1, 0].ToString() + ") * (" + interpolationData[i, 1].ToString() + "-" + interpolationData[i - 1, 1].ToString() + ") / (" + interpolationData[i, 0].ToString() + "-" + interpolationData[i - 1, 0].ToString() + ")";
                    }
                }
                // This is reached only when the amount equals the last breakpoint exactly, because
                // the loop needs a strictly greater breakpoint.
                return "";
            }
        }

        /// <summary>
        /// 计算计费项目的计费金额
        /// </summary>
        /// <param name="feeAmountEntity"></param>
        /// <returns></returns>
        private decimal CalculateFeeItem(FeeAmountEntity feeAmountEntity)
        {
            //转换为后缀表达式
            IList<string> postfixFormulas = FormulaUtil.TranPostfix(feeAmountEntity.BasePriceFormula);
            //如果表达式为空直接返回0
            if (postfixFormulas.Count == 0)
            {
                // An empty formula contributes 0 and also clears the item's stored total.
                feeAmountEntity.TotalPrice = 0;
                return 0;
            }
            //结果栈
            Stack<string> resultStack = new Stack<string>();
            foreach (string item in postfixFormulas)
            {
                //运算符
                if (FormulaUtil.IsOperator(item))
                {
                    // The first pop is the right-hand operand, which matters for subtraction and
                    // division.
                    decimal num2 = GetOperand(resultStack);
                    decimal num1 = GetOperand(resultStack);
                    // Intermediate results go back on the stack as strings and are parsed again by
                    // GetOperand.
                    resultStack.Push(FormulaUtil.Operate(num1, num2, item).ToString());
                }
                else
                {
                    resultStack.Push(item);
                }
            }
            // Exactly one value must remain; leftover operands mean the formula was malformed.
            if (resultStack.Count != 1)
                throw new InvalidFormulaException("设计费公式计费额中计费基数公式有误");

            feeAmountEntity.TotalPrice = GetOperand(resultStack);

            return feeAmountEntity.TotalPrice;
        }

        /// <summary>
        /// 出栈:一个操作数
        /// </summary>
        /// <param name="operandStack"></param>
        /// <returns></returns>
        private decimal GetOperand(Stack<string> operandStack)
        {
            // An empty stack here means an operator had too few operands.
            if (operandStack.Count == 0)
                throw new InvalidFormulaException("设计费公式计费额中计费基数公式有误。");

            decimal decOperand;
            string operand = operandStack.Pop();
            //将操作数变为decimal类型
            if (decimal.TryParse(operand, out decOperand))
            {
                return decOperand;
            }
            else
            {
                //如果操作数是变量
                if (!m_project.GetProjectPara(operand).HasValue)
                {
                    //如果是费用变量
                    var strFeePara = operand.Split("[]".ToCharArray());
                    // A name such as "A[B]" splits into "A", "B" and an empty part. A name without
                    // brackets yields 0.
                    if (strFeePara.Length < 2) return 0;
                    // Lookup goes from the fee table root's children to the named grandchild, and
                    // any missing level yields 0 rather than throwing.
                    var feeEntity = m_project.OtherFeeTable.FeeEntity.Children.Find(p => p.Name == strFeePara[0]);
                    if (feeEntity == null) return 0;
                    feeEntity = feeEntity.Children.Find(p => p.Name == strFeePara[1]);
                    if (feeEntity == null) return 0;
                    decOperand = feeEntity.Totalprice;
                }
                else
                {
                    // The name resolved as a project parameter, so its value is used.
                    decOperand = m_project.GetProjectPara(operand) ?? 0;
                }
                return decOperand;
            }
        }
    }
}
