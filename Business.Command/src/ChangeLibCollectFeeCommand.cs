/*
 * Renames the code of a collect-fee entity and rewrites every formula in its tree that refers to
 * the old code. ChangeValue climbs to the root and takes the list the root returns from
 * GetEnumerator. It rebuilds each member's Formula token by token, and only then sets the new code
 * on the edited entity. Any exception is logged through PopMessage and reported as false.
 */
using Base.BaseInterface;
using System;
using System.Collections.Generic;
using Model.ResourceModel;
using Base.BaseSetting;

namespace Business.Command
{
    /// <summary>
    /// 修改采摘公式关联费用公式
    /// </summary>
    public class ChangeLibCollectFeeCommand : IChangeValueOperation
    {
        #region IChangeValueOperation 成员

        /// <summary>
        /// 修改采摘公式关联费用公式
        /// </summary>
        /// <param name="entityData"></param>
        /// <param name="flag">没用到,可传空</param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool ChangeValue(object entityData, string flag, object value)
        {
            try
            {
                LibCollectFeeEntity oldCollectEntity = entityData as LibCollectFeeEntity;

                List<LibCollectFeeEntity> collectFeeList = GetCollectFeeList(oldCollectEntity);

                string oldCode = oldCollectEntity.Code;
                string newCode = value.ToString();

                foreach (var collectEntity in collectFeeList)
                {
                    // Only whole tokens equal to the old code are replaced; if SplitFormula yields
                    // A, +, AB and the code changes from A to C, the formula becomes C+AB.
                    string newFormula = "";
                    IList<string> stringside = FormulaUtil.SplitFormula(collectEntity.Formula);
                    foreach (string s in stringside)
                    {
                        if (s == oldCode)
                        {
                            newFormula += newCode;
                        }
                        else
                        {
                            newFormula += s;
                        }
                    }


                    collectEntity.Formula = newFormula;
                }

                // The code is set only after all formulas are rewritten; an exception part way
                // leaves the earlier formulas already changed.
                oldCollectEntity.Code = newCode;

                return true;
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
                return false;
            }
        }

        private List<LibCollectFeeEntity> GetCollectFeeList(LibCollectFeeEntity entity)
        {
            while (entity.Parent != null)
            {
                entity = entity.Parent;
            }

            return entity.GetEnumerator();
        }

        #endregion
    }
}
