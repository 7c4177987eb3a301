using Model.ProjectModel;
using Model.FeeTableModel;
using Model.ResourceModel;
using Base.BaseSetting;
using Base.BaseData;
using Data.DataAccess;
using Business.CalculateQuantity;
using Business.CalculateFeeTable;
using Model.ProjectReportModel;
using System.Data.SqlClient;
using Base.BaseInterface;


namespace Business.UpdateProject
{
    class UpdateProjectV3_4_7_4: UpdateManager
    {
        private string m_version = "3.4.7.4";

        protected override bool ExecuteCommonUpdate(ProjectEntity project)
        {
            string projectPath = SystemPath.ApplicationPath + "\\模板库\\工程升级\\V3_4_7_0\\配网营改增系数" + SystemPath.RESOURCE_FILE_TYPE;
            XmlDocumentExtend docExtend = new XmlDocumentExtend();
            // If the file fails to load or has no root, false is returned before any project
            // change, so SafekeepingFeeIncludeUllage keeps its old value.
            if (false == docExtend.Load(projectPath, false))
                return false;
            XmlNodeExtend nodeRoot = docExtend.GetRootNode();
            if (null == nodeRoot)
                return false;
            #region 工程系数
            if (null == project.BaseInfo.VatAjust)
            {
                project.BaseInfo.VatAjust = new VatAdjustEntity();
                project.BaseInfo.VatAjust.CalcEnable = false;
            }
            // The saved value is put back only after a successful load, so the template
            // coefficients apply without changing CalcEnable; a newly created entity starts with
            // false.
            bool bCalcEnable = project.BaseInfo.VatAjust.CalcEnable;
            bool bSucceed = project.BaseInfo.VatAjust.LoadXmlStorage(nodeRoot);
            if (bSucceed)
            {
                project.BaseInfo.VatAjust.CalcEnable = bCalcEnable;
            }
            #endregion

            // Set even when loading the coefficients failed; the return value still reports that
            // failure.
            project.BaseInfo.SafekeepingFeeIncludeUllage = true;
            return bSucceed;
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
            get
            {
                return m_version;
            }
        }
    }
}
