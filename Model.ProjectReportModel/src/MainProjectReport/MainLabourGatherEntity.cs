/*
 * Builds the labour working-day summary: one row per catalog that has child data, giving common
 * days, skilled days and their sum, then a 小计 subtotal row at the end. Entries come from
 * GetQuantityBaseEntityList, which subclasses can override to read another table. The running
 * totals are fields that are reset at the start of each SetDataTableDataRows call.
 */
using System.Collections.Generic;
using System.Data;
using Model.ProjectModel;
using static Base.BaseData.DefineEnum;

namespace Model.ProjectReportModel.MainProjectReport
{
    /// <summary>
    /// 主要劳动工日汇总表
    /// </summary>
    class MainLabourGatherEntity : ProjectReportBaseEntity
    {
        #region 方法

        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            this.ReportDataTable = new DataTable(this.Code);

            //表格列
            this.SetDataTableColumns();

            //获取单表头集合
            System.Collections.Generic.IList<QuantityBaseEntity> quantityBaseList = this.GetQuantityBaseEntityList(projectEntity);

            //构建表格数据
            this.SetDataTableDataRows(quantityBaseList);
        }

        public virtual IList<QuantityBaseEntity> GetQuantityBaseEntityList(ProjectEntity projectEntity)
        {
            // Reads from the project's main quantity table; the result is iterated in its own
            // order, so the rows follow that order.
            return projectEntity.MainQuantityTable.GetEnumerator();
        }


        protected void SetDataTableColumns()
        {
            this.AddColumn("Code", typeof(string));						//代号
            this.AddColumn("Name", typeof(string));						//名称
            this.AddColumn("Unit", typeof(string));						//单位
            this.AddColumn("CommonDays", typeof(float));			    //普工
            this.AddColumn("TechnoDays", typeof(float));			    //技工
            this.AddColumn("Total", typeof(float));				        //合计
        }

        private decimal totalCommonDays = (decimal)0.0;					//合计普工
        private decimal totalTechnoDays = (decimal)0.0;                 //合计技工

        protected void SetDataTableDataRows(System.Collections.Generic.IList<QuantityBaseEntity> quantityBaseList)
        {
            totalCommonDays = (decimal)0.0;
            totalTechnoDays = (decimal)0.0;
            bool hasCatalog = false;
            foreach (QuantityBaseEntity q in quantityBaseList)
            {
                // Entries without child data, or that aren't catalogs, produce no row and add
                // nothing to the totals.
                if (q.HasChildData())
                {
                    if (q.TypeID == QuantityType.CATALOG)
                    {
                        hasCatalog = true;
                        decimal commonDays = ((CatalogEntity)q).TotalCommonDays;
                        decimal technoDays = ((CatalogEntity)q).TechnoDays;
                        // Every qualifying catalog gets a row, but only catalogs for which
                        // IsLastCatalog is true feed the subtotal. For a non-last catalog A with
                        // 10 common days whose last-level catalog B also has 10, both rows show 10
                        // while the subtotal is 10.
                        if (q.IsLastCatalog())
                        {
                            totalCommonDays += commonDays;
                            totalTechnoDays += technoDays;
                        }

                        DataRow row = this.ReportDataTable.NewRow();
                        row["Code"] = q.Code;
                        row["Name"] = q.Name;
                        row["Unit"] = "工日";
                        row["CommonDays"] = commonDays;
                        row["TechnoDays"] = technoDays;
                        row["Total"] = commonDays + technoDays;
                        this.ReportDataTable.Rows.Add(row);
                    }
                }
            }

            // The subtotal row appears only when at least one catalog row was written, so an empty
            // source gives a table with columns and no rows.
            if (hasCatalog)
            {
                DataRow rowLast = this.ReportDataTable.NewRow();
                rowLast["Name"] = "小计:";						//名称
                rowLast["CommonDays"] = totalCommonDays;				//普工
                rowLast["TechnoDays"] = totalTechnoDays;				//技工
                rowLast["Total"] = totalCommonDays + totalTechnoDays;	//合计
                this.ReportDataTable.Rows.Add(rowLast);
            }
        }
        #endregion
    }
}
