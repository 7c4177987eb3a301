/*
 * Links the formula variable lists to a library manager. The fee tree is found by parsing the
 * table name as a speciality type and looking it up in the manager's dictionary. The table
 * information is a fixed record set up once, so Init must run before any list method.
 */
using Model.ResourceModel;
using Model.CommonModel;
using Base.BaseData;
using Model.ProjectModel;

namespace UI.Resource.TypicalCostLib.FormulaCheck
{
    public class TypicalCostVariable : CommonVariable
    {
        /// <summary>
        /// 当前的库管理器
        /// </summary>
        protected StandardDesignLibManager LibManager;

        /// <summary>
        /// 工程信息
        /// </summary>
        protected TableInfomation ProjectInformation;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init(StandardDesignLibManager libManager)
        {
            // This stored manager is the source of every later fee-tree lookup.
            LibManager = libManager;

            // Mode, project type and subtype are set to unknown and the soft type is fixed. The
            // system-parameter list is therefore requested for an unknown project type.
            ProjectInformation = new TableInfomation();
            ProjectInformation.TableProjectMode = DefineEnum.ProjectMode.UNKNOW_TYPE;
            ProjectInformation.TableProjectType = DefineEnum.ProjectType.UNKNOW_TYPE;
            ProjectInformation.TableSoftType = DefineEnum.SoftType.PROJECT_EDE;
            ProjectInformation.TableSubProjectType = DefineEnum.SubProjectType.UNKNOW_TYPE;
        }

        protected override LibCollectFeeEntity GetCollectFeeEntity(string tableName)
        {
            // The table name must match a SpecialityType member (Enum.Parse is case-sensitive
            // here), or Parse throws ArgumentException before the dictionary is read.
            return LibManager.CollectFeeEntityDic[
                (DefineEnum.SpecialityType)
                System.Enum.Parse(typeof (DefineEnum.SpecialityType), tableName)];
        }

        protected override TableInfomation GetTableInfomation()
        {
            return ProjectInformation;
        }
    }
}
