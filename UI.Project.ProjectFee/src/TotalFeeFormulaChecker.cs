/*
 * Checks formulas in the total budget table, where every cell formula is identified by its entity
 * code plus a column key. The shared variable object is the TotalFeeTemplateVariable, which also
 * supplies the root entity returned by GetTotalFeeRoot. The unknown-variable and loop overrides
 * check the full total-fee formula list together with the formula currently being edited.
 */
using System.Collections.Generic;
using Base.BaseData;
using UI.Project.ProjectFee.FormulaCheck;

namespace UI.Project.ProjectFee
{
    /// <summary>
    /// 预算费用汇总表公式检查器
    /// </summary>
    public class TotalFeeFormulaChecker : FormulaChecker
    {
        private TotalFeeTemplateVariable totalFeeTemplateVariable = new TotalFeeTemplateVariable();

        protected override UI.Project.ProjectFee.FormulaCheck.TemplateVariable GetCommonVariableObject()
        {
            return totalFeeTemplateVariable;
        }

        public Model.FeeTableModel.TotalFeeEntity GetTotalFeeRoot()
        {
            return totalFeeTemplateVariable.TotalFeeRoot;
        }

        public FormulaChecker.ErrorType Check(Model.FeeTableModel.TotalFeeEntity totalFeeEntity, string colKey, string newFormula)
        {
            FormulaInfo formulaInfo = new FormulaInfo();
            formulaInfo.Formula = newFormula;
            // A formula for code "X" in column "Y" is named "X.Y", so the same entity can hold
            // separate formulas per column.
            formulaInfo.FormulaName = totalFeeEntity.Code + "." + colKey;
            return CheckSingle(formulaInfo);
        }

        protected override bool CheckUnknowVariable()
        {
            HashSet<string> allcode = m_commonVariable.GetTotalFeeAllCodeList();
            List<FormulaInfo> formulaInfoList = m_commonVariable.GetTotalFeeFormulaList(this.EditFormulaInfo);

            return CheckUnknowVariable(allcode, formulaInfoList);
        }

        protected override bool CheckLoop()
        {
            List<FormulaInfo> formulaInfoList = m_commonVariable.GetTotalFeeFormulaList(this.EditFormulaInfo);

            // Returns true in every case; cycles are only recorded in m_loopDictionary.
            m_loopDictionary = LoopCheck.CheckLoop(formulaInfoList);

            return true;
        }
    }
}
