/*
 * Narrows the installation device report to equipment whose provider is 乙供, dropping entries with
 * zero amount.
 */
using System.Collections.Generic;
using Model.ProjectModel;
using UI.Project.CommonForm;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// 安装工程乙供设备表
    /// </summary>
    class ImpInstallSupplyBDeviceReportEntity : ImpInstallDeviceLibReportEntity
    {
        /// <summary>
        /// 获取设备实体对象集合
        /// </summary>
        /// <param name="catalog">父节点实体</param>
        /// <returns>设备实体对象</returns>
        public override List<EquipmentEntityLst> GetEquipmentList(QuantityBaseEntity catalog)
        {
            // The provider check is an exact string comparison, so other spellings or surrounding
            // spaces do not match.
            return CommonEditFunction.GetEquipment(catalog, false).FindAll(p => p.Amount != 0 && p.Provider == "乙供");
        }
    }
}
