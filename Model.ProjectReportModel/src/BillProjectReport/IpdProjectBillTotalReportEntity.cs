/*
 * Builds a project cost summary report as a DataTable. BuildReportDataTable picks one of three
 * layouts: other item bills only, grouping by the build, install and backout tables, or the
 * standard mode of combinations plus bills. It fills rows through the SetDataTableDataRows
 * overloads and closes with a grand total row. Each row writer returns its money total, and the
 * caller adds that to a running sum, while subtotal, total and blank spacer rows are appended
 * separately. Bill prices come either from stored comprehensive prices or from m_calculater, which
 * BuildReportDataTable must create first. The zero-hiding flag from SetReportParameter and the
 * rush-repair flag set during the build both narrow the lists the selectors return.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Model.ProjectModel;
using Model.FeeTableModel;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Base.BaseSetting;

namespace Model.ProjectReportModel.BillProjectReport
{
    /// <summary>
    /// 工程费用汇总表Entity
    /// </summary>
    public class IpdProjectBillTotalReportEntity : ProjectReportBaseEntity
    {
        #region 重构新增变量
        /// <summary>
        /// 按专业分类输出
        /// </summary>
        public bool IsSortByCatalog = false;

        /// <summary>
        /// 只显示其他项目清单
        /// </summary>
        public bool IsOnlyShowOtherItemBill = false;

        /// <summary>
        /// 计算类
        /// </summary>
        public Business.CalculateFeeTable.CollectFeeCalculate m_calculater = null;
        #endregion

        /// <summary>
        /// 不输出其他项目清单的标志位
        /// </summary>
        private bool m_isNotPrintItemBill = true;

        /// <summary>
        /// 建筑和安装分开计量的标志位
        /// </summary>
        private bool m_isSplitStandard = true;
        /// <summary>
        /// Set only by SetReportParameter. When true, the selectors and overrides below drop
        /// entries that fail CheckQuantityHasFund, and combinations or bills whose comprehensive
        /// price is zero.
        /// </summary>
        private bool m_isUnSeeZero = false;
        /// <summary>
        /// When true, BuildReportDataTable turns splitting back on even if SetSplitStandard(false)
        /// was called earlier.
        /// </summary>
        public bool ForceSplitStandard = false;

        /// <summary>
        /// Passed with ReverseMark to CheckRemark to decide which items qualify by their remark;
        /// used in split standard mode and for combination children.
        /// </summary>
        public List<string> RemarkConditions = new List<string>(); //输出清单备注条件
        public bool ReverseMark = false; //是否反选输出条件

        /// <summary>
        /// Only BUILD or INSTALL narrow split standard mode to that one speciality; any other
        /// value, BACKOUT included, keeps all three.
        /// </summary>
        public SpecialityType ShowSpecialityType = SpecialityType.UNKNOW_TYPE; //若为空,则为全部

        /// <summary>
        /// Recomputed at the start of every BuildReportDataTable; when true the selectors keep only
        /// items with a blank OrderID.
        /// </summary>
        protected bool m_isRushRepair = false;

        /// <summary>
        /// Chosen from Code in BuildReportDataTable and read by the bill pricing overload to pick
        /// the calculator method.
        /// </summary>
        private AnalysisType m_analysisType = AnalysisType.UNKNOW_TYPE;

        /// <summary>
        /// Rebuilds ReportDataTable from scratch on each call. The grand total is the sum of the
        /// section totals returned by the row writers, so subtotal rows are never counted twice.
        /// </summary>
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            if (this.ForceSplitStandard)
            {
                m_isSplitStandard = true;
            }

            // Top-level section counter fed to AddRemarkRow, which maps 1 to "一", 2 to "二" and so
            // on.
            int iNumber = 0;

            m_isRushRepair = projectEntity.IsRushRepair();

            // Rush-repair filtering is switched off when the lowercase Code contains "all" after
            // its first character; for example, "ReportAll" gives index 6 and disables it.
            if(this.Code.ToLower().IndexOf("all")>0)
            {
                m_isRushRepair = false;
            }

            // Must exist before any SetDataTableDataRows call, since ordinary bills are priced
            // through it.
            m_calculater = new Business.CalculateFeeTable.CollectFeeCalculate(projectEntity);

            ReportDataTable = new DataTable(Code);
            SetDataTableColumns();
            // Only this exact code selects bill analysis; every other code prices bills through
            // the tender fee table first.
            switch (Code)
            {
                case "ComboBillTotalReportEntity":
                    m_analysisType = AnalysisType.BILL_ANALYSIS;
                    break;
                default:
                    m_analysisType = AnalysisType.TENDER_ANALYSIS;
                    break;
                
            }
            decimal dSumTotal = 0;

            //只显示其他项目清单
            if (this.IsOnlyShowOtherItemBill)
            {
                // Splits other item bills by their direct parent's speciality. BUILD goes here,
                // any other non-null parent goes to the install section below, and entries with no
                // parent appear in neither.
                var buildItemBill = this.GetAllBillAndSingleFee(projectEntity.ItemBillTable, SpecialityType.UNKNOW_TYPE)
                    .FindAll(p=>p.Parent != null && p.Parent.SpecialityType == SpecialityType.BUILD);               
                if (buildItemBill != null && buildItemBill.Count > 0)
                {
                    iNumber++;
                    this.AddRemarkRow(iNumber, "建筑工程其他项目清单", false);

                    // The fixed label fills SPEC_TYPE for every row instead of deriving it per
                    // item.
                    dSumTotal += SetDataTableDataRows(buildItemBill, 1, "建筑");
                }

                var installItemBill = this.GetAllBillAndSingleFee(projectEntity.ItemBillTable, SpecialityType.UNKNOW_TYPE)
                    .FindAll(p=>p.Parent != null && p.Parent.SpecialityType != SpecialityType.BUILD);                
                if (installItemBill != null && installItemBill.Count > 0)
                {
                    iNumber++;
                    this.AddRemarkRow(iNumber, "安装工程其他项目清单", false);

                    dSumTotal += SetDataTableDataRows(installItemBill, 1, "安装");
                }                
            }
            else if (this.IsSortByCatalog) 
            {
                #region 按专业分类输出

                // Unlike the other-item path, this grouping passes the rush-repair flag, so
                // rush-repair builds keep only blank-OrderID items.
                var buildBill = this.GetAllBillAndSingleFee(projectEntity.BuildQuantityTable, SpecialityType.UNKNOW_TYPE, m_isRushRepair);

                if (buildBill != null && buildBill.Count > 0)
                {
                    iNumber++;
                    this.AddRemarkRow(iNumber, "建筑工程", false);
                    dSumTotal += this.SetDataTableDataRows(buildBill, 1, "建筑");

                }

                var installBill = this.GetAllBillAndSingleFee(projectEntity.InstallQuantityTable, SpecialityType.UNKNOW_TYPE, m_isRushRepair);

                if (installBill != null && installBill.Count > 0)
                {
                    iNumber++;
                    this.AddRemarkRow(iNumber, "安装工程", false);
                    dSumTotal += this.SetDataTableDataRows(installBill, 1, "安装");

                }

                var backBill = this.GetAllBillAndSingleFee(projectEntity.BackoutQuantityTable, SpecialityType.UNKNOW_TYPE, m_isRushRepair);

                if (backBill != null && backBill.Count > 0)
                {
                    iNumber++;
                    this.AddRemarkRow(iNumber, "拆除工程", false);
                    dSumTotal += this.SetDataTableDataRows(backBill, 1, "拆除");

                }

                #endregion

            }
            else
            {
                // Standard mode writes its own section headers and advances iNumber and dSumTotal
                // through the ref parameters, so the optional section below continues the same
                // running sum.
                AnalysisStandardMode(projectEntity, ref iNumber, ref dSumTotal);
            }

            //工程量清单直接输出，按专业分类输出，只输出其他项目清单的版本不需要其他项目清单
            if (!this.IsOnlyShowOtherItemBill && !m_isNotPrintItemBill)
            {
                // Skipped by default because m_isNotPrintItemBill starts true; only
                // SetNotPrintItemBill(false) turns this section on.
                var itemBill = this.GetAllBillAndSingleFee(projectEntity.ItemBillTable, SpecialityType.UNKNOW_TYPE);

                if (itemBill != null && itemBill.Count > 0)
                {
                    iNumber++;
                    this.AddRemarkRow(iNumber, "其他项目清单", false);
                    // With no label, SPEC_TYPE comes from GetSpeicialName, which reports "其他" for
                    // item bills that have a last catalog parent.
                    dSumTotal += this.SetDataTableDataRows(itemBill, 1);

                }
            }



            //添加合计行
            if (ReportDataTable.Rows.Count > 0)
            {
                // Added only when some row exists, so an empty report stays empty. dSumTotal
                // excludes subtotal rows because those amounts come from return values, not from
                // the table.
                DataRow totalRow = ReportDataTable.NewRow();
                totalRow["ITEM_NAME"] = totalRow["ITEM_NAME_ORIGINAL"] = "合计";
                totalRow["TOTAL_PRICE"] = dSumTotal;
                ReportDataTable.Rows.Add(totalRow);
            }
        }

        /// <summary>
        /// Reads the combinations under the first child of CombinationQuantityTable, so a table
        /// with no children throws. Filters apply in this order: nonzero amount, blank OrderID
        /// under rush repair, nonzero price when hiding zeros, then speciality.
        /// </summary>
        public virtual List<CombinationEntity> GetCombinationList(ProjectEntity project, SpecialityType specialityType = SpecialityType.UNKNOW_TYPE)
        {


            //2017.7 重构新增
            QuantityBaseEntity projCatalog = project.CombinationQuantityTable.Children[0];
            List<CombinationEntity> Catalogs = projCatalog.Children.FindAll(p => p is CombinationEntity).Select(p => p as CombinationEntity).ToList().FindAll(p => p.Amount != 0);

            if (m_isRushRepair)
            {
                Catalogs = Catalogs.FindAll(p => (p as QuantityBaseEntity).OrderID.IsBlank());
            }

            if (m_isUnSeeZero)
            {
                // Only entries typed COMBINATION are tested; they are read as CatalogEntity to get
                // ComprehensivePrice, and other types pass through.
                Catalogs = Catalogs.FindAll(p => !(p.TypeID == QuantityType.COMBINATION && (p as CatalogEntity).ComprehensivePrice == 0));
            }

            if (specialityType == SpecialityType.UNKNOW_TYPE)
            {
                return Catalogs;
            }
            else
            {
                // A combination is kept if at least one child's last catalog parent has the
                // requested speciality. The combination is returned whole, and its children are
                // filtered again in the combination row writer.
                List<CombinationEntity> conCatalogs = Catalogs.FindAll(p => p.Children.Count(p1 => p1.GetLastCatalogParent() != null && p1.GetLastCatalogParent().SpecialityType == specialityType) > 0);
                return conCatalogs;
            }

        }

        /// <summary>
        /// 工程量清单：按专业分类上移后重复输出其他项目清单
        /// </summary>
        /// <param name="specialityType"></param>
        /// <returns></returns>
        public virtual List<QuantityBaseEntity> GetBillList(ProjectEntity project, SpecialityType specialityType = SpecialityType.UNKNOW_TYPE)
        {
            //2017.7重构新增
            QuantityBaseEntity projCatalog = project.CombinationQuantityTable.Children[1];
            // Same filter chain as GetCombinationList, but over the second child of
            // CombinationQuantityTable and keeping any item type.
            List<QuantityBaseEntity> Catalogs = projCatalog.Children.ToList().FindAll(p => p.Amount != 0);

            if (m_isRushRepair)
            {
                Catalogs = Catalogs.FindAll(p => (p as QuantityBaseEntity).OrderID.IsBlank());
            }

            if (m_isUnSeeZero)
            {
                Catalogs = Catalogs.FindAll(p => !(p.TypeID == QuantityType.BILL && (p as BillEntity).ComprehensivePrice == 0));
            }

            if (specialityType == SpecialityType.UNKNOW_TYPE)
            {
                return Catalogs;
            }
            else
            {
                // Unlike combinations, each bill is matched by its own last catalog parent, so
                // items with no catalog parent are dropped once a speciality is requested.
                List<QuantityBaseEntity> conCatalogs = Catalogs.FindAll(p => p.GetLastCatalogParent() != null && p.GetLastCatalogParent().SpecialityType == specialityType);
                return conCatalogs;
            }

        }

        public override void SetNotPrintItemBill(bool bIsNotPrintItemBill)
        {
            // Read in BuildReportDataTable after the main layout; false means the other item bill
            // section is appended.
            m_isNotPrintItemBill = bIsNotPrintItemBill;
        }

        public override void SetSplitStandard(bool bSplitStandard)
        {
            // Can be overridden to true by ForceSplitStandard at build time.
            m_isSplitStandard = bSplitStandard;
        }

        /// <summary>
        /// Returns false as soon as any candidate list has an entry. It mirrors the selections of
        /// BuildReportDataTable without applying RemarkConditions. m_isRushRepair here holds the
        /// value left by the last build, and is false before the first one.
        /// </summary>
        public override bool IsEmpty(ProjectEntity projectEntity)
        {
            List<QuantityBaseEntity> Catalogs = new List<QuantityBaseEntity>();
            if (IsOnlyShowOtherItemBill)
            {
                //不需要计算,后面的其他直接计算
            }
            else if (IsSortByCatalog)
            {
                #region 按专业分类输出

                Catalogs.AddRange(GetAllBillAndSingleFee(projectEntity.BuildQuantityTable, SpecialityType.UNKNOW_TYPE, m_isRushRepair));
                Catalogs.AddRange(GetAllBillAndSingleFee(projectEntity.InstallQuantityTable, SpecialityType.UNKNOW_TYPE, m_isRushRepair));
                #endregion

            }
            else
            {

                //2017.7重构新增
                Catalogs.AddRange(this.GetCombinationList(projectEntity));//返回组合所有
                Catalogs.AddRange(this.GetBillList(projectEntity));


            }


            // Other item bills are counted in every mode, regardless of m_isNotPrintItemBill.
            Catalogs.AddRange(GetAllBillAndSingleFee(projectEntity.ItemBillTable, SpecialityType.UNKNOW_TYPE));
            if (Catalogs != null && Catalogs.Count > 0)
            {
                return false;
            }

            return true;

        }

        /// <summary>
        /// 设置报表参数
        /// </summary>
        /// <param name="parameter">传入参数</param>
        public override void SetReportParameter(object parameter)
        {
            // The dictionary key is the runtime class name, not Code, so a subclass looks up its
            // own name.
            string code = this.GetType().Name;

            if (parameter != null && parameter is Dictionary<string, object> && ( parameter as Dictionary<string, object> ).ContainsKey(code))
            {
                // The value must be a bool; any other type under this key throws
                // InvalidCastException on the unboxing cast.
                var isUnSeeZero = (bool)(parameter as Dictionary<string, object>)[code];
                m_isUnSeeZero = isUnSeeZero;
            }           

        }

        /// <summary>
        /// 生成报表列
        /// </summary>
        protected void SetDataTableColumns()
        {
            // These column names are the keys every row writer below assigns, so renaming one here
            // requires changing each row assignment in this class.
            AddColumn("TYPE", typeof(string));
            AddColumn("CODE", typeof(string));
            AddColumn("ITEM_CODE", typeof(string));
            AddColumn("ITEM_NAME", typeof(string), "子目名称（清单含工作内容）");//这种方式加列有自动换行，相对于GP报表bug更小，尽量减少修改GP报表的bug点
            AddColumn("CHARACTER_ITEM", typeof(string));
            AddColumn("UNIT", typeof(string));
            AddColumn("AMOUNT", typeof(decimal));
            AddColumn("INTEGRATED_UNIT_PRICE", typeof(decimal));
            AddColumn("TOTAL_PRICE", typeof(decimal));
            AddColumn("COMMENTS", typeof(string));
            AddColumn("ITEM_NAME_ORIGINAL", typeof(string), "子目名称");//原名称（其他费用只显示费用名称下面原名称原名称没有改变）
            AddColumn("SPEC_TYPE", typeof(string), "专业");
            AddColumn("Tender_Remark", typeof(string), "清单内备注");
            AddColumn(ITEM_STATUS_CODE, typeof(string), "费用编码");
        }

        /// <summary>
        /// Writes one numbered row per bill, item bill or qualifying single fee, starting at order
        /// and incrementing per written row. For example, order 1 with two bills and one skipped
        /// single fee gives CODE "1" and "2". Other types are ignored. Returns the total of the
        /// written rows and appends a subtotal pair only if at least one row was written.
        /// </summary>
        protected decimal SetDataTableDataRows(List<QuantityBaseEntity> list, int order, string specialType = "")
        {
            int iOldRowCount = ReportDataTable.Rows.Count;
            decimal dTotal = 0;

            foreach (QuantityBaseEntity item in list)
            {
                if (item.TypeID == QuantityType.BILL || item.TypeID == QuantityType.ITEMBILL)
                {
                    BillEntity bill = item as BillEntity;
                    DataRow row = ReportDataTable.NewRow();
                    row["CODE"] = order.ToString();
                    // A non-blank specialType labels every row; otherwise the label is derived per
                    // item.
                    row["SPEC_TYPE"] = (specialType.IsNotBlank() ? specialType : "");
                    if (specialType.IsBlank())
                    {
                        row["SPEC_TYPE"] = GetSpeicialName(item);
                    }
                    // The bill overload fills the remaining cells and returns its price, which is
                    // 0 when no fee table could be calculated.
                    dTotal += SetDataTableDataRows(bill, row);
                    ReportDataTable.Rows.Add(row);
                    order++;
                }
                else if (item.TypeID == QuantityType.SINGLEFEE)
                {

                    // A single fee counts only when it sits directly under a combination, has a
                    // last catalog parent, and that catalog is not BACKOUT.
                    if (item.Parent == null || item.Parent.TypeID != QuantityType.COMBINATION)
                        continue;
                    SingleFeeEntity singleFee = item as SingleFeeEntity;
                    var lastCatalog = singleFee.GetLastCatalogParent();

                    if (lastCatalog == null)
                        continue;
                    if (lastCatalog.SpecialityType == SpecialityType.BACKOUT)//如果为拆除费单价则不输出
                        continue;

                    DataRow row = ReportDataTable.NewRow();
                    row["SPEC_TYPE"] = (specialType.IsNotBlank() ? specialType : "");
                    if (specialType.IsBlank())
                    {
                        row["SPEC_TYPE"] = GetSpeicialName(item);
                    }
                    row["TYPE"] = singleFee.TypeID.ToString();
                    row["CODE"] = order.ToString();
                    row["ITEM_CODE"] = singleFee.Code;
                    row["ITEM_NAME"] = singleFee.Name;
                    row["ITEM_NAME_ORIGINAL"] = singleFee.Name;
                    row["UNIT"] = singleFee.Unit;
                    row["AMOUNT"] = singleFee.Amount;
                    row["INTEGRATED_UNIT_PRICE"] = singleFee.SingleFee;
                    row["TOTAL_PRICE"] = singleFee.TotalSingleFee;
                    // Summed from TotalSingleFee, the same value shown in TOTAL_PRICE.
                    dTotal += singleFee.TotalSingleFee;
                    row["COMMENTS"] = singleFee.Remark;

                    // The fee code is copied only when the last catalog parent is a CatalogEntity;
                    // otherwise that cell stays empty.
                    if (lastCatalog is CatalogEntity)
                    {
                        //费用编码
                        row[ITEM_STATUS_CODE] = (lastCatalog as CatalogEntity).ItemStatusCode;
                    }

                    ReportDataTable.Rows.Add(row);
                    order++;
                }
            }

            //添加小计行
            AddSubTotalRow(iOldRowCount, dTotal);

            return dTotal;
        }



        /// <summary>
        /// Checks run in order. An item with no last catalog parent returns "" even if it is an
        /// item bill, and an item bill with a catalog returns "其他" whatever that catalog's
        /// speciality. Unlisted specialities return "".
        /// </summary>
        protected string GetSpeicialName(QuantityBaseEntity entity)
        {
            var catalog = entity.GetLastCatalogParent();
            if (catalog == null)
            {
                return "";
            }

            if (entity.TypeID == QuantityType.ITEMBILL)
            {
                return "其他";
            }

            if (catalog.SpecialityType == SpecialityType.BUILD)
            {
                return "建筑";
            }

            if (catalog.SpecialityType == SpecialityType.BACKOUT)
            {
                return "拆除";
            }

            if (catalog.SpecialityType == SpecialityType.INSTALL)
            {
                return "安装";
            }

            return "";


        }

        /// <summary>
        /// Writes child rows under a combination header with hierarchical codes; code "2" with
        /// three kept children gives "2.1", "2.2" and "2.3". Only BILL is handled here, not
        /// ITEMBILL. No subtotal row is added, because the caller adds one for all combinations.
        /// </summary>
        protected decimal SetDataTableDataRows(List<QuantityBaseEntity> list, string code)
        {
            int iNumber = 1;
            decimal dTotal = 0;

            foreach (QuantityBaseEntity item in list)
            {
                if (item.TypeID == QuantityType.BILL)
                {
                    BillEntity bill = item as BillEntity;
                    DataRow row = ReportDataTable.NewRow();
                    row["CODE"] = code + "." + iNumber.ToString();

                    dTotal += SetDataTableDataRows(bill, row);
                    // Set after the bill overload runs, since that overload leaves SPEC_TYPE
                    // untouched.
                    row["SPEC_TYPE"] = GetSpeicialName(item);
                    ReportDataTable.Rows.Add(row);
                    iNumber++;
                }
                else if (item.TypeID == QuantityType.SINGLEFEE)
                {
                    // Same exclusions as the numbered overload: the parent must be a combination,
                    // and the last catalog must exist and not be BACKOUT.
                    SingleFeeEntity singleFee = item as SingleFeeEntity;
                    if (item.Parent == null || item.Parent.TypeID != QuantityType.COMBINATION)
                        continue;
                    if ((item as SingleFeeEntity).GetLastCatalogParent() == null)
                        continue;
                    if ((item as SingleFeeEntity).GetLastCatalogParent().SpecialityType == SpecialityType.BACKOUT)//如果为拆除费单价则不输出
                        continue;

                    DataRow row = ReportDataTable.NewRow();
                    row["TYPE"] = singleFee.TypeID.ToString();
                    row["SPEC_TYPE"] = GetSpeicialName(item);
                    row["CODE"] = code + "." + iNumber.ToString();
                    row["ITEM_CODE"] = singleFee.Code;
                    row["ITEM_NAME"] = singleFee.Name;
                    row["ITEM_NAME_ORIGINAL"] = singleFee.Name;
                    row["UNIT"] = singleFee.Unit;
                    row["AMOUNT"] = singleFee.Amount;
                    row["INTEGRATED_UNIT_PRICE"] = singleFee.SingleFee;
                    row["TOTAL_PRICE"] = singleFee.TotalSingleFee;
                    row["COMMENTS"] = singleFee.Remark;
                    dTotal += singleFee.TotalSingleFee;
                    ReportDataTable.Rows.Add(row);
                    iNumber++;
                }
            }
            return dTotal;
        }

        /// <summary>
        /// Fills the bill-specific cells of a row the caller created and returns the bill's total
        /// price; the caller sets CODE and SPEC_TYPE and adds the row.
        /// </summary>
        protected decimal SetDataTableDataRows(BillEntity bill, DataRow row)
        {
            row["TYPE"] = bill.TypeID.ToString();

            //2017.7 重构新增
            if (bill.GetLastCatalogParent() != null && bill.GetLastCatalogParent().SpecialityType == SpecialityType.BACKOUT)
            {
                // Backout bills show their rate after the code, so code "010101" with BackoutRate
                // 30 gives "010101(拆 30%)". The cast to double drops the trailing zeros a decimal
                // such as 30.00 would print.
                row["ITEM_CODE"] = bill.Code + "(拆 " + ((double)(bill.GetLastCatalogParent() as CatalogEntity).BackoutRate).ToString() + "%)";
            }
            else
            {
                row["ITEM_CODE"] = bill.Code;
            }

            //清单名称，清单下的工作内容
            string billName = bill.Name;

            row["ITEM_NAME_ORIGINAL"] = bill.Name;

            // Work contents are appended each on a new line with a 1-based index; name "Wall" with
            // contents A and B becomes "Wall", "1.A" and "2.B" on three lines. ITEM_NAME_ORIGINAL
            // keeps the bare name.
            for (int i = 0; i < bill.WorkContentList.Count; i++)
            {
                BillWorkContentEntity workContent = bill.WorkContentList[i];

                billName += System.Environment.NewLine;//换行

                billName = billName + (i + 1).ToString() + "." + workContent.Name;

            }
            row["ITEM_NAME"] = billName;

            //清单的项目特征文本
            string characterItemText = string.Empty;
            // Character items are joined by newlines with no trailing break. An empty value prints
            // only the numbered name; otherwise the text reads "1.Name:Value".
            for (int i = 0; i < bill.CharacterItemList.Count; i++)
            {
                BillCharacterItemEntity characterItem = bill.CharacterItemList[i];
                if (i != 0)
                {
                    characterItemText = characterItemText + System.Environment.NewLine;//换行
                }

                if (characterItem.CharacterValue == "")
                {
                    characterItemText = characterItemText + (i + 1).ToString() + "." + characterItem.CharacterName;
                }
                else
                {
                    characterItemText = characterItemText + (i + 1).ToString() + "." + characterItem.CharacterName + ":" + characterItem.CharacterValue;
                }

            }

            row["CHARACTER_ITEM"] = characterItemText;
            row["UNIT"] = bill.Unit;
            row["AMOUNT"] = bill.Amount;
            row["COMMENTS"] = bill.Remark;

            //2017.7 重构新增
            //费用编码
            var lastCatalog = bill.GetLastCatalogParent();
            if (lastCatalog != null && lastCatalog is CatalogEntity)
            {
                row[ITEM_STATUS_CODE] = (lastCatalog as CatalogEntity).ItemStatusCode;
            }

            decimal totalPrice = 0;
            // Item bills and settlement-locked bills use their stored comprehensive unit and total
            // prices without recalculation.
            if (bill.TypeID == QuantityType.ITEMBILL || bill.IsSettlementLock)
            {
                //其他项目清单和变更前的清单取原综合总价
                row["INTEGRATED_UNIT_PRICE"] = bill.ComprehensiveUnitPrice;
                row["TOTAL_PRICE"] = bill.ComprehensivePrice;
                totalPrice += bill.ComprehensivePrice;
            }
            else
            {
                //2017.7 重构新增
                CollectFeeEntity subCollectFeeTableRootNode = null;
                // Bill analysis uses the plain fee table. Tender analysis tries the tender table
                // and falls back to the plain one when it returns null.
                if(m_analysisType == AnalysisType.BILL_ANALYSIS)
                {
                    subCollectFeeTableRootNode = m_calculater.CalculateFeeTable(bill);
                }
                else
                {
                    subCollectFeeTableRootNode = m_calculater.CalculateTenderFeeTable(bill);
                    if(subCollectFeeTableRootNode == null)
                    {
                        subCollectFeeTableRootNode = m_calculater.CalculateFeeTable(bill);
                    }
                }

                // If every calculation yields null, both price cells stay empty and the bill
                // contributes 0 to every total.
                if (subCollectFeeTableRootNode != null)
                {
                    var collectFeeTableRowList = subCollectFeeTableRootNode.GetEnumerator();
                    // The total is the sum of Totalprice over every node in the tree named "合计",
                    // and the unit price divides it by the amount; a total of 1200 on an amount of
                    // 4 gives 300.
                    totalPrice = collectFeeTableRowList.Where(p => p.Name == "合计").Sum(p => p.Totalprice);
                    row["INTEGRATED_UNIT_PRICE"] = totalPrice / bill.Amount;
                    row["TOTAL_PRICE"] = totalPrice;
                }

            }
            return totalPrice;
        }
        /// <summary>
        /// Writes one header row per combination, numbered 1, 2 and so on, then its filtered
        /// children beneath it as "1.1", "1.2". The header is added to the table before the
        /// children, and its price cells are filled after they are summed. One subtotal pair closes
        /// the whole list.
        /// </summary>
        protected decimal SetDataTableDataRows(List<CombinationEntity> list, SpecialityType specialityType = SpecialityType.UNKNOW_TYPE)
        {
            #region 2017.7 重构新增

            decimal totalPrice = 0;
            int iNumber = 1;
            int iOldRowCount = ReportDataTable.Rows.Count;
            foreach (var item in list)
            {
                DataRow row = ReportDataTable.NewRow();
                row["CODE"] = iNumber.ToString();

                // A non-blank OrderID marks a tender combination: the marker text is stripped from
                // the code and written to Tender_Remark instead.
                if(item.OrderID.IsNotBlank())
                {
                    row["ITEM_CODE"] = item.Code.Replace("投标清单部分", "");
                    string tenderRemark = "投标清单部分";//虽然现在没有在CommponReport显示对应的添加条件，但加上不妨碍。
                    row["Tender_Remark"] = tenderRemark;
                }
                else
                {
                    row["ITEM_CODE"] = item.Code;
                }

                row["ITEM_NAME"] = item.Name;
                row["ITEM_NAME_ORIGINAL"] = item.Name;
                row["UNIT"] = item.Unit;
                row["AMOUNT"] = item.Amount;
                row["COMMENTS"] = item.Remark;
                ReportDataTable.Rows.Add(row);
                decimal subTotal = 0;

                //2017.7 bug修改，空专业类别修改为NONE
                List<QuantityBaseEntity> billList = new List<QuantityBaseEntity>();
                // Children are kept if their amount is nonzero and, when a speciality is given,
                // their last catalog parent matches it; the fund and remark filters then apply.
                if (specialityType == SpecialityType.UNKNOW_TYPE)
                {
                    billList = item.Children.ToList().FindAll(p => p.Amount != 0);
                }
                else
                {
                    billList = item.Children.ToList().FindAll(p => p.Amount != 0 && p.GetLastCatalogParent() != null && p.GetLastCatalogParent().SpecialityType == specialityType);
                }

                if (m_isUnSeeZero)
                {
                    billList = billList.FindAll(p => CheckQuantityHasFund(p));
                }

                billList = billList.FindAll(p => CheckRemark(p.Remark, RemarkConditions, ReverseMark));


                subTotal += SetDataTableDataRows(billList, iNumber.ToString());

                // The header unit price is the children's subtotal divided by the combination
                // amount, so 5000 over 2 gives 2500. The callers here pass lists from
                // GetCombinationList, which already dropped zero amounts.
                row["INTEGRATED_UNIT_PRICE"] = subTotal / item.Amount;
                row["TOTAL_PRICE"] = subTotal;
                totalPrice += subTotal;
                iNumber++;

            }

            AddSubTotalRow(iOldRowCount, totalPrice);

            return totalPrice;

            #endregion
        }
        /// <summary>
        /// 添加清单备注（通过备注名设计及清单）
        /// </summary>
        /// <param name="iNumber"></param>
        /// <param name="strName"></param>
        protected void AddRemarkRow(int iNumber, string strName, bool isSubtotal = false)
        {
            // Index 0 maps to an empty code and 1 to 10 map to Chinese numerals. iNumber must stay
            // within 0 to 10, or the lookup throws IndexOutOfRangeException.
            string strNumber = ",一,二,三,四,五,六,七,八,九,十";
            string[] strArray = strNumber.Split(',');
            DataRow row = ReportDataTable.NewRow();
            if (isSubtotal)
            {
                // Subsection headers are wrapped in parentheses, so 2 gives "(二)".
                row["CODE"] = "(" + strArray[iNumber] + ")";
            }
            else
            {
                row["CODE"] = strArray[iNumber];
            }

            row["ITEM_NAME"] = strName;
            row["ITEM_NAME_ORIGINAL"] = strName;
            ReportDataTable.Rows.Add(row);
        }
        /// <summary>
        /// 添加清单小计
        /// </summary>
        /// <param name="iOldRowCount">老行数</param>
        /// <param name="dSubTotal">小计</param>
        private void AddSubTotalRow(int iOldRowCount, decimal dSubTotal)
        {
            // Compares against the row count captured before the section was written, so a section
            // that wrote nothing gets no subtotal. Otherwise a "小计" row and a blank spacer row
            // follow.
            if (ReportDataTable.Rows.Count > iOldRowCount)
            {
                DataRow row = ReportDataTable.NewRow();
                row["ITEM_NAME"] = row["ITEM_NAME_ORIGINAL"] = "小计";
                row["TOTAL_PRICE"] = dSubTotal;
                ReportDataTable.Rows.Add(row);

                row = ReportDataTable.NewRow();
                // The spacer holds a single space in the name columns and no amounts.
                row["ITEM_NAME"] = row["ITEM_NAME_ORIGINAL"] = " ";
                ReportDataTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// 添加小计
        /// </summary>
        /// <param name="strTotalName">小计名</param>
        /// <param name="dSubTotal">小计金额</param>
        private void AddSubTotalRow(string strTotalName, decimal dSubTotal)
        {
            // Always writes the named total and a spacer, with no check for rows written.
            DataRow row = ReportDataTable.NewRow();
            row["ITEM_NAME"] = row["ITEM_NAME_ORIGINAL"] = strTotalName;
            row["TOTAL_PRICE"] = dSubTotal;
            ReportDataTable.Rows.Add(row);

            row = ReportDataTable.NewRow();
            row["ITEM_NAME"] = row["ITEM_NAME_ORIGINAL"] = " ";
            ReportDataTable.Rows.Add(row);
        }
        /// <summary>
        /// Same as AddSubTotalRow but without the trailing spacer row.
        /// </summary>
        private void AddTotalRow(string strTotalName, decimal dTotal)
        {
            DataRow row = ReportDataTable.NewRow();
            row["ITEM_NAME"] = row["ITEM_NAME_ORIGINAL"] = strTotalName;
            row["TOTAL_PRICE"] = dTotal;
            ReportDataTable.Rows.Add(row);
        }
        /// <summary>
        /// 分析标准模式
        /// </summary>
        /// <param name="projectEntity">项目Entity</param>
        /// <param name="iNumber">编号</param>
        /// <param name="dSumTotal">总计</param>
        private void AnalysisStandardMode(ProjectEntity projectEntity, ref int iNumber, ref decimal dSumTotal)
        {
            // In split mode, each speciality gets its own block with up to two subsections and a
            // closing total. In unsplit mode there are just two top-level sections.
            if (m_isSplitStandard)//拆分标准工程量清单
            {
                List<SpecialityType> specialityTypes = new List<SpecialityType>() { SpecialityType.BUILD, SpecialityType.INSTALL, SpecialityType.BACKOUT };
                string[] specNames = "建筑|安装|拆除".Split('|');

                switch (ShowSpecialityType)
                {
                    case SpecialityType.BUILD:
                        specialityTypes.Clear();
                        specialityTypes.Add(SpecialityType.BUILD);
                        specNames = "建筑".Split('|');
                        break;
                    case SpecialityType.INSTALL:
                        specialityTypes.Clear();
                        specialityTypes.Add(SpecialityType.INSTALL);
                        specNames = "安装".Split('|');
                        break;
                }


                bool isAdd = false;
                // With several specialities, each block gets a top-level header and parenthesized
                // subsection codes. With one speciality, subsections use plain numerals and no
                // block header is written.
                if (specialityTypes.Count > 1)
                {
                    isAdd = true;
                }

                for(int i=0;i<specialityTypes.Count;i++)
                {

                    #region 2017.7 重构新增

                    var Catalogs = this.GetCombinationList(projectEntity, specialityTypes[i]);//返回组合所有
                    // A combination stays if any of its children passes the remark check; the
                    // children are checked again one by one when rows are written.
                    Catalogs = Catalogs.FindAll(p => p.Children.Count(p1 => CheckRemark(p1.Remark, RemarkConditions, ReverseMark)) > 0);


                    var Bills = this.GetBillList(projectEntity, specialityTypes[i]);//同样返回所有工程量清单
                    Bills = Bills.FindAll(p => CheckRemark(p.Remark, RemarkConditions, ReverseMark));

                    // The block header appears only when the speciality has something to show, so
                    // empty specialities take no number.
                    if (isAdd == true && (Catalogs != null && Catalogs.Count > 0 || Bills != null && Bills.Count > 0))
                    {
                        iNumber++;
                        AddRemarkRow(iNumber, specNames[i] + "工程");
                    }
                    // j numbers subsections within the block and restarts at zero for each
                    // speciality.
                    int j = 0;
                    decimal dSubTotal = 0;

                    if (Catalogs != null && Catalogs.Count > 0)
                    {
                        j++;
                        AddRemarkRow(j, "标准设计及清单", isAdd);
                        decimal dTotal = SetDataTableDataRows(Catalogs, specialityTypes[i]);
                        dSubTotal += dTotal;
                        dSumTotal += dTotal;

                    }
                    if (Bills != null && Bills.Count > 0)
                    {
                        j++;
                        AddRemarkRow(j, "其他工程量清单", isAdd);
                        decimal dTotal = SetDataTableDataRows(Bills, 1);
                        dSubTotal += dTotal;
                        dSumTotal += dTotal;

                    }
                    // Nothing closes the block when both subsections were empty. Otherwise several
                    // specialities end with "合计" and no spacer, and a single one ends with a row
                    // such as "建筑小计" plus a spacer.
                    if (j != 0)
                    {
                        if (isAdd)
                        {
                            AddTotalRow("合计", dSubTotal);
                        }
                        else
                        {
                            AddSubTotalRow(specNames[i] + "小计", dSubTotal);
                        }
                    }

                    #endregion

                }
            }
            else//标准工程量清单不拆分，以工程为单位
            {
                // Unsplit mode takes every speciality at once and does not apply RemarkConditions
                // to these lists, though combination children still pass through CheckRemark when
                // written.
                var Catalogs = this.GetCombinationList(projectEntity, SpecialityType.UNKNOW_TYPE);
                var Bills = this.GetBillList(projectEntity, SpecialityType.UNKNOW_TYPE);

                if (Catalogs != null && Catalogs.Count > 0)
                {
                    iNumber++;
                    AddRemarkRow(iNumber, "标准设计及清单");
                    dSumTotal += SetDataTableDataRows(Catalogs, SpecialityType.UNKNOW_TYPE);
                }
                if (Bills != null && Bills.Count > 0)
                {
                    iNumber++;
                    AddRemarkRow(iNumber, "其他工程量清单");
                    dSumTotal += this.SetDataTableDataRows(Bills, 1);
                }
            }

        }




        /// <summary>
        /// 重构新增：2017.7
        /// </summary>
        /// <param name="catalog"></param>
        /// <param name="specialityType"></param>
        /// <param name="isRushRepair"></param>
        /// <returns></returns>
        protected override List<QuantityBaseEntity> GetAllBillAndSingleFee(QuantityBaseEntity catalog, SpecialityType specialityType = SpecialityType.UNKNOW_TYPE	, bool isRushRepair = false)
        {
            // Adds the zero-fund filter on top of the base selection when m_isUnSeeZero is set;
            // every GetAllBillAndSingleFee call in this class goes through here.
            var Bills = base.GetAllBillAndSingleFee(catalog, specialityType, isRushRepair);

            if (m_isUnSeeZero)
            {
                Bills = Bills.FindAll(p => CheckQuantityHasFund(p));
            }

            return Bills;
        }

        protected override List<QuantityBaseEntity> GetAllCombination(QuantityBaseEntity catalog, bool isRushRepair = false, SpecialityType specialityType = SpecialityType.UNKNOW_TYPE)
        {
            // Applies the same zero-fund filter to the base combination selection.
            var Combinationes = base.GetAllCombination(catalog, isRushRepair, specialityType);
            if (m_isUnSeeZero)
            {
                Combinationes = Combinationes.FindAll(p => CheckQuantityHasFund(p));
            }

            return Combinationes;
        }

    }
}
