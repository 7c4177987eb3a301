/*
 * Binds a project entity to the inherited variable lookups, so formula variables resolve against
 * that project's fee tables and quantity list. Init must run before any getter. It stores the
 * project and checker type, then copies mode, project type, soft type and sub-project type into a
 * table-information object. The overridden getters read only from the stored project. The checker
 * type decides which other-fee table is returned, and the copied table information decides which
 * quantity list becomes the catalog root.
 */
using System;
using Model.ProjectModel;
using Model.FeeTableModel;

namespace UI.Project.ProjectFee.FormulaCheck
{
    public class ProjectVariable : CommonVariable
    {
        protected ProjectEntity m_projectEntity;
        protected TableInfomation ProjectInformation;
        /// <summary>
        /// Init defaults this to OtherType. Only TotalFeeTender changes behaviour, and only in
        /// GetOtherFeeEntity.
        /// </summary>
        private CheckerType m_checkerType;

        public void Init(ProjectEntity projectEntity, CheckerType checkType = CheckerType.OtherType)
        {
            m_projectEntity = projectEntity;
            m_checkerType = checkType;
            // A new object is created on each Init, so re-initialising replaces the information
            // rather than mutating an instance handed out earlier.
            ProjectInformation = new TableInfomation();

            ProjectInformation.TableProjectMode = m_projectEntity.BaseInfo.ProjectMode;
            ProjectInformation.TableProjectType = m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType;
            ProjectInformation.TableSoftType = m_projectEntity.BaseInfo.SoftType;
            ProjectInformation.TableSubProjectType = m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType;
        }


        #region 取值的时候的处理
        /// <summary>
        /// 获取费用表，由VariableCompute 自动调用
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        protected override CollectFeeEntity GetCollectFeeEntity(string tableName)
        {
            // An unknown table name returns null instead of throwing, so callers must handle a
            // missing table.
            if (m_projectEntity.CollectFeeTable.ContainsKey(tableName) == false)
            {
                return null;
            }
            return m_projectEntity.CollectFeeTable[tableName].FeeEntity;
        }
        /// <summary>
        /// 获取指定专业的招标费用表，由VariableCompute 自动调用
        /// </summary>
        protected override CollectFeeEntity GetCollectFeeTenderEntity(Base.BaseData.DefineEnum.SpecialityType type)
        {
            // Returns the first table whose speciality matches and whose tender type is
            // TENDER_TYPE, following key enumeration order. Null means no tender table exists for
            // that speciality.
            foreach (var item in m_projectEntity.CollectFeeTable.Keys)
            {
                if (m_projectEntity.CollectFeeTable[item].Type == type && m_projectEntity.CollectFeeTable[item].TenderType == Base.BaseData.DefineEnum.TenderType.TENDER_TYPE)
                {
                    return m_projectEntity.CollectFeeTable[item].FeeEntity;
                }
            }
            return null;
        }
        /// <summary>
        ///  获取其他费表，由VariableCompute 自动调用
        /// </summary>
        protected override OtherFeeEntity GetOtherFeeEntity()
        {
            // In TotalFeeTender mode, the tender totals table is used in place of the project's
            // other-fee table.
            if (m_checkerType == CheckerType.TotalFeeTender)    //招标表中的各项费用和是单号
            {
                return m_projectEntity.TotalFeeTrenderTable.FeeEntity;
            }
            return m_projectEntity.OtherFeeTable.FeeEntity;
        }
        /// <summary>
        /// 获取总表，由VariableCompute 自动调用
        /// </summary>
        protected override TotalFeeEntity GetTotalFeeEntity()
        {
            return m_projectEntity.TotalFeeTable.FeeEntity;
        }
        /// <summary>
        /// 获取当前计价表的信息，由VariableCompute 自动调用
        /// </summary>
        protected override TableInfomation GetTableInfomation()
        {
            return ProjectInformation;
        }

        #endregion

        /// <summary>
        /// 获取当前工程清单的根节点
        /// </summary>
        /// <returns></returns>
        protected override Model.ProjectModel.CatalogEntity GetCatalogRoot()
        {
            // Soft type is checked before project type, so an EDE project always uses the build
            // quantity table, whatever its project type.
            if(ProjectInformation.TableSoftType == Base.BaseData.DefineEnum.SoftType.PROJECT_EDE)
            {
                //EDE，获取的是建筑安装工程费
                return m_projectEntity.BuildQuantityTable;
            }
            else if (ProjectInformation.TableProjectType == Base.BaseData.DefineEnum.ProjectType.MAIN)
            {
                //IMP
                return m_projectEntity.MainQuantityTable;
            }
            else if (ProjectInformation.TableProjectType == Base.BaseData.DefineEnum.ProjectType.IMP)
            {
                // Substation and communication both map to the build table. Other sub-project
                // types fall out of the switch and return null, as do project types other than
                // MAIN and IMP.
                switch (ProjectInformation.TableSubProjectType)
                {
                    case Base.BaseData.DefineEnum.SubProjectType.SUBSTATION:
                        return m_projectEntity.BuildQuantityTable;
                    case Base.BaseData.DefineEnum.SubProjectType.OVERHEADLINES:
                        return m_projectEntity.OverheadLinesQuantityTable;
                    case Base.BaseData.DefineEnum.SubProjectType.CABLES:
                        return m_projectEntity.CablesQuantityTable;
                    case Base.BaseData.DefineEnum.SubProjectType.COMMUNICATION:
                        return m_projectEntity.BuildQuantityTable;
                }
            }
            return null;
        }
    }
}
