/*
 * Builds the equipment statistics report table. Equipment rows also carry a transport fee,
 * computed as a percentage of each row's market total. Material rows follow without that fee. One
 * total row is added when any row exists. `MainSupplyADeviceReportEntity` reuses the same flow and
 * only narrows the two lists by provider. `MainMaterialGatherEntity` overrides the columns, the
 * data source and the row filling of its own base report. `BuildReportDataTable` creates the table
 * before calling `SetDataTableColumns`, and it fills the rows only after the columns exist.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Model.ProjectModel;
using UI.Project.CommonForm;

namespace Model.ProjectReportModel.MainProjectReport
{
    /// <summary>
    /// 建筑安装设备统计表
    /// </summary>
    class MainDeviceLibReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// 生成报表数据
        /// </summary>
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            // The table is re-created on every call, so rows from an earlier build are discarded.
            ReportDataTable = new DataTable(this.Code);
            SetDataTableColumns();
            // These running sums are passed by ref into both row methods and feed the final total
            // row.
            decimal totalMarketPrice = 0;
            decimal totalTransportMix = 0;
            //获取设备材料
            List<EquipmentEntityLst> equipmentList = GetEquipmentList(projectEntity.MainQuantityTable);
            List<MaterialEntityLst> materialList = GetMaterial(projectEntity.MainQuantityTable);
            //设置设备表数据行
            SetDataTableRowsEquipmentData(equipmentList, ref totalMarketPrice, ref totalTransportMix);
            //设置材料表数据行
            SetDataTableRowsMaterialData(materialList, ref totalMarketPrice);
            // Empty equipment and material lists leave the table with columns but no rows, not
            // even a total.
            if (ReportDataTable.Rows.Count > 0)
            {
                DataRow row = ReportDataTable.NewRow();
                row["Name"] = "合计";
                row["TotalMarketPrice"] = totalMarketPrice;
                row["EquipmentTransportMix"] = totalTransportMix;
                // Example: equipment market total 1000 at rate 5 gives a fee of 50, and materials
                // add 200. The total row then shows 1200, 50 and 1250.
                row["TotalPrice"] = totalMarketPrice + totalTransportMix;
                ReportDataTable.Rows.Add(row);
            }
        }
        /// <summary>
        /// 设置列信息
        /// </summary>
        protected void SetDataTableColumns()
        {
            // The string and decimal types are taken through `GetType` on sample values, which
            // gives the same types as `typeof`.
            Type stringType = string.Empty.GetType();
            decimal dec = 0;
            Type dicimalType = dec.GetType();
            AddColumn("Code", stringType);
            AddColumn("Name", stringType);
            AddColumn("Unit", stringType);
            AddColumn("Amount", dicimalType);
            AddColumn("MarketPrice", dicimalType);
            AddColumn("TotalMarketPrice", dicimalType);
            AddColumn("EquipmentTransportMixRate", dicimalType);
            AddColumn("EquipmentTransportMix", dicimalType);
            AddColumn("TotalPrice", dicimalType);
        }
        /// <summary>
        /// 得到装置性材料(在子类中被覆盖)
        /// </summary>
        /// <param name="catalog"></param>
        /// <returns></returns>
        public virtual List<EquipmentEntityLst> GetEquipmentList(QuantityBaseEntity catalog)
        {
            // Only entries with zero `Amount` are dropped; any nonzero amount, negative included,
            // is kept.
            return CommonEditFunction.GetEquipment(catalog, false).FindAll(p => p.Amount != 0);
        }
        /// <summary>
        /// 得到材料(在子类中被覆盖)
        /// </summary>
        /// <param name="catalog"></param>
        /// <returns></returns>
        public virtual List<MaterialEntityLst> GetMaterial(QuantityBaseEntity catalog)
        {
            return CommonEditFunction.GetMaterial(catalog, false).FindAll(p => p.Amount != 0);
        }
        /// <summary>
        /// 设置装置性材料表数据行
        /// </summary>
        /// <param name="equipmentList"></param>
        protected void SetDataTableRowsEquipmentData(List<EquipmentEntityLst> equipmentList, ref decimal totalMarketPrice, ref decimal totalTransportMix)
        {
            DataRow dataRow;
            foreach (EquipmentEntityLst data in equipmentList)
            {
                dataRow = ReportDataTable.NewRow();
                dataRow["Code"] = data.Code;
                dataRow["Name"] = data.Name;
                dataRow["Unit"] = data.Unit;
                dataRow["Amount"] = data.Amount;
                dataRow["MarketPrice"] = data.EquMarketPrice;
                dataRow["TotalMarketPrice"] = data.TotalMarketPrice;
                dataRow["EquipmentTransportMixRate"] = data.EquipmentTransportMixRate;
                // The rate is treated as a percentage of the market total: 1000 * 5 / 100 = 50.
                dataRow["EquipmentTransportMix"] = data.TotalMarketPrice * data.EquipmentTransportMixRate / 100;
                // The market total is scaled by one plus the rate as a percentage.
                dataRow["TotalPrice"] = data.TotalMarketPrice * (1 + data.EquipmentTransportMixRate / 100);
                ReportDataTable.Rows.Add(dataRow);
                totalMarketPrice = totalMarketPrice + data.TotalMarketPrice;
                // The same fee written to the row is added to the sum shown in the total row.
                totalTransportMix = totalTransportMix + data.TotalMarketPrice * data.EquipmentTransportMixRate / 100;
            }
        }
        /// <summary>
        /// 设置材料表数据行
        /// </summary>
        /// <param name="list"></param>
        protected void SetDataTableRowsMaterialData(List<MaterialEntityLst> list, ref decimal totalMarketPrice)
        {
            DataRow dataRow;
            // Material rows leave the rate and fee columns unset. Their `TotalPrice` equals their
            // market total, and only `totalMarketPrice` grows.
            foreach (MaterialEntityLst data in list)
            {
                dataRow = ReportDataTable.NewRow();
                dataRow["Code"] = data.Code;
                dataRow["Name"] = data.Name;
                dataRow["Unit"] = data.Unit;
                dataRow["Amount"] = data.Amount;
                dataRow["MarketPrice"] = data.MatMarketPrice;
                dataRow["TotalMarketPrice"] = data.TotalMarketPrice;
                dataRow["TotalPrice"] = data.TotalMarketPrice;
                ReportDataTable.Rows.Add(dataRow);
                totalMarketPrice = totalMarketPrice + data.TotalMarketPrice;
            }
        }
    }

    /// <summary>
    /// 建筑安装设备（甲供）统计表
    /// </summary>
    class MainSupplyADeviceReportEntity : MainDeviceLibReportEntity
    {
        /// <summary>
        /// 得到装置性材料(在子类中被覆盖)
        /// </summary>
        /// <param name="catalog"></param>
        /// <returns></returns>
        public override List<EquipmentEntityLst> GetEquipmentList(QuantityBaseEntity catalog)
        {
            // Same as the base filter, plus `Provider` must equal "甲供" exactly. The rows are then
            // built by the inherited methods unchanged.
            return CommonEditFunction.GetEquipment(catalog, false).FindAll(p => p.Amount != 0 && p.Provider == "甲供");
        }
        /// <summary>
        /// 得到材料(在子类中被覆盖)
        /// </summary>
        /// <param name="catalog"></param>
        /// <returns></returns>
        public override List<MaterialEntityLst> GetMaterial(QuantityBaseEntity catalog)
        {
            return CommonEditFunction.GetMaterial(catalog, false).FindAll(p => p.Amount != 0 && p.Provider == "甲供");
        }
    }

    /// <summary>
    /// 建筑安装材料价差汇总表
    /// </summary>
    class MainMaterialGatherEntity : ImpProjectReport.ImpBuildMateialGatherReportEntity
    {
        /// <summary>
        /// Declares float columns, including a `Supply` column for the provider.
        /// </summary>
        public override void SetDataTableColumns()
        {
            AddColumn("Code", typeof(string));
            AddColumn("Name", typeof(string));
            AddColumn("Unit", typeof(string));
            AddColumn("Supply", typeof(string));
            AddColumn("Amount", typeof(float));
            AddColumn("MarketPrice", typeof(float));
            AddColumn("Total", typeof(float));
        }

        /// <summary>
        /// 删除了按费率取材
        /// </summary>
        /// <param name="projectEntity"></param>
        /// <returns></returns>
        public override List<LSMEntityLst> GetLsmEntityList(ProjectEntity projectEntity)
        {
            // Returns the whole stuff list of the main quantity table with no `Amount` filter.
            return CommonEditFunction.GetStuffMachine(projectEntity.MainQuantityTable, Base.BaseData.DefineEnum.LsmType.STURFF);
        }

        public override void SetDataTableDataRows(List<LSMEntityLst> lsmEntityList)
        {
            // The inherited sum is reset so that a repeated call does not add onto the previous
            // total.
            totalMarketPrice = 0;
            DataRow newRow;
            foreach (LSMEntityLst lsmItem in lsmEntityList)
            {                
                newRow = ReportDataTable.NewRow();
                newRow["Code"] = lsmItem.Code;
                newRow["Name"] = lsmItem.Name;
                newRow["Unit"] = lsmItem.Unit;
                newRow["Supply"] = lsmItem.Provider;
                newRow["Amount"] = lsmItem.Amount;
                newRow["MarketPrice"] = lsmItem.MarketPrice;
                newRow["Total"] = lsmItem.TotalMarketPrice;
                // The sum grows in list order alongside each added row.
                totalMarketPrice += lsmItem.TotalMarketPrice;
                ReportDataTable.Rows.Add(newRow);
            }
            // A total row, carrying only the label and `Total`, is added just when the list has
            // entries.
            if (lsmEntityList.Count > 0)
            {
                DataRow totalRow = ReportDataTable.NewRow();
                totalRow["Name"] = "合计:";
                totalRow["Total"] = totalMarketPrice;
                ReportDataTable.Rows.Add(totalRow);
            }
        }
    }
}
