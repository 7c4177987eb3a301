/*
 * Builds a cost report as a DataTable made of numbered section titles, detail rows, subtotals and
 * a closing 合计 row. BuildReportDataTable loads rate adjustments from the project and creates the
 * columns. AnalysisStandardMode then walks the pipe-separated section names in Subses in order.
 * Test and live-work sections list combinations and bills with their child resources through the
 * SetDataTableDataRows overloads, and each row is valued by comprehensive price. Labor, material
 * and machine sections sum ration resources grouped by code, name, unit and adjusted price, while
 * the other sections group material or equipment items by provider and market price. Each
 * section's returned amount goes into a grand total passed by reference, and the title counter
 * iNumber is shared the same way.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using Model.ProjectModel;
using Base.BaseData;
using Base.BaseSetting;
using Base.BaseInterface;
using Business.CalculateFeeTable;

using Plugin.TypicalCostPlugin;
namespace Model.ProjectReportModel.BillProjectReport
{
    /// <summary>
    /// 建安费工程造价计算表(人材机三级表)
    /// </summary>
    public class IpdProjectBillLSMReportEntity : ProjectReportBaseEntity
    {
        /// <summary>
        /// 专业分析类型
        /// </summary>
        public DefineEnum.SpecialityType ShowSpecialityType = DefineEnum.SpecialityType.ALL;

        /// <summary>
        /// 工程类别系数
        /// </summary>
        public List<RateAdjustEntity> RateAdjustItemList = null;

        /// <summary>
        /// 试验部分，带电部分
        /// </summary>
        public string Subses = "";

        /// <summary>
        /// Percentages added to labor market prices in GetDiffRate, the build value for 建筑 and the
        /// install value otherwise. BuildReportDataTable overwrites both from the project on every
        /// build.
        /// </summary>
        public decimal LaborBuildAdjust = 0;
        public decimal LaborInstallAdjust = 0;

        /// <summary>
        /// 备注识别条件
        /// </summary>
        public List<string> RemarkConditions = new List<string>();

        /// <summary>
        /// 是否取反
        /// </summary>
        public bool ReverseMark = false;

        //重载父类中的函数
        public override void BuildReportDataTable(ProjectEntity projectEntity)
        {
            // These fields must be set before AnalysisStandardMode runs, because GetDiffRate reads
            // them. A null RateAdjustItemList makes every labor, material or machine section
            // return nothing.
            RateAdjustItemList = projectEntity.RateAdjustType.RateAdjustItemList;
            LaborBuildAdjust = projectEntity.RateAdjustType.BuildLabor;
            LaborInstallAdjust = projectEntity.RateAdjustType.InstallLabor;
            // Counts the title rows written so far. Each section that has data increments it
            // before AddRemarkRow, so titles are numbered 一, 二, 三 in output order, and sections
            // without data leave no gap.
            int iNumber = 0;

            //得到一个空的DataTable
            ReportDataTable = new DataTable(Code);
            //添加DataColum
            SetDataTableColumns();

            // Receives each section's returned amount. Material and equipment sections return only
            // their non-甲供 totals, so a 甲供 list is printed but is not part of this sum.
            decimal dSumTotal = 0;

            //特殊的分析方法
            AnalysisStandardMode(projectEntity, ref iNumber, ref dSumTotal);

            //合计
            if (ReportDataTable.Rows.Count > 0)
            {
                // The grand total row is written only when at least one section added rows, so a
                // project with no matching data yields a table with columns and no rows.
                DataRow drRow = ReportDataTable.NewRow();
                drRow["ITEM_NAME"] = "合计";
                drRow["ITEM_NAME_ORIGINAL"] = "合计";
                drRow["TOTAL_PRICE"] = dSumTotal;
                ReportDataTable.Rows.Add(drRow);
            }            
        }

        /// <summary>
        /// 获取组合项目列表
        /// </summary>
        /// <param name="project"></param>
        /// <param name="specialityType"></param>
        /// <returns></returns>
        public virtual List<CombinationEntity> GetCombinationList(ProjectEntity project, DefineEnum.SpecialityType specialityType = DefineEnum.SpecialityType.ALL)
        {
            // Index 0 of CombinationQuantityTable holds the combinations and index 1 holds the
            // bills; both catalogs must exist.
            var combinationCatalog = project.CombinationQuantityTable.Children[0];
            // Keeps only entries that are CombinationEntity, and of those only the ones with a
            // nonzero Amount. This matters later, because the combination unit price divides by
            // Amount.
            var combinationlist = combinationCatalog.Children.FindAll(p => p is CombinationEntity).Select(p => p as CombinationEntity).ToList().FindAll(p => p.Amount != 0);

            if (specialityType != DefineEnum.SpecialityType.ALL)
            {
                // A combination is kept when at least one child's last catalog parent has the
                // requested speciality. Children without a catalog parent never count.
                return combinationlist.FindAll(p => p.Children.Count(p1 => p1.GetLastCatalogParent() != null && p1.GetLastCatalogParent().SpecialityType == specialityType) > 0);
            }

            return combinationlist;
        }


        /// <summary>
        /// 获取清单列表
        /// </summary>
        /// <param name="project"></param>
        /// <param name="specialityType"></param>
        /// <returns></returns>
        public virtual List<QuantityBaseEntity> GetBillList(ProjectEntity project, DefineEnum.SpecialityType specialityType = DefineEnum.SpecialityType.ALL)
        {
            // Unlike the combination list, entries of every type are taken here. Only a nonzero
            // Amount is required.
            var combinationCatalog = project.CombinationQuantityTable.Children[1];
            var billList = combinationCatalog.Children.ToList().FindAll(p => p.Amount != 0);

            if (specialityType != DefineEnum.SpecialityType.ALL)
            {
                // A bill without a catalog parent is dropped whenever a speciality is requested.
                // It is kept only under ALL.
                return billList.FindAll(p => p.GetLastCatalogParent() != null && p.GetLastCatalogParent().SpecialityType == specialityType);
            }

            return billList;
        }

        /// <summary>
        /// Both lists are read without a speciality filter, so a report restricted by
        /// ShowSpecialityType can still count as non-empty.
        /// </summary>
        public override bool IsEmpty(ProjectEntity projectEntity)
        {
            List<QuantityBaseEntity> tempList = new List<QuantityBaseEntity>();
            tempList.AddRange(GetCombinationList(projectEntity));
            tempList.AddRange(GetBillList(projectEntity));
            // The report counts as non-empty if combinations, bills or single fees exist, even
            // when the section filters later leave nothing to print.
            tempList.AddRange(GetAllBillAndSingleFee(projectEntity.ItemBillTable));

            //读取组合合价表
            if (tempList != null && tempList.Count > 0)
            {
                return false;
            }

            return true;
        }

        //添加各栏的名称
        protected void SetDataTableColumns()
        {
            // Columns are added in display order. Later code writes to them by name, so renaming
            // one means changing every row writer as well.
            AddColumn("TYPE", typeof(string));
            AddColumn("CODE", typeof(string));
            AddColumn("ITEM_CODE", typeof(string));
            AddColumn("ITEM_NAME", typeof(string), "子目名称（清单含工作内容）");
            AddColumn("CHARACTER_ITEM", typeof(string));
            AddColumn("UNIT", typeof(string));
            AddColumn("AMOUNT", typeof(decimal));
            AddColumn("INTEGRATED_UNIT_PRICE", typeof(decimal));
            AddColumn("TOTAL_PRICE", typeof(decimal));
            AddColumn("COMMENTS", typeof(string));

            // ITEM_NAME carries the bill name followed by its numbered work content, while
            // ITEM_NAME_ORIGINAL always holds the plain name.
            AddColumn("ITEM_NAME_ORIGINAL", typeof(string), "子目名称");
            AddColumn("SPEC_TYPE", typeof(string), "专业");
            // The column name comes from the inherited ITEM_STATUS_CODE constant. It is filled
            // from the bill's catalog in the bill row writer.
            AddColumn(ITEM_STATUS_CODE, typeof(string), "费用编码");
            AddColumn("Provider", typeof(string), "供应方");
        }

        //添加明细数据
        protected decimal SetDataTableDataRows(List<QuantityBaseEntity> list, int order, string specialType = "", DefineEnum.LsmType lsmType = DefineEnum.LsmType.UNKNOW_TYPE)
        {// 定额子目
            // Only bill rows add to the returned sum; their child resource rows carry quantities
            // but no price. The order parameter is a copy, so numbering advanced here does not
            // reach the caller.
            decimal sumTotal = 0;
            foreach (QuantityBaseEntity entity in list)
            {
                // The remark check runs before the type check, so any entry failing it is skipped
                // whatever its type. Non-bill entries that pass are also skipped without using a
                // number.
                if (!CheckRemark(entity.Remark, RemarkConditions, ReverseMark)) continue;
                //判断节点类型是否为清单
                if (entity.TypeID == DefineEnum.QuantityType.BILL)
                {
                    #region //判断当前节点的类型是否是清单
                    BillEntity bill = (entity as BillEntity);

                    DataRow row = ReportDataTable.NewRow();
                    // Top-level bills get a plain sequence number as CODE, e.g. 4 when three
                    // combinations came first.
                    row["CODE"] = order.ToString();

                    // An explicit specialType labels every row the same way. A blank one falls
                    // back to the name derived from each bill's catalog.
                    row["SPEC_TYPE"] = specialType.IsNotBlank() ? specialType : "";
                    if (specialType.IsBlank())
                    {
                        row["SPEC_TYPE"] = GetSpeicialName(entity);
                    }

                    // The bill's price fields are filled before the row is added, so the row
                    // enters the table complete and is followed by its child rows.
                    sumTotal += SetDataTableDataRows(bill, row, lsmType);

                    ReportDataTable.Rows.Add(row);
                    #endregion
                    if (bill.Children != null)
                    {
                        #region //判断当前节点的分支是否 是材料、设备
                        // Child rows leave CODE and the price columns empty, so in the table they
                        // read as the resource breakdown of the bill row above them.
                        foreach (QuantityBaseEntity child in bill.Children)
                        {
                            DataRow childRow = ReportDataTable.NewRow();
                            childRow["ITEM_CODE"] = child.Code;

                            string tempName = child.Name;
                            if (child.TypeID == DefineEnum.QuantityType.MATERIAL)
                            {
                                tempName = (child.Name + " " + (child as MaterialEntity).Specification).Trim();
                            }
                            else if (child.TypeID == DefineEnum.QuantityType.EQUIPMENT)
                            {
                                tempName = (child.Name + " " + (child as EquipmentEntity).Specification).Trim();
                            }

                            // Child rows show the plain name; tempName with the specification is
                            // built but never written to the row.
                            childRow["ITEM_NAME"] = child.Name;
                            childRow["ITEM_NAME_ORIGINAL"] = child.Name;

                            childRow["UNIT"] = child.Unit;
                            // The child amount is written as stored on the child. It is not
                            // multiplied by the bill amount.
                            childRow["AMOUNT"] = child.Amount;

                            ReportDataTable.Rows.Add(childRow);
                        }
                        #endregion
                    }
                    // order increases only for bills that pass the remark check, so filtered bills
                    // leave no gap in numbering.
                    order++;
                }
            }
            // The sum of the bill totals chosen by lsmType, e.g. labor fees plus labor tax
            // differences when lsmType is LABOR.
            return sumTotal;
        }

        protected string GetSpeicialName(QuantityBaseEntity entity)
        {
            // The catalog parent is checked first, so an ITEMBILL without a catalog parent gets ""
            // rather than 其他.
            var catalogItem = entity.GetLastCatalogParent();
            if (catalogItem == null)
            {
                return "";
            }

            // ITEMBILL entries are labelled 其他 whatever their catalog's speciality.
            if (entity.TypeID == DefineEnum.QuantityType.ITEMBILL)
            {
                return "其他";
            }

            if (catalogItem.SpecialityType == DefineEnum.SpecialityType.BUILD)
            {
                return "建筑";
            }
            else if (catalogItem.SpecialityType == DefineEnum.SpecialityType.BACKOUT)
            {
                return "拆除";
            }
            else if (catalogItem.SpecialityType == DefineEnum.SpecialityType.INSTALL)
            {
                return "安装";
            }

            // Specialities other than build, demolition and install get an empty label.
            return "";
        }

        //添加明细数据
        protected decimal SetDataTableDataRows(List<QuantityBaseEntity> list, string code, DefineEnum.LsmType lsmType)
        {// 定额子目
            // i starts at 1 on every call, so each combination numbers its bills afresh, e.g. 2.1,
            // 2.2 and then 3.1.
            int i = 1;
            decimal rowTotalPrice = 0;
            foreach (QuantityBaseEntity entity in list)
            {
                //判断节点类型是否为清单
                if (entity.TypeID == DefineEnum.QuantityType.BILL)
                {
                    // Here the type check comes first, so non-bill children are skipped before
                    // their remark is examined. Neither case advances i.
                    if (!CheckRemark(entity.Remark, RemarkConditions, ReverseMark)) continue;

                    #region //判断当前节点的类型是否是清单
                    BillEntity bill = (entity as BillEntity);

                    DataRow row = ReportDataTable.NewRow();
                    // Child bills are numbered under the parent's code, e.g. 3.1, 3.2; i increases
                    // only for bills that pass the remark check.
                    row["CODE"] = code + "." + i.ToString();
                    // The price fields are filled before the row is added. In this overload
                    // SPEC_TYPE always comes from the bill's own catalog.
                    rowTotalPrice += SetDataTableDataRows(bill, row, lsmType);
                    row["SPEC_TYPE"] = GetSpeicialName(entity);

                    ReportDataTable.Rows.Add(row);
                    #endregion
                    if (bill.Children != null)
                    {
                        #region //判断当前节点的分支是否 是材料、设备
                        foreach (QuantityBaseEntity child in bill.Children)
                        {
                            DataRow childRow = ReportDataTable.NewRow();
                            childRow["ITEM_CODE"] = child.Code;

                            string tempName = child.Name;
                            if (child.TypeID == DefineEnum.QuantityType.MATERIAL)
                            {
                                tempName = (child.Name + " " + (child as MaterialEntity).Specification).Trim();
                            }
                            else if (child.TypeID == DefineEnum.QuantityType.EQUIPMENT)
                            {
                                tempName = (child.Name + " " + (child as EquipmentEntity).Specification).Trim();
                            }

                            childRow["ITEM_NAME"] = child.Name;
                            childRow["ITEM_NAME_ORIGINAL"] = child.Name;

                            childRow["UNIT"] = child.Unit;
                            childRow["AMOUNT"] = child.Amount;

                            ReportDataTable.Rows.Add(childRow);
                        }
                        #endregion
                    }

                    i++;
                }
            }

            // Only the bill totals are summed. The caller uses this both as the combination's
            // total price and as its contribution to the section subtotal.
            return rowTotalPrice;
        }

        //添加明细数据
        protected decimal SetDataTableDataRows(BillEntity bill, DataRow row, DefineEnum.LsmType lsmType)
        {
            //类型
            row["TYPE"] = bill.TypeID.ToString();
            //给定额编码赋值
            if (bill.GetLastCatalogParent() != null && bill.GetLastCatalogParent().SpecialityType == DefineEnum.SpecialityType.BACKOUT)
            {
                // Demolition bills show the demolition rate next to the code, e.g. a code with
                // rate 30 becomes "code(拆 30%)".
                row["ITEM_CODE"] = bill.Code + "(拆 " + (bill.GetLastCatalogParent() as CatalogEntity).BackoutRate + "%)";
            }
            else
            {
                // Bills outside demolition catalogs, or with no catalog parent, show their code
                // unchanged.
                row["ITEM_CODE"] = bill.Code;
            }

            //给定额名称赋值
            string Code2 = bill.Name;
            // The plain name goes here before the work content is appended to the local string
            // used for ITEM_NAME.
            row["ITEM_NAME_ORIGINAL"] = bill.Name;
            // Work content items are numbered from 1, each on its own line below the bill name.
            for (int j = 0; j < bill.WorkContentList.Count; j++)
            {
                BillWorkContentEntity workCon = bill.WorkContentList[j];
                Code2 += "\r\n";
                Code2 += (j + 1) + "." + workCon.Name;
            }
            // For example, name A with work contents X and Y becomes "A\r\n1.X\r\n2.Y". A bill
            // without work content shows just its name.
            row["ITEM_NAME"] = Code2;

            string chraCont = string.Empty;
            for (int j = 0; j < bill.CharacterItemList.Count; j++)
            {
                BillCharacterItemEntity chraItem = bill.CharacterItemList[j];
                // A line break goes between items, not before the first; an item with an empty
                // value shows only its name.
                if (j != 0)
                {
                    chraCont += "\r\n";
                }
                if (chraItem.CharacterValue == "")
                {
                    chraCont += (j + 1) + "." + chraItem.CharacterName;
                }
                else
                {
                    chraCont += (j + 1) + "." + chraItem.CharacterName + ":" + chraItem.CharacterValue;
                }
            }
            // For example, items Size with an empty value and Color with value Red give
            // "1.Size\r\n2.Color:Red". No items gives an empty string.
            row["CHARACTER_ITEM"] = chraCont;

            //单位
            row["UNIT"] = bill.Unit;
            //工程量
            row["AMOUNT"] = bill.Amount;
            // The bill's remark is copied as-is. The same remark is what CheckRemark and the 试验
            // and 带电 filters test.
            row["COMMENTS"] = bill.Remark;

            //清单的父级为清单项
            var catalog = bill.GetLastCatalogParent();
            if (catalog != null && catalog as CatalogEntity != null)
            {
                // The status code is written only when the catalog parent is a CatalogEntity.
                // Otherwise the cell stays empty.
                row[ITEM_STATUS_CODE] = (catalog as CatalogEntity).ItemStatusCode;
            }

            // The value chosen below becomes both the row's total price and this method's return
            // value.
            decimal totalPrice = 0;

            //人工费列表
            switch (lsmType)
            {
                case DefineEnum.LsmType.LABOR:
                    // Labor uses the full labor fee plus its tax difference.
                    totalPrice = bill.LaborFee + bill.LaborDiffTaxFee;
                    break;
                case DefineEnum.LsmType.STURFF:
                    // Material uses the difference fees rather than the full material fee, unlike
                    // the labor and machine cases.
                    totalPrice = bill.StuffDiffFee + bill.StuffDiffTaxFee;
                    break;
                case DefineEnum.LsmType.MACHINE:
                    // Machine uses the full machine fee plus its tax difference.
                    totalPrice = bill.MachineFee + bill.MachineDiffTaxFee;
                    break;
                default:
                    // UNKNOW_TYPE, which the test and live-work sections pass, values the bill by
                    // its comprehensive price.
                    totalPrice = bill.ComprehensivePrice;
                    break;
            }

            //单价
            row["INTEGRATED_UNIT_PRICE"] = totalPrice / bill.Amount;
            //合价
            row["TOTAL_PRICE"] = totalPrice;

            // The unit price written above divides by bill.Amount, which the callers' filters keep
            // nonzero. For example, a total of 200 over an amount of 4 gives 50.
            return totalPrice;
        }

        //添加明细数据
        protected decimal SetDataTableDataRows(List<CombinationEntity> list, ref int iorder, DefineEnum.LsmType lsmType, string specialityName = "")
        {
            // Sums each combination's child bill totals. iorder is passed by reference, so the
            // caller continues numbering after the last combination.
            decimal totalCost = 0;
            foreach (CombinationEntity entity in list)
            {
                // The combination row is added before its bills so it appears above them. Its
                // prices are set afterwards through the same DataRow reference, which already
                // belongs to the table.
                DataRow row = ReportDataTable.NewRow();
                row["CODE"] = iorder.ToString();
                row["ITEM_CODE"] = entity.Code;
                row["ITEM_NAME"] = entity.Name;
                row["ITEM_NAME_ORIGINAL"] = entity.Name;
                row["UNIT"] = entity.Unit;
                row["AMOUNT"] = entity.Amount;
                row["COMMENTS"] = entity.Remark;
                ReportDataTable.Rows.Add(row);

                List<QuantityBaseEntity> billList = new List<QuantityBaseEntity>();

                #region
                // Children with zero amount are dropped in both branches. With a specific
                // speciality, children without a catalog parent are dropped too.
                if (ShowSpecialityType == DefineEnum.SpecialityType.ALL)
                {
                    billList = entity.Children.ToList().FindAll(p => p.Amount != 0);
                }
                else
                {
                    billList = entity.Children.ToList()
                        .FindAll(p => p.Amount != 0 && p.GetLastCatalogParent() != null
                            && p.GetLastCatalogParent().SpecialityType == ShowSpecialityType);
                }

                if (specialityName.IsNotBlank())
                {
                    // A child is kept only if its remark contains the section name, e.g. 试验.
                    billList = billList.FindAll(p => p.Remark.Contains(specialityName));
                }

                // The combination's number becomes the prefix for its bills' codes, e.g.
                // combination 2 yields 2.1, 2.2.
                decimal costItem = SetDataTableDataRows(billList, iorder.ToString(), lsmType);
                // The combination's unit price divides the child total by its amount;
                // GetCombinationList keeps only nonzero amounts.
                row["INTEGRATED_UNIT_PRICE"] = costItem / entity.Amount;
                row["TOTAL_PRICE"] = costItem;

                totalCost += costItem;
                // The number advances for every combination, including one whose children were all
                // filtered out. Such a combination still shows a row with total 0.
                iorder++;
                #endregion
            }

            return totalCost;

        }

        //添加分类标题行
        protected void AddRemarkRow(int iNumber, string strName, bool isSubtotal = false)
        {
            // Index 0 is empty so iNumber maps straight to its numeral; only 1 to 10 have names.
            string[] numberNames = ",一,二,三,四,五,六,七,八,九,十".Split(',');
            // The title row fills only CODE and the two name columns.
            DataRow row = ReportDataTable.NewRow();
            if (isSubtotal)
            {
                // The subtotal style wraps the numeral in parentheses, e.g. iNumber 3 gives "(三)".
                // The callers shown here use the plain style.
                row["CODE"] = "(" + numberNames[iNumber] + ")";
            }
            else
            {
                row["CODE"] = numberNames[iNumber];
            }
            row["ITEM_NAME"] = strName;
            row["ITEM_NAME_ORIGINAL"] = strName;
            ReportDataTable.Rows.Add(row);
        }

        //添加小计行
        private void AddSubTotalRow(int iOldRowCount, decimal dSubTotal)
        {
            // A subtotal row is added only if rows were appended since iOldRowCount was taken.
            if (ReportDataTable.Rows.Count > iOldRowCount)
            {
                // The subtotal row has no CODE, only the name and the total price.
                DataRow row = ReportDataTable.NewRow();
                row["ITEM_NAME"] = "小计";
                row["ITEM_NAME_ORIGINAL"] = "小计";
                row["TOTAL_PRICE"] = dSubTotal;
                ReportDataTable.Rows.Add(row);
            }
        }

        //添加合计行
        private void AddTotalRow(decimal dTotal)
        {
            DataRow row = ReportDataTable.NewRow();
            row["ITEM_NAME"] = "合计";
            row["ITEM_NAME_ORIGINAL"] = "合计";
            row["TOTAL_PRICE"] = dTotal;
            ReportDataTable.Rows.Add(row);
        }

        //添加小计行及空行
        private void AddSubTotalRow(string strTotalName, decimal dSubTotal)
        {
            // Unlike the count-based overload, this one always writes the named total row,
            // followed by a blank separator row.
            DataRow row = ReportDataTable.NewRow();
            row["ITEM_NAME"] = strTotalName;
            row["ITEM_NAME_ORIGINAL"] = strTotalName;
            row["TOTAL_PRICE"] = dSubTotal;
            ReportDataTable.Rows.Add(row);

            // The blank row holds a single space rather than an empty string so it stays visible
            // as a separator.
            row = ReportDataTable.NewRow();
            row["ITEM_NAME"] = " ";
            row["ITEM_NAME_ORIGINAL"] = " ";
            ReportDataTable.Rows.Add(row);
        }

        /// <summary>
        /// 特殊的分析方法
        /// </summary>
        /// <param name="projectEntity"></param>
        /// <param name="iNumber"></param>
        /// <param name="dSumTotal"></param>
        private void AnalysisStandardMode(ProjectEntity projectEntity, ref int iNumber, ref decimal dSumTotal)
        {//一级栏目
            //读取组合合价表
            List<CombinationEntity> combinationList = GetCombinationList(projectEntity);
            // GetCombinationList is called with ALL above, so the speciality filter is applied
            // here instead.
            if (ShowSpecialityType != DefineEnum.SpecialityType.ALL)
            {
                // Like GetCombinationList, this filter checks GetLastCatalogParent for null before
                // reading SpecialityType.
                combinationList = combinationList.FindAll(p => p.Children.Count(p1 => p1.GetLastCatalogParent() != null && p1.GetLastCatalogParent().SpecialityType == ShowSpecialityType) > 0);
            }

            // Bills are read unfiltered and then narrowed the same way as the combinations.
            List<QuantityBaseEntity> billList = GetBillList(projectEntity);
            if (ShowSpecialityType != DefineEnum.SpecialityType.ALL)
            {
                billList = billList.FindAll(p => p.GetLastCatalogParent() != null && p.GetLastCatalogParent().SpecialityType == ShowSpecialityType);
            }

            // These lists are used only by the test and live-work branches, and both of those
            // branches reassign them before use.
            List<CombinationEntity> tempCombinationList = combinationList;
            List<QuantityBaseEntity> tempBillList = billList;

            // Sections run in the order they appear in Subses; an empty Subses yields one blank
            // entry, which falls to the default branch and then to the material analysis.
            string[] subtitems = Subses.Split('|');

            // Taken once before any section, so it is not a per-section baseline.
            int startRowIndex = ReportDataTable.Rows.Count;

            //定额小计
            decimal ratioTotal = 0;
            //序号
            int iorder = 1;
            // A fresh catalog is built on each run, so bills from earlier builds do not accumulate
            // in it.
            var catalogItem = new CatalogEntity();
            // Bills whose catalog speciality equals ShowSpecialityType are gathered; with All,
            // bills of every speciality are gathered.
            var singleFeeList = projectEntity.GetAllBill(true)
                .FindAll(p => p.GetLastCatalogParent() != null && (ShowSpecialityType == DefineEnum.SpecialityType.ALL || p.GetLastCatalogParent().SpecialityType == ShowSpecialityType) && CheckRemark(p.Remark, RemarkConditions, ReverseMark));

            // Every bill that passes the speciality and remark checks is collected, whichever
            // section later reads it.
            for (int i = 0; i < singleFeeList.Count; i++)
            {
                // All matching bills go into one temporary catalog so the LSM and material
                // analyses can enumerate their rations and resources in one pass.
                catalogItem.Children.Add(singleFeeList[i]);
            }

            // Each entry is handled independently. A name repeated in Subses produces its section
            // twice.
            for (int i = 0; i < subtitems.Length; i++)
            {
                // These defaults apply to sections that set only one of the two types, e.g. 主材
                // keeps Labor as lsmType, which is unused on that path.
                DefineEnum.LsmType lsmType = DefineEnum.LsmType.LABOR;
                DefineEnum.QuantityType qtyType = DefineEnum.QuantityType.MATERIAL;
                string provider = "";
                // Names that match no case fall to the default branch and end in the material
                // analysis with MATERIAL and no provider filter.
                switch (subtitems[i])
                {
                    case "人工费列表":
                        lsmType = DefineEnum.LsmType.LABOR;
                        break;
                    case "材料列表（乙供部分）":
                        lsmType = DefineEnum.LsmType.STURFF;
                        break;
                    case "机械列表":
                        lsmType = DefineEnum.LsmType.MACHINE;
                        break;
                    case "主材列表（乙供部分）":
                        qtyType = DefineEnum.QuantityType.MATERIAL;
                        provider = "乙供";
                        break;
                    case "主材列表（甲供部分）":
                        provider = "甲供";
                        qtyType = DefineEnum.QuantityType.MATERIAL;
                        break;
                    case "设备列表":
                        qtyType = DefineEnum.QuantityType.EQUIPMENT;
                        break;
                    case "设备列表（乙供部分）":
                        provider = "乙供";
                        qtyType = DefineEnum.QuantityType.EQUIPMENT;
                        break;
                    case "试验部分":
                        // A combination qualifies when any of its children has 试验 in its remark.
                        // Bills are matched on their own remark.
                        tempCombinationList = combinationList.FindAll(p => p.Children.Count(p1 => p1.Remark.Contains("试验")) > 0);
                        tempBillList = billList.FindAll(p => p.Remark.Contains("试验"));
                        lsmType = DefineEnum.LsmType.UNKNOW_TYPE;
                        break;
                    case "带电部分":
                        tempCombinationList = combinationList.FindAll(p => p.Children.Count(p1 => p1.Remark.Contains("带电")) > 0);
                        tempBillList = billList.FindAll(p => p.Remark.Contains("带电"));
                        lsmType = DefineEnum.LsmType.UNKNOW_TYPE;
                        break;
                    default:
                        lsmType = DefineEnum.LsmType.UNKNOW_TYPE;
                        break;
                }

                // For test and live-work sections lsmType is None, so every row is valued by its
                // comprehensive price.
                if (subtitems[i] == "试验部分" || subtitems[i] == "带电部分")
                {
                    // A test or live-work section is written only if it found combinations or
                    // bills. Otherwise iNumber is left unchanged.
                    if ((tempCombinationList != null && tempCombinationList.Count > 0) || (tempBillList != null && tempBillList.Count > 0))
                    {
                        // Each section restarts its row numbering and subtotal, and takes the next
                        // title numeral.
                        iNumber++;
                        iorder = 1;
                        ratioTotal = 0;
                        AddRemarkRow(iNumber, subtitems[i] + "分析表");

                        // Combinations are filtered here by children whose remark contains 带电 or
                        // 试验; the bill list was already filtered in the switch, so an empty filter
                        // name is passed.
                        ratioTotal += SetDataTableDataRows(tempCombinationList, ref iorder, lsmType, (subtitems[i] == "带电部分" ? "带电" : "试验"));
                        // Numbering continues from iorder, so bill rows follow the combination
                        // rows without a gap.
                        ratioTotal += SetDataTableDataRows(tempBillList, iorder, "", lsmType);

                        //小计
                        AddSubTotalRow(startRowIndex, ratioTotal);
                        // The subtotal uses the row count from before all sections, and the title
                        // row has just been added, so this check always passes here.
                        dSumTotal += ratioTotal;
                    }
                }
                else if (subtitems[i] == "人工费列表" || subtitems[i] == "材料列表（乙供部分）" || subtitems[i] == "机械列表")
                {
                    // Labor, material and machine sections read the rations beneath the collected
                    // bills rather than the bills themselves.
                    dSumTotal += AnalysisLSM(catalogItem, lsmType, subtitems[i], ref iNumber);
                }
                else
                {
                    // Main material, equipment and unrecognised names all come here. The provider
                    // and quantity type were set in the switch, e.g. 主材列表（甲供部分） gives MATERIAL
                    // with 甲供.
                    dSumTotal += AnalysisMaterialEqument(catalogItem, qtyType, provider, subtitems[i], ref iNumber);
                }
            }

        }

        /// <summary>
        /// Lists one resource type summed across all rations under the catalog. It returns the
        /// section subtotal, or 0 with no rows written when there is nothing to list.
        /// </summary>
        private decimal AnalysisLSM(CatalogEntity catalog, DefineEnum.LsmType lsmType, string strName, ref int iNumber)
        {
            // Remembered so the subtotal row is written only if this method actually appended
            // rows.
            int iOldRowCount = ReportDataTable.Rows.Count;
            decimal dSubTotal = 0;

            //读取所有定额子目
            var rationList = catalog.GetEnumerator().FindAll(p => p.TypeID == DefineEnum.QuantityType.RATION && p.Amount != 0);

            // A null RateAdjustItemList skips the whole section, because GetDiffRate searches it
            // for every non-labor resource.
            if (RateAdjustItemList == null || rationList == null || rationList.Count == 0)
            {
                return 0;
            }

            List<LSMEntity> lsmList = new List<LSMEntity>();
            for (int i = 0; i < rationList.Count; i++)
            {
                RationEntity ration = rationList[i] as RationEntity;

                // Only resources of the requested type that are marked IsCalculated are collected.
                // Rations with none add nothing.
                List<LSMEntity> tempLsmList = ration.LsmList.FindAll(p => p.LsmType == lsmType && p.IsCalculated);

                lsmList.AddRange(tempLsmList);
            }

            if (lsmList.Count == 0)
            {
                return 0;
            }

            // The title is numbered only after resources are found, so empty sections leave no gap
            // in the numerals.
            iNumber++;
            //添加专业名称
            string specialityType = ShowSpecialityType == DefineEnum.SpecialityType.BUILD ? "建筑" : "安装";
            AddRemarkRow(iNumber, strName);

            //按名称+单位+单价(加上系数产生的单价)相同分组汇总
            var tempGroups = lsmList.Where(lsm => lsm.Amount != 0).AsEnumerable().GroupBy(lsm => new
            {
                lsm.Code,
                lsm.Name,
                lsm.Unit,
                MarketPrice = lsm.MarketPrice * (100 + GetDiffRate(specialityType, lsm.RationParent, lsm.LsmType)) / 100
            });

            // Resources sharing code, name and unit but priced at different adjusted rates form
            // separate rows. For example, price 50 at 10% becomes 55 and stays apart from an
            // unadjusted 50.
            foreach (var tempGroup in tempGroups)
            {
                DataRow supplystuffRow = ReportDataTable.NewRow();
                //供应方
                supplystuffRow["Provider"] = lsmType == DefineEnum.LsmType.LABOR ? "" : "乙供";
                //名称
                supplystuffRow["ITEM_CODE"] = tempGroup.Key.Code;
                // The provider column is blank for labor and 乙供 for the other resource types.
                supplystuffRow["ITEM_NAME"] = tempGroup.Key.Name;
                supplystuffRow["ITEM_NAME_ORIGINAL"] = tempGroup.Key.Name;
                //单位
                supplystuffRow["UNIT"] = tempGroup.Key.Unit;
                //数量,按名称+单位+单价(加上系数产生的单价)相同分组求和计算
                supplystuffRow["AMOUNT"] = tempGroup.Sum(p => p.Amount * p.RationParent.Amount * p.RationParent.LaborRate).RoundAs(4);
                //单价,取上一次分组的数据
                supplystuffRow["INTEGRATED_UNIT_PRICE"] = tempGroup.Key.MarketPrice;

                //根据分组求出来的工程量重新计算合价
                decimal totalMaterialFee = tempGroup.Key.MarketPrice * supplystuffRow["AMOUNT"].ToString().ToDecimal();
                // The quantity is rounded to four places before pricing. For example, 0.5×2×1.1
                // plus 0.3×1×1 gives 1.4, which at price 55 gives 77.
                supplystuffRow["TOTAL_PRICE"] = totalMaterialFee;
                dSubTotal += totalMaterialFee;
                supplystuffRow["COMMENTS"] = "";

                ReportDataTable.Rows.Add(supplystuffRow);
            }

            //小计
            AddSubTotalRow(iOldRowCount, dSubTotal);

            return dSubTotal;
        }

        /// <summary>
        /// Returns a percentage, not a factor. Callers compute price × (100 + rate) / 100.
        /// </summary>
        private decimal GetDiffRate(string speciality, RationEntity ration, DefineEnum.LsmType lsmType)
        {
            if (lsmType == DefineEnum.LsmType.LABOR)
            {
                // Labor uses the project-wide build or install adjustment; other types look up a
                // per-project-type rate and fall back to 0 when nothing matches.
                return speciality == "建筑" ? LaborBuildAdjust : LaborInstallAdjust;
            }

            // A match needs both the speciality label and the ration's catalog type name. Only the
            // first match is used, and its StuffRate applies to material and machine alike.
            var adjustItem = RateAdjustItemList.Find(p => p.Speciality == speciality && p.ProjectType == ration.GetCatalogTypeName());
            decimal diffRate = 0;
            if (adjustItem != null)
            {
                diffRate = adjustItem.StuffRate;
            }

            return diffRate;
        }

        /// <summary>
        /// Groups material or equipment items under the catalog and writes one row per group. It
        /// returns the non-甲供 part of the subtotal.
        /// </summary>
        private decimal AnalysisMaterialEqument(CatalogEntity catalog, DefineEnum.QuantityType qtyType, string provider, string strName, ref int iNumber)
        {
            // Used to decide whether a subtotal row is due, as in AnalysisLSM.
            int iOldRowCount = ReportDataTable.Rows.Count;
            decimal dSubTotal = 0, dUllageFeeTotal = 0;
            //读取所有材料设备子目

            List<QuantityBaseEntity> itemList = catalog.GetEnumerator().FindAll(p => p.TypeID == qtyType && p.Amount != 0);

            // The title row is not yet written, so an empty result leaves the table untouched.
            if (itemList == null || itemList.Count == 0)
            {
                return 0;
            }

            // A blank provider accepts every item. Otherwise only items whose Provider equals it
            // are kept, read from MaterialEntity or EquipmentEntity according to qtyType.
            var groupList = itemList.Where(item =>
                item.Amount != 0 && (provider.IsBlank() ||
                    ((qtyType == DefineEnum.QuantityType.MATERIAL ? (item as MaterialEntity).Provider : (item as EquipmentEntity).Provider) == provider)))
                .AsEnumerable().GroupBy(item => new
                {
                    item.Code,
                    item.Name,
                    item.Unit,
                    Provider = (qtyType == DefineEnum.QuantityType.MATERIAL ? (item as MaterialEntity).Provider : (item as EquipmentEntity).Provider),
                    MarketPrice = qtyType == DefineEnum.QuantityType.MATERIAL ? (item as MaterialEntity).MatMarketPrice : (item as EquipmentEntity).EquMarketPrice
                });

            // groupList is a deferred query, so this check and the loop below each run it.
            if (groupList == null || groupList.ToList().Count == 0)
            {
                return 0;
            }

            // The title is numbered only when some group survives the provider filter.
            iNumber++;
            AddRemarkRow(iNumber, strName);

            foreach (var item in groupList)
            {
                //材料设备
                DataRow supplystuffRow = ReportDataTable.NewRow();
                //供应方
                supplystuffRow["Provider"] = provider;
                //编码
                supplystuffRow["ITEM_CODE"] = item.Key.Code;
                //名称
                supplystuffRow["ITEM_NAME"] = item.Key.Name;
                supplystuffRow["ITEM_NAME_ORIGINAL"] = item.Key.Name;
                //单位
                supplystuffRow["UNIT"] = item.Key.Unit;
                //工程量
                supplystuffRow["AMOUNT"] = item.Sum(p => p.Amount).RoundAs(4);
                //单价
                supplystuffRow["INTEGRATED_UNIT_PRICE"] = item.Key.MarketPrice;
                //合价
                decimal ullageFeeItem = item.Sum(p => qtyType == DefineEnum.QuantityType.MATERIAL ? (p as MaterialEntity).UllageFee : 0);
                // The group total is the rounded quantity times the key price plus the summed
                // ullage fee, so it can differ slightly from summing each item's own fee.
                decimal totalMaterialFee = item.Key.MarketPrice * supplystuffRow["AMOUNT"].ToString().ToDecimal() + ullageFeeItem;
                // For example, quantity 2 at price 10 with a summed ullage fee of 1.5 gives 21.5.
                // Equipment groups add no ullage fee.
                supplystuffRow["TOTAL_PRICE"] = totalMaterialFee;
                dSubTotal += totalMaterialFee;
                //乙供
                if (provider != "甲供")
                {
                    // Every group adds to the subtotal row, but only non-甲供 groups go into the
                    // returned amount.
                    dUllageFeeTotal += totalMaterialFee;
                }

                //备注
                supplystuffRow["COMMENTS"] = "";

                ReportDataTable.Rows.Add(supplystuffRow);

            }

            //小计
            AddSubTotalRow(iOldRowCount, dSubTotal);

            // Only non-甲供 groups feed this return value, so 甲供 lists show a subtotal row but add
            // nothing to the caller's grand total.
            return dUllageFeeTotal;
        }
    }
}
