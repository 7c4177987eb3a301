using Base.BaseData;
using Model.ProjectModel;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using UI.Project.CommonForm;

namespace Model.ProjectReportModel.ImpProjectReport
{
    partial class ImpInstallDeviceLibReportEntity
    {
#if IMP_INSTALL_SUB_EQUIPMENTS // needs the absent base ImpInstallSubEquipmentsReportEntity (FIELD_*, SubEquipmentCount) and EquipmentEntityLst.Basics/Adjust
        /// <summary>
        /// Adds one row per listed device under the given catalog; catalogs with no matching
        /// devices add nothing.
        /// </summary>
        protected override void SetDataTableDeviceDataRow(CatalogEntity catalog)
        {
            List<EquipmentEntityLst> equipmentList = GetEquipmentList(catalog);
            if (equipmentList.Count == 0)
            {
                return;
            }
            foreach (EquipmentEntityLst device in equipmentList)
            {
                DataRow row = ReportDataTable.NewRow();
                // Items whose Basics is "定" get no sequence number and don't advance the counter,
                // so numbering counts only the other items.
                if (device.Basics == "定")
                {
                    row[FIELD_BASICS_NUMBER] = "";
                }
                else
                {
                    SubEquipmentCount++;

                    row[FIELD_BASICS_NUMBER] = SubEquipmentCount;
                }

                row[FIELD_DESCRIPTION] = device.Name;
                row[FIELD_UNIT] = device.Unit;
                row[FIELD_BASICS] = device.Basics;
                row[FIELD_ADJUST] = device.Adjust;
                row[FIELD_REMARKS] = device.Provider;
                row[FIELD_DEVICE_AMOUNT] = device.Amount;

                ReportDataTable.Rows.Add(row);
            }
        }
#endif
        /// <summary>
        /// Excludes owner-supplied ("甲供") and zero-amount equipment; the owner-supplied subclass
        /// overrides this to list exactly those items.
        /// </summary>
        public override List<EquipmentEntityLst> GetEquipmentList(QuantityBaseEntity catalog)
        {
            return CommonEditFunction.GetEquipment(catalog, false)
                                    .FindAll(p => p.Amount != 0&&p.Provider!="甲供");
        }
    }
}
