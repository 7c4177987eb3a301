/*
 * Builds a report table with one row per LSM entry of a project plus a closing total row, and
 * reports whether the project has any such entries. BuildReportDataTable runs its steps in a fixed
 * order: create the table, add the columns, fill the item rows (which resets and sums
 * totalPriceAll), then append the total row from that sum. IsEmpty searches the install and build
 * quantity trees without touching the table.
 */
using System;
using System.Collections.Generic;
using Model.ProjectModel;
using System.Data;
using Base.BaseData;
using UI.Project.CommonForm;
using Model.ProjectReportModel;
namespace Model.ProjectReportModel.RationProjectReport
{
    /// <summary>
    /// 人材机汇总分析 取费表、定额、清单、安装
    /// </summary>
    public class LabourMaterialMachineGatherReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// Running sum of TotalMarketPrice over the written item rows, shared between
        /// SetDataTableLsmDataRows and the total row.
        /// </summary>
        decimal totalPriceAll = 0;
        public override void BuildReportDataTable(Model.ProjectModel.ProjectEntity projectEntity)
        {
            ReportDataTable = new DataTable(Code);
            SetDataTableColumns();
            List<Model.ProjectModel.LSMEntityLst> list = new List<LSMEntityLst>();
            list = CommonEditFunction.GetAllLsmData(projectEntity);
            SetDataTableLsmDataRows(list);
            // The total row sets only Name and TotalPrice, so its other columns stay DBNull; for
            // example, items of 120 and 30 give 150.
            DataRow dr = ReportDataTable.NewRow();
            dr["Name"] = "合计";
            dr["TotalPrice"] = totalPriceAll;
            ReportDataTable.Rows.Add(dr);
        }

        public override bool IsEmpty(Model.ProjectModel.ProjectEntity projectEntity)
        {
            // Returns false as soon as either tree holds a ration with entries, so the build tree
            // is skipped when the install tree already has one.
            if (HasLSM(projectEntity.InstallQuantityTable))
            {
                return false;
            }
            if (HasLSM(projectEntity.BuildQuantityTable))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 判断是否存在人料机
        /// </summary>
        /// <param name="qtyBase"></param>
        /// <returns></returns>
        private bool HasLSM(QuantityBaseEntity qtyBase)
        {
            // Depth-first search, so the children of a ration with an empty list are still
            // searched.
            if (qtyBase.TypeID == DefineEnum.QuantityType.RATION)
            {
                RationEntity ration = qtyBase as RationEntity;
                if (ration.LsmList.Count != 0)
                    return true;
            }
            foreach (QuantityBaseEntity childQTY in qtyBase.Children)
            { 
                if (HasLSM(childQTY))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 记录工料机的信息
        /// </summary>
        protected void SetDataTableColumns()
        {
            Type type = string.Empty.GetType();
            decimal num = 0;
            Type typenum = num.GetType();
            AddColumn("Code", type);
            AddColumn("Name", type);
            AddColumn("Unit", type);
            AddColumn("Amount", typenum);
            AddColumn("MarketPrice", typenum);
            AddColumn("TotalPrice", typenum);
        }
        protected void SetDataTableLsmDataRows(List<LSMEntityLst> list)
        {
            // Reset so that a repeated build does not add onto the previous sum.
            totalPriceAll = 0;
            DataRow dr;
            foreach (var item in list)
            {
                // Zero-amount items are left out of both the rows and the total.
                if (item.Amount == 0)
                {
                    continue;
                }
                dr = ReportDataTable.NewRow();
                dr["Code"] = item.Code;
                dr["Name"] = item.Name;
                dr["Unit"] = item.Unit;
                dr["Amount"] = item.Amount;
                dr["MarketPrice"] = item.MarketPrice;
                dr["TotalPrice"] = item.TotalMarketPrice;
                totalPriceAll += item.TotalMarketPrice;
              ReportDataTable.Rows.Add(dr);
            }
        }
    }
}
