/*
 * The ration variant of the earthwork report. It keeps the inherited columns, rows, totals row and
 * grid grouping, but collects earthwork from the project root and from every combination instead
 * of from bills. When the EarthSelfProcess feature is on, it also collects from every material and
 * equipment quantity.
 */
using System;
using System.Collections.Generic;
using Model.ProjectModel;
using Model.ProjectReportModel.BillProjectReport;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using UI.Project.CommonForm;
using Base.BaseSetting;

namespace Model.ProjectReportModel.RationProjectReport
{
    /// <summary>
    ///  定额-方量计算书项目明细报表
    /// </summary>
    class EarthworkReportEntity : BillProjectReport.BillEarthworkReportEntity
    {
        /// <summary>
        /// Keeps only material and equipment quantities, the two types the loop below casts to.
        /// </summary>
        private static Predicate<QuantityBaseEntity> matching = delegate(QuantityBaseEntity p)
        {
            return p.TypeID == QuantityType.MATERIAL || p.TypeID == QuantityType.EQUIPMENT;
        };
        public override List<EarthWorkEntity> GetProjectEarthWorkList(ProjectEntity projectEntity)
        {
            List<EarthWorkEntity> allEarthWork = new List<EarthWorkEntity>();
            allEarthWork.AddRange(projectEntity.EarthWorkEntityRoot.Children);
            foreach (CombinationEntity item in projectEntity.GetAllCombination())
            {
                allEarthWork.AddRange(item.EarthWorkList);
            }
            if (GlobalVariables.GetFeatures(Features.EarthSelfProcess))
            {
                foreach (QuantityBaseEntity item in projectEntity.GetAllQuantity().FindAll(matching))
                {
                    // The cast target is chosen by TypeID: MATERIAL reads MaterialEntity's list,
                    // and any other type that passed the filter is treated as EquipmentEntity.
                    if (item.TypeID == QuantityType.MATERIAL)
                    {
                        allEarthWork.AddRange((item as MaterialEntity).EarthWorkList);
                    }
                    else
                    {
                        allEarthWork.AddRange((item as EquipmentEntity).EarthWorkList);
                    }
                }
            }
            return allEarthWork;
        }
    }
}
