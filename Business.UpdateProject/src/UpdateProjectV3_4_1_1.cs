using System.Collections.Generic;
using System.Linq;
using Base.BaseData;
using Base.BaseSetting;
using Model.FeeTableModel;
using Model.ProjectModel;
using System;

namespace Business.UpdateProject
{
    /// <summary>
    /// 工程升级 V3.4.1.1
    /// 费用文件表达式调整
    /// 将不计税主材调整为不计税甲供主材
    /// </summary>
    public class UpdateProjectV3_4_1_1 : UpdateManager
    {
        protected override bool ExecuteCommonUpdate(ProjectEntity project)
        {
            try
            {
                // A project without collect-fee tables has nothing to rewrite, so the step counts
                // as successful.
                if (project == null || project.CollectFeeTable == null || project.CollectFeeTable.Values == null)
                {
                    return true;
                }

                foreach (FeeTableTemplate<CollectFeeEntity> item in project.CollectFeeTable.Values)
                {
                    CollectFeeEntity feeItem = item.FeeEntity;
                    // Entries are matched on either field, so an entry that mentions the term only
                    // in its explanation still gets its labels patched.
                    List<CollectFeeEntity> unmatched = feeItem.GetEnumerator().FindAll(p => (p.Formula.IndexOf("不计税主材") >= 0) || (p.FormulaExplain.IndexOf("不计税主材") >= 0));
                    for (int i = 0; i < unmatched.Count; i++)
                    {
                        // Splitting the formula into tokens lets separators be skipped, so only
                        // operand tokens are renamed.
                        IList<string> formulaList = FormulaUtil.SplitFormula(unmatched[i].Formula);
                        for (int j = 0; j < formulaList.Count; j ++)
                        {
                            if ( ! FormulaUtil.IsSeparator(formulaList[j]))
                            {
                                // The old term is a prefix of 不计税主材损耗, so a token 不计税主材损耗 already
                                // becomes 不计税甲供主材损耗 here.
                                formulaList[j] = formulaList[j].Replace("不计税主材", "不计税甲供主材");
                                formulaList[j] = formulaList[j].Replace("不计税主材损耗", "不计税甲供主材损耗");
                            }
                        }
                        // Separators stay in the token list, so joining with an empty string
                        // rebuilds the formula with only the renamed tokens changed.
                        string formula = string.Join("", formulaList);
                        // Formula is assigned only when the text actually changed.
                        if (formula != unmatched[i].Formula)
                        {
                            unmatched[i].Formula = formula;
                        }
                        // The colons keep these two labels apart: 不计税主材: does not occur inside
                        // 不计税主材损耗:, so each label form needs its own Replace.
                        unmatched[i].FormulaExplain = unmatched[i].FormulaExplain.Replace("不计税主材:", "不计税甲供主材:");
                        unmatched[i].FormulaExplain = unmatched[i].FormulaExplain.Replace("不计税主材损耗:", "不计税甲供主材损耗:");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and the step returns false. Entries rewritten before the
                // exception keep their changes.
                PopMessage.WriteLog(ex);
                return false;
            }
            return true;
        }

        protected override bool ExecuteBillVersionUpdate(ProjectEntity project)
        {
            return true;
        }

        protected override bool ExecuteRationVersionUpdate(ProjectEntity project)
        {
            return true;
        }

        protected override bool ExecuteImpMainVersionUpdate(ProjectEntity project)
        {
            return true;
        }

        public override string Version
        {
            get { return m_version; }
        }
        private string m_version = "3.4.1.1";
    }
}
