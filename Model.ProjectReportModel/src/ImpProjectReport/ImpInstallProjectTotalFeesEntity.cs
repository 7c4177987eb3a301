/*
 * Builds the total fee summary report, with one row per catalog entry in a project's quantity
 * list. BuildReportDataTable creates the table and its columns, then creates the fee calculator
 * that ConvertDataRowFromEntity relies on. It then converts each entry returned by
 * GetQuantityList, which subclasses may override to change the source table. Each row combines the
 * catalog's own fee fields with named fee items from the fee tables of the catalog and its
 * qualifying child catalogs. Non-catalog entries and catalogs with a zero total price produce no
 * row.
 */
using System.Collections.Generic;
using System.Data;
using Base.BaseData;
using Base.BaseInterface;
using Business.CalculateFeeTable;
using Business.StatisticProject;
using Data.DataAccess;
using Model.FeeTableModel;
using Model.ProjectModel;
using System.Linq;
using System;

namespace Model.ProjectReportModel.ImpProjectReport
{
    public class ImpInstallProjectTotalFeesEntity : ProjectReportBaseEntity
    {
        #region Methods

        /// <summary>
        /// 建立报表数据集
        /// </summary>
        /// <param name="projectEntity"> 所在的单项工程实体 </param>
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            ReportDataTable = new DataTable(Code);
            this.SetDataTableColumns();
            // The calculator is created here, before the loop, because ConvertDataRowFromEntity
            // calls it for every catalog; each build binds it to the current project.
            m_calculater = new CollectFeeCalculate(projectEntity);
            IList<QuantityBaseEntity> listEntity = GetQuantityList(projectEntity);
            for (int i = 0; i < listEntity.Count; i++)
            {
                DataRow dr = ConvertDataRowFromEntity(listEntity[i]);
                // A null row means the entry was skipped, either because it is not a catalog or
                // because its total price is zero.
                if (dr != null)
                {
                    ReportDataTable.Rows.Add(dr);
                }
            }
        }

        /// <summary>
        /// 获取清单列表
        /// </summary>
        /// <param name="projectEntity">所在的单项工程实体 </param>
        public virtual IList<QuantityBaseEntity> GetQuantityList(ProjectEntity projectEntity)
        {
            // Overhead-line and cable sub-projects read their own tables, and every other
            // sub-project type falls back to the installation table.
            switch (projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType)
            {
                case Base.BaseData.DefineEnum.SubProjectType.OVERHEADLINES:
                    return projectEntity.OverheadLinesQuantityTable.GetEnumerator();
                case Base.BaseData.DefineEnum.SubProjectType.CABLES:
                    return projectEntity.CablesQuantityTable.GetEnumerator();
                default:
                    return projectEntity.InstallQuantityTable.GetEnumerator();
            }
        }
        #region 方法

        /// <summary>
        /// 设置数据表表格内容
        /// </summary>
        protected void SetDataTableColumns()
        {
            // When the table already has columns, only its rows are cleared, so the columns are
            // not added twice; BuildReportDataTable always passes a new table, so it takes the
            // else branch.
            if (ReportDataTable != null && ReportDataTable.Columns.Count > 0)
            {
                ReportDataTable.Clear();
            }
            else
            {
                //项目清单编码
                AddColumn("ITEM_CODE", typeof(string));
                // The caption is looked up by the same name that was just given to AddColumn, so
                // the two strings must match.
                ReportDataTable.Columns["ITEM_CODE"].Caption = "项目清单编码";

                AddColumn("ITEM_NAME", typeof(string));//项目名称
                ReportDataTable.Columns["ITEM_NAME"].Caption = "项目名称";

                AddColumn("MATERIAL", typeof(decimal));//装置性材料费
                ReportDataTable.Columns["MATERIAL"].Caption = "装置性材料费";

                AddColumn("RATION_FEE", typeof(decimal));//定额费
                ReportDataTable.Columns["RATION_FEE"].Caption = "定额费";

                AddColumn("MANPOWER_FUND", typeof(decimal));//人工费
                ReportDataTable.Columns["MANPOWER_FUND"].Caption = "人工费";

                AddColumn("MANPOWER_ADJUST", typeof(decimal));//人工费调整
                ReportDataTable.Columns["MANPOWER_ADJUST"].Caption = "人工费调整";

                AddColumn("MATERIALS_MACHINERY_ADJUST", typeof(decimal));//材机费调整
                ReportDataTable.Columns["MATERIALS_MACHINERY_ADJUST"].Caption = "材机费调整";

                AddColumn("SUM_RATION_FEE", typeof(decimal));//定额费合计
                ReportDataTable.Columns["SUM_RATION_FEE"].Caption = "定额费合计";

                AddColumn("SUM_MANPOWER_FUND", typeof(decimal));//人工费合计
                ReportDataTable.Columns["SUM_MANPOWER_FUND"].Caption = "人工费合计";

                AddColumn("TEMPORARY_MEASURE", typeof(decimal));//临时设施费
                ReportDataTable.Columns["TEMPORARY_MEASURE"].Caption = "临时设施费";

                AddColumn("SECURITY_MEASURE", typeof(decimal));//安全文明施工措施费
                ReportDataTable.Columns["SECURITY_MEASURE"].Caption = "安全文明施工措施费";

                AddColumn("TOOL_MEASURE", typeof(decimal));//施工工具用具使用费
                ReportDataTable.Columns["TOOL_MEASURE"].Caption = "施工工具用具使用费";

                AddColumn("WINTER_MEASURE", typeof(decimal));//冬雨季施工增加费
                ReportDataTable.Columns["WINTER_MEASURE"].Caption = "冬雨季施工增加费";

                AddColumn("NIGHTTIME_MEASURE", typeof(decimal));//夜间施工增加费
                ReportDataTable.Columns["NIGHTTIME_MEASURE"].Caption = "夜间施工增加费";

                // ConvertDataRowFromEntity writes nothing to this column, so its cells stay
                // DBNull.
                AddColumn("SPECIAL_AREAS_INCREASE", typeof(decimal));//特殊项目费
                ReportDataTable.Columns["SPECIAL_AREAS_INCREASE"].Caption = "特殊项目费";

                AddColumn("SOCIAL_SECURITY", typeof(decimal));//社会保障费
                ReportDataTable.Columns["SOCIAL_SECURITY"].Caption = "社会保障费";

                AddColumn("HOUSING_FUND", typeof(decimal));//住房公积金
                ReportDataTable.Columns["HOUSING_FUND"].Caption = "住房公积金";

                AddColumn("DANGEROUS_INSURANCE", typeof(decimal));//危险作业意外伤害保险费
                ReportDataTable.Columns["DANGEROUS_INSURANCE"].Caption = "危险作业意外伤害保险费";

                AddColumn("MANAGEMENT_FEE", typeof(decimal));//企业管理费
                ReportDataTable.Columns["MANAGEMENT_FEE"].Caption = "企业管理费";

                AddColumn("PROFIT", typeof(decimal));//利润
                ReportDataTable.Columns["PROFIT"].Caption = "利润";

                AddColumn("TAX", typeof(decimal));//税金
                ReportDataTable.Columns["TAX"].Caption = "税金";

                // Filled from the catalog's own TotalPrice, not from a sum of the columns above.
                AddColumn("TOTAL_PRICE", typeof(decimal));//合计
                ReportDataTable.Columns["TOTAL_PRICE"].Caption = "合计";
            }
        }

        /// <summary>
        /// 设置主要材料报表行
        /// </summary>
        protected void SetDataTableDataRows(List<CombinationEntity> list)
        {
            // Row numbers start at 1 and restart with every call.
            int j = 1;
            foreach (CombinationEntity entity in list)
            {
                DataRow dr = ReportDataTable.NewRow();
                dr["CODE"] = j.ToString();
                dr["ITEM_CODE"] = entity.Code;//项目清单编码 
                dr["ITEM_NAME"] = entity.Name;//项目名称
                dr["UNIT"] = entity.Unit;//单位 
                // The amount is fixed at 1 because the fees below are per unit; for example,
                // MaterialFeeA 500 with Amount 4 gives 125.
                dr["AMOUNT"] = 1; //工程量 
                dr["MATERIAL_FEE_A"] = entity.MaterialFeeA / entity.Amount;//装置性材料费 
                dr["MATERIAL_FEE_B"] = entity.MaterialFeeB / entity.Amount;//主材费
                ReportDataTable.Rows.Add(dr);
                j++;
            }
        }

        /// <summary>
        /// 由实体转换为数据行
        /// </summary>
        /// <param name="entity">费用表基类 </param>
        /// <returns> 转换后的数据行 </returns>
        protected DataRow ConvertDataRowFromEntity(QuantityBaseEntity entity)
        {
            //填充部分
            DataRow dr = ReportDataTable.NewRow();
            // Only catalog entries become rows; every other type falls through to the null result
            // below.
            if (entity.TypeID == DefineEnum.QuantityType.CATALOG)
            {
                CatalogEntity catalog = entity as CatalogEntity;
                // A zero total means the catalog is left out of the report.
                if (catalog.TotalPrice == 0)
                {
                    return null;
                }
                dr.SetField("ITEM_CODE", catalog.Code);//项目清单编码
                dr.SetField("ITEM_NAME", catalog.Name);//项目名称
                dr.SetField<decimal>("MATERIAL", catalog.MaterialFee);//装置性材料费
                dr.SetField<decimal>("RATION_FEE", catalog.RationBaseFee);//定额费
                dr.SetField<decimal>("MANPOWER_FUND", catalog.LaborFee);//人工费
                dr.SetField<decimal>("MANPOWER_ADJUST", catalog.LaborDiffFee);//人工费调整
                // Material and machine adjustments share one column; for example, StuffDiffFee 30
                // plus MachineDiffFee 20 gives 50.
                dr.SetField<decimal>("MATERIALS_MACHINERY_ADJUST", catalog.StuffDiffFee + catalog.MachineDiffFee);//材机费调整
                // The two total columns repeat the values of RATION_FEE and MANPOWER_FUND.
                dr.SetField<decimal>("SUM_RATION_FEE", catalog.RationBaseFee);//定额费合计
                dr.SetField<decimal>("SUM_MANPOWER_FUND", catalog.LaborFee);//人工费合计
                List<CollectFeeEntity> listFee = new List<CollectFeeEntity>();
                // The list starts with the catalog's own fee items, and the child catalogs' items
                // are appended after them.
                CollectFeeEntity entity1 = m_calculater.CalculateFeeTable(catalog);
                listFee = entity1.GetEnumerator();
                // Children must be a List<QuantityBaseEntity> at runtime for this cast to succeed;
                // only child catalogs with a non-zero amount and total price are kept.
                List<CatalogEntity> listcatalog = ((List<QuantityBaseEntity>)entity.Children).FindAll(p => p is CatalogEntity).Select(p => p as CatalogEntity).ToList().FindAll(p => p.Amount != 0 && p.TotalPrice != 0);
                for (int i = 0; i < listcatalog.Count; i++)
                {
                    // A child with an empty FeeTableID adds no fee items, so its fees are not
                    // counted in the columns below.
                    if (listcatalog[i] != null && listcatalog[i].FeeTableID != "")
                    {
                        entity1 = m_calculater.CalculateFeeTable(listcatalog[i]);
                        listFee.AddRange(entity1.GetEnumerator());
                    }
                }

                // The two arrays are paired by index: each fee name must exactly match
                // CollectFeeEntity.Name and sit at the same position as its column name.
                string[] fundNameArr = ("临时设施费|安全文明施工措施费|施工工具用具使用费|冬雨季施工增加费|夜间施工增加费|社会保障费|住房公积金|危险作业意外伤害保险费|企业管理费|利润|税金").Split('|');
                string[] fundEnArr = "TEMPORARY_MEASURE|SECURITY_MEASURE|TOOL_MEASURE|WINTER_MEASURE|NIGHTTIME_MEASURE|SOCIAL_SECURITY|HOUSING_FUND|DANGEROUS_INSURANCE|MANAGEMENT_FEE|PROFIT|TAX".Split('|');
                for (int i = 0; i < fundNameArr.Length; i++)
                {
                    // Sums every item with this name across the catalog and its children, and
                    // gives 0 when none match; for example, 利润 100 on the catalog plus 利润 40 on a
                    // child gives PROFIT 140.
                    decimal price = listFee.Where(p => p.Name == fundNameArr[i]).Sum(p => p.Totalprice);
                    dr.SetField<decimal>(fundEnArr[i], price);
                }
                dr.SetField<decimal>("TOTAL_PRICE", catalog.TotalPrice);//合计
            }
            else
            {
                dr = null;
            }
            return dr;
        }
        #endregion 方法
        #region 成员变量


        /// <summary>
        /// 费用表计算器
        /// </summary>
        private CollectFeeCalculate m_calculater = null;

        #endregion 成员变量

        #endregion Methods
    }
}
