/*
 * Builds a price-analysis table for up to three disciplines (building, installation, demolition).
 * Each discipline with a table whose total is above zero gets a value row followed by a row of
 * percentage shares. BuildReportDataTable creates a new table, adds the columns and then calls
 * LoadData. For building and installation, a CollectFeeCalculate pass over the quantity table
 * yields fee-summary entries, and GetCollcetFeeByName picks fees out of them by name. Demolition
 * uses only its direct costs. The fee variables and the serial counter are shared by all three
 * blocks, and each block overwrites the values it uses.
 */
using Business.CalculateFeeTable;
using Model.CommonModel;
using Model.FeeTableModel;
using Model.ProjectModel;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Base.BaseData;
using Base.BaseSetting;

namespace Model.ProjectReportModel.BillProjectReport
{
    public class BillPriceAnalysisSzReportEntity : ProjectReportBaseEntity
    {
        #region 重写基类方法

        /// <summary>
        /// A new table is created every time, so SetDataTableColumns always takes its column-adding
        /// path. Columns must exist before LoadData runs, because every row assignment looks up its
        /// column by name.
        /// </summary>
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            ReportDataTable = new DataTable();
            SetDataTableColumns();
            LoadData(projectEntity);
        }

        #endregion

        #region 获取数据方法

        private void LoadData(ProjectEntity projectEntity)
        {
            // One calculator is built from the whole project and reused for both the building and
            // the installation table.
            var calculate = new CollectFeeCalculate(projectEntity);
            List<CollectFeeEntity> collectList;
            // Indexes temp and advances only when a discipline actually produces rows, so
            // numbering stays consecutive. For example, with no building rows the installation row
            // gets "一". At most three blocks each advance it once, so the highest index used is 2.
            int i = 0;
            decimal mainMaterialFeeA = 0, mainMaterialFeeB = 0, laborFee = 0, stuffFee = 0, machineFee = 0, TSFee = 0, SAFee = 0, CTTCost = 0, DattFee = 0,
            NigttConstructionFee = 0, RegulationFee = 0, CorporateManagementFee = 0, ProfitFee = 0, TaxFee = 0, TotalYearPriceDifferenceFee = 0, Totalprice = 0;
            DataRow dataRow;
            // Serial labels for the value rows; the share rows get no serial.
            string[] temp = new string[] { "一", "二", "三" };

            #region 获取建筑工程造价汇总表

            // Disciplines with a null table or a total of zero or less get no rows at all, which
            // also keeps the share rows below from dividing by a zero total unless all of it is
            // A-supplied material.
            if (projectEntity.BuildQuantityTable != null && projectEntity.BuildQuantityTable.TotalPrice > 0)
            {
                // The fee table is calculated for this quantity table, and its children list is
                // what GetCollcetFeeByName searches by name.
                collectList = calculate.CalculateFeeTable(projectEntity.BuildQuantityTable).GetChildrenEnumerator();
                dataRow = ReportDataTable.NewRow();
                dataRow["序号"] = temp[i]; i++;
                dataRow["项目名称"] = "建筑工程";
                // Each chained assignment stores the value in a string-typed column, so the row
                // holds text, while the decimal variable keeps the number for the share row.
                dataRow["主要材料(甲供材料)"] = mainMaterialFeeA = projectEntity.BuildQuantityTable.MaterialFeeA;
                dataRow["主要材料(乙供材料)"] = mainMaterialFeeB = projectEntity.BuildQuantityTable.MaterialFeeB;
                dataRow["人工费"] = laborFee = projectEntity.BuildQuantityTable.LaborFee;
                dataRow["定额材料费"] = stuffFee = projectEntity.BuildQuantityTable.StuffFee;
                dataRow["定额机械费"] = machineFee = projectEntity.BuildQuantityTable.MachineFee;
                dataRow["临时设施费"] = TSFee = GetCollcetFeeByName(collectList, "临时设施费");
                dataRow["安全文明施工措施费"] = SAFee = GetCollcetFeeByName(collectList, "安全文明施工措施费");
                dataRow["施工工具用具使用费"] = CTTCost = GetCollcetFeeByName(collectList, "施工工具用具使用费");
                dataRow["冬雨季施工增加费"] = DattFee = GetCollcetFeeByName(collectList, "冬雨季施工增加费");
                dataRow["夜间施工增加费"] = NigttConstructionFee = GetCollcetFeeByName(collectList, "夜间施工增加费");
                dataRow["规费"] = RegulationFee = GetCollcetFeeByName(collectList, "规费");
                dataRow["企业管理费"] = CorporateManagementFee = GetCollcetFeeByName(collectList, "企业管理费");
                dataRow["利润"] = ProfitFee = GetCollcetFeeByName(collectList, "利润");
                dataRow["税金"] = TaxFee = GetCollcetFeeByName(collectList, "税金");
                // The column title includes "(含税)", but the lookup uses the shorter entry name. A
                // name with no matching entry simply yields 0.
                dataRow["编制年价差(含税)"] = TotalYearPriceDifferenceFee = GetCollcetFeeByName(collectList, "编制年价差");
                // The total leaves out the A-supplied material fee, as the column title says; the
                // shares below, the A-supplied one too, are relative to this same sum.
                dataRow["综合单价(不含甲供材料)"] = Totalprice = mainMaterialFeeB + laborFee + stuffFee + machineFee + TSFee + SAFee + CTTCost + DattFee
                    + NigttConstructionFee + RegulationFee + CorporateManagementFee + ProfitFee + TaxFee + TotalYearPriceDifferenceFee;
                ReportDataTable.Rows.Add(dataRow);
                dataRow = ReportDataTable.NewRow();
                dataRow["项目名称"] = "占建筑工程费用比重";
                // Each share is part / total * 100, rounded to two places, with "%" appended. With
                // A-supplied 500 and total 2000 the share is 25. Because the A-supplied fee is not
                // in the total, its share can exceed 100: 3000 against 2000 gives 150.
                dataRow["主要材料(甲供材料)"] = ((mainMaterialFeeA) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["主要材料(乙供材料)"] = ((mainMaterialFeeB) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["人工费"] = ((laborFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["定额材料费"] = ((stuffFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["定额机械费"] = ((machineFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["临时设施费"] = ((TSFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["安全文明施工措施费"] = ((SAFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["施工工具用具使用费"] = ((CTTCost) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["冬雨季施工增加费"] = ((DattFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["夜间施工增加费"] = ((NigttConstructionFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["规费"] = ((RegulationFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["企业管理费"] = ((CorporateManagementFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["利润"] = ((ProfitFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["税金"] = ((TaxFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["编制年价差(含税)"] = ((TotalYearPriceDifferenceFee) / Totalprice * 100).RoundAs(2) + "%";
                ReportDataTable.Rows.Add(dataRow);
            }

            #endregion

            #region 获取设备安装工程造价汇总表

            // Mirrors the building block. The fee variables and the total are overwritten with
            // installation values before the share row uses them.
            if (projectEntity.InstallQuantityTable != null && projectEntity.InstallQuantityTable.TotalPrice > 0)
            {
                // A fresh fee calculation replaces the building list, so installation fees never
                // mix with building fees.
                collectList = calculate.CalculateFeeTable(projectEntity.InstallQuantityTable).GetChildrenEnumerator();
                dataRow = ReportDataTable.NewRow();
                dataRow["序号"] = temp[i]; i++;
                dataRow["项目名称"] = "安装工程";
                dataRow["主要材料(甲供材料)"] = mainMaterialFeeA = projectEntity.InstallQuantityTable.MaterialFeeA;
                dataRow["主要材料(乙供材料)"] = mainMaterialFeeB = projectEntity.InstallQuantityTable.MaterialFeeB;
                dataRow["人工费"] = laborFee = projectEntity.InstallQuantityTable.LaborFee;
                dataRow["定额材料费"] = stuffFee = projectEntity.InstallQuantityTable.StuffFee;
                dataRow["定额机械费"] = machineFee = projectEntity.InstallQuantityTable.MachineFee;
                dataRow["临时设施费"] = TSFee = GetCollcetFeeByName(collectList, "临时设施费");
                dataRow["安全文明施工措施费"] = SAFee = GetCollcetFeeByName(collectList, "安全文明施工措施费");
                dataRow["施工工具用具使用费"] = CTTCost = GetCollcetFeeByName(collectList, "施工工具用具使用费");
                dataRow["冬雨季施工增加费"] = DattFee = GetCollcetFeeByName(collectList, "冬雨季施工增加费");
                dataRow["夜间施工增加费"] = NigttConstructionFee = GetCollcetFeeByName(collectList, "夜间施工增加费");
                dataRow["规费"] = RegulationFee = GetCollcetFeeByName(collectList, "规费");
                dataRow["企业管理费"] = CorporateManagementFee = GetCollcetFeeByName(collectList, "企业管理费");
                dataRow["利润"] = ProfitFee = GetCollcetFeeByName(collectList, "利润");
                dataRow["税金"] = TaxFee = GetCollcetFeeByName(collectList, "税金");
                dataRow["编制年价差(含税)"] = TotalYearPriceDifferenceFee = GetCollcetFeeByName(collectList, "编制年价差");
                dataRow["综合单价(不含甲供材料)"] = Totalprice = mainMaterialFeeB + laborFee + stuffFee + machineFee + TSFee + SAFee + CTTCost + DattFee
                    + NigttConstructionFee + RegulationFee + CorporateManagementFee + ProfitFee + TaxFee + TotalYearPriceDifferenceFee;
                ReportDataTable.Rows.Add(dataRow);
                dataRow = ReportDataTable.NewRow();
                dataRow["项目名称"] = "占安装工程费用比重";
                dataRow["主要材料(甲供材料)"] = ((mainMaterialFeeA) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["主要材料(乙供材料)"] = ((mainMaterialFeeB) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["人工费"] = ((laborFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["定额材料费"] = ((stuffFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["定额机械费"] = ((machineFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["临时设施费"] = ((TSFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["安全文明施工措施费"] = ((SAFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["施工工具用具使用费"] = ((CTTCost) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["冬雨季施工增加费"] = ((DattFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["夜间施工增加费"] = ((NigttConstructionFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["规费"] = ((RegulationFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["企业管理费"] = ((CorporateManagementFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["利润"] = ((ProfitFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["税金"] = ((TaxFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["编制年价差(含税)"] = ((TotalYearPriceDifferenceFee) / Totalprice * 100).RoundAs(2) + "%";
                ReportDataTable.Rows.Add(dataRow);
            }

            #endregion

            #region 获取拆除工程价格汇总表表

            // The demolition block runs no fee calculation, so its total is only the direct costs
            // less A-supplied material and the fee columns stay empty; the fee variables keep
            // values from an earlier block but are not written here.
            if (projectEntity.BackoutQuantityTable != null && projectEntity.BackoutQuantityTable.TotalPrice > 0)
            {
                dataRow = ReportDataTable.NewRow();
                dataRow["序号"] = temp[i]; i++;
                dataRow["项目名称"] = "拆除工程";
                dataRow["主要材料(甲供材料)"] = mainMaterialFeeA = projectEntity.BackoutQuantityTable.MaterialFeeA;
                dataRow["主要材料(乙供材料)"] = mainMaterialFeeB = projectEntity.BackoutQuantityTable.MaterialFeeB;
                dataRow["人工费"] = laborFee = projectEntity.BackoutQuantityTable.LaborFee;
                dataRow["定额材料费"] = stuffFee = projectEntity.BackoutQuantityTable.StuffFee;
                dataRow["定额机械费"] = machineFee = projectEntity.BackoutQuantityTable.MachineFee;
                // The total here is only material B plus labor, quota material and machine cost.
                // For example, 100 + 200 + 50 + 50 gives 400.
                dataRow["综合单价(不含甲供材料)"] = Totalprice = mainMaterialFeeB + laborFee + stuffFee + machineFee;
                ReportDataTable.Rows.Add(dataRow);
                dataRow = ReportDataTable.NewRow();
                dataRow["项目名称"] = "占拆除工程费用比重";
                // Only the five direct-cost columns get a share, because only they are written in
                // the value row above.
                dataRow["主要材料(甲供材料)"] = ((mainMaterialFeeA) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["主要材料(乙供材料)"] = ((mainMaterialFeeB) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["人工费"] = ((laborFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["定额材料费"] = ((stuffFee) / Totalprice * 100).RoundAs(2) + "%";
                dataRow["定额机械费"] = ((machineFee) / Totalprice * 100).RoundAs(2) + "%";
                ReportDataTable.Rows.Add(dataRow);
            }

            #endregion
        }

        /// <summary>
        /// 按汇总表名称获取合计值
        /// </summary>
        private decimal GetCollcetFeeByName(List<CollectFeeEntity> collectList, string name)
        {
            // Adds up Totalprice of every entry whose name matches exactly. Duplicates are summed,
            // and no match gives 0. Two entries named "规费" worth 30 and 20 yield 50.
            return collectList.Where(p => p.Name == name).Sum(p => p.Totalprice);
        }

        #endregion

        #region 构建报表数据集列

        /// <summary>
        /// If the table already has columns, only its rows are cleared and no columns are added
        /// twice. Most value columns are string-typed so that numbers and percentage text can share
        /// them.
        /// </summary>
        private void SetDataTableColumns()
        {
            if (ReportDataTable != null && ReportDataTable.Columns.Count > 0) { ReportDataTable.Clear(); return; }
            AddColumn("序号", typeof(string), "序号");
            AddColumn("项目分析编码", typeof(string), "项目分析编码");
            AddColumn("项目名称", typeof(string), "项目名称");
            AddColumn("单位", typeof(string), "单位");
            AddColumn("数量", typeof(decimal), "数量");
            AddColumn("主要材料(甲供材料)", typeof(string), "主要材料(甲供材料)");
            AddColumn("主要材料(乙供材料)", typeof(string), "主要材料(乙供材料)");
            AddColumn("人工费", typeof(string), "人工费");
            AddColumn("定额材料费", typeof(string), "定额材料费");
            AddColumn("定额机械费", typeof(string), "定额机械费");
            AddColumn("临时设施费", typeof(string), "临时设施费");
            AddColumn("安全文明施工措施费", typeof(string), "安全文明施工措施费");
            AddColumn("施工工具用具使用费", typeof(string), "施工工具用具使用费");
            AddColumn("冬雨季施工增加费", typeof(string), "冬雨季施工增加费");
            AddColumn("夜间施工增加费", typeof(string), "夜间施工增加费");
            AddColumn("规费", typeof(string), "规费");
            AddColumn("企业管理费", typeof(string), "企业管理费");
            AddColumn("利润", typeof(string), "利润");
            AddColumn("税金", typeof(string), "税金");
            AddColumn("编制年价差(含税)", typeof(string), "编制年价差(含税)");
            AddColumn("综合单价(不含甲供材料)", typeof(string), "综合单价(不含甲供材料)");
        }
        #endregion
    }
}
