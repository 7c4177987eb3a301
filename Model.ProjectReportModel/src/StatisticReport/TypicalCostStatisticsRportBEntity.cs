/*
 * Builds the B version of the typical-cost statistics table from the collected single-project cost
 * table. BuildReportDataTable sums thirteen named columns over every source row. It writes a
 * three-row block for each of four engineering kinds, then an optional block for single-item
 * non-standard cost, then a total block. AddRow adds a rounded percent difference between actual
 * and typical cost. AdjustReport groups the printed rows by ITEM_CODE under a merged header.
 */
using System.Data;
using Base.BaseSetting;
using Business.StatisticProject;
using Model.ProjectModel;

namespace Model.ProjectReportModel.StatisticReport
{
    /// <summary>
    /// 典型造价统计报表_B版
    /// </summary>
    class TypicalCostStatisticsRportBEntity : StatisticReportEntity
    {
        /// <summary>
        /// 序号数组
        /// </summary>
        private readonly string[] m_numbers = { "一", "二", "三", "四", "五", "六", "七", "八", "九", "十" };

        /// <summary>
        /// 以 DataTable 形式获取报表数据
        /// </summary>
        public override void BuildReportDataTable(CollectBaseData collectBaseData)
        {
            ReportDataTable = new DataTable(Code);
            SetDataTableColumns();

            var cosDt = collectBaseData.SumSingleProjectCost;
            // Slot j holds the sum of arrSumColumns[j]. Slots 0–11 come in threes per kind
            // (typical, actual, non-standard), and slot 12 is the single-item non-standard cost.
            var arrSumData = new decimal[13];
            var arrSumColumns = new[]
            {
                "配电典型造价", "配电实际造价", "配电非标费用", "架空典型造价", "架空实际造价", "架空非标费用", "电缆典型造价", "电缆实际造价", "电缆非标费用", "通信典型造价", "通信实际造价", "通信非标费用", "单项非标费用"
            };
            for (int i = 0; i < cosDt.Rows.Count; i++)
            {
                for (int j = 0; j < arrSumData.Length; j++)
                {
                    arrSumData[j] += cosDt.Rows[i][arrSumColumns[j]].ToString().ToDecimal();
                }
            }

            //添加配电信息
            AddContent(0, "配电站（开关站）工程", arrSumData[0], arrSumData[1], arrSumData[2]);
            //添加架空信息
            AddContent(1, "架空线路工程", arrSumData[3], arrSumData[4], arrSumData[5]);
            //添加电缆信息
            AddContent(2, "电缆线路工程", arrSumData[6], arrSumData[7], arrSumData[8]);
            //添加通信信息
            AddContent(3, "通信及调度自动化", arrSumData[9], arrSumData[10], arrSumData[11]);
            int num = 4;
            // When slot 12 is nonzero, the extra block takes label index 4 and the total moves to
            // index 5. Otherwise the extra block is omitted and the total uses index 4.
            if (arrSumData[12] != 0)
            {
                AddRow(m_numbers[4], "工程相关单项工程", "小计", 0, arrSumData[12]);
                num++;
            }
            decimal total1 = arrSumData[0] + arrSumData[3] + arrSumData[6] + arrSumData[9];
            decimal total2 = arrSumData[1] + arrSumData[4] + arrSumData[7] + arrSumData[10];
            // Only the non-standard total includes slot 12, matching the extra block, which puts
            // that sum only in the actual column.
            decimal total3 = arrSumData[2] + arrSumData[5] + arrSumData[8] + arrSumData[11] + arrSumData[12];
            AddContent(num, "合计", total1, total2, total3);
            if (ReportDataTable.Rows.Count > 0)
            {
                DataRow dataRow = ReportDataTable.Rows[ReportDataTable.Rows.Count - 1];
                dataRow["MODULE_CODE"] = "总计";
            }


        }
        /// <summary>
        /// Writes a matching-modules row (typical vs actual), a differing-modules row (actual only)
        /// and a subtotal row adding actual and non-standard. For example, typical 100, actual 90
        /// and non-standard 20 give 100/90, 0/20 and 100/110.
        /// </summary>
        private void AddContent(int num, string name, decimal typicalFund, decimal actualFund,decimal notStandardFund)
        {
            AddRow(m_numbers[num], name, "一致的模块费用", typicalFund, actualFund);
            AddRow(m_numbers[num], name, "差异模块费用", 0, notStandardFund);
            AddRow(m_numbers[num], name, "小计", typicalFund,actualFund+ notStandardFund);
        }
        private void AddRow(string num, string name,string typeName, decimal typicalFund, decimal actualFund)
        {
            var row = ReportDataTable.NewRow();
            row["ITEM_CODE"] = num;
            row["ITEM_NAME"] = name;
            row["MODULE_CODE"] = typeName;
            row["MODULE_FUND"] = typicalFund;
            row["ACTUAL_FUND"] = actualFund;
            decimal diffRate = 0;
            // Zero typical cost skips the division, so differing-module rows never get a rate. For
            // example, typical 100 and actual 110 give (110-100)*100/100 = 10, shown as 10%. A
            // rate of 0 leaves DiffRate empty.
            if (typicalFund != 0)
            {
                diffRate = (actualFund - typicalFund) * 100 / typicalFund;
                diffRate = NumberExtend.RoundAs(diffRate, 0);
            }
            if (diffRate != 0)
            {
                row["DiffRate"] = diffRate + "%";
            }
            ReportDataTable.Rows.Add(row);
        }
        /// <summary>
        /// 初始化数据表列
        /// </summary>
        protected void SetDataTableColumns()
        {
            //描述数据栏
            var strType = string.Empty.GetType();
            decimal deciaml = 0;
            var decType = deciaml.GetType();

            AddColumn("ITEM_CODE", strType, "序号");
            AddColumn("ITEM_NAME", strType, "名称");
            AddColumn("MODULE_CODE", strType, "模块费用名称");
            AddColumn("MODULE_FUND", decType, "典型造价");
            AddColumn("ACTUAL_FUND", decType, "工程本体造价");
            AddColumn("DiffRate", strType, "差异率");
        }

        /// <summary>
        /// 对打印网格进行调整
        /// </summary>
        /// <param name="report">报表设计器</param>
        public override void AdjustReport(grproLib.GridppReport report)
        {
            AddLongitudinalGroup(report);
        }
        /// <summary>
        /// 对报表明细按指定字段分组
        /// </summary>
        /// <param name="report">报表设计器</param>
        protected void AddLongitudinalGroup(grproLib.GridppReport report)
        {

            var listColumn = new System.Collections.Generic.Dictionary<string, string>();
            // Maps each detail column's title text to its name, running from 1 to Columns.Count
            // inclusive. A later column overwrites an earlier one with the same title.
            for (var i = 1; i <= report.DetailGrid.Columns.Count; i++)
            {
                listColumn[report.DetailGrid.Columns[i].TitleCell.Text] = report.DetailGrid.Columns[i].Name;
            }

            var group = report.DetailGrid.Groups.Add();
            var groupHeader = group.Header;
            groupHeader.OccupyColumn = true;
            // The template must have columns titled 序号, 单项工程或费用名称 and 备注; a missing title makes
            // the lookup throw KeyNotFoundException.
            groupHeader.OccupiedColumns = listColumn["序号"] + ";" + listColumn["单项工程或费用名称"] + ";" + listColumn["备注"];
            groupHeader.Height = 0.61;
            groupHeader.SameAsColumn = false;

            AddGroupMemo(groupHeader, listColumn["序号"], "[#ITEM_CODE#]");
            AddGroupMemo(groupHeader, listColumn["单项工程或费用名称"], "[#ITEM_NAME#]");
            // The three rows of a block share one ITEM_CODE, so they fall under a single header
            // showing the code and name.
            group.ByFields = "ITEM_CODE";
            group.Header.VAlign = grproLib.GROCGroupHeaderVAlign.grbaMiddle;
            group.Footer.Height = 0F;
        }

    }
}
