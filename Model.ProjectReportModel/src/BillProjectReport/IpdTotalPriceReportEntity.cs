/*
 * Builds the bill project's total-price report as a seven-column table (order ID, name, code,
 * formula, rate, total price, remark) with one row per fee entry. BuildReportDataTable recreates
 * ReportDataTable under Code and defines the columns before any rows are added. It then fills the
 * rows either from stored user data or from the fee entries gathered out of the project's total
 * fee table. IsEmpty checks whether that fee table's root entry has any children.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Model.ProjectModel;
using Base.BaseData;
using Base.BaseSetting;
using Model.FeeTableModel;
using Business.CalculateFeeTable;

namespace Model.ProjectReportModel.BillProjectReport
{
    /// <summary>
    /// 清单工程项目总价表
    /// </summary>
    public class IpdTotalPriceReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// 生成报表数据表中的数据
        /// </summary>
        /// <param name="projectEntity"></param>
        /// <returns></returns>
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            //初始化
            ReportDataTable = new System.Data.DataTable(Code);
            SetDataTableColumns();

            // When the report holds user data, rows come from that data and the fee table is not
            // read at all.
            if (IsUserData)
            {
                SetReportDataFromUserData(projectEntity);
            }
            else
            {
                //获取费用表的费用
                List<OtherFeeEntity> allFeeEntityList = new List<OtherFeeEntity>();
                // If the project, its fee table or the root fee entry is missing, the list stays
                // empty and the table ends up with columns but no rows.
                if(projectEntity!=null&& projectEntity.TotalFeeTrenderTable!=null&&projectEntity.TotalFeeTrenderTable.FeeEntity!=null)
                {
                // The root entry fills the list from its own Children, so the list is built from
                // the entries under the root.
                projectEntity.TotalFeeTrenderTable.FeeEntity.GetEnumerator(ref allFeeEntityList, projectEntity.TotalFeeTrenderTable.FeeEntity.Children);
                }
                //添加费用
                SetDataTableDataRows(allFeeEntityList);
            }


        }
        /// <summary>
        /// 判断是否无内容，有内容返回false
        /// </summary>
        /// <param name="projectEntity"></param>
        /// <returns></returns>
        public override bool IsEmpty(ProjectEntity projectEntity)
        {
            if (projectEntity!=null&&projectEntity.TotalFeeTrenderTable != null && projectEntity.TotalFeeTrenderTable.FeeEntity != null)
            {
                // The Children collection is cast to a List to read its Count, so true means the
                // root has no child fees.
                return (projectEntity.TotalFeeTrenderTable.FeeEntity.Children as List<OtherFeeEntity>).Count == 0;
            }
            return false;
        }

        /// <summary>
        /// 设置报表列
        /// </summary>
        protected void SetDataTableColumns()
        {
            // The two Type values give the column types: Rate and Totalprice hold decimals, and
            // every other column holds strings.
            decimal d = 0;
            Type stringType = string.Empty.GetType();
            Type decimalType = d.GetType();
            AddColumn("OrderID", stringType, "序号");
            AddColumn("Name", stringType, "名称");
            AddColumn("Code", stringType, "代号");
            AddColumn("Formula", stringType, "公式");
            AddColumn("Rate", decimalType, "费率");
            AddColumn("Totalprice", decimalType, "合价");
            AddColumn("Remark", stringType, "备注");
        }

        /// <summary>
        /// 设置报表表行
        /// </summary>
        /// <param name="list"></param>
        protected void SetDataTableDataRows(List<OtherFeeEntity> list)
        {
            // Rows are added in list order, one per fee entry, with AddValue mapping each entry
            // onto a new row.
            foreach (var catalogRationBase in list)
            {
                AddValue(catalogRationBase);
            }
        }

    }
}
