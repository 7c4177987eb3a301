/*
 * Builds the rows of an explanatory report for a project. BuildReportDataTable first fills a keyed
 * dictionary from the project entity: property fields, computed total and tax, and entries from
 * the cover and make-description lists. It then clears the report table and either loads user data
 * or calls InitExplainItemList. That method reads the dictionary to add a fixed, numbered outline
 * of ExplainItem rows through AddValue. The end of the outline depends on Code, so two report
 * variants share one class.
 */
namespace Model.ProjectReportModel.BillProjectReport
{
    /// <summary>
    /// 脉络说明实体
    /// </summary>
    public class ExplainItem
    {
        /// <summary>
        /// 编码
        /// </summary>
        public string CODE{get;set;}
        /// <summary>
        /// 项说明
        /// </summary>
        public string ITEM{get;set;}  
        /// <summary>
        /// 描述
        /// </summary>
        public string DESCRIPTION{get;set;}
        /// <summary>
        /// 备注
        /// </summary>
        public string COMMENTS { get; set; }
        /// <summary>
        /// All four fields start as empty strings. Heading rows, which never set DESCRIPTION, and
        /// every row's COMMENTS therefore carry "" rather than null.
        /// </summary>
        public ExplainItem()
        {
            CODE = "";
            ITEM = "";
            DESCRIPTION = "";
            COMMENTS = "";
        }
    }


    internal class IpdTotalExplainReportEntity:ProjectReportBaseEntity
    {
        /// <summary>
        /// Starts empty. If InitExplainItemList is called before BuildReportDataTable fills this
        /// dictionary, the first indexer read ("工程名称") throws KeyNotFoundException.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> m_dicSystemPar = new System.Collections.Generic.Dictionary<string, string>();

        #region 构造函数及初始化
        public IpdTotalExplainReportEntity()
        {
            ReportDataTable = new System.Data.DataTable(Code);
            AddDataTableName(typeof(Model.ProjectReportModel.BillProjectReport.ExplainItem));
        }

        /// <summary>
        /// 初始化脉络说明表格项
        /// </summary>
        public void InitExplainItemList()
        {
            // Each row gets a fresh ExplainItem, so fields a row does not set keep the
            // constructor's empty strings instead of values from the previous row.
            ExplainItem item = new ExplainItem();
            // Chinese-numeral codes mark section headings with no description. Arabic codes
            // restart inside each section, so a CODE such as "1" repeats and does not identify a
            // row by itself.
            item.CODE = "一";
            item.ITEM = "工程概况";
            AddValue(item);

            item = new ExplainItem();
            item.CODE = "1";
            item.ITEM = "工程名称";
            item.DESCRIPTION = m_dicSystemPar["工程名称"];
            AddValue(item);

            item = new ExplainItem();
            item.CODE = "2";
            item.ITEM = "工程地点";
            item.DESCRIPTION = m_dicSystemPar["工程地点"];
            AddValue(item);

            item = new ExplainItem();
            item.CODE = "3";
            item.ITEM = "其它概况";
            item.DESCRIPTION = m_dicSystemPar["其它概况"];
            AddValue(item);

            item = new ExplainItem();
            item.CODE = "二";
            item.ITEM = "编制依据";
            AddValue(item);

            item = new ExplainItem();
            item.CODE = "1";
            item.ITEM = "图纸";
            AddValue(item);

            item = new ExplainItem();
            item.CODE = "1.1";
            item.ITEM = "设计单位";
            item.DESCRIPTION = m_dicSystemPar["设计单位"];
            AddValue(item);

            item = new ExplainItem();
            item.CODE = "1.2";
            item.ITEM = "设计日期";
            item.DESCRIPTION = m_dicSystemPar["设计日期"];
            AddValue(item);

            item = new ExplainItem();
            item.CODE = "1.3";
            item.ITEM = "图纸名称";
            item.DESCRIPTION = m_dicSystemPar["图纸名称"];
            AddValue(item);

            item = new ExplainItem();
            item.CODE = "2";
            item.ITEM = "计价规范";
            // This row's description comes from the dictionary key "设计规范", which
            // BuildReportDataTable fills from the make-description entry named "编制依据", not from a
            // project property.
            item.DESCRIPTION = m_dicSystemPar["设计规范"];
            AddValue(item);

            item = new ExplainItem();
            item.CODE = "3";
            item.ITEM = "计价依据";
            // Filled from the make-description entry named "设计依据". The result is "" when the
            // project has no such entry.
            item.DESCRIPTION = m_dicSystemPar["设计依据"];
            AddValue(item);

            item = new ExplainItem();
            item.CODE = "4";
            item.ITEM = "计价文件";
            item.DESCRIPTION = m_dicSystemPar["计价文件"]; 
            AddValue(item);

            // With Code "IpdTotalExplainReport", section three is only a heading and the pricing
            // sub-items are skipped. Any other Code adds items 4.1 to 4.3, item 5, and a results
            // section with total cost and tax.
            if (Code == "IpdTotalExplainReport")
            {
                item = new ExplainItem();
                item.CODE = "三";
                item.ITEM = "其它需要说明的问题";
                AddValue(item);                
            }
            else
            {
                item = new ExplainItem();
                item.CODE = "4.1";
                item.ITEM = "计价程序表";
                item.DESCRIPTION = m_dicSystemPar["计价程序表"];
                AddValue(item);

                item = new ExplainItem();
                item.CODE = "4.2";
                item.ITEM = "人、材、机单价";
                item.DESCRIPTION = m_dicSystemPar["人、材、机单价"];
                AddValue(item);

                item = new ExplainItem();
                item.CODE = "4.3";
                item.ITEM = "材料价格取定时间";
                item.DESCRIPTION = m_dicSystemPar["材料价格取定时间"];
                AddValue(item);

                item = new ExplainItem();
                item.CODE = "5"; 
                item.ITEM = "其他";
                AddValue(item);

                item = new ExplainItem();
                item.CODE = "三";
                item.ITEM = "编制结果";
                AddValue(item);

                item = new ExplainItem();
                item.CODE = "1";
                item.ITEM = "总造价";
                item.DESCRIPTION = m_dicSystemPar["总造价"];
                AddValue(item);

                item = new ExplainItem();
                item.CODE = "2";
                item.ITEM = "税金";
                item.DESCRIPTION = m_dicSystemPar["税金"];
                AddValue(item);
            }

        }

        public override void BuildReportDataTable(Model.ProjectModel.ProjectEntity projectEntity)
        {
            // A new dictionary on each build keeps values from an earlier project from carrying
            // over. Every key InitExplainItemList reads is assigned below.
            m_dicSystemPar = new System.Collections.Generic.Dictionary<string, string>();
            m_dicSystemPar["工程名称"] = projectEntity.BaseInfo.ProjectPropertyInfo.ProjectName;
            m_dicSystemPar["设计单位"] = projectEntity.BaseInfo.ProjectPropertyInfo.ProjectDesignCompany;
            // The total and the tax are computed here as decimals and stored as text, because the
            // report rows hold strings only.
            m_dicSystemPar["总造价"] = DecimalToString(projectEntity.GetProjectTrenderFee()); 
            m_dicSystemPar["税金"] = DecimalToString(SumProjectTaxFee(projectEntity));
            m_dicSystemPar["工程地点"] = FindCoverValue(projectEntity, "工程地点");
            m_dicSystemPar["其它概况"] = FindMakeDescriptionValue(projectEntity, "工程概况");
            m_dicSystemPar["设计日期"] = projectEntity.BaseInfo.ProjectPropertyInfo.DesignTime;
            m_dicSystemPar["图纸名称"] = projectEntity.BaseInfo.ProjectPropertyInfo.DrawingName;
            m_dicSystemPar["设计规范"] = FindMakeDescriptionValue(projectEntity, "编制依据");
            m_dicSystemPar["设计依据"] = FindMakeDescriptionValue(projectEntity, "设计依据");
            m_dicSystemPar["计价文件"] = projectEntity.BaseInfo.ProjectPropertyInfo.PricingDocument;
            m_dicSystemPar["计价程序表"] = projectEntity.BaseInfo.ProjectPropertyInfo.PricingTable;
            m_dicSystemPar["人、材、机单价"] = projectEntity.BaseInfo.ProjectPropertyInfo.LSMUnitPrice;
            m_dicSystemPar["材料价格取定时间"] = projectEntity.BaseInfo.ProjectPropertyInfo.MaterialPriceTakeTime;

            // Rows are cleared before either branch adds rows, so building the same entity twice
            // does not append a second copy of the outline.
            ReportDataTable.Rows.Clear();
            // In the user-data branch the dictionary is still filled, but InitExplainItemList is
            // not called, so its fixed outline is not added here.
            if (IsUserData)
            {
                SetReportDataFromUserData(projectEntity);
            }
            else
                InitExplainItemList();
        }
        /// <summary>
        /// List.Find returns the first cover entry whose Name equals key, so later duplicates are
        /// ignored. A missing entry yields "" rather than null, which keeps row descriptions
        /// non-null.
        /// </summary>
        private string FindCoverValue(Model.ProjectModel.ProjectEntity projectEntity, string key)
        {
            var finde = projectEntity.CoverList.Find(p => p.Name == key);
            if (finde == null)
                return "";
            return finde.Rate;
        }


        /// <summary>
        /// Same lookup over MakeDescriptionList: the first match's Rate, or "" when no entry has
        /// that Name.
        /// </summary>
        private string FindMakeDescriptionValue(Model.ProjectModel.ProjectEntity projectEntity, string key)
        {
            var finde = projectEntity.MakeDescriptionList.Find(p => p.Name == key);
            if (finde == null)
                return "";
            return finde.Rate;
        }
        #endregion
    }

}
