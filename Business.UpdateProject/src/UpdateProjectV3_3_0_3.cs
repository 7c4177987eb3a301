using System;
using System.Collections.Generic;
using Model.ProjectModel;
using Model.ProjectReportModel;
using Business;
using Base.BaseData;

namespace Business.UpdateProject
{
    public class UpdateProjectV3_3_0_3 : UpdateManager
    {
        private string m_version = "3.3.0.3";
        public override string Version
        {
            get { return m_version; }
        }

        protected override bool ExecuteCommonUpdate(ProjectEntity project)
        {
            return true;
        }

        protected override bool ExecuteBillVersionUpdate(ProjectEntity project)
        {
            return true;
        }

        protected override bool ExecuteRationVersionUpdate(ProjectEntity project)
        {
            try
            {
                // Applies only in the 消防 area edition; the other editions skip this step and still
                // report success.
                if (Base.BaseSetting.GlobalVariables.SoftWareAreaType == DefineEnum.SoftAreaVersion.UNKNOW_AREAR)
                {
                    // A temporary root holds both tables so they can be searched in one pass.
                    CatalogEntity root = new CatalogEntity();
                    root.Children.Add(project.BuildQuantityTable);
                    root.Children.Add(project.InstallQuantityTable);

                    // The filter keeps only material and equipment, so the TypeID check below
                    // chooses between exactly these two kinds.
                    List<QuantityBaseEntity> listMaterial = root.GetEnumerator().FindAll(p => p.TypeID == DefineEnum.QuantityType.MATERIAL || p.TypeID == DefineEnum.QuantityType.EQUIPMENT);
                    foreach (QuantityBaseEntity item in listMaterial)
                    {
                        DataList<EarthWorkEntity> earthWorks = null;
                        if (item.TypeID == DefineEnum.QuantityType.MATERIAL)
                        {
                            earthWorks = (item as MaterialEntity).EarthWorkList;
                        }
                        else
                        {
                            earthWorks = (item as EquipmentEntity).EarthWorkList;
                        }
                        // A null list is skipped. A list with one entry or none passes through the
                        // loop unchanged. Example: with Count 3, indices 2 and 1 are set and index
                        // 0 is not.
                        if (earthWorks != null)
                        {
                            // Walks from the end down to index 1, so the first entry of each list
                            // is not changed.
                            for (int i = earthWorks.Count - 1; i > 0; i--)
                            {
                                earthWorks[i].IsRelation = true;
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                // The exception is not rethrown, so this false result is the only sign of failure.
                return false;
            }
        }
        protected override bool ExecuteImpMainVersionUpdate(ProjectEntity project)
        {
            return true;
        }
    }
}
