/*
 * Renames the code of a total-fee entry and rewrites every formula in its fee tree that refers to
 * the old code. ChangeValue climbs to the root entry and takes the list the root returns from
 * GetEnumerator. It runs each of the fourteen formula properties of each listed entry through
 * GetNewFormulaFormula before assigning the new code. Any exception, including one from a null
 * value, makes it return false instead of throwing.
 */
using System;
using System.Collections.Generic;
using Base.BaseInterface;
using Model.FeeTableModel;
using Model.ProjectModel;
using Base.BaseSetting;

namespace Business.Command
{
    /// <summary>
    /// 修改费用表的编码，并更新引用该编码的公式
    /// </summary>
    public class ChangeTotalFeeCommand : IChangeValueOperation
    {
        #region IChangeValueOperation 成员

        public bool ChangeValue(object entityData, string flag, object value)
        {
            try
            {
                //修改费用表的编码
                TotalFeeEntity fee = entityData as TotalFeeEntity;
                List<TotalFeeEntity> feeList = GetTotalFeeList(fee);
                // The old code is read before the loop, because references are found by matching
                // it and fee.Code is only overwritten afterwards.
                string oldCode = fee.Code;
                string newCode = value.ToString();
                foreach (TotalFeeEntity f in feeList)
                {
                    f.MainProjectFeeFormula = GetNewFormulaFormula(f.MainProjectFeeFormula, oldCode, newCode);
                    f.FittingsFeeFormula = GetNewFormulaFormula(f.FittingsFeeFormula, oldCode, newCode);
                    f.BackOutFeeFormula = GetNewFormulaFormula(f.BackOutFeeFormula, oldCode, newCode);
                    f.BuildProjectFeeFormula = GetNewFormulaFormula(f.BuildProjectFeeFormula, oldCode, newCode);
                    f.InstallProjectFeeFormula = GetNewFormulaFormula(f.InstallProjectFeeFormula, oldCode, newCode);
                    f.EquipmentBuyFeeFormula = GetNewFormulaFormula(f.EquipmentBuyFeeFormula, oldCode, newCode);
                    f.OtherFeeFormula = GetNewFormulaFormula(f.OtherFeeFormula, oldCode, newCode);
                    f.EspecialFeeFormula = GetNewFormulaFormula(f.EspecialFeeFormula, oldCode, newCode);
                    f.ConstructFeeFormula = GetNewFormulaFormula(f.ConstructFeeFormula, oldCode, newCode);
                    f.MaterialEquipmentFeeFormula = GetNewFormulaFormula(f.MaterialEquipmentFeeFormula, oldCode, newCode);

                    f.AmountFormula = GetNewFormulaFormula(f.AmountFormula, oldCode, newCode);
                    f.UnitInvestFormula = GetNewFormulaFormula(f.UnitInvestFormula, oldCode, newCode);
                    f.StaticPercentFormula = GetNewFormulaFormula(f.StaticPercentFormula, oldCode, newCode);
                    f.TotalPriceFormula = GetNewFormulaFormula(f.TotalPriceFormula, oldCode, newCode);
                }

                fee.Code = newCode;
                return true;
            }
            catch
            {
                return false;
            }
        }
        private string GetNewFormulaFormula(string oldFormula, string oldCode, string newCode)
        {
            string newFormula = "";
            // The formula is split into tokens and rebuilt by joining them with nothing in
            // between, so the output keeps only what SplitFormula puts into the tokens.
            IList<string> items = FormulaUtil.SplitFormula(oldFormula);
            foreach (string s in items)
            {
                // A token counts as a reference only when it starts with the code followed by a
                // dot. With old code "A" and new code "C", "A.B" becomes "C.B", while "AB.x" stays
                // as it is.
                if (s.StartsWith(oldCode + "."))
                {
                    newFormula += s.Replace(oldCode + ".", newCode + ".");
                }
                else
                {
                    newFormula += s;
                }
            }
            return newFormula;
        }

        private List<TotalFeeEntity> GetTotalFeeList(TotalFeeEntity entity)
        {
            // Climbs through Parent links until it reaches the entry that has none.
            while (entity.Parent != null)
            {
                entity = entity.Parent;
            }
            return entity.GetEnumerator();
        }
        #endregion
    }
}
