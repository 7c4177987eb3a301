/*
 * Turns the project's survey fee tree into a flat table with numbered rows, per-category subtotals
 * and a closing grand total. BuildReportDataTable resets the table and looks up a numbering
 * prefix: the order number of the first other-fee entry whose formula contains 勘察费. It then passes
 * the survey tree to LoadData, which walks every node below the root. AddSubTotal writes a
 * subtotal row followed by a blank spacer row.
 */
using Base.BaseSetting;
using System.Data;
using Model.FeeTableModel;
using Model.ProjectModel;

namespace Model.ProjectReportModel.RationProjectReport
{
    /// <summary>
    /// 勘察设计费表类
    /// </summary>
    internal class ReconnaissanceDetailReportEntity : ProjectReportBaseEntity
    {
        #region 填充表数据

        /// <summary>
        /// 上传报表时，进行报表数据转储
        /// </summary>
        /// <param name="projectEntity">工程实体</param>
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            ReportDataTable = new DataTable();
            SetDataTableColumns();
            string strOrder = "";
            // With no other-fee table or no matching formula, the prefix stays empty and rows show
            // only the nodes' own order IDs.
            if (projectEntity.OtherFeeTable == null || projectEntity.OtherFeeTable.FeeEntity == null)
            {
                strOrder = "";
            }
            else
            {
                var other =
                    projectEntity.OtherFeeTable.FeeEntity.GetEnumerator()
                        .Find(p => p.Formula.IndexOf("勘察费") >= 0);
                if (other != null)
                {
                    strOrder = other.OrderID;
                }
            }
            if (projectEntity.SurveyFeeTable == null) 
                return;
            LoadData(projectEntity.SurveyFeeTable.FeeEntity, strOrder);
        }

        #endregion

        #region 初始化数据表列

        /// <summary>
        /// 初始化数据表列
        /// </summary>
        protected void SetDataTableColumns()
        {
            var strType = string.Empty.GetType();
            decimal deciaml = 0;
            var decType = deciaml.GetType();

            AddColumn("Number", strType);
            AddColumn("Name", strType);
            AddColumn("Unit", strType);
            AddColumn("Amount", decType);
            AddColumn("Depth", decType);
            AddColumn("Ratio", decType);
            AddColumn("UnitPrice", decType);
            AddColumn("TotalPrice", decType);
            AddColumn("Comment", strType);
        }
        #endregion

        #region LoadData

        private void LoadData(SurveyFeeEntity entity,string strOrder)
        {
            //小计
            decimal dSubTotal = 0;
            //是否有大类
            bool hasOrder = false;
            //如果没子项
            if (entity.Children.Count == 0)
                return;
            var lstQuantity = entity.GetEnumerator();

            foreach (var entityQ in lstQuantity)
            {
               
                if (entityQ == entity)
                    continue;

                #region
                // An order ID with no dot, such as 2, marks a category, while one with a dot, such
                // as 2.1, is an item under it.
                if (StringExtend.IsNotBlank(entityQ.OrderID) && entityQ.OrderID.IndexOf(".") < 0)//大类
                {
                    hasOrder = true;
                    // The previous category's subtotal is written just before the next category's
                    // row. Only order ID "1" skips this, so a first category with any other ID
                    // gets a zero subtotal before it.
                    if (entityQ.OrderID != "1")//如果不是第一个大类
                    {
                        AddSubTotal(dSubTotal);
                        dSubTotal = 0;
                    }
                }
                else if ((entityQ.Children == null || entityQ.Children.Count == 0) && entityQ.TotalPrice == 0)//没数据的子项
                {
                    continue;
                }
                // With prefix 7, order ID 2.1 gives 7.2.1 and a blank ID gives just 7. With an
                // empty prefix the lone dot is cleared, so 2.1 stays 2.1.
                var strNumber = StringExtend.IsBlank(entityQ.OrderID) ? strOrder : strOrder + ".";//父节点 序号为空
                strNumber = strNumber == "." ? "" : strNumber;
                var row = ReportDataTable.NewRow();
                row["Number"] = strNumber + entityQ.OrderID;
                row["Name"] = entityQ.Name;
                row["Unit"] = entityQ.Unit;
                row["Amount"] = entityQ.Amount;
                row["Depth"] = entityQ.Depth;
                row["Ratio"] = entityQ.Ratio;
                row["UnitPrice"] = entityQ.UnitPrice;
                row["TotalPrice"] = entityQ.TotalPrice;
                // Only childless nodes with an order ID add to the running sum, so categories that
                // have items are not summed alongside them.
                if (StringExtend.IsNotBlank(entityQ.OrderID) && entityQ.Children.Count == 0)//子项记数
                {
                    dSubTotal += entityQ.TotalPrice;
                }
                row["Comment"] = entityQ.Remark;
                ReportDataTable.Rows.Add(row);
             #endregion
            }
            // Closes the last category, since the loop only closes a category when the next one
            // starts. Nothing is added if no category was seen.
            if (ReportDataTable.Rows.Count > 0 && hasOrder)
            {
                AddSubTotal(dSubTotal);//加小计

            }
            // The grand total is the root's own TotalPrice, not the sum of the subtotals.
            var row1 = ReportDataTable.NewRow();
            row1["Name"] = "合计";
            row1["TotalPrice"] = entity.TotalPrice;
            ReportDataTable.Rows.Add(row1);
        }


        /// <summary>
        /// The caller resets the running sum after each call.
        /// </summary>
        void AddSubTotal(decimal dSubTotal)
        {
            var row1 = ReportDataTable.NewRow();
            row1["Name"] = "小计";
            row1["TotalPrice"] = dSubTotal;
            ReportDataTable.Rows.Add(row1);
            row1 = ReportDataTable.NewRow();
            row1["Name"] = " ";
            ReportDataTable.Rows.Add(row1);
        }
        #endregion
    }
}
