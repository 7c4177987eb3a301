/*
 * Builds a five-item table that compares the typical standard-module cost of a project with its
 * actual cost, then shapes the Grid++ layout for it. BuildReportDataTable must run first: it fills
 * ReportDataTable and the three running sums that AddSmallTotalRowToGroup later turns into footer
 * rows 六, 七 and 八. In auto mode, which a report-code suffix turns on for ration projects only,
 * costs come from per-type dictionaries filled by CalucateActual and CalucateModular. Otherwise
 * each item's combinations and quantities are scanned directly. AdjustReport and
 * SetComplexGroupContent then attach the footer and the item-code grouping to the report.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Base.BaseData;
using Base.BaseSetting;
using grproLib;
using Model.ProjectModel;
using Plugin.TypicalCostPlugin;
using static Base.BaseData.DefineEnum;

namespace Model.ProjectReportModel.ModularDesignReport {
    class TypicalCostStatisticsRportEntity : ProjectReportBaseEntity {

        /// <summary>
        /// Set by BuildReportDataTable and read by the helpers and footer builders, so those give
        /// meaningful results only after a build.
        /// </summary>
        private ProjectEntity m_project = null;
        /// <summary>
        /// Price digit count taken from the project; it is left unchanged when no project is
        /// passed.
        /// </summary>
        protected Int32 m_totalPriceScale = 0;
        /// <summary>
        /// Running totals across all five items, reset at each build: typical module cost, actual
        /// cost including non-standard cost, and non-standard cost alone.
        /// </summary>
        private decimal m_sumTypicalCost = 0m;
        private decimal m_sumTotalCost = 0m;
        private decimal m_notStardardTotalCost = 0m;
        /// <summary>
        /// True only when the report code ends with "4AutoSelectSpecialType" and the project is in
        /// ration mode.
        /// </summary>
        private bool m_autoSelectSpecialType = false;

        public override void BuildReportDataTable(ProjectEntity projectEntity) {
            m_project = projectEntity;
            if (m_project != null) {
                m_totalPriceScale = m_project.GetTotalPriceDigit();
            }
            m_sumTypicalCost = 0m;
            m_sumTotalCost = 0m;
            m_notStardardTotalCost = 0m;

            // Each build starts a fresh table named after the report code, so no rows from an
            // earlier build are kept.
            ReportDataTable = new DataTable(Code);
            if (Code.EndsWith("4AutoSelectSpecialType")) {
                m_autoSelectSpecialType = true;
            } else {
                m_autoSelectSpecialType = false;
            }

            // Auto mode is limited to ration projects; a matching code on any other mode still
            // takes the direct-scan path.
            if (m_project.BaseInfo.ProjectMode != ProjectMode.RATION) {
                m_autoSelectSpecialType = false;
            }

            SetDataTableColumns();

            //5个子项工程
            List<ProjectItem> itemList = new List<ProjectItem>();
            // Items are processed in this fixed order, and their codes 一 to 五 become ITEM_CODE,
            // the field the longitudinal group later merges on.
            ProjectItem item = new ProjectItem("一", "配电站（开关站）工程", ModelProfessionalType.SUBSTATION);
            itemList.Add(item);
            item = new ProjectItem("二", "架空线路工程", ModelProfessionalType.OVERHEADLINES);
            itemList.Add(item);
            item = new ProjectItem("三", "电缆线路工程", ModelProfessionalType.CABLES);
            itemList.Add(item);
            item = new ProjectItem("四", "通信及调度自动化", ModelProfessionalType.COMMUNICATION);
            itemList.Add(item);
            item = new ProjectItem("五", "工程相关单项工程", ModelProfessionalType.SINGLEPROJECT);
            itemList.Add(item);

            //自动上翻定额模式下需要计算加和
            DictionaryExtend<string, decimal> actualFunds = new DictionaryExtend<string, decimal>();
            DictionaryExtend<string, decimal> nonstandardFunds = new DictionaryExtend<string, decimal>();
            DictionaryExtend<string, decimal> modularFunds = new DictionaryExtend<string, decimal>();
            // In auto mode the three dictionaries are filled once, keyed by type name, and each
            // item below reads only its own entry.
            if (m_autoSelectSpecialType) {
                CalucateActual(actualFunds, nonstandardFunds);
                CalucateModular(modularFunds);
            }

            foreach ( var item2 in itemList ) {
                decimal subTypicalCost = 0m;
                decimal subTotalCost = 0m;
                DataRow row = null;

                if (m_autoSelectSpecialType) {
                    subTypicalCost = modularFunds[item2.GetProfessionalTypeName()];
                    subTotalCost = actualFunds[item2.GetProfessionalTypeName()];
                } else {
                    // Direct path: take combinations of this item's professional type that are
                    // bound to a library combination and have a nonzero amount.
                    List<CombinationEntity> plist = projectEntity.CombinationQuantityTable.GetEnumerator().FindAll(p => p.TypeID == QuantityType.COMBINATION).Select(p => p as CombinationEntity).ToList();
                    List<CombinationEntity> elist = plist.FindAll(p => p.ProfessinalType == item2.ItemType && StringExtend.IsNotBlank(p.LibCombinationID) && ((QuantityBaseEntity)p).Amount != 0);
                    List<string> records = new List<string>();
                    for (int i = 0; i < elist.Count; i++) {
                        // Combinations with RelationType.COMBINATION are skipped here;
                        // AddOverHeadLineData counts them per library group when the overhead item
                        // is processed.
                        if (elist[i].RelationType == RelationType.COMBINATION) {
                            continue;
                        }
                        // Typical cost is counted once per library combination ID, while actual
                        // cost is summed for every entry. For example, two entries sharing one ID,
                        // each with typical 100 and with actual 80 and 90, give typical 100 and
                        // actual 170.
                        if (!records.Contains(elist[i].LibCombinationID)) {
                            subTypicalCost += elist[i].TypicalTotalCost;
                            records.Add(elist[i].LibCombinationID);
                        }
                        subTotalCost += ((CatalogEntity)elist[i]).ActualModuleCost;
                    }
                }

                // The module-cost row is skipped when the type name equals "架空" and for the
                // single-project item, which gets only a non-standard total row.
                if ( !"架空".Equals(item2.GetProfessionalTypeName()) ) {
                    if (item2.ItemType != ModelProfessionalType.SINGLEPROJECT) {
                        row = ReportDataTable.NewRow();
                        row.SetField("ITEM_CODE", item2.ItemCode);
                        row.SetField("ITEM_NAME", item2.ItemName);
                        row.SetField("MODULE_CODE", "模块费用");
                        row.SetField("MODULE_FUND", subTypicalCost);
                        row.SetField("ACTUAL_FUND", subTotalCost);
                        row.SetField("DIFFERENCE_FUND", subTotalCost - subTypicalCost);
                        ReportDataTable.Rows.Add(row);
                    }
                }

                // For the overhead item, the relation-type combinations are added into both
                // subtotals by reference, so the subtotal row and running sums below include them;
                // that method also writes the module-cost row.
                if ( item2.ItemType == ModelProfessionalType.OVERHEADLINES ) {
                    AddOverHeadLineData(projectEntity, item2, ref subTypicalCost, ref subTotalCost);
                }

                //计算非标费用
                decimal notStandardModuleCost = 0m;
                if (m_autoSelectSpecialType) {
                    notStandardModuleCost = nonstandardFunds[item2.GetProfessionalTypeName()];
                } else {
                    // Non-standard cost gathers the following for this item's type, all with a
                    // nonzero amount: combinations with no library ID, bills outside any
                    // combination, and single fees placed directly under a catalog and outside any
                    // combination.
                    List<QuantityBaseEntity> tempList = projectEntity.CombinationQuantityTable.GetEnumerator().FindAll(p =>
                        (p.TypeID == QuantityType.COMBINATION && (p as CombinationEntity).ProfessinalType == item2.ItemType && StringExtend.IsBlank((p as CombinationEntity).LibCombinationID))
                        || (p.TypeID == QuantityType.BILL && p.CombinationParent == null && p.GetCatalogTypeName() == item2.GetProfessionalTypeName())
                        || (p.TypeID == QuantityType.SINGLEFEE && p.Parent != null && p.Parent.TypeID == QuantityType.CATALOG && p.CombinationParent == null && p.GetCatalogTypeName() == item2.GetProfessionalTypeName())).FindAll(p => p.Amount != 0);

                    for (int i = 0; i < tempList.Count; i++) {
                        if (tempList[i].TypeID == QuantityType.COMBINATION) {
                            notStandardModuleCost += ((CatalogEntity)((tempList[i]) as CombinationEntity)).ActualModuleCost;
                        } else if (tempList[i].TypeID == QuantityType.BILL) {
                            notStandardModuleCost += ((CatalogEntity)((tempList[i]) as BillEntity)).ActualModuleCost;
                        } else if (tempList[i].TypeID == QuantityType.SINGLEFEE) {
                            // In ration mode single fees are not summed here; instead, the
                            // other-quantity cost is added from the project's second top-level
                            // child.
                            if (m_project.BaseInfo.ProjectMode == ProjectMode.RATION) {
                                continue;
                            }
                            notStandardModuleCost += (tempList[i] as SingleFeeEntity).TotalSingleFee;
                        }
                    }

                    if (m_project.BaseInfo.ProjectMode == ProjectMode.RATION) {
                        // Children[1] of the combination table is used as the variable-cost
                        // catalog; if it is not a CatalogEntity, the ration add-on is skipped.
                        CatalogEntity variableCost = m_project.CombinationQuantityTable.Children[1] as CatalogEntity;
                        RationModeActualCostCalculate actualCalculate = new RationModeActualCostCalculate(m_project);
                        if (variableCost != null) {
                            notStandardModuleCost += actualCalculate.CalculateActualCost4OtherQuantity(variableCost, item2.GetProfessionalTypeName());
                        }
                    }
                    
                }
                // The single-project item gets one non-standard total row with no difference
                // value; every other item gets a non-standard row followed by a subtotal row.
                if (item2.ItemType == ModelProfessionalType.SINGLEPROJECT) {
                    row = ReportDataTable.NewRow();
                    row.SetField("ITEM_CODE", item2.ItemCode);
                    row.SetField("ITEM_NAME", item2.ItemName);
                    row.SetField("MODULE_CODE", "非标费用合计");
                    row.SetField("MODULE_FUND", 0m);
                    row.SetField("ACTUAL_FUND", notStandardModuleCost);
                    ReportDataTable.Rows.Add(row);
                    m_notStardardTotalCost = m_notStardardTotalCost + notStandardModuleCost;
                }else{
                    row = ReportDataTable.NewRow();
                    row.SetField("ITEM_CODE", item2.ItemCode);
                    row.SetField("ITEM_NAME", item2.ItemName);
                    row.SetField("MODULE_CODE", "非标费用");
                    row.SetField("MODULE_FUND", 0m);
                    row.SetField("ACTUAL_FUND", notStandardModuleCost);
                    ReportDataTable.Rows.Add(row);
                    m_notStardardTotalCost = m_notStardardTotalCost + notStandardModuleCost;
                    row = ReportDataTable.NewRow();
                    row.SetField("ITEM_CODE", item2.ItemCode);
                    row.SetField("ITEM_NAME", item2.ItemName);
                    row.SetField("MODULE_CODE", "小计");
                    row.SetField("MODULE_FUND", subTypicalCost);
                    // The subtotal's actual side includes non-standard cost while the typical side
                    // does not. For example, module actual 170, non-standard 30 and typical 100
                    // give actual 200 and difference 100.
                    row.SetField("ACTUAL_FUND", subTotalCost + notStandardModuleCost);
                    row.SetField("DIFFERENCE_FUND", subTotalCost + notStandardModuleCost - subTypicalCost);
                    ReportDataTable.Rows.Add(row);
                }
                
                // These sums feed footer rows 六 and 七; row 八 subtracts the separate non-standard
                // total from the actual sum.
                m_sumTypicalCost = m_sumTypicalCost + subTypicalCost;
                m_sumTotalCost = m_sumTotalCost + subTotalCost + notStandardModuleCost;
            }
        }


        /// <summary>
        /// 自动上翻定额查询实际模块费用&非标费用
        /// </summary>
        /// <param name="actualFunds"></param>
        /// <param name="notStandardFunds"></param>
        private void CalucateActual(DictionaryExtend<string, decimal> actualFunds, DictionaryExtend<string, decimal> notStandardFunds) {
            List<QuantityBaseEntity> qtyList = m_project.GetBillAndSingleFee().FindAll(_ => _.Amount != 0);
            List<QuantityBaseEntity> moduleList = new List<QuantityBaseEntity>();
            List<QuantityBaseEntity> notStandardList = new List<QuantityBaseEntity>();
            // Splits all nonzero bills and single fees by parent. Those whose combination parent
            // has a library ID count as module cost. All others, with no parent or a parent
            // without a library ID, count as non-standard. Each is keyed by its catalog type name.
            for (int i = 0; i < qtyList.Count; i++) {
                QuantityBaseEntity parent = qtyList[i].CombinationParent;
                if (parent != null && StringExtend.IsNotBlank((parent as CombinationEntity).LibCombinationID)) {
                    moduleList.Add(qtyList[i]);
                } else {
                    notStandardList.Add(qtyList[i]);
                }
            }

            //模块费用
            for (int i = 0; i < moduleList.Count; i++) {
                // Values accumulate per key, so several quantities of one type add up; the caller
                // reads these keys by professional type name.
                actualFunds[moduleList[i].GetCatalogTypeName()] = actualFunds[moduleList[i].GetCatalogTypeName()] + GetActualFee(moduleList[i]);
            }
            //非标费用
            for (int i = 0; i < notStandardList.Count; i++) {
                notStandardFunds[notStandardList[i].GetCatalogTypeName()] = notStandardFunds[notStandardList[i].GetCatalogTypeName()] + GetActualFee(notStandardList[i]);
            }
        }

        /// <summary>
        /// 自动上翻定额查询典型造价模块费用
        /// </summary>
        /// <param name="modularFunds"></param>
        private void CalucateModular(DictionaryExtend<string, decimal> modularFunds) {
            // Only nonzero combinations bound to a library combination contribute to the typical
            // cost.
            List<QuantityBaseEntity> combinationList = m_project.CombinationQuantityTable.GetEnumerator().FindAll(_ => _.TypeID == QuantityType.COMBINATION && StringExtend.IsNotBlank((_ as CombinationEntity).LibCombinationID) && _.Amount != 0);
            TypicalCostCalculate typicalCalucate = new TypicalCostCalculate(m_project);
            List<string> libIdList = new List<string>();
            for (int i = 0; i < combinationList.Count; i++) {
                string libId = (combinationList[i] as CombinationEntity).LibCombinationID;
                // Each library ID is evaluated once, using the LibAmount of the first combination
                // that carries it; later duplicates are ignored.
                if (libIdList.IndexOf(libId) < 0) {
                    var dic = typicalCalucate.CalculateTypicalCostDetailByLibId(libId, (combinationList[i] as CombinationEntity).LibAmount);
                    // The per-ID result is a breakdown by type name, merged into the shared
                    // dictionary by adding to each key.
                    foreach (var id in dic.Keys) {
                        modularFunds[id] = modularFunds[id] + dic[id];
                    }
                    libIdList.Add(libId);
                }
            }
        }

        /// <summary>
        /// 模块费用&非标费用
        /// </summary>
        /// <param name="qty"></param>
        /// <returns></returns>
        private decimal GetActualFee(QuantityBaseEntity qty) {
            // Maps a quantity to its cost: ActualModuleCost for combinations and bills,
            // TotalSingleFee for single fees, and 0 for any other type.
            if (qty.TypeID == QuantityType.COMBINATION) {
                return ((CatalogEntity)((qty) as CombinationEntity)).ActualModuleCost;
            } else if (qty.TypeID == QuantityType.BILL) {
                return ((CatalogEntity)((qty) as BillEntity)).ActualModuleCost;
            } else if (qty.TypeID == QuantityType.SINGLEFEE) {
                return (qty as SingleFeeEntity).TotalSingleFee;
            } else {
                return 0;
            }
        }

        private void AddOverHeadLineData(ProjectEntity projectEntity, ProjectItem item, ref decimal dSubTypicalCost, ref decimal dSubTotalCost) {
            // Outside auto mode, adds the cost of library-bound combinations with
            // RelationType.COMBINATION, selected regardless of professional type; in auto mode the
            // passed subtotals are written unchanged.
            if (!m_autoSelectSpecialType) {
                var combination = projectEntity.CombinationQuantityTable.GetEnumerator().FindAll(p => p.TypeID == QuantityType.COMBINATION).Select(p => p as CombinationEntity).ToList().FindAll(p => StringExtend.IsNotBlank(p.LibCombinationID) && ((QuantityBaseEntity)p).Amount != 0 && p.RelationType == RelationType.COMBINATION);

                // Groups by library ID, code and name, ordered by code then name. Each group adds
                // only its first member's costs, so repeated uses of one library combination are
                // counted once.
                var dlyList = from m in (from n in combination.AsEnumerable() select n) orderby m.LibCombinaCode, m.LibCombinaName group m by new { m.LibCombinationID, m.LibCombinaCode, m.LibCombinaName };

                foreach (var pAdm in dlyList) {
                    decimal typicalCost = pAdm.First().TypicalTotalCost;
                    decimal totalCost = pAdm.First().ActualLineModuleTotalCost;

                    dSubTypicalCost = dSubTypicalCost + typicalCost;
                    dSubTotalCost = dSubTotalCost + totalCost;
                }
            }

            DataRow row = null;
            // The overhead item's module-cost row is written here, after the additions, in the
            // same column layout as the rows built in BuildReportDataTable.
            row = ReportDataTable.NewRow();
            row.SetField("ITEM_CODE", item.ItemCode);
            row.SetField("ITEM_NAME", item.ItemName);
            row.SetField("MODULE_CODE", "模块费用");
            row.SetField("MODULE_FUND", dSubTypicalCost);
            row.SetField("ACTUAL_FUND", dSubTotalCost);
            row.SetField("DIFFERENCE_FUND", dSubTotalCost - dSubTypicalCost);
            ReportDataTable.Rows.Add(row);
        }
        protected void SetDataTableColumns() {
            // String columns hold codes, names and the Reason text, and decimal columns hold the
            // three fund values; Reason is never filled in this class.
            Type cType = string.Empty.GetType();
            Type iType = new decimal().GetType();
            AddColumn("ITEM_CODE", cType);
            AddColumn("ITEM_NAME", cType);
            AddColumn("MODULE_CODE", cType);
            AddColumn("MODULE_FUND", iType);
            AddColumn("ACTUAL_FUND", iType);
            AddColumn("DIFFERENCE_FUND", iType);
            AddColumn("Reason", cType);
        }

        /// <summary>
        /// 创建新的组结尾数据集
        /// </summary>
        /// <returns></returns>
        private DataTable AddSmallTotalRowToGroup() {
            // Footer rows read the running sums as strings, so this must follow
            // BuildReportDataTable; typical cost goes in column 2 and actual cost in column 3.
            DataTable dt = CreateGroupDataTable("0|1|3|4|5|6|7");
            DataRow row = dt.NewRow();
            row[0] = "六";
            row[1] = "总合计\n一+二+三+四+五（小计）";
            row[2] = "";
            row[3] = m_sumTotalCost.ToString();
            row[4] = "";
            dt.Rows.Add(row);
            row = dt.NewRow();
            row[0] = "七";
            row[1] = "典型造价费用合计\n（一～四的模块费用典型造价合计）";
            row[2] = m_sumTypicalCost.ToString();
            row[3] = "";
            row[4] = "";
            dt.Rows.Add(row);
            row = dt.NewRow();
            row[0] = "八";
            row[1] = "扣除合理差异后的模块费用合计";
            row[2] = "";
            // For example, an actual sum of 500 with a non-standard total of 80 gives 420 for row
            // 八.
            row[3] = (m_sumTotalCost - m_notStardardTotalCost).ToString();
            row[4] = "";
            dt.Rows.Add(row);
            return dt;
        }

        /// <summary>
        /// 总合计
        /// </summary>
        /// <param name="report"></param>
        /// <param name="projectEntity"></param>
        private void AddGroupFooter(GridppReport report,ProjectEntity projectEntity) {
            // The footer table is rebuilt from the current sums on each call; parameter index 3
            // here differs from the index 2 used by SetComplexGroupContent.
            int parameterIndex = 3;
            int columnCount = 2;
            DataTable smallTotalRowToGroup = AddSmallTotalRowToGroup();
            CreateGroupContentParameter(smallTotalRowToGroup, report, "SmallTotalRowToGroup", columnCount);//通过明细列控制
            AddGroupContect(report, smallTotalRowToGroup, parameterIndex, 0.8d,1);
        }

        /// <summary>
        /// Order: footer rows first, then the item-code grouping, then the note text and its
        /// declaration row.
        /// </summary>
        public override void AdjustReport(GridppReport report) {
            //5个子项行内分组
            AddGroupFooter(report, m_project);
            //序号、单项工程或费用名、备注 列分组
            AddLongitudinalGroup(report);
            Declaration = "备注：1、典型造价（A）=应用的标准模块典型造价*工程量；" +
                          "\r\n" + "      " + "2、非标费用：指实际工程所必需的而典型造价标准模块未涉及的相关费用；" +
                          "\r\n" + "      " + "3、合理差异，指由于实际工程与典型造价存在的合理技术差异、市场价格及政策文件变化等引起的造价差异。";
            AddDeclaration(report, 1, 0.5d);
        }

        protected void AddLongitudinalGroup(GridppReport report) {
            Dictionary<string, string> cells = new Dictionary<string, string>();
            // Columns are indexed from 1 to Count, and the map goes from title text to column
            // name. Titles "序号" and "单项工程或费用名称" must exist, or the lookups below throw
            // KeyNotFoundException.
            for (int i = 1; i <= report.DetailGrid.Columns.Count; i++) {
                cells[report.DetailGrid.Columns[i].TitleCell.Text] = report.DetailGrid.Columns[i].Name;
            }

            // One group on ITEM_CODE whose header occupies the number and name columns, so
            // consecutive rows of one item share one merged cell for code and name; the
            // zero-height footer adds no visible row.
            IGRGroup group = report.DetailGrid.Groups.Add();
            IGRGroupHeader header = group.Header;

            header.OccupyColumn = true;
            header.OccupiedColumns = cells["序号"] + ";" + cells["单项工程或费用名称"];
            header.Height = 0.61d;
            header.SameAsColumn = false;
            AddGroupMemo(header, cells["序号"], "[#ITEM_CODE#]");
            AddGroupMemo(header, cells["单项工程或费用名称"], "[#ITEM_NAME#]");
            group.ByFields = "ITEM_CODE";
            group.Header.VAlign = GROCGroupHeaderVAlign.grbaMiddle;
            group.Footer.Height = 0;

        }
        /// <summary>
        /// Refreshes the footer content from the current sums at parameter index 2 without adding
        /// the group again.
        /// </summary>
        public override void SetComplexGroupContent(GridppReport report,ProjectEntity projectEntity) {
            //参数位置 
            int parameterIndex = 2;
            DataTable smallTotalRowToGroup = AddSmallTotalRowToGroup();
            SetGroupContentParameter(smallTotalRowToGroup, report, "SmallTotalRowToGroup", parameterIndex);
        }
    }
}
