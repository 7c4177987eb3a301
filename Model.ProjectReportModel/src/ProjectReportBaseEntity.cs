/*
 * Builds report data tables from a project's quantity and fee data and lays them out in Grid++
 * (grproLib) reports. Each subclass fills ReportDataTable in BuildReportDataTable, using AddColumn
 * or AddDataTableName for the schema and AddValue for rows. It can also load a saved user grid
 * through SetReportDataFromUserData, which rewrites bracketed placeholders and evaluates numeric
 * cells against the variables from GetSystemParaVarList. The grouping helpers work as a chain.
 * CreateGroupDataTable encodes detail-grid column spans as column names,
 * CreateGroupContentParameter turns cells into report parameter placeholders, AddGroupContect
 * places memo boxes in a group header or footer, and SetGroupContentParameter fills in the
 * parameter values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.ProjectModel;
using System.Data;
using Base.BaseData;
using Base.BaseSetting;
using grproLib;
using System.IO;
using Model.CommonModel;
using Model.FeeTableModel;
using Business.CalculateFeeTable;
using Model.ProjectReportModel.BillProjectReport;
namespace Model.ProjectReportModel
{
    /// <summary>
    /// AddColumn, AddValue and SetReportDataFromUserData all write into ReportDataTable without
    /// creating it, so a subclass must assign ReportDataTable before calling them.
    /// </summary>
    public abstract class ProjectReportBaseEntity
    {
        public enum AnalysisType
        {
            UNKNOW_TYPE,
            BILL_ANALYSIS,
            TENDER_ANALYSIS
        }
        public string Title = string.Empty;


        /// <summary>
        /// Report identifier. SetReportDataFromUserData appends "Enable" and the user report file
        /// extension to it to find the saved grid in the project's zip.
        /// </summary>
        public string Code = string.Empty;

        public bool IsUserData = false;

        /// <summary>
        /// Free text placed in a header or footer by AddDeclaration. While it is an empty string,
        /// AddDeclaration changes nothing.
        /// </summary>
        public string Declaration = "";

        public DataTable ReportDataTable;

        /// <summary>
        /// 缺省的报表根表头数据
        /// </summary>
        public HeaderDataEntity ReportDefaultRootHeaderData;

        protected const string ITEM_STATUS_CODE = "ItemStatusCode";

        private DictionaryExtend<string, string> m_itemStatusCodeDic;

        public HeaderDataEntity ReportRootHeaderData { get; set; }

        /// <summary>
        /// Each subclass fills ReportDataTable from the project here.
        /// GetTenderBillCalcReportSumPrice also calls it on a freshly created report just to read a
        /// total.
        /// </summary>
        public abstract void BuildReportDataTable(ProjectEntity projectEntity);

        /// <summary>
        /// Lazily built lookup from twelve cost item names to status codes. It is rebuilt whenever
        /// it is null or empty, so assigning an empty dictionary through the setter brings back the
        /// defaults on the next read.
        /// </summary>
        protected DictionaryExtend<string, string> ItemStatusCodeDic
        {
            get 
            { 
                if (m_itemStatusCodeDic == null || m_itemStatusCodeDic.Count == 0)
                {
                    m_itemStatusCodeDic = new DictionaryExtend<string, string>();
                    // The name array and the value array are paired by index, so both must keep
                    // the same length and order.
                    string[] tempColumnName = new string[]{"编制年价差","其他费用","建设场地征用及清理费","项目建设管理费","项目建设技术服务费",
                                                           "工程建设监督检测费","生产准备费","基本预备费","特殊项目","工程静态投资","建设期贷款利息","工程动态投资"};
                    string[] tempColumnValue = new string[]{"PW4000000","PW3000000","PW3100000","PW3200000","PW3300000",
                                                            "PW3400000","PW3500000","PW3600000","PW5000000","PW6000000","PW7100000","PWC000000"};
                    for (int i = 0; i < tempColumnName.Length; i++)
                    {
                        m_itemStatusCodeDic[tempColumnName[i]] = tempColumnValue[i];
                    }

                }
                return m_itemStatusCodeDic; 
            }
            set { m_itemStatusCodeDic = value; }
        }

        /// <summary>
        /// 判断报表是否可用
        /// </summary>
        public virtual bool IsEmpty(ProjectEntity projectEntity) 
        {
            // By default a report always counts as having content. Subclasses override this to
            // hide reports that have nothing to show.
            return false;

        }
       
        /// <summary>
        /// 报表整理
        /// </summary>
        public virtual void AdjustReport(GridppReport report) { }
        /// <summary>
        /// This and the Set methods below are empty hooks. The base class ignores every option
        /// passed to them, and only subclasses that override them react.
        /// </summary>
        public virtual void SetReportMode(string strReportMode) { }

        /// <summary>
        /// 设置条件
        /// </summary>
        /// <param name="bPrintFund"></param>
        public virtual void SetPrintFund(bool bPrintFund) { }
        public virtual void SetISOnlyPrintBill(bool bIsOnlyPrintBill) { }
        public virtual void SetNotPrintItemBill(bool bIsNotPrintItemBill) { }
        public virtual void SetSplitStandard(bool bSplitStandard) { }
        public virtual void SetIsUsedCollectFeePrintCode(bool isUsedCollectFeePrintCode) { }
        public virtual void SetIsUsedOtherFeePrintCode(bool isUsedOtherFeePrintCode) { }
        public virtual void SetOtherFeeOutputNoValue(bool isOtherFeeOutputNoValue) { }
        public virtual void SetReportParameter(object parameter) { }

        /// <summary>
        /// 递归项获取目录下所有单位子目与费用表子目集合
        /// </summary>
        /// <param name="catalog">目录</param>
        /// <returns></returns>
        protected virtual List<QuantityBaseEntity> GetAllBillAndSingleFee(QuantityBaseEntity catalog, DefineEnum.SpecialityType specialityType = DefineEnum.SpecialityType.UNKNOW_TYPE, bool isRushRepaira = false)
        {
            // Collects bills, item bills and single fees hanging directly under a catalog from the
            // list returned by catalog.GetEnumerator(), then drops every entry whose Amount is
            // zero. Note that the parameter order differs from GetAllCombination.
            List<QuantityBaseEntity> list = new List<QuantityBaseEntity>();
            list = catalog.GetEnumerator().FindAll(delegate(QuantityBaseEntity p)
            {
                return p.TypeID == DefineEnum.QuantityType.BILL || p.TypeID == DefineEnum.QuantityType.ITEMBILL || (p.TypeID == DefineEnum.QuantityType.SINGLEFEE && p.Parent != null && p.Parent.TypeID == DefineEnum.QuantityType.CATALOG);
            }).FindAll(delegate(QuantityBaseEntity p) { return p.Amount != 0m; });

            // For rush repair, only quantities with a blank OrderID are kept.
            if (isRushRepaira)
            {
                list = list.FindAll(p => p.OrderID.IsBlank());
            }
            // The specialty is read from the nearest catalog ancestor of each item. Items with no
            // catalog ancestor are dropped whenever a specialty is given.
            if (specialityType != DefineEnum.SpecialityType.UNKNOW_TYPE)
            {
                list = list.FindAll(p => p.GetLastCatalogParent() != null && p.GetLastCatalogParent().SpecialityType == specialityType);
            }
            return list;
        }

        /// <summary>
        /// 递归项获取目录下所有组合体
        /// </summary>
        /// <param name="catalog">目录</param>
        /// <param name="isRushRepair">是否抢修</param>
        /// <param name="specialityType">专业类型</param>
        /// <returns></returns>
        protected virtual List<QuantityBaseEntity> GetAllCombination(QuantityBaseEntity catalog, bool isRushRepair = false, DefineEnum.SpecialityType specialityType = DefineEnum.SpecialityType.UNKNOW_TYPE)
        {
            List<QuantityBaseEntity> list = new List<QuantityBaseEntity>();
            // Same filtering as GetAllBillAndSingleFee, but for combinations only.
            list = catalog.GetEnumerator().FindAll(delegate(QuantityBaseEntity p)
            {
                return p.TypeID == DefineEnum.QuantityType.COMBINATION;
            }).FindAll(delegate(QuantityBaseEntity p) { return p.Amount != 0m; });
            if (isRushRepair)
            {
                list = list.FindAll(p => p.OrderID.IsBlank());
            }
            if (specialityType != DefineEnum.SpecialityType.UNKNOW_TYPE)
            {
                // A combination passes the specialty filter when at least one of its children sits
                // under a catalog of that specialty. The combination's own ancestor is not
                // checked.
                list = list.FindAll(p => p.Children.Count(p1 => p1.GetLastCatalogParent() != null && p1.GetLastCatalogParent().SpecialityType == specialityType) > 0);
            }
            return list;
        }

        /// <summary>
        /// 工作量里面是否有费用 10.7.23 问题单82
        /// </summary>
        /// <param name="quantity"></param>
        /// <returns>true:有费用。false：无费用</returns>
        protected bool CheckQuantityHasFund(QuantityBaseEntity quantity)
        {
            // A null quantity has no fee. For bills, combinations and item bills, a fee exists
            // when ComprehensivePrice plus TotalPrice is nonzero, for example 0 and 120 give true.
            // Single fees use TotalSingleFee. Any other type counts as having a fee.
            if (quantity == null)
            {
                return false;
            }
            if (quantity.TypeID == Base.BaseData.DefineEnum.QuantityType.BILL)
            {
                // The cast relies on TypeID matching the concrete class of the entity.
                BillEntity bill = quantity as BillEntity;
                return bill.ComprehensivePrice + bill.TotalPrice != 0;
            }
            else if (quantity.TypeID == Base.BaseData.DefineEnum.QuantityType.COMBINATION)
            {
                CombinationEntity com = quantity as CombinationEntity;
                return com.ComprehensivePrice + com.TotalPrice != 0;
            }
            else if (quantity.TypeID == Base.BaseData.DefineEnum.QuantityType.ITEMBILL)
            {
                ItemBillEntity itemBill = quantity as ItemBillEntity;
                return itemBill.ComprehensivePrice + itemBill.TotalPrice != 0;
            }
            else if (quantity.TypeID == Base.BaseData.DefineEnum.QuantityType.SINGLEFEE)
            {
                SingleFeeEntity singleFee = quantity as SingleFeeEntity;
                return singleFee.TotalSingleFee != 0m;
            }
            return true;
        }

        public virtual void SetComplexGroupContent(GridppReport report, ProjectEntity projectEntity) { }

        /// <summary>
        /// 增加数据列
        /// </summary>
        /// <param name="name"></param>
        /// <param name="type"></param>
        protected void AddColumn(string name, Type type)
        {
            // Adds a typed column to ReportDataTable using the column name as its caption source.
            ReportDataTable.Columns.Add(name, type);
        }

        /// <summary>
        /// Same as the two-argument overload, but also sets the column Caption, which can differ
        /// from the name.
        /// </summary>
        protected void AddColumn(string name, Type type, string caption)
        {
            DataColumn column = new DataColumn(name, type);
            column.Caption = caption;
            ReportDataTable.Columns.Add(column);
        }

        /// <summary>
        /// 获取类型中的属性名赋予DataTable的列名
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns></returns>
        protected bool AddDataTableName(Type dataType)
        {
            // Adds one column per public property of dataType, named and typed after that
            // property. It returns true in every case. Rows for such a table are then added with
            // AddValue, passing instances of the same type.
            System.Reflection.PropertyInfo[] propertys = dataType.GetProperties();
            foreach (System.Reflection.PropertyInfo pi in propertys)
            {
                AddColumn(pi.Name, pi.PropertyType);
            }

            return true;
        }

        /// <summary>
        /// 根据行实体增加数据表行
        /// </summary>
        /// <param name="value"></param>
        protected void AddValue(object value)
        {
            // Reads each column's value from the property of the same name on value by reflection.
            // Every column of ReportDataTable therefore needs a matching property on value's
            // runtime type, which holds when the columns came from AddDataTableName for that type.
            DataRow newRow = ReportDataTable.NewRow();
            foreach (DataColumn column in ReportDataTable.Columns)
            {
                newRow[column.ColumnName] = value.GetType().GetProperty(column.ColumnName).GetValue(value, null);
            }
            ReportDataTable.Rows.Add(newRow);
        }

        /// <summary>
        /// 汇总工程清单合价
        /// </summary>
        /// <param name="projectEntity">工程实体</param>
        /// <returns>工程清单合价</returns>
        protected decimal SumProjectBillFee(ProjectEntity projectEntity)
        {
            // Sums the "合计" line of each bill's fee table over all bills with nonzero Amount and
            // TotalPrice. The tender fee table is tried first and the normal one only when that
            // returns null. Bills with neither are skipped.
            List<BillEntity> billList = (projectEntity.CombinationQuantityTable.GetEnumerator().FindAll(p => p is BillEntity)).
                Select(p => p as BillEntity).ToList().FindAll(p => p.Amount != 0 && p.TotalPrice != 0);
            CollectFeeCalculate cfc = new CollectFeeCalculate(projectEntity);
            decimal totalFee = 0;
            foreach (BillEntity bill in billList)
            {
                CollectFeeEntity cfe = cfc.CalculateTenderFeeTable(bill);
                if (cfe == null)
                {
                    cfe = cfc.CalculateFeeTable(bill);
                    if (cfe == null)
                    {
                        continue;
                    }
                }
                List<CollectFeeEntity> list = cfe.GetEnumerator();
                // If a fee table has no line named "合计", that bill adds nothing to the total.
                CollectFeeEntity summaryItem = list.Find(delegate(CollectFeeEntity p) { return p.Name == "合计"; });
                if (summaryItem != null)
                {
                    totalFee += summaryItem.Totalprice;
                }
            }
            // Adds single fees with nonzero Amount and TotalSingleFee on top of the bill totals.
            // For example, bill totals of 100 and 250 plus one single fee of 30 give 380.
            List<SingleFeeEntity> singleFeeList = (projectEntity.CombinationQuantityTable.GetEnumerator().FindAll(p => p is SingleFeeEntity)).
              Select(p => p as SingleFeeEntity).ToList().FindAll(p => p.Amount != 0 && p.TotalSingleFee != 0);
            foreach (SingleFeeEntity sf in singleFeeList)
            {
                // Single fees whose nearest catalog has the GROUND_BARE_DAMAGE specialty are left
                // out of the sum.
                if (sf.GetLastCatalogParent().SpecialityType != DefineEnum.SpecialityType.GROUND_BARE_DAMAGE)
                {
                    totalFee += sf.TotalSingleFee;
                }
             }
            return totalFee;
        }


        /// <summary>
        /// 汇总工程总税金
        /// </summary>
        /// <param name="projectEntity">工程实体</param>
        /// <returns>工程总税金</returns>
        protected decimal SumProjectTaxFee(ProjectEntity projectEntity)
        {
            // Unlike SumProjectBillFee, this uses only the tender fee table with no fallback.
            // Bills without one add no tax, and only the line named "税金" is summed.
            List<BillEntity> billList = (projectEntity.CombinationQuantityTable.GetEnumerator().FindAll(p => p is BillEntity)).
                Select(p => p as BillEntity).ToList().FindAll(p => p.Amount != 0 && p.TotalPrice != 0);
            CollectFeeCalculate cfc = new CollectFeeCalculate(projectEntity);
            decimal totalTax = 0;
            foreach (BillEntity bill in billList)
            {
                CollectFeeEntity cfe = cfc.CalculateTenderFeeTable(bill);
                if (cfe == null)
                {
                    continue;
                }
                List<CollectFeeEntity> list = cfe.GetEnumerator();
                CollectFeeEntity taxItem = list.Find(delegate(CollectFeeEntity p) { return p.Name == "税金"; });
                if (taxItem != null)
                {
                    totalTax += taxItem.Totalprice;
                }
            }
            return totalTax;
        }


        /// <summary>
        /// 获取系统参数变量列表
        /// </summary>
        /// <param name="projectEntity">工程实体</param>
        /// <returns>系统参数变量列表</returns>
        protected List<Variable> GetSystemParaVarList(ProjectEntity projectEntity)
        {
            // Builds the variables that placeholders and formulas in user report data can refer
            // to. They are the project's leaf system parameters, three supplied-material names,
            // the bill fee sum and the total tax. Each call recalculates both fee sums.
            List<Variable> varList = new List<Variable>();

            List<string> paraList = new List<string>();
            //获取费用表里的系统参数
            foreach (SystemParameteInfo info in SystemParameters.GetProjectParametersLeaf(projectEntity.BaseInfo.SoftType, projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType))
            {
                // Names from the leaf parameter list are added as they come. Only the three names
                // below go through the duplicate check.
                paraList.Add(info.Name);
            }
            //再单独加甲供材料相关章表中的变量
            AddListNoRepeat(paraList, "甲供材料配送费");
            AddListNoRepeat(paraList, "甲供材料采保费");
            AddListNoRepeat(paraList, "甲供材料税金");
            //依次取上边增加的变量的值
            for (int i = 0; i < paraList.Count; i++)
            {
                Variable var = new Variable();
                var.Code = paraList[i];
                // A parameter the project returns null for is treated as 0.
                var.Value = projectEntity.GetProjectPara(paraList[i]) ?? 0m;
                varList.Add(var);
            }
            Variable billFee = new Variable();
            // The two computed totals go last, after all parameter variables, under fixed codes.
            billFee.Code = "工程量清单合价";
            billFee.Value = SumProjectBillFee(projectEntity);
            varList.Add(billFee);
            Variable taxFee = new Variable();
            taxFee.Code = "工程总税金";
            taxFee.Value = SumProjectTaxFee(projectEntity);
            varList.Add(taxFee);
            return varList;
        }

        /// <summary>
        /// Appends newItem only when no equal string is already in the list, so the first
        /// occurrence keeps its position.
        /// </summary>
        private void AddListNoRepeat(List<string> strList, string newItem)
        {
            if (strList.IndexOf(newItem) < 0)
            {
                strList.Add(newItem);
            }
        }

        /// <summary>
        /// 将取到的表格数据中包含的系统参数为变量的字符串全部替换为相应的值
        /// </summary>
        /// <param name="oldValue">原始值</param>
        /// <param name="projectEntity">工程实体</param>
        /// <returns>新字符串</returns>
        protected string ReplaceSystemPara(string oldValue, ProjectEntity projectEntity)
        {
            // Whitespace-only input is returned as is, without building the variable list.
            string newValue = oldValue;
            if (oldValue.Trim() == string.Empty)
            {
                return newValue;
            }
            // Project code and name are replaced before the variables, each as a literal bracketed
            // token.
            newValue = newValue.Replace("[工程编号]", projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCode);
            newValue = newValue.Replace("[工程名称]", projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName);
            // This list is rebuilt on every call, including both fee sums.
            // SetReportDataFromUserData calls this method once for every string cell.
            List<Variable> varList = GetSystemParaVarList(projectEntity);
            for (int i = 0; i < varList.Count; i++)
            {
                // A value whose text is exactly "0" replaces its token with an empty string, while
                // any other value is inserted using decimal ToString.
                newValue = newValue.Replace("[" + varList[i].Code + "]", varList[i].Value.ToString() == "0" ? "" : varList[i].Value.ToString());
            }
            return newValue;
        }


        /// <summary>
        /// 根据用户保存的报表数据带出
        /// </summary>
        /// <param name="projectEntity">工程实体</param>
        protected void SetReportDataFromUserData(ProjectEntity projectEntity)
        {
            // ReportRoot is expected to be a ReportDataManager. The saved grid is stored in its
            // zip under Code plus "Enable" plus the user report extension.
            ReportDataManager rootDataManager = projectEntity.ReportRoot as ReportDataManager;
            MemoryStream buffer = rootDataManager.ZipFile.GetBuffer(Code + "Enable" + SystemPath.REPORT_USER_FILE_TYPE);
            // No saved grid means the table is left unchanged.
            if (buffer == null)
            {
                return;
            }
            DataTable userData = C1FlexGridHelper.GetFlexDataToDataTable(buffer);
            buffer.Dispose();
            buffer.Close();

            // Built once here for the numeric formulas, while string cells go through
            // ReplaceSystemPara, which builds its own list again.
            List<Variable> varList = GetSystemParaVarList(projectEntity);

            if (userData != null && userData.Rows.Count > 0)
            {
                for (int i = 0; i < userData.Rows.Count; i++)
                {
                    // Every saved row is appended as a new row. Cells are looked up by
                    // ReportDataTable's column names, so the saved grid must contain each of those
                    // columns.
                    DataRow drNew = ReportDataTable.NewRow();
                    for (int j = 0; j < ReportDataTable.Columns.Count; j++)
                    {
                        if (ReportDataTable.Columns[j].DataType == typeof(string))
                        {
                            string colValue = userData.Rows[i][ReportDataTable.Columns[j].ColumnName].ToString();
                            drNew.SetField(j, ReplaceSystemPara(colValue, projectEntity));
                        }
                        else
                        {
                            // Non-string cells hold formula text that FormulaUtil.ComputeFormula
                            // evaluates with the system variables. Blank text or any exception
                            // during evaluation gives 0.
                            string oldValue = userData.Rows[i][ReportDataTable.Columns[j].ColumnName].ToString();
                            decimal colValue = 0.0m;
                            try
                            {
                                if (oldValue.Trim() != string.Empty)
                                {
                                    colValue = FormulaUtil.ComputeFormula(oldValue, varList);
                                }
                            }
                            catch
                            {
                                colValue = 0.0m;
                            }
                            drNew[j] = colValue;
                        }
                    }
                    ReportDataTable.Rows.Add(drNew);
                }
            }
        }
        /// <summary>
        /// 创建组合表格
        /// </summary>
        /// <param name="dtTemp"></param>
        /// <param name="report"></param>
        /// <param name="mergeCol"></param>
        /// <param name="rowHeight"></param>
        /// <param name="position">0:表头 1：表尾</param>
        protected IGRGroup AddGroupContect(GridppReport report, DataTable dtTemp, int mergeCol, double rowHeight = 0.61, int position = 0)
        {

            // Returns null without touching the report when there is no report, no detail grid, no
            // detail columns, or no rows in dtTemp.
            IGRGroup group = null;
            //无明细列不能加载
            if (report == null || report.DetailGrid == null || report.DetailGrid.Columns.Count <= 0 || dtTemp == null || dtTemp.Rows.Count <= 0)
            {
                return group;
            }
            int iColumnCount = report.DetailGrid.Columns.Count;
            // A group with empty ByFields is added. position 0 gives it a header of rowHeight, and
            // any other value gives it a footer instead, with the unused band set to zero height.
            group = report.DetailGrid.Groups.Add();
            group.ByFields = "";
            if (position == 0)
            {
                group.Header.Height = rowHeight;
                group.Footer.Height = 0;
            }
            else
            {
                group.Header.Height = 0;
                group.Footer.Height = rowHeight;
            }

            // At most one fewer dtTemp column than the detail grid has columns is processed.
            for (int i = 0; i < dtTemp.Columns.Count && i < iColumnCount - 1; i++)
            {
                string strColumnName = dtTemp.Columns[i].ColumnName;
                int iBeginColumn = 0;
                int iEndColumn = 0;
                // Column names come from CreateGroupDataTable. "2-4" yields begin 2 and end 4,
                // while a plain "5" yields begin 5 and end 0, meaning no span.
                if (strColumnName.IndexOf("-") >= 0)
                {
                    string[] temp = strColumnName.Split('-');
                    iBeginColumn = temp[0].ToInt();
                    iEndColumn = temp[1].ToInt();
                }
                else
                {
                    iBeginColumn = strColumnName.ToInt();
                }
                // Only columns at positions up to mergeCol may merge equal adjacent values. The
                // band height becomes the row count times rowHeight, for example 3 rows at 0.61
                // give 1.83.
                double iHeight = AddGroupContect(report, dtTemp, position == 0 ? group.Header.Controls : group.Footer.Controls, iBeginColumn, iEndColumn, rowHeight, i > mergeCol ? false : true);
                if (position == 0)
                {
                    group.Header.Height = iHeight;
                }
                else
                {
                    group.Footer.Height = iHeight;
                }
            }


            return group;
        }

        /// <summary>
        /// 创建分组报表参数
        /// </summary>
        /// <param name="dtTemp"></param>
        /// <param name="report"></param>
        /// <param name="preParameterName"></param>
        /// <param name="beginCol"></param>
        protected void CreateGroupContentParameter(DataTable dtTemp, GridppReport report, string preParameterName, int beginCol)
        {

            // Names each parameter as prefix plus the row and column padded to three digits, so
            // prefix "P", row 2, column 5 gives "P002005". Columns before beginCol keep their
            // text.
            for (int i = 0; i < dtTemp.Rows.Count; i++)
            {
                for (int j = beginCol; j < dtTemp.Columns.Count; j++)
                {
                    //创建参数
                    string strParaName = preParameterName + i.ToString().PadLeft(3, '0') + j.ToString().PadLeft(3, '0');
                    if (report.Parameters.IndexByName(strParaName) < 0)
                    {
                        // A parameter is created only when none with that name exists, so calling
                        // this again for the same table is harmless.
                        IGRParameter parameter = report.AddParameter(strParaName, GRParameterDataType.grptString);
                        parameter.Format = "0.##;;#";
                    }
                    //给表格赋值
                    dtTemp.Rows[i].SetField(j, "[#" + strParaName + "#]");

                }
            }
        }


        /// <summary>
        /// 设置分组报表参数
        /// </summary>
        /// <param name="dtTemp"></param>
        /// <param name="report"></param>
        /// <param name="preParameterName"></param>
        /// <param name="beginCol"></param>
        protected void SetGroupContentParameter(DataTable dtTemp, GridppReport report, string preParameterName, int beginCol)
        {

            // Uses the same naming as CreateGroupContentParameter but reads the cell text as the
            // value. It should therefore receive a table holding real values, not the one already
            // rewritten with placeholders.
            for (int i = 0; i < dtTemp.Rows.Count; i++)
            {
                for (int j = beginCol; j < dtTemp.Columns.Count; j++)
                {
                    string strParaName = preParameterName + i.ToString().PadLeft(3, '0') + j.ToString().PadLeft(3, '0');
                    string strValue = dtTemp.Rows[i].Field<string>(j) ?? "";
                    if (report.Parameters.IndexByName(strParaName) >= 0)
                    {
                        // Numeric text switches the parameter to float before assignment, while
                        // other text stays a string. Names with no matching parameter are ignored,
                        // and null cells become "".
                        if (strValue.IsNumeric())
                        {
                            report.ParameterByName(strParaName).DataType = grproLib.GRParameterDataType.grptFloat;
                        }
                        report.ParameterByName(strParaName).AsString = strValue;
                    }
                }
            }
        }



        /// <summary>
        /// 创建分组
        /// </summary>
        /// <param name="dtTemp">数据源</param>
        /// <param name="report">报表</param>
        /// <param name="iGRcontrols">表头或表格控件集合</param>
        /// <param name="iBeginColumn">开始列索引</param>
        /// <param name="iEndColumn">结束列索引</param>
        /// <param name="rowHeight">行高</param>
        /// <param name="bMerge">是否合并</param>
        /// <returns>控件总高度</returns>
        private double AddGroupContect(GridppReport report, DataTable dtTemp, IGRControls iGRcontrols, int iBeginColumn, int iEndColumn, double rowHeight = 0.61, bool bMerge = false)
        {
            // Lays out one dtTemp column as a vertical stack of memo boxes, one row per rowHeight.
            // strTemp, iCount and box carry the previous row's value, run length and box between
            // iterations so that merging works.
            string strTemp = "";
            int iCount = 1;
            IGRMemoBox box = null;
            for (int i = 0; i < dtTemp.Rows.Count; i++)
            {
                //判断列
                if (iBeginColumn > report.DetailGrid.Columns.Count)
                {
                    break;
                }
                string strColumnName = iBeginColumn.ToString() + (iEndColumn == 0 ? "" : "-" + iEndColumn.ToString());

                string strValue = dtTemp.Rows[i][strColumnName].ToString();

                string strParameterName = "";
                string format = "";

                //处理一对多的专业合并
                if (bMerge && box != null && strTemp.Equals(strValue))
                {
                    iCount++; box.Height = rowHeight * iCount;
                }
                else
                {
                    iCount = 1;
                    box = iGRcontrols.Add(GRControlType.grctMemoBox).AsMemoBox;
                    // The GUID suffix keeps box names unique when the same column span is laid out
                    // more than once.
                    box.Name = strColumnName + "|" + Guid.NewGuid().ToString();
                    // Text alignment is copied from the matching detail column. A free cell takes
                    // it from its control at index 1 when that control is a memo box, and a normal
                    // cell also supplies the display format of its bound field.
                    if (report.DetailGrid.Columns[iBeginColumn].ContentCell.FreeCell)
                    {
                        if (report.DetailGrid.Columns[iBeginColumn].ContentCell.Controls.Count > 0)
                        {
                            IGRControl control = report.DetailGrid.Columns[iBeginColumn].ContentCell.Controls[1];
                            if (control != null && control.ControlType == GRControlType.grctMemoBox)
                                box.TextAlign = control.AsMemoBox.TextAlign;
                        }
                    }
                    else
                    {
                        box.TextAlign = report.DetailGrid.Columns[iBeginColumn].ContentCell.TextAlign;
                        string DataField = report.DetailGrid.Columns[iBeginColumn].ContentCell.DataField;
                        IGRField field = report.FieldByName(DataField);
                        if (field != null)
                            format = field.Format;

                    }
                    box.Text = strValue;

                    // Placeholder text from CreateGroupContentParameter is turned back into a
                    // parameter name by stripping brackets and '#'.
                    if (strValue.IndexOf("[#") >= 0)
                    {
                        strParameterName = GetParameterName(strValue);
                        box.ShrinkFontToFit = true; //如果字体过大则缩小到适当大小
                    }

                    box.AlignColumn = report.DetailGrid.Columns[iBeginColumn].Name;
                    // For a span, the box stretches to the last visible column found scanning down
                    // from the end column to just past the begin column. If none is visible,
                    // AlignColumnEx is empty.
                    if (iEndColumn != 0)
                    {
                        //判断可见列
                        string strColumnNameEx = "";
                        for (int j = iEndColumn; j > iBeginColumn; j--)
                        {
                            if (report.DetailGrid.Columns[j].Visible)
                            {
                                strColumnNameEx = report.DetailGrid.Columns[j].Name;
                                break;
                            }
                        }
                        box.AlignColumnEx = strColumnNameEx;
                    }
                    box.Top = 0 + i * rowHeight;
                    box.Height = rowHeight;
                    // The first row draws only side borders, and later rows add a top line to
                    // separate them from the row above.
                    if (box.Top != 0)
                    {
                        box.BorderStyles = GRBorderStyles.grbsDrawLeft | GRBorderStyles.grbsDrawTop | GRBorderStyles.grbsDrawRight;
                    }
                    else
                    {
                        box.BorderStyles = GRBorderStyles.grbsDrawLeft | GRBorderStyles.grbsDrawRight;

                    }
                }

                strTemp = strValue;

                IGRParameter parameter = report.ParameterByName(strParameterName);

                //设置参数格式
                if (strParameterName.IsNotBlank() && format.IsNotBlank() && parameter != null)
                {
                    parameter.Format = format;
                }
            }
            // The height returned is the row count times rowHeight, whether or not rows were
            // merged.
            return dtTemp.Rows.Count * rowHeight;
        }

        private string GetParameterName(string strText)
        {
            return strText.Replace("[", "").Replace("]", "").Replace("#", "");
        }
        /// <summary>
        /// Splits '|'-separated column names or numbers into positions and names each result column
        /// after them. For positions 0, 1 and 4 the columns become "1", "2-4" and "5", so a gap
        /// makes the earlier column span up to just before the next one.
        /// </summary>
        protected DataTable CreateGroupDataTable(string columnNameListStr)
        {
            DataTable dt = new DataTable();
            if (columnNameListStr.IsBlank())
            {
                return dt;
            }
            string[] strArray = columnNameListStr.Split('|');
            int[] columnIndex = new int[strArray.Length];
            int iMax = 0;
            for (int i = 0; i < strArray.Length; i++)
            {
                columnIndex[i] = GetIndexFromColumnName(strArray[i].Trim());
                if (columnIndex[i] > iMax)
                {
                    iMax = columnIndex[i];
                }
            }
            for (int i = 0; i < columnIndex.Length; i++)
            {
                // The +1 shifts zero-based positions to the numbering the layout methods use for
                // DetailGrid.Columns. The last entry never gets a span.
                string strColumnName = (columnIndex[i] + 1).ToString();
                if (i <= columnIndex.Length - 2)
                {
                    if (columnIndex[i + 1] - columnIndex[i] > 1)
                    {
                        strColumnName = (columnIndex[i] + 1).ToString() + "-" + columnIndex[i + 1].ToString();
                    }
                }
                dt.Columns.Add(strColumnName);
            }
            return dt;
        }

        /// <summary>
        /// Numeric text is taken as a position directly. A name is looked up in ReportDataTable,
        /// giving -1 when it is not found or the table is null.
        /// </summary>
        private int GetIndexFromColumnName(string strColumnName)
        {
            if (strColumnName.IsNumeric())
            {
                return strColumnName.ToInt();
            }
            else
            {
                if (ReportDataTable == null)
                {
                    return -1;
                }
                return ReportDataTable.Columns.IndexOf(strColumnName);
            }
        }


        /// <summary>
        /// 添加分组标题
        /// </summary>
        /// <param name="report">报表</param>
        /// <param name="strContent">文本</param>
        /// <param name="strByFields">分组字段</param>
        public void AddGroupTitle(GridppReport report, string strContent, string strByFields)
        {
            // Adds a group named "GroupAuto" grouped by strByFields, whose 0.78-high header shows
            // strContent left-aligned across the full width, with no footer.
            IGRGroup group = report.DetailGrid.Groups.Add();
            group.Name = "GroupAuto";
            IGRGroupHeader groupHeader = group.Header;
            groupHeader.Height = 0.78;
            group.ByFields = strByFields;
            IGRMemoBox box = groupHeader.Controls.Add(GRControlType.grctMemoBox).AsMemoBox;
            box.Text = strContent;
            box.Dock = GRDockStyle.grdsFill;
            box.TextAlign = GRTextAlign.grtaMiddleLeft;
            group.Footer.Height = 0;
        }

        protected void AddReportField(GridppReport report, string strFieldName, GRFieldType fieldType)
        {
            // The field is added only when the recordset lacks one of that name, so repeated calls
            // do not duplicate it.
            if (report.DetailGrid.Recordset.Fields.IndexByName(strFieldName) < 0)
            {
                report.DetailGrid.Recordset.AddField(strFieldName, fieldType);
            }
        }

        /// <summary>
        /// 添加表头表尾
        /// </summary>
        /// <param name="report"></param>
        /// <param name="iPosition">0：表头 1：表尾</param>
        /// <param name="dRowHeight"></param>
        public void AddDeclaration(GridppReport report, int iPosition = 1, double dRowHeight = 0.5)
        {
            if (Declaration != "")
            {
                IGRControl control = null;
                //删除
                for (int i = iPosition == 0 ? report.ReportHeaderCount : report.ReportFooterCount; i >= 1; i--)
                {
                    if (iPosition == 0)
                    {
                        if (report[i].Name == "DeclarationHeader")
                        {
                            report.DeleteReportHeader(i);
                        }
                    }
                    else
                    {
                        if (report.get_ReportFooter(i).Name == "DeclarationFooter")
                        {
                            report.DeleteReportFooter(i);
                        }
                    }
                }
                IGRSection multiControls = null;
                //插入
                if (iPosition == 0)
                {
                    IGRReportHeader iGRReportHeader = report.InsertReportHeader();
                    iGRReportHeader.Name = "DeclarationHeader";
                    iGRReportHeader.Visible = true;
                    control = iGRReportHeader.Controls.Add(GRControlType.grctMemoBox);
                    multiControls = iGRReportHeader;
                }
                else
                {
                    IGRReportFooter IGRReportFooter = report.InsertReportFooter();
                    IGRReportFooter.Name = "DeclarationFooter";
                    IGRReportFooter.Visible = true;
                    control = IGRReportFooter.Controls.Add(GRControlType.grctMemoBox);
                    multiControls = IGRReportFooter;
                }

                //设置对齐方式
                control.AsMemoBox.TextAlign = GRTextAlign.grtaMiddleLeft;
                //填充
                control.Dock = GRDockStyle.grdsFill;
                // The section height is dRowHeight times the number of lines. Two "\n" with the
                // default 0.5 give 1.5.
                control.AsMemoBox.Font.Point = 9;
                //赋值
                control.AsMemoBox.Text = Declaration;
                control.AsMemoBox.WordWrap = true;
                int count = Declaration.Length - Declaration.Replace("\n", "").Length;
                if (multiControls != null)
                {
                    multiControls.Height = dRowHeight * (count + 1);
                }
            }
        }

        /// <summary>
        /// Lists each nonzero terrain rate as a label, the value and "%", separated by spaces in a
        /// fixed order. For example, plain 60 and hill 40 give "平地60% 丘陵40%".
        /// </summary>
        public string GetTerrainFactorInfo(ProjectEntity project)
        {
            string strTerrainFactor = "";
            decimal planeTerrainFactor = project.BaseInfo.TerrainFactor.PlainRate;
            decimal hillTerrainFactor = project.BaseInfo.TerrainFactor.HillRate;
            decimal marshLandTerrainFactor = project.BaseInfo.TerrainFactor.MarshRate;
            decimal countryTerrainFactor = project.BaseInfo.TerrainFactor.CountryRate;
            decimal desertTerrainFactor = project.BaseInfo.TerrainFactor.DesertRate;
            decimal mountainTerrainFactor = project.BaseInfo.TerrainFactor.MountainRate;
            if (planeTerrainFactor != 0)
            {
                strTerrainFactor += (strTerrainFactor.IsBlank() ? "" : " ") + "平地" + planeTerrainFactor.ToString() + "%";
            }
            if (hillTerrainFactor != 0)
            {
                strTerrainFactor += (strTerrainFactor.IsBlank() ? "" : " ") + "丘陵" + hillTerrainFactor.ToString() + "%";
            }
            if (marshLandTerrainFactor != 0)
            {
                strTerrainFactor += (strTerrainFactor.IsBlank() ? "" : " ") + "沼泽" + marshLandTerrainFactor.ToString() + "%；";
            }
            if (countryTerrainFactor != 0)
            {
                strTerrainFactor += (strTerrainFactor.IsBlank() ? "" : " ") + "山地" + countryTerrainFactor.ToString() + "%";
            }
            if (desertTerrainFactor != 0)
            {
                strTerrainFactor += (strTerrainFactor.IsBlank() ? "" : " ") + "沙漠" + desertTerrainFactor.ToString() + "%";
            }
            if (mountainTerrainFactor != 0)
            {
                strTerrainFactor += (strTerrainFactor.IsBlank() ? "" : " ") + "高山" + mountainTerrainFactor.ToString() + "%";
            }
            return strTerrainFactor;
        }

        /// <summary>
        /// 添加分组附言信息
        /// </summary>
        /// <param name="iGRGroupHeader">分组header</param>
        /// <param name="strAlignColumn">对齐列</param>
        /// <param name="strText">附言content</param>
        public void AddGroupMemo(IGRGroupHeader iGRGroupHeader, string strAlignColumn, string strText)
        {
            // The memo takes the header's current height, so the header height must be set before
            // calling this.
            IGRMemoBox memoBox = iGRGroupHeader.Controls.Add(GRControlType.grctMemoBox).AsMemoBox;
            memoBox.Height = iGRGroupHeader.Height;
            memoBox.AlignColumn = strAlignColumn;
            memoBox.Text = strText;
            memoBox.TextAlign = GRTextAlign.grtaMiddleCenter;
            memoBox.WordWrap = true;
            memoBox.CanGrow = true;
            memoBox.BorderStyles = GRBorderStyles.grbsDrawRight;
        }

        /// <summary>
        /// Zero becomes an empty string, so zero amounts print as blanks. Other values use decimal
        /// ToString.
        /// </summary>
        public string DecimalToString(decimal dtemp)
        {
            if (dtemp != 0)
            {
                return dtemp.ToString();

            }
            else
            {
                return string.Empty;
            }
        }
        public bool CheckRemark(string strRemark, List<string> remarkConditions, bool bReverseMark)
        {
            // An empty condition list accepts every remark, even when bReverseMark is set.
            if (remarkConditions.Count == 0)
            {
                return true;
            }
            // A remark matches when it contains any condition as a substring, and bReverseMark
            // inverts that. For example, conditions "A" and "B" with remark "xAy" give true, or
            // false when reversed.
            bool meetCondition = false;
            for (int i = 0; i < remarkConditions.Count; i++)
            {
                if (strRemark.Contains(remarkConditions[i]))
                {
                    meetCondition = true;
                    break;
                }
            }
            if (bReverseMark)
            {
                return !meetCondition;
            }
            else
                return meetCondition;
        }

        public List<CombinationEntity> GetSingleFeeCombination(ProjectEntity project)
        {
            // Keeps only combinations with a non-blank OrderID, the opposite of the rush-repair
            // filter, and returns an empty list instead of null.
            List<CombinationEntity> combList = project.GetAllCombination();
            if (combList != null)
            {
                combList = combList.FindAll(p => p.OrderID.IsNotBlank());
            }
            if (combList == null)
            {
                combList = new List<CombinationEntity>();
            }
            return combList;
        }


        public decimal GetTenderBillCalcReportSumPrice(ProjectEntity project)
        {
            // Builds a complete tender bill report on a throwaway instance just to read its
            // TotalPrice, so each call repeats the full build.
            TenderBillPartCalcReportEntity report = new TenderBillPartCalcReportEntity();
            report.Code = "TenderBillPartCalcReport";
            report.BuildReportDataTable(project);
            return report.TotalPrice;
        }
        public List<string> GetCollectFeeNames(ProjectEntity project, bool isTender=false)
        {
            List<string> feeTableNames = new List<string>();
            foreach (KeyValuePair<string, FeeTableTemplate<CollectFeeEntity>> t in project.CollectFeeTable)
            {
                FeeTableTemplate<CollectFeeEntity> feeTable = t.Value;
                DefineEnum.SpecialityType spe = project.CollectFeeTable[t.Key].Type;
                DefineEnum.TenderType tenderType = project.CollectFeeTable[t.Key].TenderType;
                // With isTender set, only tender fee tables are read, and otherwise only tables
                // with the UNKNOW_TYPE tender type. Tables of any other tender type are skipped
                // either way.
                if (tenderType != (isTender?DefineEnum.TenderType.TENDER_TYPE:DefineEnum.TenderType.UNKNOW_TYPE))
                {
                    continue;
                }
                // Only leaf fee lines contribute names, and a name already collected from an
                // earlier table is not added again, so first-seen order is kept.
                List<CollectFeeEntity> feeList = feeTable.FeeEntity.GetEnumerator().FindAll(p => (p.Children == null || p.Children.Count == 0) && !feeTableNames.Contains(p.Name));
                if (feeList != null && feeList.Count > 0)
                {
                    for (int i = 0; i < feeList.Count; i++)
                    {
                        feeTableNames.Add(feeList[i].Name);
                    }
                }
            }
            return feeTableNames;
        }
    }
}
