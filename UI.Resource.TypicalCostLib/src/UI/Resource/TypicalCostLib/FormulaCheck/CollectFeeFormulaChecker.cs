/*
 * Checks a new formula for one fee record against the fee table selected with ChangeTable. Check
 * wraps the formula in a FormulaInfo named after the record's code and passes it to CheckSingle.
 * The base checker then calls the two overrides, which look up that table's codes and formulas
 * from m_commonVariable. Because of this, ChangeTable must be called before Check.
 */
using Base.BaseData;
using Model.ResourceModel;

namespace UI.Resource.TypicalCostLib.FormulaCheck
{
    /// <summary>
    /// 典型造价库取费表公式检查器
    /// </summary>
    public class CollectFeeFormulaChecker : FormulaChecker
    {
        /// <summary>
        /// 当前取费表(SpecialityType 名称)
        /// </summary>
        private string m_tableName = "";

        /// <summary>
        /// 切换检查的取费表; null 时保持原表
        /// </summary>
        public void ChangeTable(string tableName)
        {
            if (tableName != null)
            {
                m_tableName = tableName;
            }
        }

        /// <summary>
        /// 检查一条取费记录的新公式
        /// </summary>
        public ErrorType Check(LibCollectFeeEntity collectFeeEntity, string newFormula)
        {
            FormulaInfo formulaInfo = new FormulaInfo();
            formulaInfo.Formula = newFormula;
            // The record's Code is used as the formula name, so loop and variable checks identify
            // the formula by that code.
            formulaInfo.FormulaName = collectFeeEntity.Code;
            return CheckSingle(formulaInfo);
        }

        protected override bool CheckUnknowVariable()
        {
            // Variables are checked against every fee code of the current table, together with
            // that table's formulas, with EditFormulaInfo passed along.
            return CheckUnknowVariable(m_commonVariable.GetCollectFeeAllCodeList(m_tableName),
                m_commonVariable.GetFeeCollectFormulaList(m_tableName, EditFormulaInfo));
        }

        protected override bool CheckLoop()
        {
            // Always returns true; any cycles found are only recorded in m_loopDictionary.
            m_loopDictionary = LoopCheck.CheckLoop(m_commonVariable.GetFeeCollectFormulaList(m_tableName, EditFormulaInfo));
            return true;
        }
    }
}
