/*
 * Builds a three-row budget summary: the tender-bill priced sum, the part of the project's 总费用
 * variable outside that sum, and an unnumbered total row holding 总费用 itself. Columns are added
 * before the rows because AddNewRow fills cells by column name.
 */
using System.Data;
using Model.ProjectModel;
using Model.ProjectReportModel.MainProjectReport;

namespace Model.ProjectReportModel.BillProjectReport
{
    /// <summary>
    /// 重大故障抢修工程总价预算表(一)的报表内部处理类
    /// </summary>
    public class RushRepairTotalReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// 建立报表的数据集
        /// </summary>
        /// <param name="projectEntity">报表使用的工程项目数据结构实体类</param>
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            this.ReportDataTable = new DataTable(this.Code);
            //设置输出报表的列
            this.SetDataTableColumns();

            decimal dTenderBillCalcAmount = GetTenderBillCalcReportSumPrice(projectEntity);
            this.AddNewRow(1, "投标清单部分计价汇总", dTenderBillCalcAmount, "");

            decimal projectTotalFee = projectEntity.GetVariable("总费用");
            // The outside part is derived rather than summed. With 总费用 1000 and a bill sum of 800,
            // this row shows 200, so the two numbered rows add up to the total row.
            this.AddNewRow(2, "投标清单外部分计价汇总", projectTotalFee - dTenderBillCalcAmount, "");
            this.AddNewRow(0, "合计", projectTotalFee, "");

        }

        /// <summary>
        /// 增加新的数据行
        /// </summary>
        private void AddNewRow(int iNum, string feeName, decimal dFee, string remark)
        {
            DataRow row = this.ReportDataTable.NewRow();

            // Number 0 marks the total row, whose Number cell is left DBNull.
            if (iNum != 0)
            {
                row.SetField("Number", iNum.ToString());
            }
            row.SetField("FeeName", feeName);
            row.SetField("TotalPrice", dFee);
            row.SetField("Remark", remark);

            this.ReportDataTable.Rows.Add(row);
        }

        /// <summary>
        /// 设置输出报表的列
        /// </summary>
        protected void SetDataTableColumns()
        {
            var typeString = string.Empty.GetType();
            var typeDecimal = 0.0M.GetType();

            this.AddColumn("Number", typeString);
            this.AddColumn("FeeName", typeString);
            this.AddColumn("TotalPrice", typeDecimal);
            this.AddColumn("Remark", typeString);
        }
    }
}
