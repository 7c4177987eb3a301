/*
 * Changes the code of an other-fee entity and updates every formula in the same tree that uses the
 * old code. The tree is found by walking Parent links to the root and taking the list the root's
 * GetEnumerator returns. Each Formula is split with FormulaUtil, matching tokens are swapped, and
 * the pieces are joined back. On any exception the error is logged and false is returned.
 */
using Base.BaseInterface;
using Base.BaseSetting;
using Model.FeeTableModel;
using System;
using System.Collections.Generic;

namespace Business.Command
{
    /// <summary>
    /// 修改代码
    /// </summary>
    public class ChangeOtherFeeCodeCommand : IChangeValueOperation
    {
        #region IChangeValueOperation 成员

        /// <summary>
        /// 修改代码
        /// </summary>
        /// <param name="entityData"></param>
        /// <param name="flag">没用到,可传空</param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool ChangeValue(object entityData, string flag, object value)
        {
            try
            {
                OtherFeeEntity oldCollectEntity = entityData as OtherFeeEntity;

                List<OtherFeeEntity> collectFeeList = GetOtherFeeList(oldCollectEntity);

                string oldCode = oldCollectEntity.Code;
                string newCode = value.ToString();

                foreach (var collectEntity in collectFeeList)
                {
                    string newFormula = "";
                    IList<string> stringside = FormulaUtil.SplitFormula(collectEntity.Formula);
                    foreach (string s in stringside)
                    {
                        // Matching is exact and whole-token, so with old code F1 a token F10 stays
                        // as it is.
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

                oldCollectEntity.Code = newCode;

                return true;
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
                return false;
            }
        }

        /// <summary>
        /// A null entity, for example when entityData is not an OtherFeeEntity, throws here, and
        /// ChangeValue catches it and returns false.
        /// </summary>
        private List<OtherFeeEntity> GetOtherFeeList(OtherFeeEntity entity)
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
