/*
 * Evaluates the total budget table. Each direct child row of the table root holds one formula per
 * column named in TotalFeeItem. FormulaUtil turns each formula into postfix, and the result is
 * evaluated on a string stack. An operand may be a number, a "code.column" reference that
 * recursively evaluates another row's cell, a "name[item]" reference into the other-fee table, or
 * a project parameter name. statusMap tracks each "code.column" cell as running or done, so every
 * cell is computed once and a formula that reaches itself raises CircularReferenceException. After
 * evaluation, a feature-gated step renames the static and total rows and may scale one of them by
 * a profit ratio.
 */
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.BaseData.CymerioException;
using Base.BaseInterface;
using Base.BaseSetting;
using Model.FeeTableModel;
using Model.ProjectModel;
using System;
using System.Collections.Generic;

namespace Business.CalculateFeeTable
{
    /// <summary>
    /// 总算算表
    /// </summary>
    public class TotalFeeCalculate : ICalculate
    {
        /// <summary>
        /// 总的工程对象
        /// </summary>
        ProjectEntity m_project;

        /// <summary>
        /// Column names in evaluation order; each is matched by a case in GetFeeEntityFormula,
        /// GetFeeEntityPrice and SetFeeEntityPrice. A name with no case would get a null formula
        /// and its value would never be stored.
        /// </summary>
        public static string[] TotalFeeItem = new string[]{"建筑工程费",
                                                        "安装工程费",
                                                        "设备购置费",
                                                        "拆除工程费",
                                                        "检修工程费",
                                                        "配件购置费",
                                                        "其他费用",
                                                        "特殊项目",
                                                        "合计",
                                                        "占静态投资比例",
                                                        "单位投资",
                                                        "工程量",
                                                        "施工费",
                                                        "甲供材料设备费"};

        /// <summary>
        /// 计算状态
        /// </summary>
        IDictionary<string, CalculationStatusEnum> statusMap;

        /// <summary>
        /// statusMap keys are "rowCode.columnName". The indexer is read for keys never set, so
        /// unseen cells must read as neither DONE nor RUNNING.
        /// </summary>
        public TotalFeeCalculate(ProjectEntity project)
        {
            m_project = project;
            statusMap = new DictionaryExtend<string, CalculationStatusEnum>();
        }

        /// <summary>
        /// 计算总算表
        /// </summary>
        public void Calculate()
        {
            // Clearing the map makes every cell recompute on each run instead of reusing the
            // previous run's DONE state.
            statusMap.Clear();
            TotalFeeEntity totalFee = m_project.TotalFeeTable.FeeEntity;

            //计算费用项
            foreach (TotalFeeEntity feeEntity in totalFee.Children)
            {
                // Only the root's direct children are driven from here; other rows are evaluated
                // only when a formula references them.
                CalculateFeeItem(feeEntity, totalFee);
            }
            //特殊处理规划（可行性研究投资估算）利润率单项
            //调用费用计算时 会将规划（可行性研究投资估算）中的 静态投资和合计 的名称改为：工程静态投资和工程动态投资，为防止重复增加（利润率xx%），故增加此判断处理。
            if ((m_project.BaseInfo.ProjectMode == ProjectMode.RATION || m_project.IsBillRushRepair())&&
                m_project.BaseInfo.SoftType == SoftType.PROJECT_EDE &&
                GlobalVariables.GetFeatures(Features.PlanningTotalDiv))
            {
                // The rows are looked up by code and may be absent, so each use below is
                // null-guarded.
                TotalFeeEntity totalPrice = totalFee["合计"];
                TotalFeeEntity staticPrice = totalFee["静态投资"];
                if (staticPrice != null)
                    staticPrice.Name = "工程静态投资";
                if (totalPrice != null)
                    totalPrice.Name = "工程动态投资";

                //规划需求设定利润率
                if (m_project.BaseInfo.ProjectProfitRatio != 100)
                {
                    //利润栏动态调整，若选择动态费用，动态投资栏利润栏增加利润
                    if (m_project.BaseInfo.ProjectProfitType == "动态费用")
                    {
                        if (totalPrice != null)
                        {
                            // With a total of 1,000,000 and a ratio of 110, the row becomes
                            // 1,100,000, rounded to the budget digits, and its name gains
                            // "(利润率110%)".
                            totalPrice.TotalPrice = (totalPrice.TotalPrice * m_project.BaseInfo.ProjectProfitRatio / 100).RoundAs(m_project.GetTotalBudgetTableDigit());
                            totalPrice.Name = "工程动态投资(利润率" + m_project.BaseInfo.ProjectProfitRatio + "%)";
                        }
                    }
                    //否则，静态投资栏利润栏增加利润
                    else
                    {
                        if (staticPrice != null)
                        {
                            // The same scaling applies to the static row when the profit type is
                            // not "动态费用".
                            staticPrice.TotalPrice = (staticPrice.TotalPrice * m_project.BaseInfo.ProjectProfitRatio / 100).RoundAs(m_project.GetTotalBudgetTableDigit());

                            staticPrice.Name = "工程静态投资(利润率" + m_project.BaseInfo.ProjectProfitRatio + "%)";
                            // The static row's percentage column is overwritten with the ratio
                            // itself, replacing its computed value.
                            staticPrice.StaticPercent = m_project.BaseInfo.ProjectProfitRatio;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 递归计算总算费用开表表
        /// </summary>
        /// <param name="feeEntity"></param>
        /// <param name="totalFee"></param>
        private void CalculateFeeItem(TotalFeeEntity feeEntity, TotalFeeEntity totalFee)
        {
            // A cell may already be DONE because an earlier row's formula pulled it in by
            // reference; it is then skipped.
            foreach (string feeType in TotalFeeItem)
            {
                if (statusMap[feeEntity.Code + "." + feeType] !=
                    CalculationStatusEnum.DONE)
                    CalculateFeeItem(feeEntity, feeType, totalFee);
            }
        }

        /// <summary>
        /// 递归计算费用项
        /// </summary>
        /// <param name="feeType">费用项</param>
        /// <param name="feeTable">总算表</param>
        /// <returns>费用</returns>
        private decimal CalculateFeeItem(TotalFeeEntity feeEntity, string feeType, TotalFeeEntity feeTable)
        {
            // A DONE cell returns its stored value, with null read as 0. A RUNNING cell means the
            // chain of references has come back to itself, so it throws. Otherwise the cell is
            // marked RUNNING before evaluation.
            if (statusMap[feeEntity.Code + "." + feeType] ==
                CalculationStatusEnum.DONE)
                return GetFeeEntityPrice(feeEntity, feeType) ?? 0;

            //产生循环引用
            if (statusMap[feeEntity.Code + "." + feeType] ==
                CalculationStatusEnum.RUNNING)
                throw new CircularReferenceException("总算表中,出现计算公式循环引用，取费表序号：" + feeEntity.Code + "，费用项：" + feeType);

            //改为正在计算状态
            statusMap[feeEntity.Code + "." + feeType] =
                CalculationStatusEnum.RUNNING;
            //求取公式
            string strFormula = GetFeeEntityFormula(feeEntity, feeType);
            // An empty postfix list, such as from a blank formula, stores 0 and marks the cell
            // DONE.
            IList<string> formulaList = FormulaUtil.TranPostfix(strFormula);
            if (formulaList.Count == 0)
            {
                SetFeeEntityPrice(feeEntity, feeType, 0);
                statusMap[feeEntity.Code + "." + feeType] =
                    CalculationStatusEnum.DONE;
                return 0;
            }

            //定义操作数栈
            Stack<string> numberStack = new Stack<string>();
            // Operands stay as strings on the stack and are resolved only when popped, so
            // references are computed lazily.
            decimal operand1, operand2;
            foreach (string item in formulaList)
            {
                if (FormulaUtil.IsOperator(item))   //是运算符
                {
                    // The stack is last-in first-out, so the right operand comes off first; "a b
                    // -" yields a − b.
                    operand2 = GetOperand(feeTable, numberStack);   //第二个操作数
                    operand1 = GetOperand(feeTable, numberStack);   //第一个操作数
                    // Intermediate results go back as strings, and GetOperand parses them as
                    // numbers when they are popped again.
                    numberStack.Push(FormulaUtil.Operate(operand1, operand2, item).ToString());
                }
                else    //是操作数
                {
                    numberStack.Push(item);
                }
            }
            // A valid formula leaves exactly one value; "A B" with no operator leaves two and
            // throws.
            if (numberStack.Count != 1)
                throw new InvalidFormulaException("总算表中,计算公式中无效，取费表序号：" + feeEntity.Code + "，费用项：" + feeType);
            // The final pop also resolves a lone reference, so a formula such as "1.合计" simply
            // copies that cell.
            decimal totalPrice = GetOperand(feeTable, numberStack);
            // The stored value is rounded by SetFeeEntityPrice. The unrounded result is what goes
            // back to a referencing formula, while later DONE reads return the rounded stored
            // value.
            SetFeeEntityPrice(feeEntity, feeType, totalPrice);
            statusMap[feeEntity.Code + "." + feeType] =
                CalculationStatusEnum.DONE;
            return totalPrice;
        }

        /// <summary>
        /// 操作数出栈
        /// </summary>
        /// <param name="operandStack">操作数栈</param>
        /// <returns></returns>
        private decimal GetOperand(TotalFeeEntity feeTable, Stack<string> operandStack)
        {
            // An operator without enough operands empties the stack and lands here.
            if (operandStack.Count == 0)
                throw new InvalidFormulaException("总算表中,计算公式中无效，取费表序号：" + feeTable.Code + "，公式：" + feeTable.Formula);
            decimal result;
            string strOperand = operandStack.Pop();
            // Numeric literals and intermediate results resolve here first.
            if (Decimal.TryParse(strOperand, out result))
            {
                return result;
            }
            else
            {
                // "名称[子项]" splits into the top-level other-fee row name and the child name, and
                // returns that child's Totalprice. If either is not found, the operand falls
                // through to the checks below.
                if (strOperand.IndexOf('[') > 0)
                {
                    var strFeeParas = strOperand.Split(new char[] { '[', ']' });
                    OtherFeeEntity otherFee = m_project.OtherFeeTable.FeeEntity.Children.Find(p => p.Name == strFeeParas[0]);
                    if (otherFee != null)
                    {
                        otherFee = otherFee.Children.Find(p => p.Name == strFeeParas[1]);
                        if (otherFee != null)
                            return otherFee.Totalprice;
                    }
                }
                //提取对应的费用项
                if (strOperand.IndexOf('.') > 0)
                {
                    //需要递归计算其他的费用项
                    string[] parts = strOperand.Split('.');
                    // "2.合计" resolves to the 合计 cell of the row with code "2". This recursion is
                    // where a cycle reaches the RUNNING check.
                    TotalFeeEntity anotherFeeEntity = feeTable[parts[0]];
                    if (anotherFeeEntity == null)
                        throw new InvalidParameterException("总算表中,代号“" + parts[0] + "”不存在。");
                    result = CalculateFeeItem(anotherFeeEntity, parts[1], feeTable);
                }
                else
                {
                    // Other names are looked up as project parameters. The literal parse already
                    // failed above, so a name that is not a parameter throws.
                    decimal? decFeePara = m_project.GetProjectPara(strOperand);
                    //工程参数列表
                    if (decFeePara != null)
                        result = decFeePara ?? 0;
                    else
                        //常量
                        if (!Decimal.TryParse(strOperand, out result))
                            throw new InvalidParameterException("总算表中,计算公式中，代号“" + strOperand + "”不是有效变量");
                }
                return result;
            }
        }

        /// <summary>
        /// Maps a column name to the row's formula; an unknown column gives null.
        /// </summary>
        private string GetFeeEntityFormula(TotalFeeEntity feeEntity, string feeType)
        {
            switch (feeType)
            {
                case "建筑工程费":
                    return feeEntity.BuildProjectFeeFormula;

                case "安装工程费":
                    return feeEntity.InstallProjectFeeFormula;

                case "设备购置费":
                    return feeEntity.EquipmentBuyFeeFormula;

                case "拆除工程费":
                    return feeEntity.BackOutFeeFormula;

                case "检修工程费":
                    return feeEntity.MainProjectFeeFormula;

                case "配件购置费":
                    return feeEntity.FittingsFeeFormula;

                case "其他费用":
                    return feeEntity.OtherFeeFormula;

                case "特殊项目":
                    return feeEntity.EspecialFeeFormula;

                case "合计":
                    return feeEntity.TotalPriceFormula;

                case "占静态投资比例":
                    return feeEntity.StaticPercentFormula;

                case "单位投资":
                    return feeEntity.UnitInvestFormula;

                case "工程量":
                    return feeEntity.AmountFormula;

                case "施工费":
                    return feeEntity.ConstructFeeFormula;

                case "甲供材料设备费":
                    return feeEntity.MaterialEquipmentFeeFormula;
            }
            return null;
        }

        /// <summary>
        /// Reads a column's stored value; an unknown column gives null, which the DONE branch turns
        /// into 0.
        /// </summary>
        private decimal? GetFeeEntityPrice(TotalFeeEntity feeEntity, string feeType)
        {
            switch (feeType)
            {
                case "建筑工程费":
                    return feeEntity.BuildProjectFee;

                case "安装工程费":
                    return feeEntity.InstallProjectFee;

                case "设备购置费":
                    return feeEntity.EquipmentBuyFee;

                case "拆除工程费":
                    return feeEntity.BackOutFee;

                case "检修工程费":
                    return feeEntity.MainProjectFee;

                case "配件购置费":
                    return feeEntity.FittingsFee;

                case "其他费用":
                    return feeEntity.OtherFee;

                case "特殊项目":
                    return feeEntity.EspecialFee;

                case "合计":
                    return feeEntity.TotalPrice;

                case "占静态投资比例":
                    return feeEntity.StaticPercent;

                case "单位投资":
                    return feeEntity.UnitInvest;

                case "工程量":
                    return feeEntity.Amount;

                case "施工费":
                    return feeEntity.ConstructFee;

                case "甲供材料设备费":
                    return feeEntity.MaterialEquipmentFee;
            }
            return null;
        }

        private void SetFeeEntityPrice(TotalFeeEntity feeEntity, string feeType, decimal price)
        {
            int digit = m_project.GetTotalBudgetTableDigit();
            // Percentage cells, whether the column name or the row code ends in "比例", keep 2
            // decimals, so 12.3456 becomes 12.35. Other cells use the project's total budget
            // digits. An unknown column is rounded but not stored.
            if (feeType.EndsWith("比例") ||
                feeEntity.Code.EndsWith("比例"))
            {
                price = price.RoundAs(2);
            }
            else
            {
                price = price.RoundAs(digit);
            }
            switch (feeType)
            {
                case "建筑工程费":
                    feeEntity.BuildProjectFee = price;
                    break;

                case "安装工程费":
                    feeEntity.InstallProjectFee = price;
                    break;

                case "设备购置费":
                    feeEntity.EquipmentBuyFee = price;
                    break;

                case "拆除工程费":
                    feeEntity.BackOutFee = price;
                    break;

                case "检修工程费":
                    feeEntity.MainProjectFee = price;
                    break;

                case "配件购置费":
                    feeEntity.FittingsFee = price;
                    break;

                case "其他费用":
                    feeEntity.OtherFee = price;
                    break;

                case "特殊项目":
                    feeEntity.EspecialFee = price;
                    break;

                case "合计":
                    feeEntity.TotalPrice = price;
                    break;

                case "占静态投资比例":
                    feeEntity.StaticPercent = price;
                    break;

                case "单位投资":
                    feeEntity.UnitInvest = price;
                    break;

                case "工程量":
                    feeEntity.Amount = price;
                    break;

                case "施工费":
                    feeEntity.ConstructFee = price;
                    break;

                case "甲供材料设备费":
                    feeEntity.MaterialEquipmentFee = price;
                    break;
            }
        }
    }
}
