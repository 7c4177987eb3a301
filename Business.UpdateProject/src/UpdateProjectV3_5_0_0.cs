using System.Collections.Generic;
using Model.ProjectModel;
using Base.BaseData;
using Business.CalculateQuantity;
using Model.ResourceModel;

namespace Business.UpdateProject
{
    /// <summary>
    /// 工程升级 V3.5.0.0  补充升级信息 清单直接照材料区替换时价格依然保留老价格
    /// </summary>
    class UpdateProjectV3_5_0_0 : UpdateManager
    {
        private string m_version = "3.5.0.0";

        protected override bool ExecuteCommonUpdate(ProjectEntity project)
        {
            return true;
        }

        protected override bool ExecuteBillVersionUpdate(ProjectEntity project)
        {
            //默认禁用营改系数
            project.BaseInfo.VatAjust.CalcEnable = false;

            // Only quantities whose TypeID is RATION are repriced.
            List<QuantityBaseEntity> allBillRation = project.GetAllQuantity().FindAll(p => p.TypeID == DefineEnum.QuantityType.RATION); //工程量清单
            if (allBillRation != null)
            {
                foreach (QuantityBaseEntity qut in allBillRation)
                {
                    // Each selected quantity is treated as a RationEntity, and rations without an
                    // LSM list are skipped.
                    RationEntity ration = qut as RationEntity;
                    if (ration.LsmList == null)
                    {
                        continue;
                    }

                    foreach (LSMEntity lsm in ration.LsmList)
                    {
                        // Original, budget and market price all receive the same value; for
                        // example, a library single price of 12.5 makes all three 12.5.
                        lsm.OriginalPrice = lsm.BudgetPrice = lsm.MarketPrice = GetLsmNewPrice(lsm);
                    }
                }

                // The project is recalculated once, after all prices are replaced, so its totals
                // reflect the new prices.
                project.CalculateProject();
            }


            return true;
        }

        private decimal GetLsmNewPrice(LSMEntity lsm)
        {
            // The LSM is looked up by code through the ration calculation manager. When no library
            // entry exists, the current market price is returned, so the LSM's original and budget
            // prices are set to its market price.
            ResLSMEntity lsmRes = QuantityEditCommon.CalRationManager.GetLsmEntity(lsm.Code);

            if (lsmRes != null)
            {
                return lsmRes.Singleprice;
            }
            else
            {
                return lsm.MarketPrice;
            }
        }

        protected override bool ExecuteRationVersionUpdate(ProjectEntity project)
        {
            // Ration projects run the same repricing and recalculation as bill projects.
            return ExecuteBillVersionUpdate(project);
        }

        protected override bool ExecuteImpMainVersionUpdate(ProjectEntity project)
        {
            return true;
        }

        public override string Version
        {
            get { return m_version; }
        }
    }
}
