/*
 * Turns the summed equipment data into one report row for each distinct equipment line, then adds
 * a grand-total row. Rows with zero amount are dropped. Rows that share provider, code, name,
 * spec, unit, price, transit rate and tender level are merged, and their amounts, transit costs
 * and safekeeping fees are summed. Three running totals gathered in the loop fill the closing row.
 * SetDataTableColumns runs only when the table has no columns yet, and rows are cleared on each
 * build.
 */
using System;
using System.Linq;
using System.Data;

using Base.BaseData;
using Business.StatisticProject;

namespace Model.ProjectReportModel.StatisticReport
{
    class EquipmentStatisticReportEntity : StatisticReportEntity
    {
        public override void BuildReportDataTable(CollectBaseData collectBaseData)
        {
            // The columns are made once. Later builds keep the table and clear its rows, so a
            // rebuild does not add duplicates.
            if (ReportDataTable == null || ReportDataTable.Columns.Count <= 0)
            {
                SetDataTableColumns();
            }
            ReportDataTable.Rows.Clear();

            DataTable dtEqu = collectBaseData.SumEquipment;

            // Sorting before grouping makes the groups come out in sorted order, because GroupBy
            // yields groups in the order their keys first appear. Tenderlevel is in the key but
            // not in the sort, so lines that differ only by it keep their input order.
            var dataRows = (from equ in dtEqu.AsEnumerable()
                            where equ.Field<decimal>("AMOUNT") != 0
                            orderby equ.Field<string>("PROVIDER"),
                                equ.Field<string>("ITEM_CODE"),
                                equ.Field<string>("ITEM_NAME"),
                                equ.Field<string>("ITEM_SPEC"),
                                equ.Field<string>("UNIT"),
                                equ.Field<decimal>("EQUIPMENT"),
                                equ.Field<decimal>("EQUIPMENT_TRANSIT_RATE")
                            group equ by new
                            {
                                ItemProvider = equ.Field<string>("PROVIDER"),
                                ItemCode = equ.Field<string>("ITEM_CODE"),
                                ItemName = equ.Field<string>("ITEM_NAME"),
                                ItemSpec = equ.Field<string>("ITEM_SPEC"),
                                ItemUnit = equ.Field<string>("UNIT"),
                                ItemPrice = equ.Field<decimal>("EQUIPMENT"),
                                ItemTransitRate = equ.Field<decimal>("EQUIPMENT_TRANSIT_RATE"),
                                ItemTenderLevel = equ.Field<string>("Tenderlevel")
                            });
            // dTotal sums equipment cost, dTotal1 sums transit cost and dTotal2 sums the
            // safekeeping fee across all groups.
            decimal dTotal = 0, dTotal1 = 0, dTotal2 = 0;
            foreach (var r in dataRows)
            {
                DataRow row = ReportDataTable.NewRow();
                row.SetField("provider", r.Key.ItemProvider);
                row.SetField("equipment_code", r.Key.ItemCode);
                row.SetField("equipment_name", r.Key.ItemName.Trim());
                row.SetField("Specification", r.Key.ItemSpec.Trim());
                row.SetField("unit", r.Key.ItemUnit);
                row.SetField("sum_amount", r.Sum(p => p.Field<decimal>("AMOUNT")));
                row.SetField("SafeKeepingFee", r.Sum(p => p.Field<decimal>("SafeKeepingFee")));
                dTotal2 += row.Field<decimal>("SafeKeepingFee");

                row.SetField("equipment", r.Key.ItemPrice);
                // Cost is the shared unit price times the summed amount. For example, price 2000
                // with amounts 3 and 2 gives 2000 × 5 = 10000.
                row.SetField("sum_equipment", r.Key.ItemPrice * row.Field<decimal>("sum_amount"));
                dTotal += row.Field<decimal>("sum_equipment");

                row.SetField("equipment_transit_rate", r.Key.ItemTransitRate);
                // Transit cost is the sum of each row's own EQUIPMENT_TRANSIT value. It is not
                // recomputed from the rate, which is shown only for reference.
                row.SetField("sum_equipment_transit", r.Sum(p => p.Field<decimal>("EQUIPMENT_TRANSIT")));
                dTotal1 += row.Field<decimal>("sum_equipment_transit");
                row.SetField("sum_price", row.Field<decimal>("sum_equipment") + row.Field<decimal>("sum_equipment_transit"));
                row.SetField("Tenderlevel", r.Key.ItemTenderLevel);
                ReportDataTable.Rows.Add(row);
            }

            // The total row is added only when at least one equipment line was written, so empty
            // data gives an empty table.
            if (ReportDataTable != null && ReportDataTable.Rows.Count > 0)
            {
                DataRow row = ReportDataTable.NewRow();
                // The label goes in the name column, and the amount and price cells of this row
                // stay empty.
                row.SetField("equipment_name", "合计");
                row.SetField("sum_equipment", dTotal);
                row.SetField("sum_equipment_transit", dTotal1);
                row.SetField("sum_price", dTotal + dTotal1);
                row.SetField("SafeKeepingFee", dTotal2);
                ReportDataTable.Rows.Add(row);
            }
        }

        protected void SetDataTableColumns()
        {
            // Replaces any existing table, which drops its rows and columns.
            ReportDataTable = new DataTable();
            Type strType = string.Empty.GetType();
            Type decType = (0m).GetType();
            AddColumn("provider", strType);
            AddColumn("equipment_code", strType);
            AddColumn("equipment_name", strType);
            AddColumn("unit", strType);
            AddColumn("sum_amount", decType);
            AddColumn("equipment", decType);
            AddColumn("sum_equipment", decType);
            AddColumn("equipment_transit_rate", decType);
            AddColumn("sum_equipment_transit", decType);
            AddColumn("sum_price", decType);
            // These last three columns pass an extra text argument to AddColumn along with the
            // name and type.
            AddColumn("SafeKeepingFee", decType, "卸车保管费");
            AddColumn("Specification", strType, "推荐规格型号");
            AddColumn("Tenderlevel", strType, "招标级别");
        }
    }
}
