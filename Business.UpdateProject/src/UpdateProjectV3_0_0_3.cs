using System;
using Model.ProjectModel;

namespace Business.UpdateProject
{
    /// <summary>
    /// 项目升级
    /// </summary>
    class UpdateProjectV3_0_0_3 : UpdateManager
    {
        private string m_version = "3.0.0.3";
        public override string Version
        {
            get { return m_version; }
        }

        protected override bool ExecuteCommonUpdate(Model.ProjectModel.ProjectEntity project)
        {
            return true;
        }

        protected override bool ExecuteBillVersionUpdate(Model.ProjectModel.ProjectEntity project)
        {
            // The catalog edit runs first and its outcome is not checked, so it stays in place
            // whatever the template load returns.
            UpdateOtherItemBillCode(project);
            return UpdateTotalFeeTrenderTable(project);
        }

        protected override bool ExecuteRationVersionUpdate(Model.ProjectModel.ProjectEntity project)
        {
            return true;
        }

        protected override bool ExecuteImpMainVersionUpdate(Model.ProjectModel.ProjectEntity project)
        {
            return true;
        }

        /// <summary>
        /// 更新其他项目清单
        /// </summary>
        /// <param name="project"></param>
        public void UpdateOtherItemBillCode(ProjectEntity project)
        {
            // A populated table is only re-tagged by position, first child as build and second as
            // install. An empty table is renamed, locked against editing and given two new locked
            // catalog children in that order.
            if (project.ItemBillTable.Children.Count > 0)
            {
                project.ItemBillTable.Children[0].SpecialityType = Base.BaseData.DefineEnum.SpecialityType.BUILD;
                project.ItemBillTable.Children[1].SpecialityType = Base.BaseData.DefineEnum.SpecialityType.INSTALL;
            }
            else
            {
                project.ItemBillTable.Name = "整个工程";
                project.ItemBillTable.Editable = false;
                QuantityBaseEntity buildcat = QuantityFactory.GetInstance(Base.BaseData.DefineEnum.QuantityType.CATALOG, project);
                buildcat.Name = "建筑工程";
                buildcat.Editable = false;
                buildcat.SpecialityType = Base.BaseData.DefineEnum.SpecialityType.BUILD;
                project.ItemBillTable.Children.Add(buildcat);

                QuantityBaseEntity installcat = QuantityFactory.GetInstance(Base.BaseData.DefineEnum.QuantityType.CATALOG, project);
                installcat.Name = "安装工程";
                installcat.Editable = false;
                installcat.SpecialityType = Base.BaseData.DefineEnum.SpecialityType.INSTALL;
                project.ItemBillTable.Children.Add(installcat);
            }
        }

        /// <summary>
        /// 重新配置招投标总属性
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        public bool UpdateTotalFeeTrenderTable(ProjectEntity project)
        {
            string path = Base.BaseSetting.SystemPath.TotalFeeTenderTableTemplatePath + "\\配网\\清单计价\\" + "招投标总算表模板" + Base.BaseSetting.SystemPath.TOTAL_FEE_TENDER_FILE_TYPE + Base.BaseSetting.SystemPath.RESOURCE_FILE_TYPE;

            // A missing template file returns false without a message, while a file that exists
            // but fails to open shows a message first. In both cases the project's existing tender
            // table is left untouched.
            if (System.IO.File.Exists(path))
            {
                Model.FeeTableModel.FeeEntityManager totalFeeTrenderTableMgr = new Model.FeeTableModel.FeeEntityManager();
                if (!totalFeeTrenderTableMgr.Open(path, System.IO.Path.GetFileName(path), false))
                {
                    Base.BaseSetting.PopMessage.PopupMessage("打开" + path + "招投标总算表失败！");
                    return false;
                }
                // The previous tender table is replaced outright by a fresh template whose entity,
                // name and file name come from the opened manager.
                project.TotalFeeTrenderTable = new Model.FeeTableModel.FeeTableTemplate<Model.FeeTableModel.OtherFeeEntity>();
                project.TotalFeeTrenderTable.FeeEntity = totalFeeTrenderTableMgr.FeeEntity as Model.FeeTableModel.OtherFeeEntity;
                project.TotalFeeTrenderTable.Name = totalFeeTrenderTableMgr.FeeTableName;
                project.TotalFeeTrenderTable.FileName = totalFeeTrenderTableMgr.FileName;
                return true;
            }
            return false;
        }
    }
}
