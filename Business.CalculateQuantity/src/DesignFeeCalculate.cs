/*
 * Computes a project's design fee by walking the build and install quantity catalog trees twice.
 * The first walk adds the costs of leaves whose fee flags are set into NoumenoDesignFee. The
 * second adds the costs of leaves whose ratio flags are set into NoumenoRatioFee. Each total then
 * adds its user-defined part. The ratio total and the fixed table go to
 * FormulaUtil.CalculateInterpolation to give DesignRatio, which scales the fee total into
 * DesignFee and DesignTotalFee, all written back onto m_project.DesignFee.
 */
using Model.ProjectModel;
using Model.FeeTableModel;
using Base.BaseSetting;
using Base.BaseInterface;
using Base.BaseData;
using static Base.BaseData.DefineEnum;

namespace Business.CalculateQuantity
{
    /// <summary>
    /// 设计费计算
    /// </summary>
    public class DesignFeeCalculate : ICalculate
    {
        private ProjectEntity m_project;

        /// <summary>
        /// Breakpoint table passed to the interpolation: the first column rises row by row and the
        /// second falls. Being internal, other code in the assembly can replace it after
        /// construction, and Calculate uses whatever table is there.
        /// </summary>
        internal decimal[,] InterpolationData;

        public DesignFeeCalculate(ProjectEntity project)
        {
            decimal[,] interpolationData = new decimal[5, 2]
            {
                { 200000M,8M },
                { 500000M,6.5M },
                { 1000000M,5.5M },
                { 3000000M,4M },
                { 10000000M,3.2M }
            };
            InterpolationData = interpolationData;

            m_project = project;
        }

        public void Calculate()
        {
            // Decimal places used for DesignFee and DesignTotalFee; DesignRatio is always rounded
            // to 2 places instead.
            int digit = ProjectExtend.GetOtherFeeTableDigit(m_project);
            DesignFeeEntity designFee = m_project.DesignFee;
            //设计第一个系数
            designFee.NoumenoDesignFee = 0;
            // The walkers only add with +=, so the reset just above must come first or a repeated
            // Calculate would double the total.
            CalculateNoumenoDesignFee(m_project.BuildQuantityTable, designFee);
            CalculateNoumenoDesignFee(m_project.InstallQuantityTable, designFee);
            designFee.TotalDesignFee = designFee.NoumenoDesignFee + designFee.UserDefinedDesignFee;

            //设计第二个系数
            designFee.NoumenoRatioFee = 0;
            CalculateNoumenoRatioFee(m_project.BuildQuantityTable, designFee);
            CalculateNoumenoRatioFee(m_project.InstallQuantityTable, designFee);
            designFee.TotalRatioFee = designFee.NoumenoRatioFee + designFee.UserDefinedRatioFee;

            // TotalRatioFee includes UserDefinedRatioFee, so both ratio walks and the total must
            // be done before this lookup.
            designFee.DesignRatio = FormulaUtil.CalculateInterpolation(InterpolationData, designFee.TotalRatioFee).RoundAs(2);

            // DesignRatio is a percentage, hence the division by 100; e.g. TotalDesignFee
            // 1,000,000 with DesignRatio 5.5 and DesignRatioModulus 1 gives 55,000.
            designFee.DesignFee = (designFee.TotalDesignFee * designFee.DesignRatio / 100 * designFee.DesignRatioModulus).RoundAs(digit);

            designFee.DesignTotalFee = (designFee.DesignFee + designFee.DesignAdjustFee).RoundAs(digit);
        }

        /// <summary>
        /// Only leaf catalogs add anything; inner catalogs just recurse into Children. For a
        /// COMMUNICATION leaf, IsInstallCalculateFee alone decides whether both TotalPrice and
        /// EquipmentFee are added, and IsEquipmentCalculateFee is ignored. Other leaves use each
        /// flag for its own amount. RationDiffTaxFee follows its own flag for every speciality.
        /// </summary>
        private void CalculateNoumenoDesignFee(CatalogEntity catalog, DesignFeeEntity desginFee)
        {
            if (catalog.IsLastCatalog())
            {
                if (catalog.SpecialityType == SpecialityType.COMMUNICATION)
                {
                    if (catalog.IsInstallCalculateFee)
                    {
                        desginFee.NoumenoDesignFee += catalog.TotalPrice;
                        desginFee.NoumenoDesignFee += catalog.EquipmentFee;
                    }
                }
                else
                {
                    if (catalog.IsInstallCalculateFee)
                    {
                        desginFee.NoumenoDesignFee += catalog.TotalPrice;
                    }
                    if (catalog.IsEquipmentCalculateFee)
                    {
                        desginFee.NoumenoDesignFee += catalog.EquipmentFee;
                    }
                }
                if (catalog.IsDifferenceCalculateFee)
                {
                    desginFee.NoumenoDesignFee += catalog.RationDiffTaxFee;
                }
            }
            else
            {
                foreach (var subCat in catalog.Children)
                {
                    CalculateNoumenoDesignFee(subCat as CatalogEntity, desginFee);
                }
            }
        }

        /// <summary>
        /// Same walk keyed on the Ratio flags, so a leaf can count toward the fee total, the ratio
        /// base, both or neither.
        /// </summary>
        private void CalculateNoumenoRatioFee(CatalogEntity catalog, DesignFeeEntity desginFee)
        {
            if (catalog.IsLastCatalog())
            {
                if (catalog.SpecialityType == SpecialityType.COMMUNICATION)
                {
                    if (catalog.IsInstallCalculateRatio)
                    {
                        desginFee.NoumenoRatioFee += catalog.TotalPrice;
                        desginFee.NoumenoRatioFee += catalog.EquipmentFee;
                    }
                }
                else
                {
                    if (catalog.IsInstallCalculateRatio)
                    {
                        desginFee.NoumenoRatioFee += catalog.TotalPrice;
                    }
                    if (catalog.IsEquipmentCalculateRatio)
                    {
                        desginFee.NoumenoRatioFee += catalog.EquipmentFee;
                    }
                }
                if (catalog.IsDifferenceCalculateRatio)
                {
                    desginFee.NoumenoRatioFee += catalog.RationDiffTaxFee;
                }
            }
            else
            {
                foreach (var subCat in catalog.Children)
                {
                    CalculateNoumenoRatioFee(subCat as CatalogEntity, desginFee);
                }
            }
        }
    }
}
