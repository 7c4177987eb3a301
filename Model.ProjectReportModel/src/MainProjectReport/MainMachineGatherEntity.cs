/*
 * Builds the main machine summary: one row per machine entry from GetLsmEntityList, with code,
 * name, unit, amount, market price and total market price, then a 合计 row. Here GetLsmEntityList
 * reads machines from the main quantity table, and subclasses override it to pick another table.
 */
using System.Collections.Generic;
using Model.ProjectModel;
using System.Data;
using UI.Project.CommonForm;
using Base.BaseData;
using static Base.BaseData.DefineEnum;

namespace Model.ProjectReportModel.MainProjectReport
{
    /// <summary>
    /// 主设备和主要材料表
    /// </summary>
    class MainMachineGatherEntity : ProjectReportBaseEntity
    {
        #region 方法

        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            //ReportDataTable
            this.ReportDataTable = new DataTable(this.Code);

            //表格列
            this.SetDataTableColumns();

            //获取单表头集合
            List<LSMEntityLst> lsmEntityList = new List<LSMEntityLst>();
            // The list from GetLsmEntityList is used as it is, in its own order; no filtering by
            // amount is done in this class.
            lsmEntityList = GetLsmEntityList(projectEntity);

            //构建表格数据
            SetDataTableDataRows(lsmEntityList);
        }

        public virtual List<LSMEntityLst> GetLsmEntityList(ProjectEntity projectEntity)
        {
            return CommonEditFunction.GetStuffMachine(projectEntity.MainQuantityTable, LsmType.MACHINE);
        }

        protected void SetDataTableColumns()
        {
            this.AddColumn("Code", typeof(string));						//代号
            this.AddColumn("Name", typeof(string));						//名称
            this.AddColumn("Unit", typeof(string));						//单位
            this.AddColumn("Amount", typeof(float));						//数量
            this.AddColumn("MarketPrice", typeof(float));		    //市场价格
            this.AddColumn("Total", typeof(float));				        //合计
        }

        private decimal totalMarketPrice = (decimal)0.0;				//合计市场价格

        protected void SetDataTableDataRows(List<LSMEntityLst> lsmEntityList)
        {
            // The running total is a field, so it is reset here to keep repeated builds from
            // carrying over the previous sum.
            totalMarketPrice = (decimal)0.0;

            foreach (LSMEntityLst lsmEntityLst in lsmEntityList)
            {
                DataRow row = this.ReportDataTable.NewRow();
                row["Code"] = lsmEntityLst.Code;
                row["Name"] = lsmEntityLst.Name;
                row["Unit"] = lsmEntityLst.Unit;
                row["Amount"] = lsmEntityLst.Amount;
                row["MarketPrice"] = lsmEntityLst.MarketPrice;
                row["Total"] = lsmEntityLst.TotalMarketPrice;
                totalMarketPrice += lsmEntityLst.TotalMarketPrice;
                this.ReportDataTable.Rows.Add(row);
            }

            // This row is added even when the list is empty, so the table always has at least this
            // row, with a total of 0 in that case; only the Name and Total columns are filled.
            DataRow rowLast = this.ReportDataTable.NewRow();
            rowLast["Name"] = "合计:";						//名称
            rowLast["Total"] = totalMarketPrice;					//合计
            this.ReportDataTable.Rows.Add(rowLast);
        }
        #endregion
    }
}
