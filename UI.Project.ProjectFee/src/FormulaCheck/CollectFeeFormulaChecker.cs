/*
 * Checks formulas in the budget fee summary tables, with each check limited to the table chosen
 * through ChangeTable. Check wraps a formula under an entity's Code and passes it to the base
 * CheckSingle. The unknown-variable and loop overrides read their code set and formula list for
 * m_tableName from the shared variable object. GetFormulaExplain builds a remark text for the
 * variables a formula uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base.BaseData;
using Base.BaseSetting;
using Model.FeeTableModel;

namespace UI.Project.ProjectFee.FormulaCheck
{
    /// <summary>
    /// 预算费用汇总表公式检查器
    /// </summary>
    public class CollectFeeFormulaChecker : FormulaChecker
    {
        /// <summary>
        /// This object is the one returned by GetCommonVariableObject, and it also supplies the
        /// root entity given out by GetCollectFeeRoot.
        /// </summary>
        private CollectFeeTemplateVariable collectFeeTemplateVariable = new CollectFeeTemplateVariable();
        private string m_tableName = "";

        protected override TemplateVariable GetCommonVariableObject()
        {
            return collectFeeTemplateVariable;
        }

        public CollectFeeEntity GetCollectFeeRoot()
        {
            return collectFeeTemplateVariable.CollectFeeRoot;
        }

        public void ChangeTable(string tableName)
        {
            // A null name is ignored, so the previously selected table stays in effect.
            if (tableName != null)
            {
                m_tableName = tableName;
            }
        }

        public FormulaChecker.ErrorType Check(CollectFeeEntity collectFeeEntity, string newFormula)
        {
            FormulaInfo formulaInfo = new FormulaInfo();
            formulaInfo.Formula = newFormula;
            formulaInfo.FormulaName = collectFeeEntity.Code;
            return base.CheckSingle(formulaInfo);
        }

        protected override bool CheckUnknowVariable()
        {
            HashSet<string> allcode = m_commonVariable.GetCollectFeeAllCodeList(this.m_tableName);
            List<FormulaInfo> formulaInfoList = m_commonVariable.GetFeeCollectFormulaList(this.m_tableName, this.EditFormulaInfo);

            return CheckUnknowVariable(allcode, formulaInfoList);
        }

        protected override bool CheckLoop()
        {
            List<FormulaInfo> formulaInfoList = m_commonVariable.GetFeeCollectFormulaList(this.m_tableName, this.EditFormulaInfo);

            // Returns true in every case; any cycles that are found are only recorded in
            // m_loopDictionary.
            m_loopDictionary = LoopCheck.CheckLoop(formulaInfoList);

            return true;
        }

        public string GetFormulaExplain(string formula)
        {
            // Parentheses are removed and the text is split on the four operators, so "(A+B)*C"
            // gives the tokens A, B and C; numeric tokens stay in the list but match no variable.
            formula = formula.Replace("(", "").Replace(")", "");
            string[] varTemp = formula.Split(new char[] { '+', '-', '*', '/' });
            Array.Sort(varTemp);

            List<FormulaInfo> cvList = m_commonVariable.GetSubssectionProjectVariableCodeList().OrderBy(p => p.FormulaName).ToList();

            string explain = "";

            int varInd = 0, cvListInd = 0;
            // Walks both sorted lists together like a sorted merge: the smaller side advances, and
            // on a match both sides advance. A variable repeated in the formula is matched only
            // once, because its second copy is compared with the next variable.
            while (varInd < varTemp.Length && cvListInd < cvList.Count)
            {
                string tempStr = varTemp[varInd];
                FormulaInfo cv = cvList[cvListInd];
                int cmpInd = tempStr.CompareTo(cv.FormulaName);
                if (cmpInd < 0)
                {
                    ++varInd;
                }
                else if (cmpInd > 0)
                {
                    ++cvListInd;
                }
                else
                {
                    if (cv.Remark.IsNotBlank())
                    {
                        explain += cv.FormulaName + ":" + cv.Remark + ",";
                    }

                    ++varInd;
                    ++cvListInd;
                }
            }

            // Each match with a non-blank remark adds "name:remark,", so the trailing comma is
            // trimmed, e.g. "A:x,B:y".
            return explain.TrimEnd(new char[] { ',' });
        }
    }
}
