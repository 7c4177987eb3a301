/*
 * Produces the total budget table from the project's total fee tree. BuildReportDataTable defines
 * the columns and flattens the fee entity's children into a list through the fee entity's own
 * GetEnumerator. SetDataTableDataRows then writes one row per visible entry with its fee
 * breakdown, static percentage, unit investment and item status code. A missing project, total fee
 * table or fee entity gives a table with columns and no rows.
 */
using System;
using System.Collections.Generic;
using Model.ProjectModel;
using System.Data;
using Model.FeeTableModel;

namespace Model.ProjectReportModel
{
    /// <summary>
    /// 概算总预算表报表实例
    /// </summary>
    public class TotalBudgetReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public TotalBudgetReportEntity()
        {
        }

        /// <summary>
        /// 构建报表数据表
        /// </summary>
        /// <param name="projectEntity">工程实体</param>
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            ReportDataTable = new System.Data.DataTable(Code);

            this.SetDataTableColumns();
            List<TotalFeeEntity> list = new List<TotalFeeEntity>();
            // Each link in the chain is checked, so a missing part leaves list empty and the row
            // step writes nothing.
            if (projectEntity != null && projectEntity.TotalFeeTable != null && projectEntity.TotalFeeTable.FeeEntity != null)
            {
                projectEntity.TotalFeeTable.FeeEntity.GetEnumerator(ref list, projectEntity.TotalFeeTable.FeeEntity.Children);
            }

            this.SetDataTableDataRows(list);
        }

        /// <summary>
        /// 是否为空表
        /// </summary>
        /// <param name="projectEntity">工程实体</param>
        /// <returns>是/否</returns>
        public override bool IsEmpty(ProjectEntity projectEntity)
        {
            // Reports empty only when the fee entity exists and has no children; when the project,
            // table or fee entity is missing, it returns false even though the built table will
            // have no rows.
            if (projectEntity != null && projectEntity.TotalFeeTable != null && projectEntity.TotalFeeTable.FeeEntity != null)
            {
                return projectEntity.TotalFeeTable.FeeEntity.Children.Count == 0;
            }
            return false;
        }

        /// <summary>
        /// 设置数据表的行记录信息
        /// </summary>
        protected void SetDataTableDataRows(List<TotalFeeEntity> list)
        {
            foreach (TotalFeeEntity entity in list)
            {
                // Entries flagged as not visible are skipped, and no row or placeholder is written
                // for them.
                if (!entity.IsRowVisble)
                {
                    continue;
                }
                DataRow row = ReportDataTable.NewRow();
                row["OrderId"] = entity.OrderId;
                row["Name"] = entity.Name;
                // The entry's Code is written to the CodeName column, while OrderId holds the
                // order number.
                row["CodeName"] = entity.Code; 
                row["BuildProjectFee"] = entity.BuildProjectFee;
                row["EquipmentBuyFee"] = entity.EquipmentBuyFee;
                row["InstallProjectFee"] = entity.InstallProjectFee;
                row["OtherFee"] = entity.OtherFee;
                row["EspecialFee"] = entity.EspecialFee;
                row["TotalPrice"] = entity.TotalPrice; 
                row["StaticPercent"] = entity.StaticPercent;
                row["UnitInvest"] = entity.UnitInvest;
                row["ConstructFee"] =  entity.ConstructFee;
                row["MaterialEquipmentFee"] =  entity.MaterialEquipmentFee;
                row["Unit"] = entity.Unit;
                row["Amount"] = entity.Amount;
                // The item status code is looked up in ItemStatusCodeDic by the entry's Name, so
                // the key is the display name rather than the code.
                row[ITEM_STATUS_CODE] = ItemStatusCodeDic[entity.Name];
                ReportDataTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// 设置数据表的列名称
        /// </summary>
        protected void SetDataTableColumns()
        {
            string strValue = string.Empty;
            Type stringType = strValue.GetType();

            decimal decValue = 0;
            Type decType = decValue.GetType();

            this.AddColumn("OrderId", stringType, "序号");
            this.AddColumn("Name", stringType, "名称");
            this.AddColumn("CodeName", stringType, "代号");
            this.AddColumn("BuildProjectFee", decType, "建筑工程费");
            this.AddColumn("EquipmentBuyFee", decType, "设备购置费");
            this.AddColumn("InstallProjectFee", decType, "安装工程费");
            this.AddColumn("OtherFee", decType, "其他费用");
            this.AddColumn("EspecialFee", decType, "特殊项目");
            this.AddColumn("TotalPrice", decType, "合计");
            this.AddColumn("StaticPercent", decType, "占静比");
            // Amount and Unit are added in this order, the reverse of how the row step assigns
            // them; rows are filled by column name, so the order only affects column positions.
            this.AddColumn("Amount", decType, "工程量");
            this.AddColumn("Unit", stringType, "单位");
            this.AddColumn("UnitInvest", decType, "单位投资");
            this.AddColumn("MaterialEquipmentFee", decType, "甲供主材设备费");
            this.AddColumn("ConstructFee", decType, "施工费");
            this.AddColumn(ITEM_STATUS_CODE, stringType, "费用编码");
        }
    }
}
