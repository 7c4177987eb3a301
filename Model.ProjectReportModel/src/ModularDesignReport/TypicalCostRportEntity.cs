/*
 * Builds the typical-cost comparison table for a project, split into five fixed professional
 * sections. Each section lists its standard modules with typical, actual and difference amounts,
 * then a non-standard cost row if that cost is non-zero, then a subtotal row. The overhead-line
 * section also gets one row per line module. While the rows are built, running totals of typical
 * cost, total cost and non-standard cost are collected in fields. AdjustReport and
 * SetComplexGroupContent then turn those totals into the three grand-total rows and group the
 * detail grid by section code. BuildReportDataTable must therefore run before either of those
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Base.BaseData;
using Base.BaseSetting;
using Model.ProjectModel;
using Plugin.TypicalCostPlugin;

namespace Model.ProjectReportModel.ModularDesignReport
{
    /// <summary>
    /// 典型造价表
    /// </summary>
    internal class TypicalCostRportEntity :ProjectReportBaseEntity
    {
        /// <summary>
        /// Set by BuildReportDataTable. BuildCombinationData, GetReason and the ration-mode branch
        /// read it, so it must be set before they run.
        /// </summary>
        private ProjectEntity m_project = null;
        public TypicalCostRportEntity()
        {
        }

        protected int m_totalPriceScale = 0;

        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            m_project = projectEntity;
            if (m_project != null)
            {
                m_totalPriceScale = m_project.GetTotalPriceDigit();
            }

            // The totals are reset on every build, so building the same instance twice does not
            // double the footer amounts.
            m_sumTypicalCost = 0;
            m_sumTotalCost = 0;
            m_notStardardTotalCost = 0;

            ReportDataTable = new DataTable(Code);
            SetDataTableColumns();

            List<ProjectItem> itemList = new List<ProjectItem>();
            // The five sections are always emitted in this fixed order. Each section gets a
            // subtotal row even when it has no data.
            ProjectItem item = new ProjectItem("一", "配电站（开关站）工程", DefineEnum.ModelProfessionalType.SUBSTATION);
            itemList.Add(item);
            item = new ProjectItem("二", "架空线路工程", DefineEnum.ModelProfessionalType.OVERHEADLINES);
            itemList.Add(item);
            item = new ProjectItem("三", "电缆线路工程", DefineEnum.ModelProfessionalType.CABLES);
            itemList.Add(item);
            item = new ProjectItem("四", "通信及调度自动化", DefineEnum.ModelProfessionalType.COMMUNICATION);
            itemList.Add(item);
            item = new ProjectItem("五", "工程相关单项工程", DefineEnum.ModelProfessionalType.SINGLEPROJECT);
            itemList.Add(item);

            foreach (ProjectItem item1 in itemList)
            {
                // All combination entries of the quantity table are fetched again on each pass of
                // the loop, then narrowed to this section's professional type. Only entries with a
                // library module and a non-zero amount are kept.
                var items = projectEntity.CombinationQuantityTable.GetEnumerator().FindAll(p => p.TypeID == DefineEnum.QuantityType.COMBINATION).Select(p => p as CombinationEntity).ToList();
                List<CombinationEntity> catalogEntities = items
                    .FindAll(p => p.ProfessinalType == item1.ItemType && p.LibCombinationID.IsNotBlank() && p.Amount != 0);

                decimal subTypicalCost = 0;
                decimal subTotalCost = 0;

                // The list is recreated for each section, so a library module is deduplicated only
                // within its own section. The first combination found with a given ID supplies
                // that module's row.
                List<string> addedCombination = new List<string>();  //做一个标示记录已经添加过的组合 防止因为组合编码相同 添加多次
                for (int i = 0; i < catalogEntities.Count; i++)
                {
                    // Combinations with the COMBINATION relation type are skipped here. Line
                    // modules of that kind are written by AddOverHeadLineData, which runs only for
                    // the overhead-line section.
                    if (catalogEntities[i].RelationType == DefineEnum.RelationType.COMBINATION )  // 线路综合费用作为一个整体单位来显示
                    {
                        continue;
                    }
                    else if (!addedCombination.Contains(catalogEntities[i].LibCombinationID))
                    {
                        DataRow row = BuildCombinationData(catalogEntities[i]);
                        row.SetField("ITEM_CODE", item1.ItemCode);
                        row.SetField("ITEM_NAME", item1.ItemName);

                        // The subtotals are read back from the row just built, so they match
                        // exactly what is displayed.
                        subTypicalCost += row.Field<decimal>("MODULE_FUND");
                        subTotalCost += row.Field<decimal>("ACTUAL_FUND");

                        ReportDataTable.Rows.Add(row);

                        addedCombination.Add(catalogEntities[i].LibCombinationID);
                    }
                }

                if (item1.ItemType == DefineEnum.ModelProfessionalType.OVERHEADLINES)
                {
                    // The subtotals are passed by reference so that the line module rows add into
                    // this section's subtotal.
                    AddOverHeadLineData(projectEntity, item1, ref subTypicalCost, ref subTotalCost);
                }
                #region 添加非标费用
                decimal notStandardCost = 0;
                // Non-standard cost is gathered from three kinds of entries. The first is
                // combinations of this type with no library module. The second is bills not under
                // a combination. The third is single fees placed directly under a catalog and not
                // under a combination. The last two are matched by comparing the catalog type name
                // with this section's name from GetProfessionalTypeName.
                List<QuantityBaseEntity> dataList = projectEntity.CombinationQuantityTable.GetEnumerator().FindAll(p => (p.TypeID == DefineEnum.QuantityType.COMBINATION && (p as CombinationEntity).ProfessinalType == item1.ItemType && (p as CombinationEntity).LibCombinationID.IsBlank())
                   || (p.TypeID == DefineEnum.QuantityType.BILL && (p as BillEntity).CombinationParent == null && p.GetCatalogTypeName() == item1.GetProfessionalTypeName())
                   || (p.TypeID == DefineEnum.QuantityType.SINGLEFEE && p.Parent != null && p.Parent.TypeID == DefineEnum.QuantityType.CATALOG && (p as SingleFeeEntity).CombinationParent == null && p.GetCatalogTypeName() == item1.GetProfessionalTypeName()));
                dataList = dataList.FindAll(p => p.Amount != 0);
                for (int i = 0; i < dataList.Count; i++)
                {
                    if (dataList[i].TypeID == DefineEnum.QuantityType.COMBINATION)
                    {
                        // Combinations and bills add their ActualModuleCost, while single fees add
                        // TotalSingleFee.
                        notStandardCost += (dataList[i] as CombinationEntity).ActualModuleCost;
                    }
                    else if (dataList[i].TypeID == DefineEnum.QuantityType.BILL)
                    {
                        notStandardCost += (dataList[i] as BillEntity).ActualModuleCost;
                    }
                    else if (dataList[i].TypeID == DefineEnum.QuantityType.SINGLEFEE)
                    {
                        // In a ration project single fees are left out here; their cost is added
                        // from the catalog below, which prices only ration projects.
                        if (m_project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION)   //快评时 只统计工程相关费用里面的暂估价
                        {
                            continue;
                        }
                        notStandardCost += (dataList[i] as SingleFeeEntity).TotalSingleFee;
                    }
                }

                // In ration mode, non-standard cost also includes the amount computed from the
                // second child of the quantity table, when that child is a catalog. Nothing is
                // added if it is not a catalog.
                if (m_project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION)
                {
                    CatalogEntity entity = m_project.CombinationQuantityTable.Children[1] as CatalogEntity;
                    RationModeActualCostCalculate calculate = new RationModeActualCostCalculate(m_project);
                    if (entity != null)
                    {
                        notStandardCost += calculate.CalculateActualCost4OtherQuantity(entity, item1.GetProfessionalTypeName());
                    }
                }


                DataRow notStardardRow = null;
                // The non-standard row appears only when the amount is non-zero. Its typical and
                // correction amounts are fixed at 0 and its value goes to ACTUAL_FUND. The amount
                // is also added to the running non-standard total used by the footer.
                if (notStandardCost != 0)//添加非标费用行
                {
                    notStardardRow = ReportDataTable.NewRow();
                    notStardardRow.SetField("ITEM_CODE", item1.ItemCode);
                    notStardardRow.SetField("ITEM_NAME", item1.ItemName);
                    notStardardRow.SetField("MODULE_CODE", "非标费用");
                    notStardardRow.SetField("MODULE_FUND", 0);
                    notStardardRow.SetField("CORRECTION_FUND", 0);
                    notStardardRow.SetField("ACTUAL_FUND", notStandardCost);
                    ReportDataTable.Rows.Add(notStardardRow);
                    m_notStardardTotalCost += notStandardCost;
                }
                #endregion

                DataRow row1 = ReportDataTable.NewRow();
                row1.SetField("ITEM_CODE", item1.ItemCode);
                row1.SetField("ITEM_NAME", item1.ItemName);
                // The subtotal label is shown only when the section has any amount. For example,
                // typical 100, actual 120 and non-standard 30 give MODULE_FUND 100, ACTUAL_FUND
                // 150 and DIFFERENCE_FUND 50. A section with all zeros gets a row with a blank
                // label and zero amounts.
                if (subTypicalCost != 0 || subTotalCost + notStandardCost != 0)
                {

                    row1.SetField("MODULE_CODE", "小计");
                }
                else
                {
                    row1.SetField("MODULE_CODE", "");
                }
                row1.SetField("MODULE_FUND", subTypicalCost);
                row1.SetField("ACTUAL_FUND", subTotalCost + notStandardCost);
                row1.SetField("DIFFERENCE_FUND", subTotalCost + notStandardCost - subTypicalCost);


                ReportDataTable.Rows.Add(row1);

                //小计相加
                m_sumTypicalCost += subTypicalCost;
                // The grand actual total includes non-standard cost, while the grand typical total
                // does not.
                m_sumTotalCost += subTotalCost + notStandardCost;
            }
        }
        /// <summary>
        /// Adds one row per line module, taking combinations with a library module, a non-zero
        /// amount and the COMBINATION relation type from the whole quantity table, with no filter
        /// on professional type. Each row's amounts are added to the subtotals passed in by
        /// reference.
        /// </summary>
        private void AddOverHeadLineData(ProjectEntity projectEntity, ProjectItem item, ref decimal dSubTypicalCost, ref decimal dSubTotalCost)
        {
            string sTerrainFactorInfo = this.GetTerrainFactorInfo(projectEntity);
            // The terrain text is wrapped in parentheses and appended to every module name, or
            // left out when blank.
            sTerrainFactorInfo = sTerrainFactorInfo.IsBlank() ? "" : "(" + sTerrainFactorInfo + ")";
            List<CombinationEntity> entities = projectEntity.CombinationQuantityTable.GetEnumerator()
                                              .FindAll(p => p.TypeID == DefineEnum.QuantityType.COMBINATION)
                                              .Select(p => p as CombinationEntity)
                                              .ToList()
                                              .FindAll(p => p.LibCombinationID.IsNotBlank()
                                              && p.Amount != 0 && p.RelationType == DefineEnum.RelationType.COMBINATION);

            // The combinations are sorted by module code and then by name, and grouped by module
            // ID, code and name together. Each group then produces one row.
            var result = entities.Where(combination => true)  //做个虚的儿
                .OrderBy(combination => combination.LibCombinaCode)
                .ThenBy(combination => combination.LibCombinaName)
                .GroupBy(combination => new
                {
                    ID = combination.LibCombinationID,
                    Code = combination.LibCombinaCode,
                    Name = combination.LibCombinaName,
                });
            foreach (var item1 in result)
            {
                DataRow row = ReportDataTable.NewRow();
                row.SetField("MODULE_CODE", item1.Key.Code);
                row.SetField("MODULE_NAME", item1.Key.Name + sTerrainFactorInfo);
                row.SetField("UNIT", "km");

                MaterialIndexTypeEntity entity = projectEntity.MaterialIndexType.FindDataByModuleId(item1.Key.ID);
                // The quantity is the line length recorded for that module in the material index
                // tree, or 0 if no node is found. Its unit is always km.
                decimal dkmMount = entity == null ? 0 : entity.LineLength;
                row.SetField("MODULE_AMOUNT", dkmMount);
                // Only the first combination of each group supplies the costs. For example, two
                // combinations sharing a module yield one row priced from the first, not the sum
                // of both.
                row.SetField("MODULE_FUND", item1.First().TypicalTotalCost);//典型造价

                decimal dActual = item1.First().ActualLineModuleTotalCost;
                row.SetField("ACTUAL_FUND", dActual);

                // Here the difference is computed directly as actual minus typical, unlike
                // standard modules, which take it from TypicalCostCalculate.
                decimal dDiff = dActual - item1.First().TypicalTotalCost;
                row.SetField("DIFFERENCE_FUND", dDiff);
                row.SetField("Reason", GetReason(item1.First().TypicalReason, dDiff));

                row.SetField("ITEM_CODE", item.ItemCode);
                row.SetField("ITEM_NAME", item.ItemName);
                dSubTypicalCost = dSubTypicalCost + row.Field<decimal>("MODULE_FUND");
                dSubTotalCost = dSubTotalCost + row.Field<decimal>("ACTUAL_FUND");
                ReportDataTable.Rows.Add(row);
            }
        }
        #region 设置Datatable的Column
        /// <summary>
        /// Amount columns are decimal so that the subtotals can be read back with
        /// Field&lt;decimal&gt;. MODULE_AMOUNT is a string column even though it receives numbers.
        /// </summary>
        protected void SetDataTableColumns()
        {
            Type type = string.Empty.GetType();

            decimal tempValue = 0;
            Type decimalType = tempValue.GetType();

            AddColumn("ITEM_CODE", type);
            AddColumn("ITEM_NAME", type);
            AddColumn("MODULE_CODE", type);
            AddColumn("MODULE_NAME", type);
            AddColumn("UNIT", type);
            AddColumn("MODULE_AMOUNT", type); //模块数量
            AddColumn("MODULE_FUND", decimalType);  //模块费用
            AddColumn("CORRECTION_FUND", decimalType);  //修正费用
            AddColumn("ACTUAL_FUND", decimalType);      //实际费用
            AddColumn("DIFFERENCE_FUND", decimalType);  //差异费用
            AddColumn("Reason", type);  //造价分析原因

        }
        #endregion
        #region 为每一节增加小计
        /// <summary>
        /// Builds the three grand-total rows shown under the grid from the fields filled during the
        /// build. Each row sets cells 0 to 4 by position: code, label, typical amount, actual
        /// amount, and an empty last cell.
        /// </summary>
        private DataTable AddSmallTotalRowToGroup()
        {
            DataTable ds = CreateGroupDataTable("0|1|6|7|8|9|10");
            DataRow dr = ds.NewRow();

            //为第一行赋值
            dr[0] = "六";
            dr[1] = "总合计\n一+二+三+四+五（小计）";
            dr[2] = "";
            // Row 六 shows the total actual cost of all five sections, non-standard cost included.
            dr[3] = m_sumTotalCost.ToString();
            dr[4] = "";
            ds.Rows.Add(dr);

            //添加第二行
            dr = ds.NewRow();
            dr[0] = "七";
            dr[1] = "典型造价费用合计\n（一～四的模块费用典型造价合计）";
            // Row 七 shows only the summed typical cost.
            dr[2] = m_sumTypicalCost.ToString();
            dr[3] = "";
            dr[4] = "";

            ds.Rows.Add(dr);

            //添加第三行
            dr = ds.NewRow();
            dr[0] = "八";
            dr[1] = "扣除合理差异后的模块费用合计";
            dr[2] = "";
            // Row 八 removes the non-standard cost from the actual total. For example, total 500
            // with non-standard 40 shows 460.
            dr[3] = (m_sumTotalCost - m_notStardardTotalCost).ToString();
            dr[4] = "";
            ds.Rows.Add(dr);

            return ds;
        }
        /// <summary>
        /// The three running totals are written by BuildReportDataTable and read by
        /// AddSmallTotalRowToGroup.
        /// </summary>
        decimal m_sumTypicalCost = 0;   //层次累加 分组小计
        decimal m_sumTotalCost = 0;   //层次累加 分组小计
        decimal m_notStardardTotalCost = 0;   //非标准费用费用

        /// <summary>
        /// Builds an unattached row for one standard module. The caller sets the section code and
        /// name, and then adds the row to the table.
        /// </summary>
        private DataRow BuildCombinationData(CombinationEntity combination)
        {
            TypicalCostCalculate calculate = new TypicalCostCalculate(m_project);
            DataRow row = ReportDataTable.NewRow();
            row.SetField("MODULE_CODE", combination.LibCombinaCode);
            row.SetField("MODULE_NAME", combination.LibCombinaName);
            row.SetField("UNIT", combination.LibUnit);
            row.SetField("MODULE_AMOUNT", combination.LibAmount);
            row.SetField("MODULE_FUND", combination.TypicalTotalCost);
            // The actual cost and the difference come from TypicalCostCalculate rather than from
            // fields on the combination.
            row.SetField("ACTUAL_FUND", calculate.GetActualModuleCost(combination));
            decimal dDiff = calculate.GetTypicalDiff(combination);
            row.SetField("DIFFERENCE_FUND", dDiff);
            row.SetField("Reason", GetReason(combination.TypicalReason, dDiff));
            return row;
        }

        /// <summary>
        /// The stored reason is returned unchanged unless it is blank, the difference is non-zero,
        /// and the project enables a default reason; in that case the project's default reason is
        /// used. A zero difference with a blank reason stays blank.
        /// </summary>
        private string GetReason(string value, decimal dDiff)
        {
            if (value.IsBlank() && dDiff != 0 && m_project.BaseInfo.SetDefaultReason)
            {
                return m_project.BaseInfo.DefaultReason;
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// 为每组添加一行小计的记录
        /// </summary>
        /// <param name="report">GridppReport对象</param>
        /// <param name="projectEntity"></param>
        private void AddGroupFooter(grproLib.GridppReport report, ProjectEntity projectEntity)
        {
            //设置与模板中合计一行的哪些列对应
            int arrayBreakHeader = 3;

            //设置与模板中右端对齐的列
            int arrayBreakFooter = 2;

            // The footer rows are built from the totals, so this requires BuildReportDataTable to
            // have run already.
            DataTable ds = AddSmallTotalRowToGroup();
            CreateGroupContentParameter(ds, report, "SmallTotalRowToGroup", arrayBreakFooter);

            AddGroupContect(report, ds, arrayBreakHeader, 0.8, 1);
        }
        #endregion
        /// <summary>
        /// 写模板上的Memo控件,只要存在MemoField标记的都会在初始的时候被执行,初始化的时候不能动态改变里面的内容
        /// </summary>
        /// <param name="report"></param>
        public override void AdjustReport(grproLib.GridppReport report)
        {
            //添加分组
            AddGroupFooter(report, m_project);

            AddLongitudinalGroup(report);

            #region 添加备注
            Declaration = "备注：1、典型造价（A）=应用的标准模块典型造价*工程量；" +
                Environment.NewLine +
                "      2、非标费用：指实际工程所必需的而典型造价标准模块未涉及的相关费用；" +
                Environment.NewLine +
                "      3、合理差异，指由于实际工程与典型造价存在的合理技术差异、市场价格及政策文件变化等引起的造价差异。";

            AddDeclaration(report, 1, 0.5);
            #endregion
        }
        protected void AddLongitudinalGroup(grproLib.GridppReport report)
        {
            Dictionary<string, string> columnDict = new Dictionary<string, string>();
            // Grid columns are indexed from 1. The map goes from each column's title text to its
            // name, and when two titles are the same, the later column wins.
            for (int i = 1; i <= report.DetailGrid.Columns.Count; i++)
            {
                columnDict[report.DetailGrid.Columns[i].TitleCell.Text] = report.DetailGrid.Columns[i].Name;
            }

            //添加一个分组
            grproLib.IGRGroup groupProject = report.DetailGrid.Groups.Add();
            grproLib.IGRGroupHeader header = groupProject.Header;
            header.OccupyColumn = true;
            // The two titles looked up here must exist in the template. Otherwise the dictionary
            // indexer throws KeyNotFoundException.
            header.OccupiedColumns = columnDict["序号"] + ";" + columnDict["单项工程或费用名称"];
            header.Height = 0.61;
            header.SameAsColumn = false;

            AddGroupMemo(header, columnDict["序号"], "[#ITEM_CODE#]");
            AddGroupMemo(header, columnDict["单项工程或费用名称"], "[#ITEM_NAME#]");
            // Grouping on ITEM_CODE makes each section's code and name appear once in a merged
            // header spanning its rows.
            groupProject.ByFields = "ITEM_CODE";
            groupProject.Header.VAlign = grproLib.GROCGroupHeaderVAlign.grbaMiddle;
            // A zero-height footer hides the group footer, because the section subtotals are
            // already rows in the table.
            groupProject.Footer.Height = 0;
        }
        /// <summary>
        /// Refreshes the grand-total content from the current totals, using the same table and the
        /// same "SmallTotalRowToGroup" name as AddGroupFooter.
        /// </summary>
        public override void SetComplexGroupContent(grproLib.GridppReport report, ProjectEntity projectEntity)
        {
            int arrayBreakFooter = 2;

            DataTable ds = AddSmallTotalRowToGroup();
            SetGroupContentParameter(ds, report, "SmallTotalRowToGroup", arrayBreakFooter);

        }
    }

    /// <summary>
    /// Describes one report section by its display code, its name and the professional type used to
    /// select its entries.
    /// </summary>
    public class ProjectItem
    {
        public ProjectItem(string code, string name, DefineEnum.ModelProfessionalType itemType)
        {
            ItemCode = code;
            ItemName = name;
            ItemType = itemType;
        }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public DefineEnum.ModelProfessionalType ItemType = DefineEnum.ModelProfessionalType.UNKNOW_TYPE;

        public List<QuantityBaseEntity> QuantityLst = new List<QuantityBaseEntity>();

        /// <summary>
        /// Maps the section's type to the catalog type name that GetCatalogTypeName is compared
        /// with. Any other type, such as UNKNOW_TYPE, gives an empty string.
        /// </summary>
        public string GetProfessionalTypeName()
        {
            string returnvalue = "";

            switch (ItemType)
            {
                case DefineEnum.ModelProfessionalType.CABLES:
                    returnvalue = "电缆";
                    break;
                case DefineEnum.ModelProfessionalType.COMMUNICATION:
                    returnvalue = "通信";
                    break;
                case DefineEnum.ModelProfessionalType.OVERHEADLINES:
                    returnvalue = "架空";
                    break;
                case DefineEnum.ModelProfessionalType.SINGLEPROJECT:
                    returnvalue = "工程单项";
                    break;
                case DefineEnum.ModelProfessionalType.SUBSTATION:
                    returnvalue = "配电";
                    break;
                default:
                    break;
            }
            return returnvalue;
        }
    }
}
