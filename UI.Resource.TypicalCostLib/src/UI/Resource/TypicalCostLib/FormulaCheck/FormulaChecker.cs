/*
 * Validates formulas and gathers the names of failing formulas into three collections: invalid
 * formulas, formulas with unknown variables, and loop entries. Check and CheckSingle clear those
 * collections and then call two virtual hooks, one for unknown variables and one for loops. In
 * this class both hooks do nothing, so derived classes supply the real checks and can reuse the
 * protected list-based helper. Init must run first to build the CommonVar variable set from a
 * library manager.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Base.BaseSetting;
using Base.BaseData;
using Model.CommonModel;
using Model.ResourceModel;

namespace UI.Resource.TypicalCostLib.FormulaCheck
{
    /// <summary>
    /// 公式检查器
    /// </summary>
    public class FormulaChecker
    {
        /// <summary>
        /// CheckSingle reports only one value, tested in this order: invalid, then unknown
        /// variable, then loop.
        /// </summary>
        public enum ErrorType
        {
            NoError,//没有错误
            UnknownVar,//未知变量
            InvalidFormula,//无效的计算公式
            LoopFormula//循环引用
        }

        /// <summary>
        /// CheckSingle looks up its keys by FormulaName. Only derived classes fill it.
        /// </summary>
        protected Dictionary<string, List<string>> m_loopDictionary = new Dictionary<string, List<string>>();
        public Dictionary<string, List<string>> LoopDictionary
        {
            get { return m_loopDictionary; }
        }

        protected List<string> m_unknowVariableList = new List<string>();
        public List<string> UnknowVariableList
        {
            get { return m_unknowVariableList; }
        }

        protected List<string> m_invalidFormulaList = new List<string>();
        public List<string> InvalidFormulaList
        {
            get { return m_invalidFormulaList; }
        }

        protected CommonVariable m_commonVariable;
        public CommonVariable CommonVar
        {
            get { return m_commonVariable; }
        }

        /// <summary>
        /// This one calculator is reused for every formula, so variable values set on it during one
        /// check remain for the next.
        /// </summary>
        protected NetCalculator Calculator = new NetCalculator();
        protected LoopChecker LoopCheck = new LoopChecker();
        /// <summary>
        /// Holds the formula passed to CheckSingle while its checks run. Check resets it to null.
        /// </summary>
        public FormulaInfo EditFormulaInfo = null;

        public FormulaChecker()
        {
        }



        public void Init(StandardDesignLibManager libManager)
        {
            TypicalCostVariable commonVariable = new TypicalCostVariable();
            commonVariable.Init(libManager);
            m_commonVariable = commonVariable;
        }

        //作用：　　完全检查公式的正确性：返回true表明正确，返回False表明有错误；
        public bool Check()
        {
            EditFormulaInfo = null;

            //清除验证结果
            m_invalidFormulaList.Clear();
            m_unknowVariableList.Clear();
            m_loopDictionary.Clear();

            //检查未知变量
            CheckUnknowVariable();
            //检查循环引用
            CheckLoop();
            // True only when all three result collections are empty. With the base hooks, which
            // add nothing, this is always true.
            return ((0 == m_invalidFormulaList.Count)
                && (0 == m_unknowVariableList.Count)
                && (0 == m_loopDictionary.Count));
        }

        /// <summary>
        /// 检查某个公式
        /// </summary>
        /// <param name="editFormulaInfo"></param>
        /// <returns></returns>
        protected ErrorType CheckSingle(FormulaInfo editFormulaInfo)
        {
            EditFormulaInfo = editFormulaInfo;

            //清除验证结果
            m_invalidFormulaList.Clear();
            m_unknowVariableList.Clear();
            m_loopDictionary.Clear();

            //检查未知变量
            CheckUnknowVariable();
            //检查循环引用
            CheckLoop();

            // A null argument yields NoError even if the full run recorded errors, which remain in
            // the lists.
            if (editFormulaInfo != null)
            {
                if (m_invalidFormulaList.Contains(EditFormulaInfo.FormulaName))
                {
                    return ErrorType.InvalidFormula;
                }
                else if (m_unknowVariableList.Contains(EditFormulaInfo.FormulaName))
                {
                    return ErrorType.UnknownVar;
                }
                else if (m_loopDictionary.ContainsKey(EditFormulaInfo.FormulaName))
                {
                    return ErrorType.LoopFormula;
                }
            }

            return ErrorType.NoError;
        }

        protected bool CheckUnknowVariable(HashSet<string> codeSet, List<FormulaInfo> formulaInfoList)
        {
            double calcResult = 0;
            foreach (FormulaInfo formulaInfo in formulaInfoList)
            {
                // Blank or whitespace formulas are normalized to "" and skipped, so they count as
                // neither invalid nor unknown.
                if (formulaInfo.Formula.Trim() == "")//如果公式为空
                {
                    formulaInfo.Formula = "";
                    continue;
                }
                calcResult = 0;//初始计算结果为0
                if (Calculator.Calculate(formulaInfo.Formula))
                {
                    int iLast = 0;
                    // Variable indexes on the calculator are 1-based. A formula's name is added at
                    // most once, at its first variable that is not in codeSet.
                    for (iLast = 0; iLast < Calculator.GetVariableCount(); iLast++)
                    {
                        string varName = Calculator.GetVariableName(iLast + 1);//获取变量名
                        if (!codeSet.Contains(varName))//如果这个变量不在公式代码里
                        {
                            m_unknowVariableList.Add(formulaInfo.FormulaName);
                            break;
                        }
                    }
                    for (iLast = 0; iLast < Calculator.GetVariableCount(); iLast++)
                    {
                        string varName = Calculator.GetVariableName(iLast + 1);
                        // Every variable is set to 1 so the analyse pass can evaluate the formula.
                        // A failing evaluation marks it invalid, and a formula can then appear in
                        // both lists.
                        Calculator.SetVariableValue(varName, 1);//设置变量为1
                    }
                    if (!Calculator.Calculate(formulaInfo.Formula, ref calcResult, NetCalculator.KgCalcStyleEnum.eCalculateAnalyse))//如果计算失败
                    {
                        m_invalidFormulaList.Add(formulaInfo.FormulaName);
                    }

                    decimal v = 0;
                    decimal.TryParse(formulaInfo.Formula, out v);

                    // A formula that is just a negative number, such as "-5", parses back to the
                    // same text and is marked invalid. For non-numeric text the parse leaves 0,
                    // which never passes the sign test.
                    if (v.ToString() == formulaInfo.Formula && v < 0)
                    {
                        m_invalidFormulaList.Add(formulaInfo.FormulaName);
                    }
                }
                else
                {
                    m_invalidFormulaList.Add(formulaInfo.FormulaName);
                }
            }
            // Always returns true; the results are carried only by the lists.
            return true;

        }

        /// <summary>
        /// The returned bool is ignored by Check and CheckSingle. Overrides report through the
        /// result collections.
        /// </summary>
        protected virtual bool CheckUnknowVariable()
        {
            return false;
        }

        protected virtual bool CheckLoop()
        {
            return false;
        }
    }
}
