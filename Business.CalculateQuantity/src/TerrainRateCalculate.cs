/*
 * Builds a terrain surcharge ration for overhead (架空) and cable (电缆) catalogs, charged as a
 * percentage of the labor and machine fees of the catalog's rations. Calculate resets
 * TerrainRateRation and walks the build table, then the install table. It hands each qualifying
 * catalog, or in bill mode each child of a last catalog, to CalculateCatalog, and stores nonzero
 * results against their catalog. CalculateCatalog can also be called on its own: it repeats its
 * checks itself and returns null whenever no surcharge applies.
 */
using System.Collections.Generic;
using System.Linq;
using Model.ProjectModel;
using Base.BaseData;
using Base.BaseSetting;
using Base.BaseInterface;

namespace Business.CalculateQuantity
{
    /// <summary>
    ///地形增加费计算
    /// </summary>
    public class TerrainRateCalculate : ICalculate
    {
        private ProjectEntity m_project;
        public IDictionary<CatalogEntity, RationEntity> TerrainRateRation { get; set; }

        public TerrainRateCalculate(ProjectEntity project)
        {
            this.m_project = project;
        }

        public void Calculate()
        {
            // A new dictionary is created on every call, so results from earlier runs never
            // linger. It stays empty when both rates are too small.
            this.TerrainRateRation = new DictionaryExtend<CatalogEntity, RationEntity>();
            decimal terrainRate = m_project.BaseInfo.TerrainFactor.TerrainRate;
            decimal cableTerrainRate = m_project.BaseInfo.CableTerrainFactor.TerrainRate;
            // Rates below 0.01 count as no surcharge. The same threshold is checked per type in
            // CalculateCatalog.
            if (terrainRate < 0.01M && cableTerrainRate < 0.01M)
            {
                return;
            }
            foreach (QuantityBaseEntity item in this.m_project.BuildQuantityTable.GetEnumerator())
            {
                if (item.IsLastCatalog() && (item.GetCatalogTypeName() == "架空" || item.GetCatalogTypeName() == "电缆"))
                {
                    // In bill mode the surcharge is computed for each child of a last catalog, and
                    // in ration mode for the catalog itself. A child that is not a CatalogEntity
                    // becomes null and is rejected by CalculateCatalog.
                    if (m_project.BaseInfo.ProjectMode == Base.BaseData.DefineEnum.ProjectMode.BILL)
                    {
                        foreach (QuantityBaseEntity listItem in item.Children)
                        {
                            this.Calculate(listItem as CatalogEntity);
                        }
                    }
                    else
                    {
                        this.Calculate(item as CatalogEntity);
                    }
                }
            }
            // Install quantities follow the same rules as the build table above, each qualifying
            // catalog getting its own entry.
            foreach (QuantityBaseEntity item in this.m_project.InstallQuantityTable.GetEnumerator())
            {
                if (item.IsLastCatalog() && (item.GetCatalogTypeName() == "架空" || item.GetCatalogTypeName() == "电缆"))
                {
                    if (m_project.BaseInfo.ProjectMode == Base.BaseData.DefineEnum.ProjectMode.BILL)
                    {
                        foreach (QuantityBaseEntity listItem in item.Children)
                        {
                            this.Calculate(listItem as CatalogEntity);
                        }
                    }
                    else
                    {
                        this.Calculate(item as CatalogEntity);
                    }
                }
            }
        }

        private void Calculate(CatalogEntity catalog)
        {
            RationEntity ration = CalculateCatalog(catalog);
            // Only non-null results with a nonzero total are kept, so catalogs without a surcharge
            // have no key.
            if (ration != null && ration.TotalRationFee != 0)
            {
                TerrainRateRation[catalog] = ration;
            }
        }

        /// <summary>
        ///计算目录下的地形增加费
        /// </summary>
        /// <param name="catalog"></param>
        /// <returns></returns>
        public RationEntity CalculateCatalog(CatalogEntity catalog)
        {
            if (catalog == null)
            {
                return null;
            }
            // Rejects catalogs of any other type, non-last catalogs in ration mode, and anything
            // that is not of bill type in bill mode.
            if ((catalog.GetCatalogTypeName() != "架空" && catalog.GetCatalogTypeName() != "电缆") || (m_project.BaseInfo.ProjectMode == Base.BaseData.DefineEnum.ProjectMode.RATION && !catalog.IsLastCatalog()) 
                || (m_project.BaseInfo.ProjectMode == Base.BaseData.DefineEnum.ProjectMode.BILL && catalog.TypeID != Base.BaseData.DefineEnum.QuantityType.BILL))
            {
                return null;
            }

            int totalPriceDigit = m_project.GetTotalPriceDigit();
            decimal terrainRate = 0M;
            // Overhead and cable each use their own terrain rate, so one type may qualify while
            // the other is skipped.
            if (catalog.GetCatalogTypeName() == "架空")
            {
                terrainRate = m_project.BaseInfo.TerrainFactor.TerrainRate;//架空地形增加系数
            }
            else if (catalog.GetCatalogTypeName() == "电缆")
            {
                terrainRate = m_project.BaseInfo.CableTerrainFactor.TerrainRate;//电缆地形增加系数
            }

            if (terrainRate < 0.01M)
            {
                return null;
            }

            if (catalog.Children.Count == 0)
            {
                return null;
            }
            // Only child rations flagged IsAdd with a nonzero amount feed the surcharge. The
            // generated ration is marked IsAdd false below, so it is not counted by a later run
            // over the same children.
            IEnumerable<RationEntity> rationList = from ration in catalog.Children where ration is RationEntity && (ration as RationEntity).IsAdd && ration.Amount != 0 select ration as RationEntity;

            RationEntity newRation = QuantityFactory.GetInstance(Base.BaseData.DefineEnum.QuantityType.RATION, catalog.Project) as RationEntity;
            newRation.Code = "";
            newRation.Name = "地形增加费";
            newRation.Unit = "%";
            // Example with rate 0.05: the formula reads "5.00/100" and Amount is 0.05. Labor of
            // 1000 and machine of 500 give a TotalLaborFee of 50, a TotalMachineFee of 25 and a
            // TotalRationFee of 75. The material fee is never surcharged.
            newRation.Formula = (terrainRate * 100).ToString() + "/100";
            newRation.Amount = terrainRate;

            newRation.LaborFee = rationList.Sum(p => p.TotalLaborFee);
            newRation.StuffFee = 0;
            newRation.MachineFee = rationList.Sum(p => p.TotalMachineFee);
            newRation.RationFee = newRation.LaborFee + newRation.MachineFee;
            // Only the totals are rounded, to the project's total-price digits. LaborFee and
            // MachineFee keep the plain sums of the child totals.
            newRation.TotalLaborFee = (newRation.LaborFee * terrainRate).RoundAs(totalPriceDigit);
            newRation.TotalMachineFee = (newRation.MachineFee * terrainRate).RoundAs(totalPriceDigit);
            newRation.TotalRationFee = newRation.TotalLaborFee + newRation.TotalMachineFee;

            newRation.HasParentAmount = false;
            newRation.IsAuto = true;
            newRation.IsAdd = false;
            newRation.Editable = false;
            newRation.LaborRate = 1M;
            newRation.StuffRate = 1M;
            newRation.MachineRate = 1M;

            newRation.StatType = DefineEnum.StatisticsType.AREASET;
            // With no labor or machine fee to base it on, nothing is returned, even though the
            // ration was already created.
            if (newRation.RationFee == 0)
            {
                return null;
            }

            // Two resource lines carry the base fees as amounts with a unit price of 1, so amount
            // times price equals the labor or machine fee each stands for.
            LSMEntity newLaborLsm = new LSMEntity()
            {
                Code = "UR006",
                Name = "其他人工费",
                Unit = "元",
                Amount = newRation.LaborFee,
                MarketPrice = 1,
                LsmType = DefineEnum.LsmType.LABOR,
                Editable = false,
                IsCalculated = true,
                RationParent = newRation
            };
            newRation.LsmList.Add(newLaborLsm);

            LSMEntity newMachineLsm = new LSMEntity()
            {
                Code = "JR007",
                Name = "其他机械费",
                Unit = "元",
                Amount = newRation.MachineFee,
                MarketPrice = 1,
                LsmType = DefineEnum.LsmType.MACHINE,
                Editable = false,
                IsCalculated = true,
                RationParent = newRation
            };
            newRation.LsmList.Add(newMachineLsm);

            return newRation;
        }
    }
}
