using Base.BaseData;
using Base.BaseSetting;
using Model.ProjectModel;
using Business.CalculateFeeTable;
using Model.FeeTableModel;
using System;
using Data.DataAccess;

namespace Business.UpdateProject
{
    /// <summary>
    /// 工程升级 V3.4.7.0 
    /// 配网营改增新增系数调整
    /// </summary>
    class UpdateProjectV3_4_7_0 : UpdateManager
    {
        protected override bool ExecuteCommonUpdate(ProjectEntity project)
        {
            // The file extension comes from SystemPath.RESOURCE_FILE_TYPE.
            string xml = SystemPath.ApplicationPath + @"\模板库\工程升级\V3_4_7_0\配网营改增系数" + SystemPath.RESOURCE_FILE_TYPE;
            XmlDocumentExtend resourceXml = new XmlDocumentExtend();
            // A file that fails to load, or has no root node, fails the step before the project is
            // touched.
            if (!resourceXml.Load(xml, false)) return false;
            XmlNodeExtend node = resourceXml.GetRootNode();
            if (null == node) return false;

            //加载营改增系数
            if (project.BaseInfo.VatAjust == null)
            {
                // A project without an adjustment entity gets a new one so the load has a target;
                // an existing entity is loaded in place.
                project.BaseInfo.VatAjust = new VatAdjustEntity();
            }

            // If loading fails, the step returns false, but a newly created entity stays attached
            // to the base info.
            if (project.BaseInfo.VatAjust.LoadXmlStorage(node))
            {
                // 默认禁用营改系数
                project.BaseInfo.VatAjust.CalcEnable = false;

                return true;
            }

            return false;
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
        private string m_version = "3.4.7.0";
    }
}
