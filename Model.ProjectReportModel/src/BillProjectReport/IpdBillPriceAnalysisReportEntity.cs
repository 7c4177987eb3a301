/*
 * Builds the DataTable for a priced bill analysis report from a project's quantity tree.
 * BuildReportDataTable resets the table and its columns, picks bill or tender analysis from Code,
 * sets up the fee calculator and the two parallel fund lists, and adds any extra fee columns. It
 * then flattens the tree through GetQuantityList, which inserts numbered section header entities,
 * and walks that flat list. Along the way it numbers rows and turns each entity into a row with
 * ConvertDataRowFromEntity. Catalog names met during the walk update m_specialityType, which later
 * filters which children of a combination are priced. The Set* methods and SetReportParameter must
 * run before BuildReportDataTable for their flags to take effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Base.BaseData;

using Business.CalculateFeeTable;

using Model.ProjectModel;
using Model.FeeTableModel;

using Data.DataAccess;

using QuantityType = Base.BaseData.DefineEnum.QuantityType;

namespace Model.ProjectReportModel.BillProjectReport
{
    /// <summary>
    /// 工程预算书<br/>
    /// 含清单定额机械材料<br/>
    /// </summary>
    internal class IpdBillPriceAnalysisReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// When true, GetQuantityList groups by the build, install and backout tables, and
        /// GetHasParent always returns false, so bills are numbered as top-level rows and their
        /// amounts are never divided by a parent combination's amount.
        /// </summary>
        public bool IsSortByCatalog = false;

        /// <summary>
        /// Set by SetISOnlyPrintBill. It selects the bill-only branch of BuildReportDataTable and
        /// makes ConvertDataRowFromEntity drop every detail row except single fees.
        /// </summary>
        private bool m_isJustPrintBill = false;
        /// <summary>
        /// Defaults to true, so the item bill section is left out of GetQuantityList unless
        /// SetNotPrintItemBill(false) is called.
        /// </summary>
        private bool m_isNotPrintItemBill = true;
        /// <summary>
        /// Defaults to true. AnalysisStandardMode then splits sections by speciality, and the bills
        /// and single fees of a combination are filtered to m_specialityType.
        /// </summary>
        private bool m_isSplitStandard = true;
        /// <summary>
        /// Only assigned in BuildReportDataTable, so calls made before the first build, such as
        /// IsEmpty, see false.
        /// </summary>
        private bool m_isRushRepair = false;
        /// <summary>
        /// Set from SetReportParameter. When true, entities for which CheckQuantityHasFund fails
        /// are dropped from every lookup and from the row walk.
        /// </summary>
        private bool m_isUnSeeZero = false;

        /// <summary>
        /// Fee names from GetCollectFeeNames. InsertCollectFeeData reads them to add columns the
        /// fixed layout lacks.
        /// </summary>
        private List<String> m_collectFeeNames = null;
        /// <summary>
        /// Parallel to m_fundFieldNameList: entry i is the fee name summed into the column named by
        /// entry i. InsertCollectFeeData appends to both together, so their lengths stay equal.
        /// </summary>
        private List<String> m_fundNameList = null;
        private List<String> m_fundFieldNameList = null;

        /// <summary>
        /// Changes as the row walk passes each catalog row whose name holds a speciality keyword.
        /// It stays at its last value until the next matching catalog.
        /// </summary>
        private DefineEnum.SpecialityType m_specialityType = DefineEnum.SpecialityType.UNKNOW_TYPE;

        private AnalysisType m_analysisType = AnalysisType.UNKNOW_TYPE;

        /// <summary>
        /// Created anew on each BuildReportDataTable call. GetCollectInfo uses it, so
        /// ConvertDataRowFromEntity can only run after a build has started.
        /// </summary>
        private CollectFeeCalculate m_calculater = null;

        /// <summary>
        /// 创建表格数据
        /// </summary>
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            // iNumber is the top-level row number within the current section. iRushNumber counts
            // bills under the current combination, giving codes like "2.1".
            int iNumber = 0;
            int iRushNumber = 0;

            this.m_isRushRepair = projectEntity.IsRushRepair();
            // Rush repair columns are turned off when "all" appears in the lowercased code after
            // its first character.
            if (Code.ToLower().IndexOf("all") > 0)
            {//全部表格不需要抢修才分列
                this.m_isRushRepair = false;
            }

            // Replacing the table means SetDataTableColumns always finds it empty and takes its
            // column-adding branch.
            ReportDataTable = new System.Data.DataTable(this.Code);

            this.SetDataTableColumns();

            // Only "ComboBillPriceAnalysisReport" uses bill analysis. Every other code falls to
            // tender analysis, which decides both the fee names requested below and the calculator
            // method in GetCollectInfo.
            switch (Code)
            {
                case "ComboBillPriceAnalysisReport":
                    this.m_analysisType = ProjectReportBaseEntity.AnalysisType.BILL_ANALYSIS;
                    break;
                default://投标分析
                    this.m_analysisType = ProjectReportBaseEntity.AnalysisType.TENDER_ANALYSIS;
                    break;
            }

            m_calculater = new CollectFeeCalculate(projectEntity);

            // Both lists hold sixteen entries. The total name appears twice, at index 12 for
            // INTEGRATED_UNIT_PRICE and at index 15 for TOTAL_PRICE, so both columns receive the
            // same sum, scaled differently.
            m_fundNameList = "人工费|消耗性材料费和施工机械使用费|主要材料费|临时设施费|安全文明施工措施费|施工工具用具使用费|冬雨季施工增加费|夜间施工增加费|规费|企业管理费|利润|税金|合计|编制年价差|带电搭接头措施费|合计".Split('|').ToList<String>();
            m_fundFieldNameList = "LABOR_FEE|STUFF_MACHINE_FEE|MATERIAL_FEE|TEMPORARY_MEASURE|SECURITY_MEASURE|TOOL_MEASURE|WINTER_MEASURE|NIGHTTIME_MEASURE|REGULATORY_FEE|MANAGEMENT_FEE|PROFIT|TAX|INTEGRATED_UNIT_PRICE|PRICE_GAP|ELECTRIFEROUS_MEASURE|TOTAL_PRICE".Split('|').ToList<String>();

            // This must come before InsertCollectFeeData, which reads m_collectFeeNames and
            // appends to the two lists just built.
            m_collectFeeNames = GetCollectFeeNames(projectEntity, m_analysisType == ProjectReportBaseEntity.AnalysisType.TENDER_ANALYSIS);


            this.InsertCollectFeeData();

            List<QuantityBaseEntity> list = null;
            // Starts at 1, so rows met before any combination or standalone bill are divided by 1,
            // which leaves their values unchanged.
            decimal dCombinationAmount = 1;

            if (!m_isJustPrintBill)//不是只打印清单
            {
                // The full branch walks every flattened entity, including rations, materials and
                // equipment under each bill.
                list = this.GetQuantityList(projectEntity);

                for (int i = 0; i < list.Count; i++)
                {
                    QuantityBaseEntity entity = list[i];

                    // Zero amounts are skipped here, so a zero amount never becomes
                    // dCombinationAmount. Section headers pass this check because
                    // AddRemarkQuantityBase stores their number in Amount.
                    if (entity.Amount == 0)
                    {
                        continue;
                    }


                    if (m_isUnSeeZero && (!this.CheckQuantityHasFund(entity)))
                    {//勾选不显示0数据则进行显示与不显示
                        continue;
                    }

                    // Catalog entities, including the inserted section headers, are written only
                    // as remark rows, since ConvertDataRowFromEntity returns null for catalogs. A
                    // name holding the install, backout or build keyword switches
                    // m_specialityType; a header such as the build section's title therefore
                    // selects BUILD for the combinations after it.
                    if (entity.TypeID == QuantityType.CATALOG)
                    {//添加备注
                        AddRemarkRow(entity.Code, entity.Name);

                        if (entity.Name.IndexOf("安装") >= 0)
                        {
                            this.m_specialityType = DefineEnum.SpecialityType.INSTALL;
                        }
                        else if (entity.Name.IndexOf("拆除") >= 0)
                        {
                            this.m_specialityType = DefineEnum.SpecialityType.BACKOUT;
                        }
                        else if (entity.Name.IndexOf("建筑") >= 0)
                        {
                            this.m_specialityType = DefineEnum.SpecialityType.BUILD;
                        }



                        // Numbering restarts at 1 in every section, whether the catalog is a
                        // top-level section or a parenthesised sub-section.
                        iNumber = 0;

                    }

                    String strnumber = "";

                    // A combination takes the next top-level number, resets the sub counter, and
                    // becomes the divisor for all rows under it until the next combination or
                    // standalone bill.
                    if (entity.TypeID == QuantityType.COMBINATION)
                    {
                        iNumber++;

                        iRushNumber = 0;
                        strnumber = iNumber.ToString();

                        dCombinationAmount = entity.Amount;
                    }
                    else if (entity.TypeID == QuantityType.BILL || entity.TypeID == QuantityType.SINGLEFEE)
                    {
                        // A single fee whose nearest catalog parent is a backout speciality is
                        // skipped entirely and produces no row.
                        if (entity.TypeID == QuantityType.SINGLEFEE )
                        {
                            if (entity.GetLastCatalogParent().SpecialityType == DefineEnum.SpecialityType.BACKOUT)
                            {
                                continue;
                            }
                        }
                        // Bills, and single fees directly under a catalog, get a sub number under
                        // the current combination. Example: after combination 2, two bills become
                        // "2.1" and "2.2". If GetHasParent is false, the bill is promoted to the
                        // next top-level number instead, and its own amount becomes the divisor
                        // for its children.
                        if (entity.TypeID != QuantityType.SINGLEFEE || (entity.Parent != null && entity.Parent.TypeID == QuantityType.CATALOG))
                        {
                            iRushNumber++;
                            strnumber = iNumber.ToString() + "." + iRushNumber.ToString();
                            if (this.GetHasParent(entity) == false)
                            {
                                iNumber++;
                                strnumber = iNumber.ToString();
                                dCombinationAmount = entity.Amount;
                            }
                        }
                    }

                    // Rows with no number set here, such as rations and materials, keep an empty
                    // CODE. A null return means the entity is not printed.
                    System.Data.DataRow row = this.ConvertDataRowFromEntity(list[i], dCombinationAmount, strnumber);

                    if (row != null)
                    {
                        ReportDataTable.Rows.Add(row);
                    }
                }
            }
            else
            {
                // Bill-only mode keeps only catalogs, bills, item bills and single fees.
                // ConvertDataRowFromEntity still returns null for item bills here, because it
                // drops every non-single-fee detail row in this mode.
                list = GetQuantityList(projectEntity).FindAll(p => p.TypeID == QuantityType.CATALOG || p.TypeID == QuantityType.BILL || p.TypeID == QuantityType.ITEMBILL || p.TypeID == QuantityType.SINGLEFEE);

                for (int i = 0; i < list.Count; i++)
                {
                    QuantityBaseEntity entity = list[i];

                    #region 判断
                    if (entity.Amount == 0)
                    {
                        continue;
                    }


                    if (m_isUnSeeZero && (!this.CheckQuantityHasFund(entity)))
                    {//勾选不显示0数据 则不打印
                        continue;
                    }

                    if (entity.TypeID == QuantityType.CATALOG)
                    {//添加备注
                        AddRemarkRow(entity.Code, entity.Name);

                        iNumber = 0;
                    }

                    // Every surviving bill, and every single fee directly under a catalog, takes
                    // the next plain number. Setting the divisor to the bill's own amount makes a
                    // bill that has a combination parent show AMOUNT 1 and per-unit fees. Example:
                    // amount 4 and labor 800 show as 1 and 200.
                    if (entity.TypeID == QuantityType.BILL || entity.TypeID == QuantityType.SINGLEFEE)
                    {
                        if (entity.TypeID == QuantityType.SINGLEFEE)
                        {
                            if (entity.GetLastCatalogParent().SpecialityType == DefineEnum.SpecialityType.BACKOUT)
                            {
                                continue;
                            }
                            // Single fees nested under a combination or bill are skipped, so only
                            // catalog-level single fees appear in bill-only mode.
                            if (entity.Parent == null || entity.Parent.TypeID != QuantityType.CATALOG)
                            {
                                continue;
                            }
                        }
                        iNumber++;

                        dCombinationAmount = entity.Amount;
                    }

                    #endregion



                    System.Data.DataRow row = this.ConvertDataRowFromEntity(list[i], dCombinationAmount, iNumber.ToString());

                    if (row != null)
                    {
                        ReportDataTable.Rows.Add(row);
                    }
                }
            }
        }

        /// <summary>
        /// 根据一个结构体集合 查询所有清单
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        public virtual List<QuantityBaseEntity> GetBillList(ProjectEntity project)
        {
            // Lists every bill from GetAllBill(true), typed as the base quantity type.
            return project.GetAllBill(true).Select(p => (QuantityBaseEntity)p).ToList();
        }

        /// <summary>
        /// 根据一个结构体集合 查询所有项目
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        public virtual List<QuantityBaseEntity> GetQuantityList(ProjectEntity project)
        {
            // iCount numbers the top-level section headers. It is passed by ref into
            // AnalysisStandardMode so the item bill section continues the same count. Example:
            // build and install present gives headers one and two, and the item bill section
            // becomes three.
            int iCount = 0;
            List<QuantityBaseEntity> finalEntity = new List<QuantityBaseEntity>();

            if (IsSortByCatalog)
            {
                #region 按专业类别

                //建筑工程
                QuantityBaseEntity builderTable = project.BuildQuantityTable;
                // UNKNOW_TYPE applies no speciality filter. GetChildrenEnumerator with its default
                // also expands each entity's whole subtree.
                List<QuantityBaseEntity> builderList = GetAllBillAndSingleFee(builderTable, DefineEnum.SpecialityType.UNKNOW_TYPE, m_isRushRepair);
                if (((builderList != null) && builderList.Count > 0))
                {
                    iCount++;
                    finalEntity.Add(AddRemarkQuantityBase(iCount, "建筑工程", false));
                    finalEntity.AddRange(GetChildrenEnumerator(builderList));
                    
                }
                //安装工程
                QuantityBaseEntity installTable = project.InstallQuantityTable;
                List<QuantityBaseEntity> installList = GetAllBillAndSingleFee(installTable, DefineEnum.SpecialityType.UNKNOW_TYPE, m_isRushRepair);
                if (((installList != null) && installList.Count > 0))
                {
                    iCount++;
                    finalEntity.Add(AddRemarkQuantityBase(iCount, "安装工程", false));
                    finalEntity.AddRange(GetChildrenEnumerator(installList));
                }
                //拆除
                QuantityBaseEntity backutTable = project.BackoutQuantityTable;
                List<QuantityBaseEntity> backoutList = GetAllBillAndSingleFee(backutTable, DefineEnum.SpecialityType.UNKNOW_TYPE, m_isRushRepair);
                if (((backoutList != null) && backoutList.Count > 0))
                {
                    iCount++;
                    finalEntity.Add(AddRemarkQuantityBase(iCount, "拆除工程", false));
                    finalEntity.AddRange(GetChildrenEnumerator(backoutList));
                }

                #endregion
            }
            else
            {
                AnalysisStandardMode(project, finalEntity, ref iCount);
            }

            // The item bill section is appended last, and only when SetNotPrintItemBill(false) was
            // called.
            if (!m_isNotPrintItemBill)
            {//不选中则不打印
                QuantityBaseEntity otheritem = project.ItemBillTable;
                List<QuantityBaseEntity> otheritemList = GetAllBillAndSingleFee(otheritem, DefineEnum.SpecialityType.UNKNOW_TYPE, m_isRushRepair);//查询所有计算项目
                if (((otheritemList != null) && otheritemList.Count > 0))
                {
                    iCount++;
                    finalEntity.Add(AddRemarkQuantityBase(iCount, "其他项目清单", false));
                    finalEntity.AddRange(GetChildrenEnumerator(otheritemList));
                }
            }

            return finalEntity;
        }

        /// <summary>
        /// Flattens each entity into itself and its descendants through GetEnumerator. For a
        /// combination with a speciality given, it keeps the combination row and expands only the
        /// children whose nearest catalog parent has that speciality. A combination spanning
        /// specialities therefore appears in each section with only that section's children.
        /// </summary>
        public virtual List<QuantityBaseEntity> GetChildrenEnumerator(List<QuantityBaseEntity> quantityBaseList, DefineEnum.SpecialityType specialityType = DefineEnum.SpecialityType.UNKNOW_TYPE)
        {
            List<QuantityBaseEntity> finalQuantityList = new List<QuantityBaseEntity>();
            foreach (QuantityBaseEntity quantity in quantityBaseList)
            {
                if (specialityType == DefineEnum.SpecialityType.UNKNOW_TYPE || quantity.TypeID != QuantityType.COMBINATION)
                {
                    finalQuantityList.AddRange(quantity.GetEnumerator());
                }
                else
                {
                    finalQuantityList.Add(quantity);
                    List<QuantityBaseEntity> singleFeeList = quantity.Children.FindAll(p => p.GetLastCatalogParent().SpecialityType == specialityType);
                    foreach (QuantityBaseEntity singleFe in singleFeeList)
                    {
                        finalQuantityList.AddRange(singleFe.GetEnumerator());
                    }
                }
            }
            return finalQuantityList;
        }

        /// <summary>
        /// 添加一行导引节点
        /// </summary>
        /// <returns></returns>
        public QuantityBaseEntity AddRemarkQuantityBase(int iNumber, String strName, bool isSubtotal = false)
        {
            // The leading comma makes element 0 empty, so index n is the numeral for n. The array
            // has eleven entries, so valid numbers run from 0 to 10.
            string strAppNumber = ",一,二,三,四,五,六,七,八,九,十";

            string[] _AppNumber = strAppNumber.Split(',');

            QuantityBaseEntity quantityBaseEntity = new CatalogEntity();
            quantityBaseEntity.TypeID = QuantityType.CATALOG;

            // Sub-section headers get parentheses, e.g. 2 becomes "(二)". AddRemarkRow uses that
            // parenthesis to skip its blank spacer row.
            if (isSubtotal)
            {
                quantityBaseEntity.Code = "(" + _AppNumber[iNumber] + ")";
            }
            else
            {
                quantityBaseEntity.Code = _AppNumber[iNumber];
            }

            quantityBaseEntity.Name = strName;
            // The number is stored as Amount so the header stays nonzero and passes the Amount ==
            // 0 checks in BuildReportDataTable.
            quantityBaseEntity.Amount = iNumber;

            return quantityBaseEntity;
        }

        public void AddRemarkRow(String strNumber, String strName)
        {
            System.Data.DataRow row;

            // Before each top-level header a blank spacer row is added, except when the table is
            // still empty. Parenthesised sub-headers follow their parent header directly.
            if (ReportDataTable.Rows.Count > 0 && strNumber.IndexOf("(") < 0)
            {
                row = ReportDataTable.NewRow();

                row["ITEM_NAME"] = " ";

                ReportDataTable.Rows.Add(row);
            }

            row = ReportDataTable.NewRow();

            row["CODE"] = strNumber;
            row["ITEM_NAME"] = strName;

            ReportDataTable.Rows.Add(row);
        }

        public override bool IsEmpty(ProjectEntity projectEntity)
        {
            // Rebuilds the same flattened list as a real build, so the result depends on
            // IsSortByCatalog, the split and item-bill flags and m_isUnSeeZero. Only bills, item
            // bills and single fees count as content.
            List<QuantityBaseEntity> list = GetQuantityList(projectEntity).FindAll(p => p.TypeID == QuantityType.BILL || p.TypeID == QuantityType.ITEMBILL || p.TypeID == QuantityType.SINGLEFEE);//查询所有计算项目

            if (list != null && list.Count > 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// The three setters only store flags. They must be called before BuildReportDataTable or
        /// IsEmpty to change the output.
        /// </summary>
        public override void SetISOnlyPrintBill(bool bIsOnlyPrintBill)
        {
            this.m_isJustPrintBill = bIsOnlyPrintBill;
        }

        public override void SetNotPrintItemBill(bool bIsNotPrintItemBill)
        {
            this.m_isNotPrintItemBill = bIsNotPrintItemBill;
        }

        public override void SetSplitStandard(bool bSplitStandard)
        {
            this.m_isSplitStandard = bSplitStandard;
        }

        /// <summary>
        /// 报表参数设置
        /// </summary>
        /// <param name="parameter"></param>
        public override void SetReportParameter(object parameter)
        {
            // The lookup key is the runtime type name, so a subclass reads its own entry. A
            // present value is cast to bool, and an absent key leaves m_isUnSeeZero unchanged.
            string s = GetType().Name;
            if (parameter != null && parameter is Dictionary<string, object> && (parameter as Dictionary<string, object>).ContainsKey(s))
            {
                bool showstatement = (bool)(parameter as Dictionary<string, object>)[s];
                this.m_isUnSeeZero = showstatement;
            }
        }

        /// <summary>
        /// 一个专业下的计算项目
        /// </summary>
        /// <param name="catalog"></param>
        /// <returns></returns>
        protected override List<QuantityBaseEntity> GetAllBillAndSingleFee(QuantityBaseEntity catalog, DefineEnum.SpecialityType specialityType = DefineEnum.SpecialityType.UNKNOW_TYPE, bool isRushRepair = false)
        {
            // This adds the zero-fund filter on top of the base lookup. Every call in this class
            // that collects sections goes through this override.
            List<QuantityBaseEntity> temp = base.GetAllBillAndSingleFee(catalog, specialityType, isRushRepair);

            if (m_isUnSeeZero)
            {
                temp = temp.FindAll(p => this.CheckQuantityHasFund(p));
            }

            return temp;
        }

        /// <summary>
        /// 一个专业下的所有组价
        /// </summary>
        /// <param name="catalog"></param>
        /// <returns></returns>
        protected override List<QuantityBaseEntity> GetAllCombination(QuantityBaseEntity catalog, bool isRushRepair = false, DefineEnum.SpecialityType specialityType = DefineEnum.SpecialityType.UNKNOW_TYPE)
        {
            // Filters combinations the same way as the bill lookup above, applied to the base
            // result.
            List<QuantityBaseEntity> temp = base.GetAllCombination(catalog, isRushRepair, specialityType);

            if (m_isUnSeeZero)
            {
                temp = temp.FindAll(p => this.CheckQuantityHasFund(p));
            }

            return temp;
        }

        #region private Function

        /// <summary>
        /// 设置报表项目表列名
        /// </summary>
        protected void SetDataTableColumns()
        {
            // Clear removes rows but keeps columns. BuildReportDataTable always supplies a fresh
            // table, so there the add branch runs. SPECIALITY_TYPE and TYPE_POSITION get empty
            // captions, so InsertCollectFeeData's caption list leaves them out.
            if (ReportDataTable != null && ReportDataTable.Columns.Count > 0)
            {
                ReportDataTable.Clear();
            }
            else
            {
                AddColumn("SPECIALITY_TYPE", System.Type.GetType("System.String"), "");//专业类别
                AddColumn("CODE", System.Type.GetType("System.String"), "序号");//序号
                AddColumn("ITEM_CODE", System.Type.GetType("System.String"), "项目清单编码");//项目清单编码
                AddColumn("ITEM_NAME", System.Type.GetType("System.String"), "项目名称");//项目名称
                AddColumn("UNIT", System.Type.GetType("System.String"), "计量单位");//计量单位
                AddColumn("AMOUNT", System.Type.GetType("System.Decimal"), "数量");//数量
                AddColumn("EQUIPMENT", System.Type.GetType("System.Decimal"), "设备费");//设备费
                AddColumn("MATERIAL_FEE", System.Type.GetType("System.Decimal"), "主要材料费");//主要材料费
                AddColumn("MATERIAL_FEE_A", System.Type.GetType("System.Decimal"), "主要材料(甲供材料)");//主要材料(甲供材料)
                AddColumn("MATERIAL_FEE_B", System.Type.GetType("System.Decimal"), "主要材料(乙供材料)");//主要材料(乙供材料)
                AddColumn("LABOR_FEE", System.Type.GetType("System.Decimal"), "人工费");//人工费
                AddColumn("STUFF_FEE", System.Type.GetType("System.Decimal"), "定额材料费");//定额材料费
                AddColumn("MACHINE_FEE", System.Type.GetType("System.Decimal"), "定额机械费");//定额机械费
                AddColumn("STUFF_MACHINE_FEE", System.Type.GetType("System.Decimal"), "消耗性材料费和施工机械使用费");//消耗性材料费和施工机械使用费
                AddColumn("TEMPORARY_MEASURE", System.Type.GetType("System.Decimal"), "临时设施费");//临时设施费
                AddColumn("SECURITY_MEASURE", System.Type.GetType("System.Decimal"), "安全文明施工措施费");//安全文明施工措施费
                AddColumn("TOOL_MEASURE", System.Type.GetType("System.Decimal"), "施工工具用具使用费");//施工工具用具使用费
                AddColumn("WINTER_MEASURE", System.Type.GetType("System.Decimal"), "冬雨季施工增加费");//冬雨季施工增加费
                AddColumn("NIGHTTIME_MEASURE", System.Type.GetType("System.Decimal"), "夜间施工增加费");//夜间施工增加费
                AddColumn("ELECTRIFEROUS_MEASURE", System.Type.GetType("System.Decimal"), "带电搭接头措施费");//带电搭接头措施费
                AddColumn("REGULATORY_FEE", System.Type.GetType("System.Decimal"), "规费");//规费
                AddColumn("MANAGEMENT_FEE", System.Type.GetType("System.Decimal"), "企业管理费");//企业管理费
                AddColumn("TAX", System.Type.GetType("System.Decimal"), "税金");//税金
                AddColumn("PROFIT", System.Type.GetType("System.Decimal"), "利润");//利润
                AddColumn("PRICE_GAP", System.Type.GetType("System.Decimal"), "编制年价差");//编制年价差
                AddColumn("INTEGRATED_UNIT_PRICE", System.Type.GetType("System.Decimal"), "综合单价");//综合单价
                AddColumn("TOTAL_PRICE", System.Type.GetType("System.Decimal"), "总价");//总价
                AddColumn("Tender_Remark", System.Type.GetType("System.String"), "清单内备注");//清单内备注
                AddColumn("TYPE_POSITION", System.Type.GetType("System.String"), "");
            }
        }

        /// <summary>
        /// Writes one row per combination, numbered from 1 with AMOUNT fixed at 1. Material A and B
        /// are per unit: MaterialFeeA 300 over Amount 3 gives 100.
        /// </summary>
        protected void SetDataTableDataRows(List<CombinationEntity> list)
        {
            int iNumber = 1;

            foreach (CombinationEntity entity in list)
            {
                System.Data.DataRow row = ReportDataTable.NewRow();

                row["CODE"] = iNumber.ToString();
                row["ITEM_CODE"] = entity.Code;
                row["ITEM_NAME"] = entity.Name;
                row["UNIT"] = entity.Unit;
                row["AMOUNT"] = 1;

                row["MATERIAL_FEE_A"] = entity.MaterialFeeA / entity.Amount;
                row["MATERIAL_FEE_B"] = entity.MaterialFeeB / entity.Amount;
                ReportDataTable.Rows.Add(row);

                iNumber++;
            }
        }

        protected System.Data.DataRow ConvertDataRowFromEntity(QuantityBaseEntity entity, decimal dCombinationAmount, String strcode)
        {
            // Combinations and bills take the fee-table path, which fills fee columns from
            // collected fee entries. Every other type takes the detail path, which may return
            // null. Rows that reach the end get TYPE_POSITION.
            System.Data.DataRow drTemp = ReportDataTable.NewRow();

            this.SetSpecialType(drTemp, entity);


            if (entity.TypeID == QuantityType.COMBINATION || entity.TypeID == QuantityType.BILL)
            {
                CatalogEntity catalog = entity as CatalogEntity;

                drTemp.SetField<String>("CODE", strcode);
                // A bill under a backout catalog gets that catalog's BackoutRate appended to its
                // code as a percentage, e.g. rate 50 gives "(拆 50%)" after the code.
                if (entity.TypeID == QuantityType.BILL && entity.GetLastCatalogParent() != null && (entity.GetLastCatalogParent() as CatalogEntity).SpecialityType == DefineEnum.SpecialityType.BACKOUT)
                {
                    drTemp.SetField<String>("ITEM_CODE", catalog.Code + "(拆 " + ((double)(entity.GetLastCatalogParent() as CatalogEntity).BackoutRate).ToString() + "%)");
                }
                else if (entity.TypeID == QuantityType.COMBINATION && (entity.OrderID ?? "") != "")
                {
                    drTemp.SetField<String>("ITEM_CODE", catalog.Code.Replace("投标清单部分", ""));
                    drTemp.SetField<String>("Tender_Remark", "投标清单部分");
                }
                else
                {
                    drTemp.SetField<String>("ITEM_CODE", catalog.Code);
                }

                drTemp.SetField<String>("ITEM_NAME", catalog.Name);
                drTemp.SetField<String>("UNIT", catalog.Unit);
                // A bill under a combination shows its quantity per combination unit. A standalone
                // bill keeps its raw amount, because its divisor is its own amount and division
                // would give 1.
                if (entity.TypeID == QuantityType.BILL)
                {
                    if (this.GetHasParent(entity) == true)
                    {
                        drTemp.SetField<Decimal>("AMOUNT", catalog.Amount / dCombinationAmount);
                    }
                    else
                    {
                        drTemp.SetField<Decimal>("AMOUNT", catalog.Amount);
                    }
                }
                else
                {
                    // For a combination the divisor set in BuildReportDataTable is its own amount,
                    // so this shows 1 and the fee columns become per unit. Example: amount 5 with
                    // labor 1000 gives 1 and 200.
                    drTemp.SetField<Decimal>("AMOUNT", catalog.Amount / dCombinationAmount);
                }
                drTemp.SetField<Decimal>("MATERIAL_FEE_A", (catalog.MaterialFeeA / dCombinationAmount));
                drTemp.SetField<Decimal>("MATERIAL_FEE_B", catalog.MaterialFeeB / dCombinationAmount);
                drTemp.SetField<Decimal>("LABOR_FEE", catalog.LaborFee / dCombinationAmount);
                drTemp.SetField<Decimal>("STUFF_FEE", catalog.StuffFee / dCombinationAmount);
                drTemp.SetField<Decimal>("MACHINE_FEE", catalog.MachineFee / dCombinationAmount);
                drTemp.SetField<Decimal>("EQUIPMENT", catalog.EquipmentFee / dCombinationAmount);

                List<CollectFeeEntity> collectFeeEntityList = new List<CollectFeeEntity>();

                if (entity.TypeID == QuantityType.COMBINATION)
                {//组价
                    List<BillEntity> billEntityList = new List<BillEntity>();

                    // Only child bills with nonzero amount and price are priced. With the split
                    // on, they must also belong to the speciality of the section being walked.
                    if (m_isSplitStandard)
                    {
                        billEntityList = (entity.Children.FindAll(p => p is BillEntity).Select(p => p as BillEntity)).ToList<BillEntity>().FindAll(p => p.Amount != 0 && p.TotalPrice != 0).FindAll(p => p.GetLastCatalogParent().SpecialityType == this.m_specialityType);
                    }
                    else
                    {
                        billEntityList = (entity.Children.FindAll(p => p is BillEntity).Select(p => p as BillEntity)).ToList<BillEntity>().FindAll(p => p.Amount != 0 && p.TotalPrice != 0);
                    }



                    if (this.m_isUnSeeZero)
                    {
                        billEntityList = billEntityList.FindAll(p => this.CheckQuantityHasFund(p));
                    }

                    for (int i = 0; i < billEntityList.Count; i++)
                    {
                        // Bills without a fee table id, or whose calculation returns null, add
                        // nothing. Each fee table is flattened so nested fee entries are summed
                        // too.
                        if (billEntityList[i] != null && billEntityList[i].FeeTableID != "")
                        {
                            CollectFeeEntity collectFeeEntity = GetCollectInfo(billEntityList[i]);

                            if (collectFeeEntity == null)
                            {
                                continue;
                            }
                            else
                            {
                                collectFeeEntityList.AddRange(collectFeeEntity.GetEnumerator());
                            }
                        }
                    }

                    // Each single fee becomes a synthetic entry under the total name, so it adds
                    // only to the INTEGRATED_UNIT_PRICE and TOTAL_PRICE sums.
                    List<SingleFeeEntity> singleFeeEntityList = this.GetSingleFees(entity);

                    foreach (SingleFeeEntity singleentity in singleFeeEntityList)
                    {//转为收费表
                        SingleFeeEntity singleFeeEntity = singleentity;
                        CollectFeeEntity feeEntity = new CollectFeeEntity();
                        feeEntity.Name = "合计";
                        feeEntity.Totalprice = singleFeeEntity.TotalSingleFee;
                        collectFeeEntityList.Add(feeEntity);
                    }

                    // With nothing to price, the unit price is 0. Returning here leaves the fund
                    // columns and TYPE_POSITION unset.
                    if (billEntityList.Count + singleFeeEntityList.Count == 0)
                    {
                        drTemp.SetField<Decimal>("INTEGRATED_UNIT_PRICE", 0);
                        return drTemp;
                    }


                    // Bills were found but none produced fee entries, so the unit price falls back
                    // to the combination's TotalPrice per unit.
                    if (collectFeeEntityList.Count == 0)
                    {
                        drTemp.SetField<Decimal>("INTEGRATED_UNIT_PRICE", catalog.TotalPrice / dCombinationAmount);
                        return drTemp;
                    }
                }
                else
                {
                    // A bill is priced from its own fee table. If none is produced, its TotalPrice
                    // per unit is used.
                    CollectFeeEntity entity_1 = GetCollectInfo(catalog);

                    if (entity_1 == null)
                    {
                        drTemp.SetField<Decimal>("INTEGRATED_UNIT_PRICE", catalog.TotalPrice / dCombinationAmount);
                        return drTemp;
                    }

                    collectFeeEntityList = entity_1.GetEnumerator();

                }


                // For each fund, sums Totalprice over the entries with the matching name. The
                // security measure column also accepts the alternate fee name. TOTAL_PRICE keeps
                // the sum, while every other column is divided: a sum of 500 with divisor 5 gives
                // 100 unit price and 500 total. Extra columns from InsertCollectFeeData are
                // included because they were appended to both lists.
                for (int i = 0; i < m_fundNameList.Count; i++)
                {
                    decimal d = 0;

                    if (m_fundFieldNameList[i] == "SECURITY_MEASURE")
                    {
                        d = collectFeeEntityList.Where(p => (p.Name == "安全文明施工费" || p.Name == "安全文明施工措施费")).Sum(p => p.Totalprice);
                    }
                    else
                    {
                        d = collectFeeEntityList.Where(p => p.Name == m_fundNameList[i]).Sum(p => p.Totalprice);
                    }

                    if (m_fundFieldNameList[i] == "TOTAL_PRICE")
                    {
                        drTemp.SetField<Decimal>(m_fundFieldNameList[i], d);
                    }
                    else
                    {
                        drTemp.SetField<Decimal>(m_fundFieldNameList[i], d / dCombinationAmount);
                    }

                }
            }
            else//非统计表格
            {
                // Detail rows with zero amount are dropped. In bill-only mode everything except
                // single fees is dropped too.
                if (((entity.Amount == 0) || (m_isJustPrintBill && entity.TypeID != QuantityType.SINGLEFEE)))
                {
                    return null;
                }

                // Catalogs never become data rows; their rows come only from AddRemarkRow.
                if (entity.TypeID == QuantityType.CATALOG)
                {
                    return null;
                }

                if (m_isJustPrintBill && (entity.TypeID != QuantityType.SINGLEFEE && ((entity.Parent == null) || entity.Parent.TypeID != QuantityType.CATALOG)))
                {
                    return null;
                }

                // Only catalog-level single fees carry the number BuildReportDataTable assigned.
                // Nested ones leave CODE empty.
                if (entity.TypeID == QuantityType.SINGLEFEE && ((entity.Parent != null) && entity.Parent.TypeID == QuantityType.CATALOG))
                {
                    drTemp.SetField<String>("CODE", strcode);
                }
                // A material or equipment entity whose Provider is "甲供" gets "(甲)" appended to its
                // code.
                if (((entity.TypeID == QuantityType.MATERIAL) && ((entity as MaterialEntity).Provider == "甲供")) || ((entity.TypeID == QuantityType.EQUIPMENT) && ((entity as EquipmentEntity).Provider == "甲供")))
                {
                    drTemp.SetField<String>("ITEM_CODE", entity.Code + "(甲)");
                }
                else
                {
                    drTemp.SetField<String>("ITEM_CODE", entity.Code);
                }

                drTemp.SetField<String>("ITEM_NAME", entity.Name);
                drTemp.SetField<String>("UNIT", entity.Unit);
                // Percent-unit rows keep their raw amount. Single fees under a combination or
                // catalog are divided, item bills show 1, and everything else is per combination
                // unit, e.g. ration amount 10 under a combination of 5 gives 2.
                if (entity.Unit == "%")
                {//不影响标记
                    drTemp.SetField<Decimal>("AMOUNT", entity.Amount);
                }
                else if (entity.TypeID == QuantityType.SINGLEFEE)
                {
                    if (this.GetHasParent(entity) == true)
                    {
                        drTemp.SetField<Decimal>("AMOUNT", entity.Amount / dCombinationAmount);
                    }
                    else
                    {
                        if (entity.Parent != null && entity.Parent.TypeID == QuantityType.CATALOG)
                        {
                            drTemp.SetField<Decimal>("AMOUNT", entity.Amount / dCombinationAmount);
                        }
                        else
                        {
                            drTemp.SetField<Decimal>("AMOUNT", entity.Amount);
                        }
                    }
                }
                else if (entity.TypeID == QuantityType.ITEMBILL)
                {
                    drTemp.SetField<Decimal>("AMOUNT", 1);
                }
                else
                {
                    drTemp.SetField<Decimal>("AMOUNT", entity.Amount / dCombinationAmount);
                }

                // The material's total goes per unit into MATERIAL_FEE and into the A or B column
                // chosen by the same provider value.
                if (entity.TypeID == QuantityType.MATERIAL)
                {//只打印原材料、不打印事前分摊
                    MaterialEntity mEntity = entity as MaterialEntity;

                    if (mEntity.Provider == "甲供")
                    {
                        Decimal f = mEntity.TotalMaterialFee;
                        drTemp.SetField<Decimal>("MATERIAL_FEE_A", mEntity.TotalMaterialFee / dCombinationAmount);
                    }
                    else
                    {
                        drTemp.SetField<Decimal>("MATERIAL_FEE_B", mEntity.TotalMaterialFee / dCombinationAmount);
                    }
                    drTemp.SetField<Decimal>("MATERIAL_FEE", mEntity.TotalMaterialFee / dCombinationAmount);
                }
                else if (entity.TypeID == QuantityType.RATION)
                {
                    // A ration's labor, stuff and machine totals are scaled per combination unit.
                    RationEntity rentity = entity as RationEntity;

                    drTemp.SetField<Decimal>("LABOR_FEE", rentity.TotalLaborFee / dCombinationAmount);
                    drTemp.SetField<Decimal>("STUFF_FEE", rentity.TotalStuffFee / dCombinationAmount);
                    drTemp.SetField<Decimal>("MACHINE_FEE", rentity.TotalMachineFee / dCombinationAmount);
                }
                else if (entity.TypeID == QuantityType.SINGLEFEE)
                {
                    // A single fee's total per unit is its unit price. An item bill's
                    // ComprehensiveUnitPrice is written unscaled.
                    SingleFeeEntity rentity = entity as SingleFeeEntity;

                    drTemp.SetField<Decimal>("INTEGRATED_UNIT_PRICE", rentity.TotalSingleFee / dCombinationAmount);
                }
                else if (entity.TypeID == QuantityType.ITEMBILL)
                {
                    ItemBillEntity itemBill = entity as ItemBillEntity;

                    drTemp.SetField<Decimal>("INTEGRATED_UNIT_PRICE", itemBill.ComprehensiveUnitPrice);
                }
            }

            String strPosition = "";

            // Position codes: 0 for catalog, combination and any other type, 1 for bill, 2 for
            // ration, 3 for material, 4 for mixture ratio, 5 for equipment. A single fee gets 2
            // when nested under a non-catalog parent and 0 otherwise.
            switch (entity.TypeID)
            {
                case QuantityType.CATALOG:
                case QuantityType.COMBINATION:
                    strPosition = "0";

                    break;
                case QuantityType.BILL:
                    strPosition = "1";

                    break;
                case QuantityType.RATION:
                    strPosition = "2";

                    break;
                case QuantityType.MATERIAL:
                    strPosition = "3";

                    break;
                case QuantityType.MIXTURERATIO:
                    strPosition = "4";

                    break;
                case QuantityType.EQUIPMENT:
                    strPosition = "5";

                    break;
                case QuantityType.SINGLEFEE:
                    if (entity.Parent != null && entity.Parent.TypeID != QuantityType.CATALOG)
                    {
                        strPosition = "2";
                    }
                    else
                    {
                        strPosition = "0";
                    }

                    break;
                default:
                    strPosition = "0";

                    break;
            }

            drTemp.SetField<String>("TYPE_POSITION", strPosition);
            return drTemp;
        }

        /// <summary>
        /// 给报表的DataTable添加收费列
        /// </summary>
        private void InsertCollectFeeData()
        {

            // With no fee names, the table keeps its fixed columns.
            if (m_collectFeeNames == null || m_collectFeeNames.Count == 0)
            {

            }
            else
            {
                List<String> listtablecolumn = new List<string>();

                // Collects the non-blank captions of the current columns. A fee name equal to one
                // of them already has a column.
                for (int i = 0; i < ReportDataTable.Columns.Count; i++)
                {
                    String caption = ReportDataTable.Columns[i].Caption;

                    if (caption.Trim() != "")
                    {

                        listtablecolumn.Add(caption);
                    }

                }

                for (int i = 0; i < m_collectFeeNames.Count; i++)
                {
                    // A fee name becomes a new decimal column only when it matches no caption, is
                    // not yet in m_fundNameList and is not blank. It is then appended to both
                    // parallel lists, so a repeated name is skipped next time and
                    // ConvertDataRowFromEntity sums it like a fixed fund.
                    if (listtablecolumn.Contains(m_collectFeeNames[i]) == false && m_fundNameList.Count(p => p == m_collectFeeNames[i]) == 0 && m_collectFeeNames[i].Trim() != string.Empty)
                    {//添加取费表没有的列/当前还在继续添加取费表
                        AddColumn(m_collectFeeNames[i], System.Type.GetType("System.Decimal"), "取费表." + m_collectFeeNames[i]);

                        m_fundNameList.Add(m_collectFeeNames[i]);
                        m_fundFieldNameList.Add(m_collectFeeNames[i]);
                    }
                }
            }
        }

        private void SetSpecialType(System.Data.DataRow drTemp, QuantityBaseEntity entity)
        {
            // Item bills are labelled as other. Bills and catalog-level single fees take their
            // nearest catalog parent's speciality name. All other rows leave the column unset.
            if (entity.TypeID == QuantityType.ITEMBILL)
            {
                drTemp.SetField<String>("SPECIALITY_TYPE", "其他");
            }
            else if (entity.TypeID == QuantityType.BILL || (entity.TypeID == QuantityType.SINGLEFEE && entity.Parent != null && entity.Parent.TypeID == QuantityType.CATALOG))
            {
                QuantityBaseEntity parentEntity = entity.GetLastCatalogParent();

                if (parentEntity == null)
                {
                    drTemp.SetField<String>("SPECIALITY_TYPE", "");
                }
                else
                {
                    drTemp.SetField<String>("SPECIALITY_TYPE", GetSpeicalName(parentEntity.SpecialityType));
                }
            }
        }

        /// <summary>
        /// Maps the three known specialities to their labels; any other value gives an empty
        /// string.
        /// </summary>
        private string GetSpeicalName(DefineEnum.SpecialityType specialityType)
        {
            switch (specialityType)
            {
                case DefineEnum.SpecialityType.BUILD:
                    return "建筑";
                case DefineEnum.SpecialityType.INSTALL:
                    return "安装";
                case DefineEnum.SpecialityType.BACKOUT:
                    return "拆除";
                default:
                    return "";
            }
        }

        protected CollectFeeEntity GetCollectInfo(CatalogEntity catalog)
        {
            // Bill analysis uses CalculateFeeTable; the tender analysis and any other value use
            // CalculateTenderFeeTable.
            switch (m_analysisType)
            {
                case AnalysisType.BILL_ANALYSIS:
                    return m_calculater.CalculateFeeTable(catalog);

                default:
                    return m_calculater.CalculateTenderFeeTable(catalog);
            }
        }

        /// <summary>
        /// Decides whether a bill or single fee sits under a combination, which drives numbering
        /// and amount division. It is always false when sorting by catalog.
        /// </summary>
        private bool GetHasParent(QuantityBaseEntity quantityBaseEntity)
        {
            if (IsSortByCatalog)
            {
                return false;
            }

            if (quantityBaseEntity.CombinationParent != null)
            {//清单的父级组价加载到界面
                return true;
            }
            else
            {
                return false;
            }
        }

        #region 标准导引操作：标准设计和清单分离；抢修和不抢修分离

        /// <summary>
        /// Reads child 0 of CombinationQuantityTable as standard design and child 1 as other bills.
        /// With the split on, each of build, install and backout gets a numbered header when either
        /// list has data, then parenthesised sub-headers counted per speciality. Example: build has
        /// both lists, giving one plus (一) and (二); install has only other bills, giving two plus
        /// (一).
        /// </summary>
        private void AnalysisStandardMode(ProjectEntity project, List<QuantityBaseEntity> entityList, ref int iNumber)
        {
            List<DefineEnum.SpecialityType> listSpecialityType;
            if (m_isSplitStandard)
            {
                listSpecialityType = new List<DefineEnum.SpecialityType>();
                listSpecialityType.Add(DefineEnum.SpecialityType.BUILD);
                listSpecialityType.Add(DefineEnum.SpecialityType.INSTALL);
                listSpecialityType.Add(DefineEnum.SpecialityType.BACKOUT);
                string[] specialityNames = "建筑|安装|拆除".Split('|');

                for (int j = 0; j < listSpecialityType.Count; j++)
                {
                    //加载标准设计内容，转存入一个列表
                    QuantityBaseEntity standardQuantityTable = project.CombinationQuantityTable.Children[0];
                    // The standard combinations are fetched per speciality. GetChildrenEnumerator
                    // below then keeps only that speciality's children under each combination.
                    List<QuantityBaseEntity> standardCombinationList = GetAllCombination(standardQuantityTable, m_isRushRepair, listSpecialityType[j]);

                    //加载清单团队内容，转存入一个列表
                    QuantityBaseEntity qatalogQuantityTable = project.CombinationQuantityTable.Children[1];
                    List<QuantityBaseEntity> qatalogQuantityBaseList = GetAllBillAndSingleFee(qatalogQuantityTable, listSpecialityType[j], m_isRushRepair);

                    //加载标准设计和加载清单合成一个，判断是否有数据
                    if (((standardCombinationList != null) && standardCombinationList.Count > 0) || ((qatalogQuantityBaseList != null) && qatalogQuantityBaseList.Count > 0))
                    {
                        iNumber++;//增加打印列序号
                        // The header name includes the speciality word, which lets
                        // BuildReportDataTable set m_specialityType from it. The two sub-header
                        // names do not change it.
                        entityList.Add(AddRemarkQuantityBase(iNumber, specialityNames[j] + "工程", false));
                    }

                    int countNumber = 0;

                    //入存标准设计和清单
                    if (((standardCombinationList != null) && standardCombinationList.Count > 0))
                    {
                        countNumber++;
                        entityList.Add(AddRemarkQuantityBase(countNumber, "标准设计及清单", true));
                        //整理标准设计结构为目录树型结构，入存
                        entityList.AddRange(GetChildrenEnumerator(standardCombinationList, listSpecialityType[j]));
                    }

                    if (((qatalogQuantityBaseList != null) && qatalogQuantityBaseList.Count > 0))
                    {
                        countNumber++;
                        entityList.Add(AddRemarkQuantityBase(countNumber, "其他工程量清单", true));
                        //整理清单团队为目录树型结构，入存
                        entityList.AddRange(GetChildrenEnumerator(qatalogQuantityBaseList));
                    }
                }
            }
            else
            {//加载标准设计内容，转存入一个列表
                // Without the split there are only two top-level sections, and every combination
                // is expanded in full with no speciality filter.
                QuantityBaseEntity standardQuantityTable = project.CombinationQuantityTable.Children[0];
                List<QuantityBaseEntity> standardCombinationList = GetAllCombination(standardQuantityTable, m_isRushRepair);

                //如果有数据，则入存
                if (((standardCombinationList != null) && standardCombinationList.Count > 0))
                {
                    iNumber++;
                    entityList.Add(AddRemarkQuantityBase(iNumber, "标准设计及清单", false));
                    //整理标准设计结构为目录树型结构，入存
                    entityList.AddRange(GetChildrenEnumerator(standardCombinationList));
                }


                //加载清单团队内容，转存入一个列表
                QuantityBaseEntity qatalogQuantityTable = project.CombinationQuantityTable.Children[1];
                List<QuantityBaseEntity> qatalogQuantityBaseList = GetAllBillAndSingleFee(qatalogQuantityTable, isRushRepair: m_isRushRepair);

                //如果有数据，则入存
                if (((qatalogQuantityBaseList != null) && qatalogQuantityBaseList.Count > 0))
                {
                    iNumber++;
                    entityList.Add(AddRemarkQuantityBase(iNumber, "其他工程量清单", false));
                    //整理清单团队为目录树型结构，入存
                    entityList.AddRange(GetChildrenEnumerator(qatalogQuantityBaseList));
                }
            }
        }

        /// <summary>
        /// 一个组价下的单项费用
        /// </summary>
        /// <param name="combination"></param>
        /// <returns></returns>
        private List<SingleFeeEntity> GetSingleFees(QuantityBaseEntity combination)
        {
            // Returns a combination's direct single-fee children with nonzero amount and total.
            // With the split on, it also keeps only those matching m_specialityType, the same
            // filter applied to child bills in ConvertDataRowFromEntity.
            List<SingleFeeEntity> temp = new List<SingleFeeEntity>();
            if (m_isSplitStandard)
            {
                temp = (combination.Children.FindAll(p => p.TypeID == QuantityType.SINGLEFEE).Select(p => p as SingleFeeEntity))
                    .ToList<SingleFeeEntity>().FindAll(p => p.Amount != 0 && p.TotalSingleFee != 0).FindAll(p => p.GetLastCatalogParent().SpecialityType == this.m_specialityType);
            }
            else
            {
                temp = (combination.Children.FindAll(p => p.TypeID == QuantityType.SINGLEFEE).Select(p => p as SingleFeeEntity))
                    .ToList<SingleFeeEntity>().FindAll(p => p.Amount != 0 && p.TotalSingleFee != 0);
            }

            return temp;
        }

        #endregion
        #endregion

    }
}
