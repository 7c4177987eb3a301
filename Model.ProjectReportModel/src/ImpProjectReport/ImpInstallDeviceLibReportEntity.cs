/*
 * Builds the installation equipment inventory as a flat list: one row per equipment item from the
 * project's installation quantity table, followed by a single 合计 total row, without the section
 * and catalog rows of the base DeviceLibReportEntity. Columns come from the base class, and
 * SetDataTableRowsData is shared with the cable subclass.
 */
using System.Collections.Generic;
using Model.ProjectModel;
using System.Data;

namespace Model.ProjectReportModel.ImpProjectReport
{
    /// <summary>
    /// （变电）安装设备清册
    /// </summary>
    partial class ImpInstallDeviceLibReportEntity : Model.ProjectReportModel.RationProjectReport.DeviceLibReportEntity
    {
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            this.ReportDataTable = new DataTable(this.Code);//计算表
            this.SetDataTableColumns();

            List<EquipmentEntityLst> list = this.GetEquipmentList(projectEntity.InstallQuantityTable);
            // With an empty list the table keeps its columns but gets no rows, not even the total
            // row.
            if (list.Count > 0)
            {
                this.SetDataTableRowsData(list);
            }
        }

        #region 方法
        protected void SetDataTableRowsData(List<EquipmentEntityLst> list)
        {
            decimal totMkPrice = (decimal)0.0;//市场价格合计
            decimal totTransportMix = (decimal)0.0;
            foreach (EquipmentEntityLst equipmentLst in list)
            {
                DataRow equRow = ReportDataTable.NewRow();
                equRow["Code"] = equipmentLst.Code;
                equRow["Name"] = equipmentLst.Name;
                equRow["Unit"] = equipmentLst.Unit;
                equRow["Amount"] = equipmentLst.Amount;
                equRow["MarketPrice"] = equipmentLst.EquMarketPrice;//设备单价(元)
                equRow["TotalMarketPrice"] = equipmentLst.TotalMarketPrice;//合计(元)
                equRow["EquipmentTransportMixRate"] = equipmentLst.EquipmentTransportMixRate;//设备运杂费率:%
                // The rate is a percentage: a TotalMarketPrice of 1000 at rate 5 gives a transport
                // fee of 50 and a TotalPrice of 1050. Unlike the base report, these values aren't
                // rounded, and the safekeeping fee, specification and provider columns are left
                // empty.
                equRow["EquipmentTransportMix"] = equipmentLst.TotalMarketPrice * equipmentLst.EquipmentTransportMixRate / 100;//设备运杂费合价:%
                equRow["TotalPrice"] = equipmentLst.TotalMarketPrice * (1 + equipmentLst.EquipmentTransportMixRate / 100);
                ReportDataTable.Rows.Add(equRow);
                totMkPrice += equipmentLst.TotalMarketPrice;
                totTransportMix += equipmentLst.TotalMarketPrice * equipmentLst.EquipmentTransportMixRate / 100;//设备运杂费合价:%
            }
            //Total
            DataRow rowEquip = ReportDataTable.NewRow();
            rowEquip["Name"] = "合计";
            rowEquip["TotalMarketPrice"] = totMkPrice;//设备购置费(不含税价)
            rowEquip["EquipmentTransportMix"] = totTransportMix;//设备运杂费合价
            rowEquip["TotalPrice"] = totMkPrice + totTransportMix;//安装工程费
            ReportDataTable.Rows.Add(rowEquip);
        }
        #endregion
    }
}
