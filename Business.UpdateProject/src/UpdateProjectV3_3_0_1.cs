using Base.BaseData;
using Base.BaseSetting;
using Model.ProjectModel;
using Business.CalculateFeeTable;
using Model.FeeTableModel;

namespace Business.UpdateProject
{
    /// <summary>
    /// 工程升级 V3.3.0.1
    /// 将建筑参数材料类型名称与上级节点统一
    /// </summary>
    public class UpdateProjectV3_3_0_1 : UpdateManager
    {
        protected override bool ExecuteCommonUpdate(ProjectEntity project)
        {
            foreach (MaterialIndexTypeEntity node in project.MaterialIndexType.Children)
            {
                // At most the single entity returned for each child is renamed. A second run finds
                // no 杆塔钢材 and changes nothing.
                MaterialIndexTypeEntity indexType = node.GetIndexEntityByName("杆塔钢材");
                if (indexType != null)
                {
                    indexType.Name = "角钢塔";
                }
            }

            return true;
        }

        protected override bool ExecuteBillVersionUpdate(ProjectEntity project)
        {
            return true;
        }

        protected override bool ExecuteRationVersionUpdate(ProjectEntity project)
        {
            return true;
        }

        protected override bool ExecuteImpMainVersionUpdate(ProjectEntity project)
        {
            return true;
        }

        public override string Version
        {
            get { return m_version; }
        }
        private string m_version = "3.3.0.1";
    }
}
