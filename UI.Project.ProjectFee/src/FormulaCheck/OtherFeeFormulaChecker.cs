/*
 * Validates a new formula for an other-fee entry: Check wraps the formula, with the entry's code
 * as its name, and passes it to the inherited CheckSingle, while the overrides supply the
 * other-fee variable object, the set of known codes and the formula lists used by the
 * unknown-variable and loop checks.
 */
using System.Windows.Forms;

namespace UI.Project.ProjectFee.FormulaCheck {

    /// <summary>
    /// 其他费用的表达式的检测类
    /// </summary>
    public class OtherFeeFormulaChecker : FormulaChecker {

        /// <summary>
        /// Single instance per checker, returned by GetCommonVariableObject and also the source of
        /// the root fee.
        /// </summary>
        private OtherFeeTemplateVariable otherFeeTemplateVariable=new OtherFeeTemplateVariable();

        /// <summary>
        /// 获取本表所有的公式列表
        /// </summary>
        /// <returns></returns>
        protected override TemplateVariable GetCommonVariableObject() {
            return otherFeeTemplateVariable;
        }
        /// <summary>
        /// 得到根节点的费用
        /// </summary>
        /// <returns></returns>
        public Model.FeeTableModel.OtherFeeEntity GetOtherFeeRoot() {
            return otherFeeTemplateVariable.OtherFeeRoot;
        }
        /// <summary>
        /// 检测表达式是否正确
        /// </summary>
        /// <param name="otherFeeEntity"></param>
        /// <param name="newFormula"></param>
        /// <returns></returns>
        public ErrorType Check(Model.FeeTableModel.OtherFeeEntity otherFeeEntity, string newFormula) {
            Base.BaseData.FormulaInfo formulaInfo = new Base.BaseData.FormulaInfo();
            formulaInfo.Formula = newFormula;
            // The entry's code, not a display name, identifies the formula being checked.
            formulaInfo.FormulaName = otherFeeEntity.Code;
            return CheckSingle(formulaInfo);
        }
        protected override bool CheckUnknowVariable() {
            // Known other-fee codes that formula references are checked against.
            System.Collections.Generic.HashSet<string> variableList = m_commonVariable.GetOhterFeeAllCodeList();
            System.Collections.Generic.List<Base.BaseData.FormulaInfo> checkFormulaInfoList = m_commonVariable.GetOtherFeeFormulaList(EditFormulaInfo);
            return CheckUnknowVariable(variableList, checkFormulaInfoList);
        }

        protected override bool CheckLoop() {
            System.Collections.Generic.List<Base.BaseData.FormulaInfo> checkFormulaInfoList = m_commonVariable.GetOtherFeeFormulaList(EditFormulaInfo);
            // The loop result is kept in m_loopDictionary, and the method returns true whatever
            // that result holds.
            m_loopDictionary =LoopCheck.CheckLoop(checkFormulaInfoList);
            return true;
        }
    }
}
