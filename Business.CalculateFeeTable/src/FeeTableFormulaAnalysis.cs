/*
 * Static checks for fee formulas written with + - * / and parentheses. CheckFormulaValidity tests
 * where operators sit around brackets, whether brackets balance, and whether any operand is empty.
 * The two GetIllegalPatameter overloads split a formula into operand tokens and return those that
 * are neither numbers below 10^15 nor found in the given name lists; the longer overload also
 * accepts catalog parameter names.
 */
namespace Business.CalculateFeeTable
{
    using Base.BaseSetting;
    using Base.BaseData.CymerioException;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Model.ProjectModel;
    using Model.FeeTableModel;
    using Base.BaseData;
    using Base;
    using IniClass;
   

    /// <summary>
    /// 取费公式分析
    /// </summary>
    public static class FeeTableFormulaAnalysis
    {
        #region [public methods]
        /// <summary>
        /// 检查计算公式的语法正确性
        /// </summary>
        /// <param name="formula">公式串</param>
        /// <returns>True：语法正确，否则：语法错误</returns>
        public static bool CheckFormulaValidity(string formula)
        {
            // An empty formula counts as valid.
            if (formula == "") return true;
            #region 括号或运算符错误检查：
            // An operator right after "(" or right before ")" is rejected, for example "(+A)" or
            // "(A*)"; this also rejects a sign such as "(-1)".
            if (formula.Contains("(+")) return false;
            if (formula.Contains("(-")) return false;
            if (formula.Contains("(*")) return false;
            if (formula.Contains("(/")) return false;
            if (formula.Contains("+)")) return false;
            if (formula.Contains("-)")) return false;
            if (formula.Contains("*)")) return false;
            if (formula.Contains("/)")) return false;
            #endregion
            #region 左右括号匹配检查：
            char[] pars = formula.ToCharArray();
            int left = 0;
            int right = 0;
            // The loop variable is a character position.
            for (int level = 0; level < pars.Length; level++)
            {
                char c = pars[level];
                if (c.Equals('('))
                {
                    // A "(" that is not first must follow an operator, so "A(B)" fails. A ")" that
                    // is not last must be followed by one, so "(A)B" fails. Adjacent brackets such
                    // as "((" fail as well.
                    if (level != 0)
                    {
                        if (!pars[level - 1].Equals('+') && !pars[level - 1].Equals('-') && !pars[level - 1].Equals('*') && !pars[level - 1].Equals('/'))
                        {
                            return false;
                        }
                    }
                    left++;

                }
                if (c.Equals(')'))
                {
                    if (level != pars.Length - 1)
                    {
                        if (!pars[level + 1].Equals('+') && !pars[level + 1].Equals('-') && !pars[level + 1].Equals('*') && !pars[level + 1].Equals('/'))
                        {
                            return false;
                        }
                    }
                    right++;
                    // A ")" with no open "(" before it fails at once; surplus "(" is caught
                    // after the loop by comparing left with right.
                    if (right > left)
                    {
                        return false;
                    }
                }
            }
            if (left != right)
            {
                return false;
            }
            #endregion
            #region 是否符合所有公式不能为空的条件
            // Brackets are dropped and every operator is mapped to "+" before splitting. A single
            // token is always valid; otherwise an empty piece means adjacent, leading or trailing
            // operators, as in "A+*B" or "A+".
            string[] values = formula.Replace("(", "").Replace(")", "").Replace("-","+").Replace("/","+").Replace("*","+").Split("+".ToCharArray());
            if (values.Length == 1)
                return true;
            else
            {
                foreach (string var in values)
                {
                    if (var == "") return false;
                }
            }
            #endregion

            return true;
        }

        /// <summary>
        /// 检查计算公式中的参数是否为数值（如果不是数值，则不是系统参数、工程参数，也不是其它变量）
        /// </summary>
        /// <param name="catalogParameterList">工程参数列表</param>
        /// <param name="codeList">同表变量列表</param>
        /// <param name="systemParameter">系统参数</param>
        /// <param name="formula">计算公式</param>
        /// <returns>变量列表</returns>
        public static List<string> GetIllegalPatameter(List<string> catalogParameterList, List<string> codeList, List<string> systemParameter, string formula)
        {
            List<string> illegalPara = new List<string>();
            // Same tokenizing as the validity check; empty pieces, such as from "A++B", are
            // skipped rather than reported.
            string[] values = formula.Replace("(", "").Replace(")", "").Replace("-", "+").Replace("/", "+").Replace("*", "+").Split("+".ToCharArray());
            foreach (string value in values)
            {
                if (value == "") continue;
                // A token is accepted as a number, same-table code, system parameter or catalog
                // parameter, in that order. Any other token is added each time it occurs, so
                // duplicates can appear.
                if (value.IsNumeric() && CommonFunctions.ToDecimal(value) < 1000000000000000) continue;
                if (codeList.Contains(value)) continue;
                if (systemParameter.Contains(value)) continue;
                if (catalogParameterList.Contains(value)) continue;
                illegalPara.Add(value);
            }
            return illegalPara;
        }

        /// <summary>
        ///检查计算公式中的参数是否为数值（如果不是数值，则不是系统参数、工程参数，也不是其它变量）
        /// </summary>
        /// <param name="codeList">同表变量列表</param>
        /// <param name="systemParameter">系统参数</param>
        /// <param name="formula">计算公式</param>
        /// <returns>变量列表</returns>
        public static List<string> GetIllegalPatameter(List<string> codeList, List<string> systemParameter, string formula)
        {
            List<string> illegalPara = new List<string>();
            // Same tokenizing and acceptance as the overload above, but with no catalog parameter
            // list.
            string[] values = formula.Replace("(", "").Replace(")", "").Replace("-", "+").Replace("/", "+").Replace("*", "+").Split("+".ToCharArray());
            foreach (string value in values)
            {
                if (value == "") continue;
                if (value.IsNumeric() && CommonFunctions.ToDecimal(value) < 1000000000000000) continue;
                if (codeList.Contains(value)) continue;
                if (systemParameter.Contains(value)) continue;
                illegalPara.Add(value);
            }
            return illegalPara;
        }

       
	#endregion
       
    }
}
