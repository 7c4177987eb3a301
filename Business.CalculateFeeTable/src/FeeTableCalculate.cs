/*
 * Computes the totals of two fee tables of a project. The first is the other-fee table, whose
 * items are worked out from postfix formulas. A formula token can be another item, a project
 * parameter, a tender collect-fee total or a number. The second is the special-fee table, whose
 * totals roll up from leaf unit price times amount. For the other-fee table, Calculate resets
 * every item's status and then evaluates the top-level children through CalculateFeeItem, which
 * recurses through GetOperand and uses the status as both cache and cycle guard. Afterwards it
 * rewrites the WeaveBase explanation text of a few named items from design-fee, credit and
 * rate-adjust settings and a system.ini flag.
 */
namespace Business.CalculateFeeTable
{
    using Base.BaseSetting;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Model.FeeTableModel;
    using Model.ProjectModel;
    using Base;
    using Base.BaseData;
    using static Base.BaseData.DefineEnum;
    using Base.BaseData.CymerioException;
    using Base.BaseInterface;
    using IniClass;

    /// <summary>
    /// Base class of Other Fee Item Calculation
    /// </summary>
    public class OtherFeeCalculate : ICalculate
    {
        /// <summary>
        /// Project whose fee tables are read and written in place; every calculation changes
        /// entities reachable from it.
        /// </summary>
        private ProjectEntity m_project;
        /// <summary>
        /// Table name put at the front of every exception message; derived classes can replace it.
        /// </summary>
        protected string FeeTableName;
        /// <summary>
        /// Current Project
        /// </summary>
        public ProjectEntity Project
        {
            get { return m_project; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="project">Current Project</param>
        public OtherFeeCalculate(ProjectEntity project)
        {
            m_project = project;
            this.FeeTableName = "其他费用表";
        }

        /// <summary>
        /// Base Formula Calculation
        /// </summary>
        public void Calculate()
        {
            // Root entity of the table: its indexer resolves a formula token to an item, and
            // GetEnumerator returns a list of items that is looped over and searched with Find.
            OtherFeeEntity fee_table = m_project.OtherFeeTable.FeeEntity;
            // The reset is required because CalculateFeeItem returns the stored Totalprice of any
            // DONE item, so without it the results of an earlier run would be reused unchanged.
            foreach (OtherFeeEntity var in fee_table.GetEnumerator())
            {
                var.Status = CalculationStatusEnum.UNSETTLED;
            }
            // Only direct children are started here; deeper items are reached through child
            // recursion or formula references, and items already finished as operands of an
            // earlier item are skipped.
            foreach (OtherFeeEntity item in fee_table.Children.AsEnumerable())
            {
                if (item.Status != CalculationStatusEnum.DONE)
                    CalculateFeeItem(item, fee_table);
            }

            //更新“其他费用表”中的费用组成说明字段“WeaveBase”
           UpdateOtherFundDepict(fee_table);
        }

        /// <summary>
        /// Calculate the given Fee Item with Formula associated
        /// </summary>
        /// <param name="feeEntity">fee item to be calculated</param>
        /// <param name="feeTable">fee table which the given fee item belonged to</param>
        /// <returns>total price of the fee item</returns>
        public decimal CalculateFeeItem(OtherFeeEntity feeEntity, OtherFeeEntity feeTable)
        {
            // Status has three states: DONE returns the cached total, and RUNNING means the item
            // is already being evaluated further up the call stack. Reaching a RUNNING item
            // therefore means its formula leads back to itself, for example item 1 using item 2
            // while item 2 uses item 1.
            if (feeEntity.Status == CalculationStatusEnum.DONE)
                return feeEntity.Totalprice;
            else if (feeEntity.Status == CalculationStatusEnum.RUNNING)
                throw new CircularReferenceException(FeeTableName + "中，出现计算公式循环引用，取费表序号：" + feeEntity.Code + "，公式：" + feeEntity.Formula);

            feeEntity.Status = CalculationStatusEnum.RUNNING;
            //自定义截取位数
            Int32 Digit = ProjectExtend.GetOtherFeeTableDigit(m_project);
            // A parent first computes all its children and sums their totals. That sum becomes the
            // unit price only when the parent has no formula; otherwise the sum is dropped and the
            // formula below decides.
            if (feeEntity.Children.Count > 0)
            {
                decimal total = 0;
                foreach (OtherFeeEntity child in feeEntity.Children)
                {
                    total += CalculateFeeItem(child, feeTable);
                }
                if (feeEntity.Formula.IsBlank())
                {
                    feeEntity.Unitprice = total;
                    // Total is unit price times Rate percent, rounded to the configured digit
                    // count; for example, a sum of 2000 with Rate 5 gives 100.
                    feeEntity.Totalprice =NumberExtend.RoundAs((total * feeEntity.Rate / 100),Digit);
                    feeEntity.Status = CalculationStatusEnum.DONE;
                    return feeEntity.Totalprice;
                }
            }
            // The formula is turned into a postfix token list; an empty list, such as for a blank
            // formula on a leaf, sets both prices to zero.
            IList<string> lvExp = FormulaUtil.TranPostfix(feeEntity.Formula);
            if (lvExp.Count == 0)
            {
                feeEntity.Unitprice = 0;
                feeEntity.Totalprice = 0;
                feeEntity.Status = CalculationStatusEnum.DONE;
                return feeEntity.Totalprice; ;
            }
            // Operands stay raw strings until an operator takes them, so a token may be an item
            // code, parameter name or literal. Intermediate results are pushed back as decimal
            // text and parsed again by GetOperand.
            Stack<string> operandStack = new Stack<string>();
            foreach (string key in lvExp)
            {
                if (FormulaUtil.IsOperator(key))
                {
                    // The top of the stack is the right operand, so the tokens "a b -" compute a
                    // minus b.
                    decimal operand2 = GetOperand(feeTable, operandStack);
                    decimal operand1 = GetOperand(feeTable, operandStack);
                    operandStack.Push(FormulaUtil.Operate(operand1, operand2, key).ToString());
                }
                else
                {
                    operandStack.Push(key);
                }
            }
            // Exactly one value must remain; for example, the tokens "1 2" with no operator leave
            // two values and are rejected.
            if (operandStack.Count != 1)
                throw new InvalidFormulaException(FeeTableName + "中，计算公式中无效，取费表序号：" + feeEntity.Code + "，公式：" + feeEntity.Formula);

            // Also resolves formulas of a single token, such as a lone item code, which never pass
            // through an operator.
            decimal operand = GetOperand(feeTable, operandStack);
            feeEntity.Unitprice = operand;
            // For example, a formula result of 400 with Rate 50 gives a Totalprice of 200 before
            // rounding.
            feeEntity.Totalprice = NumberExtend.RoundAs((feeEntity.Unitprice * feeEntity.Rate / 100),Digit);
            feeEntity.Status = CalculationStatusEnum.DONE;
            return feeEntity.Totalprice;
        }

        /// <summary>
        /// Resolves a token in a fixed order: item of the same table, project parameter, tender
        /// collect fee, then decimal literal. The first match wins, so an item code hides a
        /// parameter of the same name. An empty stack means an operator had no operand left.
        /// </summary>
        private decimal GetOperand(OtherFeeEntity feeTable, Stack<string> operandStack)
        {
            if (operandStack.Count == 0)
                throw new InvalidFormulaException(FeeTableName + "中，计算公式中无效，取费表序号：" + feeTable.Code + "，公式：" + feeTable.Formula);

            decimal operand;
            string s = operandStack.Pop();
            // A referenced item is computed on demand, which is why Calculate can visit items in
            // any order.
            if (feeTable[s] != null)
            {
                OtherFeeEntity item = feeTable[s];
                operand = CalculateFeeItem(item, feeTable);
            }
            else if (m_project.GetProjectPara(s) != null)
                operand = m_project.GetProjectPara(s) ?? 0;
            else if (GetTenderCollectFee(s) != null)
                operand = GetTenderCollectFee(s) ?? 0;
            else if (!decimal.TryParse(s, out operand))
                throw new InvalidParameterException(FeeTableName + "中，计算公式中，“" + s + "”不是有效变量");

            return operand;
        }
        #region 计算招标控制价指标
        /// <summary>
        /// 根据项目参数取得总价
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        private decimal? GetTenderCollectFee(string para)
        {
            // Handles tokens of the form 安装[name] or 建筑[name]. Splitting on both brackets gives
            // the speciality word, then the name inside the brackets. A null result lets
            // GetOperand fall through to parsing the token as a number.
            if (para.Contains("安装[") || para.Contains("建筑["))
            {
                string[] strFeePara = para.Split("[]".ToCharArray());
                SpecialityType speciality = SpecialityType.UNKNOW_TYPE;
                if (strFeePara[0] == "安装")
                {
                    speciality = SpecialityType.INSTALL;
                }
                else if (strFeePara[0] == "建筑")
                {
                    speciality = SpecialityType.BUILD;
                }
                // Only the first collect-fee table of the tender type with the matching speciality
                // is searched.
                FeeTableTemplate<CollectFeeEntity> feeTableT = m_project.CollectFeeTable.Values.FirstOrDefault(p => p.TenderType == TenderType.TENDER_TYPE && p.Type == speciality);
                if (feeTableT == null) return null;
                // The text inside the brackets is matched against the Name of the table's
                // children; no match returns null.
                CollectFeeEntity fee = feeTableT.FeeEntity.GetChildrenEnumerator().Find(p => p.Name == strFeePara[1]);
                if (fee == null) return null;
                return fee.Totalprice;
            }
            return null;
        }
        #endregion
       
        /// <summary>
        /// 更新其他费用表综合费用计算依据
        /// </summary>
        /// <param name="otherFee"></param>
        private void UpdateOtherFundDepict(OtherFeeEntity otherFee)
        {
            //设计费
            OtherFeeEntity DesignFee = otherFee.GetEnumerator().Find(p => p.Name == "工程设计费");
            if (DesignFee != null)
            {
                string weaveBase = "";
                // The text is cleared first so that, when the conditions below fail, no old
                // explanation is left on the item.
                DesignFee.WeaveBase = weaveBase;
                decimal NoumenoDesignFee = m_project.DesignFee.NoumenoDesignFee;
                // The expression is built only when the base design fee is nonzero and the formula
                // is exactly the design-fee token.
                if (NoumenoDesignFee != 0 && DesignFee.Formula == "设计费")
                {
                    decimal UserDefinedDesignFee = m_project.DesignFee.UserDefinedDesignFee;
                    //自定义设计费
                    if (UserDefinedDesignFee < 0)
                    {
                        // Example: base 1000 and user fee -200 give "(1000-200)", ratio 3 gives
                        // "(1000-200)*3%", modulus 0.9 gives "((1000-200)*3%)*0.9", and an
                        // adjustment of 50 adds "+50".
                        weaveBase = "(" + NoumenoDesignFee + "-" + Math.Abs(UserDefinedDesignFee) + ")";
                    }
                    else if (UserDefinedDesignFee > 0)
                    {
                        weaveBase = "(" + NoumenoDesignFee + "+" + Math.Abs(UserDefinedDesignFee) + ")";
                    }
                    else
                    {
                        weaveBase = NoumenoDesignFee + "";
                    }
                    //设计费比例
                    weaveBase += "*" + m_project.DesignFee.DesignRatio + "%";

                    //设计费比例浮动系数
                    decimal DesignRatioModulus = m_project.DesignFee.DesignRatioModulus;
                    if (DesignRatioModulus != 1)
                    {
                        weaveBase = "(" + weaveBase + ")*" + DesignRatioModulus;
                    }
                    //设计费价格取值0时，显示为0.00
                    if (DesignRatioModulus == 0)
                    {
                        // A zero modulus replaces the whole expression with "0.00", but a nonzero
                        // adjustment is still appended after it.
                        weaveBase = "0.00";
                    }
                    //设计费调整
                    decimal DesignAdjustFee = m_project.DesignFee.DesignAdjustFee;
                    if (DesignAdjustFee < 0)
                    {
                        weaveBase += "-" + Math.Abs(DesignAdjustFee);
                    }
                    else if (DesignAdjustFee > 0)
                    {
                        weaveBase += "+" + Math.Abs(DesignAdjustFee);
                    }

                    DesignFee.WeaveBase = weaveBase;
                }
            }
            //贷款利息
            OtherFeeEntity PlanningLoanInterest = otherFee.GetEnumerator().Find(p => p.Name == "建设期贷款利息");
            if (PlanningLoanInterest != null)
            {
                string weaveBase = "";
                PlanningLoanInterest.WeaveBase = weaveBase;

                // The text is written only when the interest total is nonzero and the formula is
                // exactly the loan-interest token.
                if (PlanningLoanInterest.Totalprice != 0 && PlanningLoanInterest.Formula == "建贷利息")
                {
                    CreditInfoEntity creditEntity = m_project.BaseInfo.CreditInfo;
                    // Non-lump-sum interest is shown as static investment times loan ratio, times
                    // months over 12, times the yearly rate, times 0.5, but only when all three
                    // inputs are nonzero. Lump-sum interest shows its fixed total.
                    if (creditEntity.AccrualType != "一笔性建贷利息")
                    {
                        if (creditEntity.AccrualRate != 0 && creditEntity.AccrualTotalTime.ToDecimal()!=0 && creditEntity.AccrualYearRate != 0)
                        {
                            weaveBase = "工程静态总投资*" + creditEntity.AccrualRate + "%";
                            weaveBase = weaveBase + "*" + creditEntity.AccrualTotalTime.ToDecimal() + "/12";
                            weaveBase = weaveBase + "*" + creditEntity.AccrualYearRate + "%*0.5";
                        }
                    }
                    else
                    {
                        if (creditEntity.AccrualTotal.ToDecimal() != 0)
                        {
                            weaveBase = "一笔性贷款利息：" + creditEntity.AccrualTotal;
                        }
                    }
                    PlanningLoanInterest.WeaveBase = weaveBase;
                }
            }
            
            // Runs last, after the design-fee and loan-interest texts are set.
            UpdateWaveYearDepict(otherFee);
        }

        #region 更新其他费用中“编制年价差”的计算说明
        private void UpdateWaveYearDepict(OtherFeeEntity otherFee)
        {
            OtherFeeEntity WaveYearDiff = otherFee.GetEnumerator().Find(p => p.Name == "编制年价差");
            if (WaveYearDiff != null)
            {
                // The base text is always set; the file reference in parentheses is added only
                // when it is not blank.
                WaveYearDiff.WeaveBase = "根据相关价格水平调整到建设预算编制年水平";

                //显示“按...”中的内容：取“人材机汇总表”的“文件依据”，无“文件依据”取“现场证明”值
                string weaveBase = WaveYearDiff.WeaveBase;
                if (!m_project.RateAdjustType.FileAccord.IsBlank())
                {
                    weaveBase = weaveBase + "(";
                    weaveBase = weaveBase + m_project.RateAdjustType.FileAccord;
                    weaveBase = weaveBase + ")";
                    
                    WaveYearDiff.WeaveBase = weaveBase;
                }

                INIClass ini = new INIClass(SystemPath.ApplicationPath + "\\system.ini");
                // Only the value "1" expands the build and install sub-item expressions; any other
                // value, or none, clears them.
                if (ini.IniReadValue("ProjectParameter", "DisplayExpression") != null && ini.IniReadValue("ProjectParameter", "DisplayExpression").Equals("1"))
                {
                    CaculateWaveYearItem(WaveYearDiff);
                }
                else
                {
                    ClearWaveYearItemText(WaveYearDiff);
                }
            }
        }

        /// <summary>
        /// 清空编制年价差项目的计算说明
        /// </summary>
        /// <param name="waveYearDiffRoot"></param>
        private void ClearWaveYearItemText(OtherFeeEntity waveYearDiffRoot)
        {
            if (waveYearDiffRoot != null)
            {
                List<OtherFeeEntity> otherList = waveYearDiffRoot.GetEnumerator();
                if (null == otherList)
                    return;
                foreach (OtherFeeEntity otherItem in otherList)
                {
                    // Only items still marked visible are cleared and hidden; an item named like
                    // the root keeps its text.
                    if (otherItem.FormularVisible)
                    {
                        if (otherItem.Name != "编制年价差")
                        {
                            otherItem.WeaveBase = "";
                            otherItem.FormularVisible = false;
                        }
                    }
                }
            }
        }

        private void CaculateWaveYearItem(OtherFeeEntity waveYearDiffRoot)
        {
            if (waveYearDiffRoot != null)
            {
                // Build and install price differences are each described from their own quantity
                // table, and either one may be missing.
                OtherFeeEntity buildWaveYear = waveYearDiffRoot.GetEnumerator().Find(p => p.Name == "建筑工程编制年价差");
                if (buildWaveYear != null)
                {
                    UpdateWaveDescribtion(m_project.BuildQuantityTable, buildWaveYear, "建筑");
                }

                OtherFeeEntity installWaveYear = waveYearDiffRoot.GetEnumerator().Find(p => p.Name == "安装工程编制年价差");
                if (installWaveYear != null)
                {
                    UpdateWaveDescribtion(m_project.InstallQuantityTable, installWaveYear, "安装");
                }
            }
        }

        private void UpdateWaveDescribtion(CatalogEntity catalogEntity, OtherFeeEntity otherFeeItem, string projectType)
        {
            // Tax factor, for example a TaxRate of 9 gives 1.09.
            decimal freightTax = m_project.BaseInfo.TaxRate / 100 + 1;
            if (otherFeeItem != null && null != catalogEntity)
            {
                //建设预算编制年和调差所使用文件表的编制年差值
                otherFeeItem.FormularVisible = true;//（调整差累积计算）

                string laborString = "";
                string stuffString = "";
                string machineString = "";
                // Each child contributes terms of the form fee*rate/100*factor followed by "+",
                // and fees that round to zero are skipped. For example, labour 5000 at rate 10
                // gives "5000*0.1*1.09+".
                foreach (CatalogEntity item in catalogEntity.Children)
                {
                    if (item.LaborFee.RoundAs(0) != 0)
                    {
                        laborString = laborString + item.LaborFee + "*" + (item.GetLabourRate(m_project) / 100) + "*" + freightTax;
                        laborString = laborString + "+";
                    }
                    RateAdjustEntity rateAdjust = item.GetMaterialMachinRateAjust(m_project, projectType);
                    if (item.StuffFee.RoundAs(0) != 0)
                    {
                        if (rateAdjust != null)
                        {
                            stuffString = stuffString + item.StuffFee + "*" + (rateAdjust.StuffRate / 100) + "*" + freightTax;
                        }
                        stuffString = stuffString + "+";
                    }
                    if (item.MachineFee.RoundAs(0) != 0)
                    {
                        if (rateAdjust != null)
                        {
                            machineString = machineString + item.MachineFee + "*" + (rateAdjust.MachineRate / 100) + "*" + freightTax;
                        }
                        machineString = machineString + "+";
                    }
                }
                // Removes the single trailing "+" left by the loop.
                if (laborString != "")
                {
                    laborString = laborString.Remove(laborString.Length - 1);
                }
                if (stuffString != "")
                {
                    stuffString = stuffString.Remove(stuffString.Length - 1);
                }
                if (machineString != "")
                {
                    machineString = machineString.Remove(machineString.Length - 1);
                }

                OtherFeeEntity labourDepict = otherFeeItem.GetEnumerator().Find(p => p.Name == "人工费调整");
                if (null != labourDepict)
                {
                    labourDepict.FormularVisible = true;
                    // A Rate of 100 keeps the expression as is; any other rate wraps it, for
                    // example Rate 50 gives "(...)*0.5".
                    labourDepict.WeaveBase = labourDepict.Rate == 100 ? laborString : "(" + laborString + ')' + "*" + (labourDepict.Rate / 100);
                }

                OtherFeeEntity matmachineDepict = otherFeeItem.GetEnumerator().Find(p => p.Name == "材机调整");
                if (null != matmachineDepict)
                {
                    matmachineDepict.FormularVisible = true;
                    string s = stuffString.IsBlank()?machineString:stuffString + "+" + machineString;//考虑空值造成的符号多余问题
                    // When the machine part is empty, joining leaves a trailing "+", which is
                    // removed here.
                    if (!s.IsBlank() && s[s.Length - 1] == '+')
                        s = s.Remove(s.Length - 1);
                    matmachineDepict.WeaveBase = matmachineDepict.Rate == 100 ? s : "(" + s + ')' + "*" + (matmachineDepict.Rate / 100);
                }
                //工程编制年价差
                if (null != labourDepict && null != matmachineDepict)
                {
                    // The parent text joins the labour and material-machine texts and is set only
                    // when both sub-items exist; a blank labour text avoids a leading "+".
                    string S = labourDepict.WeaveBase.IsBlank() ? matmachineDepict.WeaveBase : labourDepict.WeaveBase+ "+" + matmachineDepict.WeaveBase;
                    otherFeeItem.WeaveBase = otherFeeItem.Rate == 100 ? S : "(" + S + ')' + "*" + (otherFeeItem.Rate / 100);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// 专项费用
    /// </summary>
    public class SpecialFeeCalculate : ICalculate
    {
        /// <summary>
        /// Project whose special-fee table is recalculated in place.
        /// </summary>
        private ProjectEntity m_project;

        /// <summary>
        /// 专项费用
        /// </summary>
        /// <param name="project">工程实体</param>
        public SpecialFeeCalculate(ProjectEntity project)
        {
            m_project = project;
        }
        #region [public methods]
        /// <summary>
        /// 计算所有
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]//线程安全
        public void Calculate()
        {
            // A project without a special-fee table is left untouched.
            if (null == m_project.SpecialFeeTable) return;
            if (m_project.SpecialFeeTable.FeeEntity.Children.Count == 0)
            {
                // With no children, the root unit price is zeroed, so the recursive step sets its
                // total to zero times its amount.
                m_project.SpecialFeeTable.FeeEntity.UnitPrice = 0;
            }
            this.Calculate(m_project.SpecialFeeTable.FeeEntity);
        }
        #endregion

        #region [private methods]
        /// <summary>
        /// Recursive roll-up: leaves get TotalPrice = UnitPrice × Amount, and parents sum their
        /// children. For example, children (10 × 3) and (5 × 2) give a parent UnitPrice of 40 and a
        /// TotalPrice of 40.
        /// </summary>
        private void Calculate(SpecialFeeEntity entity)
        {
            if (entity.Children.Count > 0)
            {
                // A parent's Amount is forced to 1 so that its own UnitPrice × Amount, used by its
                // parent, equals the rolled-up value.
                entity.Amount = 1;
                entity.UnitPrice = 0;
                entity.TotalPrice = 0;
                foreach (SpecialFeeEntity item in entity.Children)
                {
                    Calculate(item);
                    entity.UnitPrice = entity.UnitPrice + (item.UnitPrice * item.Amount);
                    entity.TotalPrice = entity.TotalPrice + item.TotalPrice;
                }
                return;
            }
            entity.TotalPrice = entity.UnitPrice * entity.Amount;
        }
        #endregion
    }
}
