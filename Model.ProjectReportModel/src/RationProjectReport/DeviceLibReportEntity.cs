/*
 * Builds the equipment inventory report in two sections: building equipment from
 * BuildQuantityTable and installation equipment from InstallQuantityTable. In each section, every
 * top-level entry with equipment gets a catalog row, its equipment rows and a 小计 subtotal from
 * SetDataTableDataRows. Each section opens with a heading row and ends with a section total, and a
 * grand 合计 row closes the table. The safekeeping rate and rounding digits are read from the
 * project before any row is built. GetEquipmentList decides which equipment counts, for both the
 * rows and IsEmpty, so subclasses can narrow it.
 */
using System;
using System.Collections.Generic;
using Model.ProjectModel;
using System.Data;
using UI.Project.CommonForm;
using Base.BaseSetting;
using static Base.BaseData.DefineEnum;

namespace Model.ProjectReportModel.RationProjectReport
{
    /// <summary>
    /// 设备清册
    /// </summary>
    public class DeviceLibReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// 设备保管费率
        /// </summary>
        protected decimal m_equipmentSafekeepingRate = (decimal)0.0;
        /// <summary>
        /// 设备价格的小数位数
        /// </summary>
        protected int m_totalPriceDigit = 2;

        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            this.ReportDataTable = new DataTable(this.Code);//计算表
            this.SetDataTableColumns();

            // Without a project the table keeps its columns but has no rows; the rate and digits
            // stay at their previous values (0 and 2 for a new instance).
            if (projectEntity == null)
            {
                return;
            }

            this.m_equipmentSafekeepingRate = projectEntity.BaseInfo.EquipmentSafekeepingRate;
            // Both values must be set before SetDataTableDataRows runs, since each equipment row
            // uses them for the safekeeping fee and for rounding.
            this.m_totalPriceDigit = projectEntity.GetTotalPriceDigit();

            // firstTime means the section heading hasn't been written yet; it flips on the first
            // entry with equipment, and afterwards it also tells whether a section total row is
            // needed.
            bool firstTime = true;
            decimal totalMarketPrice1 = (decimal)0.0;
            decimal totalTransportMix1 = (decimal)0.0;
            decimal totalSafekeepingFee1 = (decimal)0.0;
            //#1，建筑设备表
            foreach (QuantityBaseEntity qtyBase in projectEntity.BuildQuantityTable.Children)
            {
                QuantityBaseEntity catalog = qtyBase;
                List<EquipmentEntityLst> equList = this.GetEquipmentList(catalog);
                // Only entries that have equipment after GetEquipmentList's filter produce rows;
                // other entries are skipped entirely, with no catalog row.
                if (equList.Count > 0)
                {

                    if (firstTime)
                    {
                        //分类
                        DataRow rowEquType1 = this.ReportDataTable.NewRow();
                        rowEquType1["Name"] = "建筑设备";
                        this.ReportDataTable.Rows.Add(rowEquType1);
                        firstTime = false;
                    }

                    //目录
                    DataRow rowCatalog1 = this.ReportDataTable.NewRow();
                    rowCatalog1["Code"] = qtyBase.Code;
                    rowCatalog1["Name"] = qtyBase.Name;
                    this.ReportDataTable.Rows.Add(rowCatalog1);

                    decimal totalMarketPrice2 = (decimal)0.0;
                    decimal totalTransportMix2 = (decimal)0.0;
                    decimal totalSafekeepingFee2 = (decimal)0.0;
                    //设备行
                    this.SetDataTableDataRows(equList,
                        out totalMarketPrice2,
                        out totalTransportMix2,
                        out totalSafekeepingFee2);

                    // The subtotals returned through the out parameters are unrounded sums, so the
                    // section total adds unrounded transport and safekeeping fees even though each
                    // 小计 row shows them rounded.
                    totalMarketPrice1 += totalMarketPrice2;
                    totalTransportMix1 += totalTransportMix2;
                    totalSafekeepingFee1 += totalSafekeepingFee2;
                }

            }

            if (!firstTime)
            {
                DataRow rowEquType1 = this.ReportDataTable.NewRow();
                rowEquType1["Name"] = "建筑设备合计";
                rowEquType1["TotalMarketPrice"] = totalMarketPrice1;
                rowEquType1["EquipmentTransportMix"] = totalTransportMix1;
                rowEquType1["SafekeepingFee"] = totalSafekeepingFee1;
                // TotalPrice here is the market price plus the transport fee; the safekeeping fee
                // is shown in its own column but isn't included.
                rowEquType1["TotalPrice"] = totalMarketPrice1 + totalTransportMix1;
                this.ReportDataTable.Rows.Add(rowEquType1);
            }

            //#2，安装设备表
            firstTime = true;
            decimal totalMarketPrice3 = (decimal)0.0;
            decimal totalTransportMix3 = (decimal)0.0;
            decimal totalSafekeepingFee3 = (decimal)0.0;
            foreach (QuantityBaseEntity qtyBase in projectEntity.InstallQuantityTable.Children)
            {
                QuantityBaseEntity catalog = qtyBase;
                List<EquipmentEntityLst> equList = this.GetEquipmentList(catalog);

                if (equList.Count > 0)
                {

                    if (firstTime)
                    {
                        DataRow rowEquType2 = this.ReportDataTable.NewRow();
                        rowEquType2["Name"] = "安装设备";
                        this.ReportDataTable.Rows.Add(rowEquType2);
                        firstTime = false;
                    }

                    //目录
                    DataRow rowCatalog2 = this.ReportDataTable.NewRow();
                    rowCatalog2["Code"] = qtyBase.Code;
                    rowCatalog2["Name"] = qtyBase.Name;
                    // Only installation catalog rows carry the item status code, and only when the
                    // entry really is a catalog; building rows leave that column empty.
                    if (qtyBase.TypeID == QuantityType.CATALOG)
                        rowCatalog2[ITEM_STATUS_CODE] = (qtyBase as CatalogEntity).ItemStatusCode;
                    this.ReportDataTable.Rows.Add(rowCatalog2);

                    decimal totalMarketPrice4 = (decimal)0.0;
                    decimal totalTransportMix4 = (decimal)0.0;
                    decimal totalSafekeepingFee4 = (decimal)0.0;
                    //设备行
                    this.SetDataTableDataRows(equList,
                        out totalMarketPrice4,
                        out totalTransportMix4,
                        out totalSafekeepingFee4);

                    totalMarketPrice3 += totalMarketPrice4;
                    totalTransportMix3 += totalTransportMix4;
                    totalSafekeepingFee3 += totalSafekeepingFee4;
                }
            }

            if (!firstTime)
            {
                DataRow rowEquType1 = this.ReportDataTable.NewRow();
                rowEquType1["Name"] = "安装设备合计";
                rowEquType1["TotalMarketPrice"] = totalMarketPrice3;
                rowEquType1["EquipmentTransportMix"] = totalTransportMix3;
                rowEquType1["SafekeepingFee"] = totalSafekeepingFee3;
                rowEquType1["TotalPrice"] = totalMarketPrice3 + totalTransportMix3;
                this.ReportDataTable.Rows.Add(rowEquType1);
            }

            //合计行
            if (this.ReportDataTable.Rows.Count > 0)
            {
                DataRow rowEquTypeTotal = this.ReportDataTable.NewRow();
                rowEquTypeTotal["Name"] = "合计";
                rowEquTypeTotal["TotalMarketPrice"] = totalMarketPrice1 + totalMarketPrice3;
                rowEquTypeTotal["EquipmentTransportMix"] = totalTransportMix1 + totalTransportMix3;
                rowEquTypeTotal["SafekeepingFee"] = totalSafekeepingFee1 + totalSafekeepingFee3;
                rowEquTypeTotal["TotalPrice"] = totalMarketPrice1 + totalMarketPrice3 + totalTransportMix1 + totalTransportMix3;
                this.ReportDataTable.Rows.Add(rowEquTypeTotal);
            }
        }

        #region 判断是否为空

        /// <summary>
        /// 判断单个报表是否为空
        /// </summary>
        public override bool IsEmpty(ProjectEntity projectEntity)
        {
            // Returns false as soon as either the building or the installation table yields
            // equipment through GetEquipmentList, so overrides that narrow the list also narrow
            // what counts as non-empty. Each table is checked as a whole here, while the build
            // checks its top-level entries one by one.
            if (HasDevice(projectEntity.BuildQuantityTable)) return false;
            if (HasDevice(projectEntity.InstallQuantityTable)) return false;

            return true;
        }


        #endregion

        #region 方法
        protected void SetDataTableColumns()
        {
            //目录代号，名称
            System.Type dataType1 = "".GetType();
            this.AddColumn("Code", dataType1);
            // Code and Name are shared by heading, catalog, equipment and total rows; every amount
            // column is decimal.
            this.AddColumn("Name", dataType1, "名称");

            //设备明细行
            System.Type dataType2 = (0.0M).GetType();
            this.AddColumn("Unit", dataType1);//单位
            this.AddColumn("Amount", dataType2);//数量
            this.AddColumn("MarketPrice", dataType2);//市场价格
            this.AddColumn("TotalMarketPrice", dataType2);//合计
            this.AddColumn("EquipmentTransportMixRate", dataType2);//设备运杂费率(%)
            this.AddColumn("EquipmentTransportMix", dataType2);//设备运杂费合价
            this.AddColumn("TotalPrice", dataType2);//安装工程费

            //其他信息行
            System.Type dataType3 = "".GetType();
            this.AddColumn("Specification", dataType3, "推荐规格型号");//推荐规格型号
            this.AddColumn("Provider", dataType3, "供给方");//供给方
            this.AddColumn("SafeKeepingFee", dataType2, "卸车保管费");//设备保管费
            this.AddColumn("Remark", dataType3, "备注");//备注
            this.AddColumn(ITEM_STATUS_CODE, dataType3, "费用编码");//费用编码
            this.AddColumn("Tenderlevel", dataType3, "招标级别");//招标级别
        }

        protected void SetDataTableDataRows(List<EquipmentEntityLst> list, out decimal totalMarketPrice, out decimal totalTransportMix, out decimal totalSafekeepingFee)
        {
            totalMarketPrice = (decimal)0.0;
            totalTransportMix = (decimal)0.0;
            totalSafekeepingFee = (decimal)0.0;
            foreach (EquipmentEntityLst equipmentLst in list)
            {
                DataRow row = this.ReportDataTable.NewRow();
                row["Code"] = equipmentLst.Code;
                row["Name"] = equipmentLst.Name;
                row["Unit"] = equipmentLst.Unit;
                row["Amount"] = equipmentLst.Amount;
                row["MarketPrice"] = equipmentLst.EquMarketPrice;//设备单价(元)
                row["TotalMarketPrice"] = equipmentLst.TotalMarketPrice;//合计(元)
                row["EquipmentTransportMixRate"] = equipmentLst.EquipmentTransportMixRate;//设备运杂费率:%
                row["EquipmentTransportMix"] = equipmentLst.TotalMarketPrice * equipmentLst.EquipmentTransportMixRate / 100;//设备运杂费合价:%
                // The safekeeping fee applies only to items whose Provider is exactly "甲供" and
                // whose IsSafeKeepingFee flag is set; all other items get rate 0 and a fee of 0.
                // Example: a TotalMarketPrice of 2000 with a project rate of 1.5 gives a fee of
                // 30.
                decimal equSafekeepingRate =
                    (equipmentLst.Provider == "甲供" && equipmentLst.IsSafeKeepingFee)
                    ? this.m_equipmentSafekeepingRate
                    : 0;
                row["SafeKeepingFee"] = equipmentLst.TotalMarketPrice * equSafekeepingRate / 100;
                // Row TotalPrice is rounded to the project's price digits, but the transport and
                // safekeeping fee cells are not: 2000 at a transport rate of 3 gives a fee of 60
                // and a TotalPrice of 2060.
                row["TotalPrice"] = (equipmentLst.TotalMarketPrice * (1 + equipmentLst.EquipmentTransportMixRate / 100)).RoundAs(this.m_totalPriceDigit);
                row["Specification"] = equipmentLst.Specification;//推荐规格型号
                row["Provider"] = equipmentLst.Provider;//供给方
                row["Remark"] = equipmentLst.Remark;//备注
                row["Tenderlevel"] = equipmentLst.Tenderlevel;//招标级别
                this.ReportDataTable.Rows.Add(row);
                totalMarketPrice += equipmentLst.TotalMarketPrice;
                // The subtotals are read back from the row cells, so they sum the exact unrounded
                // fees written above.
                totalTransportMix = totalTransportMix + (row["EquipmentTransportMix"] ?? (object)0).ToString().ToDecimal();
                totalSafekeepingFee = totalSafekeepingFee + row["SafeKeepingFee"].ToString().ToDecimal();
            }

            //合计行
            DataRow rowTotal = this.ReportDataTable.NewRow();
            rowTotal["Name"] = "小计";
            rowTotal["TotalMarketPrice"] = totalMarketPrice;//合计(元)
            rowTotal["EquipmentTransportMix"] = totalTransportMix.RoundAs(this.m_totalPriceDigit);//设备运杂费合价:%
            rowTotal["SafeKeepingFee"] = totalSafekeepingFee.RoundAs(this.m_totalPriceDigit);
            // The 小计 TotalPrice uses the rounded transport fee from the cell above, so it may
            // differ slightly from the sum of the rounded row TotalPrice values, while the out
            // parameter keeps the unrounded sum.
            rowTotal["TotalPrice"] = totalMarketPrice + rowTotal["EquipmentTransportMix"].ToString().ToDecimal();;//安装工程费
            this.ReportDataTable.Rows.Add(rowTotal);
        }

        public virtual List<EquipmentEntityLst> GetEquipmentList(QuantityBaseEntity catalog)
        {
            // Drops items with a zero amount; subclasses override this to filter further, and both
            // the build and IsEmpty go through it.
            return CommonEditFunction.GetEquipment(catalog, false).FindAll(p => p.Amount != 0);
        }

        private bool HasDevice(QuantityBaseEntity qtyBase)
        {
            List<EquipmentEntityLst> list = this.GetEquipmentList(qtyBase);
            return list.Count > 0;
        }
        #endregion
    }
}
