/*
 * Upgrade step for projects older than 2.0.5.0. Its common hook walks the LSM entries of every
 * ration in the build, install and backout quantity tables. The remaining hooks return fixed
 * results without touching the project.
 */
using System;
using System.Linq;
using Model.ProjectModel;

namespace Business.UpdateProject
{
    /// <summary>
    /// 版本2.0.5.0以下升级
    /// </summary>
    public class UpdateProjectV2_0_5_0 : UpdateManager
    {
        protected override bool ExecuteCommonUpdate(ProjectEntity project)
        {
            UpdateLsmType(project);
            return true;
        }
        protected override bool ExecuteBillVersionUpdate(ProjectEntity project)
        {
            return false;
        }
        protected override bool ExecuteRationVersionUpdate(Model.ProjectModel.ProjectEntity project)
        {
            return true;
        }
        protected override bool ExecuteImpMainVersionUpdate(Model.ProjectModel.ProjectEntity project)
        {
            return true;
        }
        public override string Version
        {
            get { return m_version; }
        }
        private string m_version = "2.0.5.0";

        private void UpdateLsmType(ProjectEntity project)
        {
            // A temporary TOP node holds the three tables as children, so one GetEnumerator call
            // yields entries from all of them; the filter then keeps only rations.
            QuantityBaseEntity quantity = QuantityFactory.GetInstance(Base.BaseData.DefineEnum.QuantityType.TOP, project);

            quantity.Children.Add(project.BuildQuantityTable);
            quantity.Children.Add(project.InstallQuantityTable);
            quantity.Children.Add(project.BackoutQuantityTable);

            var rations = quantity.GetEnumerator().Where(p => p.TypeID == Base.BaseData.DefineEnum.QuantityType.RATION);

            foreach (RationEntity r in rations)
            {
                // Each ration's LsmList is visited in full, and only STURFF entries are touched.
                foreach (LSMEntity lsm in r.LsmList)
                {
                    if (lsm.LsmType == Base.BaseData.DefineEnum.LsmType.STURFF)
                    {
                        lsm.LsmType = Base.BaseData.DefineEnum.LsmType.STURFF;
                    }
                }
            }
        }
    }
}
