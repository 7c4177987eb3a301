using System;
using Base.BaseSetting;
using Base.BaseData;
using Model.ProjectModel;
using Model.ProjectReportModel;


namespace Business.UpdateProject
{
    /// <summary>
    /// 更新通信章节直接费设置的编号
    /// </summary>
    class UpdateProjectV3_4_7_1 : UpdateManager
    {

        /// <summary>
        /// 版本号
        /// </summary>
        private string m_version = "3.4.7.1";
        public override string Version
        {
            get { return m_version; }
        }


        protected override bool ExecuteCommonUpdate(ProjectEntity project)
        {
            bool isUpdate = true;
            // Projects without VAT adjustment data skip the rename and still count as updated. If
            // no catalog matches, the codes are left unchanged.
            if (project.BaseInfo.VatAjust == null)
            {
                return true;
            }
            VatCatalogEntity cat = project.BaseInfo.VatAjust.VatCatalogRoot.Children.Find(p => p.ChapterName.Trim() == "通信及自动化工程" && p.Code == "PL");
            if (cat != null)
            {
                foreach (VatCatalogEntity item in cat.GetEnumerator())
                {
                    item.Code = item.Code.Replace("PL", "PZ");
                }
            }
            return isUpdate;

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

    }
}
