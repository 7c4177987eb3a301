/*
 * Renames the code of a fee entry and rewrites every formula in its tree that uses the old code.
 * ChangeValue climbs to the root and takes the list of entries the root yields. It splits each
 * formula into tokens with FormulaUtil.SplitFormula and swaps any token equal to the old code for
 * the new one. Then it joins the tokens again and sets the new code on the entry. Any exception is
 * logged and reported as false.
 */
using System;
using Base.BaseInterface;
using Model.ProjectModel;
using DefineEnum = Base.BaseData.DefineEnum;
using Model.FeeTableModel;
using System.Collections.Generic;
using Base.BaseSetting;

namespace Business.Command
{
    public class ChangeCollectFeeCommand : IChangeValueOperation
    {
        #region IChangeValueOperation 成员
        public bool ChangeValue(object entityData, string flag, object value)
        {
            try
            {
                var entity = entityData as CollectFeeEntity;
                List<CollectFeeEntity> entityList = GetCollectFeeList(entity);
                string oldCode = entity.Code;
                string newCode = value.ToString();//新的代号.
                foreach (var item in entityList)
                {
                    string formula = "";
                    // The formula is rebuilt one token at a time, so the result is every token
                    // joined in its original order.
                    IList<string> indexs = FormulaUtil.SplitFormula(item.Formula);
                    foreach (var i in indexs)
                    {
                        // Only whole tokens are compared, so a token that just contains the old
                        // code as part of a longer code is kept as it is.
                        if (i == oldCode)
                        {
                            formula += newCode;
                        }
                        else
                        {
                            formula += i;
                        }

                    }
                    //传递取费以计算
                    item.Formula = formula;
                }
                // The entry's own code changes only after every formula has been rewritten.
                entity.Code = newCode;
                return true;
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
                return false;
            }

        }
        /// <summary>
        /// 获取取费的兄弟节点.
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private List<CollectFeeEntity> GetCollectFeeList(CollectFeeEntity entity)
        {
            // This walks all the way to the root, so the list covers the whole tree and not just
            // the direct siblings.
            while (null != entity.Parent)
            {
                entity = entity.Parent;
            }
            return entity.GetEnumerator();
        }
        #endregion
    }
}
