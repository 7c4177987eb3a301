/*
 * Builds an XML tree of a distribution-network project's basic information from the project
 * database, then writes it into a zip file as one binary entry. StartExportBaseInfo creates a
 * fresh document with a PROJECT_BASE_INFO root and opens the database at the given path. It then
 * runs ExportBaseInfo, which calls one exporter per section in a fixed order; each exporter
 * appends its own child node and fills it from a query helper. Each query helper picks a bill-mode
 * (清单) or project-mode table from ProjectInfo.WeaveType and turns a failed query into an empty
 * DataTable. SaveXml writes whatever m_xmlDoc holds, so it is meant to run after an export.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Base.CustomControls;
using Base.BaseSetting;
using System.Data;
using Data.DataAccess;

namespace FileConverter
{
    /// <summary>
    /// m_xmlDoc holds the tree being built between StartExportBaseInfo and SaveXml, so one instance
    /// carries one export at a time, and a second StartExportBaseInfo replaces the earlier tree.
    /// techEcnomicParameters and constructParameters supply the column-name to display-name maps
    /// that drive the technical-economic and construction-scale sections. The WeaveType read from
    /// ProjectInfo decides both which sections and rows appear and which tables are queried.
    /// </summary>
    class BaseInfoConvert
    {
        /// <summary>
        /// 解析xml对象
        /// </summary>
        private XmlDocumentExtend m_xmlDoc = null;
        /// <summary>
        /// 导出时候的二进制文件，所要导出的文件名称 
        /// </summary>
        private string m_exportFileName = "工程基本信息.binary";
        /// <summary>
        /// key:相类似的控件名称
        /// value:相对应的节点
        /// </summary>
        private Dictionary<string, XmlNodeExtend> m_selectMap = new Dictionary<string, XmlNodeExtend>();
        /// <summary>
        /// 获取基本参数 的 地址
        /// </summary>
        private string m_applicationBaseParameterPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\基本参数.binary";

        /// <summary>
        /// 技术经济指标实体类
        /// </summary>
        TechEcnomicParameters techEcnomicParameters = new TechEcnomicParameters();

        /// <summary>
        /// 建设规模字典类
        /// </summary>
        ConstructScaleDictionary constructParameters = new ConstructScaleDictionary();

        /// <summary>
        /// 构造函数
        /// </summary>
        public BaseInfoConvert()
        {

        }

        /// <summary>
        /// 保存xml到二进制文件中
        /// </summary>
        /// <param name="zipFilePath"></param>
        /// <param name="bCompress"></param>
        public bool SaveXml(string zipFilePath, bool bCompress = true)
        {
            // Starts as success, so calling SaveXml before any export, while m_xmlDoc is still
            // null, returns true without writing anything.
            bool bRet = true;
            if (m_xmlDoc != null)
            {
                // Writes the tree into the zip at zipFilePath as an entry named by
                // m_exportFileName; bCompress is passed straight through to SaveToZipFile.
                bool bSaveSucced = m_xmlDoc.SaveToZipFile(zipFilePath, m_exportFileName, bCompress, "");
                if (!bSaveSucced)
                {
                    // A failed write reaches the caller here only as a false return value.
                    bRet = false;
                }
            }
            return bRet;
        }

        /// <summary>
        /// 开始启动导出
        /// </summary>
        /// <param name="dataBasePath"></param>
        public void StartExportBaseInfo(string dataBasePath)
        {
            // Each call starts a new document, so nodes from an earlier export are dropped rather
            // than merged.
            m_xmlDoc = new XmlDocumentExtend();
            XmlNodeExtend rootNode = m_xmlDoc.GetRootNode();
            //添加根节点 三大部分 第一部分 基本信息
            if (null == rootNode)
            {
                // If the new document has no root, one named PROJECT_BASE_INFO is created, so
                // every section has a parent to attach to.
                rootNode = new XmlNodeExtend();
                rootNode.Name = "PROJECT_BASE_INFO";
                m_xmlDoc.SetRootNode(rootNode);
            }
            // Must run before ExportBaseInfo, because every Get* helper below sends its query
            // through DbSQL to the database opened here.
            DbSQL.Open(dataBasePath);
            ExportBaseInfo(rootNode);

        }


        /// <summary>
        /// 导出工程基本信息
        /// </summary>
        /// <param name="currentNode"></param>
        private void ExportBaseInfo(XmlNodeExtend currentNode)
        {
            // Sections become root children in exactly this call order; PROJECT_FILE is added
            // first, so it is the first child of the root.
            ExportProjectType(currentNode);
            //划分工程基本参数和调整系数 两大部分 首先导出基本参数 调整系数 内节点必须在基本参数节点之后 否则无法计算 逻辑线路默认地区信息！！！
            ExportBaseParameter(currentNode);
            this.ExportAjustModuls(currentNode);

            // None of the remaining exporters reads another section's nodes; each queries its own
            // table, so reordering them only changes the child order in the output.
            ExportOverHeadAndCableTransport(currentNode);
            ExportMakeDescription(currentNode);
            ExportCover(currentNode);
            ExportEarthWork(currentNode);
            ExportTechEcnomic(currentNode);
            ExportDesignFee(currentNode);
            // This section is skipped entirely outside 清单 mode; see the early return in
            // ExportConstructScale.
            ExportConstructScale(currentNode);//建设规模 广东清单模式
        }
        /// <summary>
        /// 建设规模信息
        /// </summary>
        /// <param name="currentNode"></param>
        private void ExportConstructScale(XmlNodeExtend currentNode)
        {
            // Returns before any node is created, so outside 清单 mode the output has no
            // CONSTRUCTION_SCALE element at all, unlike DESIGN_FEE, which is added even when
            // empty.
            if (ProjectInfo.WeaveType != "清单") return;
            XmlNodeExtend constructScaleNode = new XmlNodeExtend();
            constructScaleNode.Name = "CONSTRUCTION_SCALE";
            currentNode.AddChild(constructScaleNode);
            // Fills the node with one ITEM for each construction-scale column found in the two
            // scale tables.
            GetConstructDictioary(constructScaleNode);
        }
        /// <summary>
        /// 获取建设规模字典
        /// </summary>
        /// <param name="projectItemNode"></param>
        /// <returns></returns>
        private Dictionary<string, string> GetConstructDictioary(XmlNodeExtend projectItemNode)
        {
            // Keys of the shared dictionary are the column names looked up in the tables, and
            // values are the display names written as 名称; the same dictionary object is returned.
            Dictionary<string, string> constructDictionary = constructParameters.ConstructDictionary;
            // Both helpers only build a query for 清单 mode, which ExportConstructScale ensures
            // before calling here.
            DataTable extendScaleTable = GetExtendScale();//项目依据 项目建设方案和备注 数据表
            DataTable projectScaleTable = GetProjectScale();//建设规模线路信息 数据表
            // When either table is null, the dictionary is returned without adding any ITEM nodes.
            if (extendScaleTable == null || null == projectScaleTable) return constructDictionary;
            // Declared outside the loop, so it keeps the table chosen for an earlier key when the
            // current key matches neither table; the Contains check below then skips that key.
            DataTable usedTable = null;
            foreach (var pair in constructDictionary)
            {
                if (extendScaleTable.Columns.Contains(pair.Key))
                {
                    usedTable = extendScaleTable;
                }
                // Checked second, so when both tables have a column of the same name, the
                // project-scale table supplies the value.
                if (projectScaleTable.Columns.Contains(pair.Key))
                {
                    usedTable = projectScaleTable;
                }
                if (null == usedTable) continue;
                if (usedTable.Columns.Contains(pair.Key))
                {
                    XmlNodeExtend itemNode = new XmlNodeExtend();
                    itemNode.Name = "ITEM";
                    itemNode.SetAttribute("名称", pair.Value);
                    // Only the first row is read. A table with the column but no rows still yields
                    // an ITEM, with 名称 from the dictionary and an empty 值.
                    if (usedTable.Rows.Count > 0)
                    {
                        // ToString turns a DBNull cell into an empty string, so null database
                        // values export as empty 值 attributes.
                        itemNode.SetAttribute("值", usedTable.Rows[0][pair.Key].ToString());
                    }
                    else
                    {
                        itemNode.SetAttribute("值", "");
                    }
                    projectItemNode.AddChild(itemNode);
                }
            }
            return constructDictionary;
        }
        /// <summary>
        /// 导出设计费数据
        /// </summary>
        /// <param name="currentNode"></param>
        private void ExportDesignFee(XmlNodeExtend currentNode)
        {
            // DESIGN_FEE is attached before the table is read. An empty fee table, including the
            // empty table returned after a failed query, still leaves an attribute-less DESIGN_FEE
            // element.
            XmlNodeExtend feeNode = new XmlNodeExtend();
            feeNode.Name = "DESIGN_FEE";
            currentNode.AddChild(feeNode);
            DataTable feeTable = GetDesignFee();
            DataRowCollection rows = feeTable.Rows;
            if (rows.Count == 0) return;
            // Every attribute comes from the first row, and further rows are ignored. Each named
            // column must exist, or the DataRow indexer throws ArgumentException.
            feeNode.SetAttribute("工程本体计费额", rows[0]["NOUMENO_PLAN_FUND"].ToString());
            feeNode.SetAttribute("增加或扣除计费额", rows[0]["USER_DEFINED_PLAN_FUND"].ToString());
            feeNode.SetAttribute("计费额合计", rows[0]["TOTAL_PLAN_FUND"].ToString());
            feeNode.SetAttribute("设计费费率计费总额", rows[0]["NOUMENO_RATIO_FUND"].ToString());
            feeNode.SetAttribute("增加或扣除费率计费额", rows[0]["USER_DEFINED_RATIO_FUND"].ToString());
            feeNode.SetAttribute("设计费费率计费额合计", rows[0]["TOTAL_RATIO_FUND"].ToString());
            feeNode.SetAttribute("设计费费率", rows[0]["PLAN_RATIO"].ToString());
            feeNode.SetAttribute("调整系数", rows[0]["PLAN_RATIO_MODULUS"].ToString());
            feeNode.SetAttribute("设计费", rows[0]["PLAN_FUND"].ToString());
            feeNode.SetAttribute("增加或扣除设计费", rows[0]["PLAN_ADJUST_FUND"].ToString());
            feeNode.SetAttribute("设计费合计", rows[0]["PLAN_TOTAL_FUND"].ToString());
        }
        /// <summary>
        /// 导出基本参数
        /// </summary>
        /// <param name="currentNode"></param>
        private void ExportBaseParameter(XmlNodeExtend currentNode)
        {
            // Unlike the other sections, each ITEM here carries a single attribute named after a
            // form control, for example textBoxProjectCode set to the project code, instead of a
            // 名称/值 pair.
            Dictionary<string, string> baseInfoDic = BaseInfoDictionary();
            XmlNodeExtend baseParameterNode = new XmlNodeExtend();
            baseParameterNode.Name = "BASE_INFO";
            currentNode.AddChild(baseParameterNode);
            foreach (var pair in baseInfoDic)
            {
                XmlNodeExtend itemNode = new XmlNodeExtend();
                itemNode.Name = "ITEM";
                itemNode.SetAttribute(pair.Key, pair.Value);
                baseParameterNode.AddChild(itemNode);
            }
        }
        /// <summary>
        /// 获取基本参数的字典 
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> BaseInfoDictionary()
        {
            // Keys are form control names that become attribute names in BASE_INFO; values are
            // taken from ProjectInfo or fixed below.
            Dictionary<string, string> baseDictionary = new Dictionary<string, string>();
            baseDictionary["textBoxProjectCode"] = ProjectInfo.ProjectCode;
            baseDictionary["numericEditMaterialCustodyRate"] = ProjectInfo.StorageRatio;
            baseDictionary["numericEditMaterialTransportRate"] = ProjectInfo.ServiceRatio;
            baseDictionary["numericEditEquipmentTransportMixRate"] = ProjectInfo.EquipmentTransit;
            baseDictionary["numericEditTaxRate"] = ProjectInfo.Tax;
            baseDictionary["comboBoxBudgetType"] = ProjectInfo.State;
            baseDictionary["textBoxProjectName"] = ProjectInfo.ProjectName;
            baseDictionary["numericEditMountainRate"] = ProjectInfo.MountainRate;
            baseDictionary["numericEditCountryRate"] = ProjectInfo.CountryRate;
            baseDictionary["numericEditHillRate"] = ProjectInfo.HillRate;
            // Only the exact string "0" selects 按参数计算; any other ComputeState, including an empty
            // or null one, exports 一笔性建贷利息.
            if (ProjectInfo.ComputeState == "0")
            {
                baseDictionary["radioButtonAccrualType"] = "按参数计算";
            }
            else
            {
                baseDictionary["radioButtonAccrualType"] = "一笔性建贷利息";
            }
            // Voltage level and city type are fixed literals here and are not read from the
            // project.
            baseDictionary["comboBoxVoltageLevel"] = "20kV";
            baseDictionary["comboBoxCityType"] = "未知地区";

            baseDictionary["numericEditAccrualRate"] = ProjectInfo.AccrualScale;
            baseDictionary["textBoxAccrualTotal"] = ProjectInfo.AccrualFund;
            baseDictionary["textBoxAccrualTotalTime"] = ProjectInfo.AccrualDate;
            baseDictionary["numericEditAccrualYearRate"] = ProjectInfo.InterestRate;
            // Line length and construction capacity are always exported as "0".
            baseDictionary["numericEditLineLength"] = "0";
            baseDictionary["numericEditConstructCapacity"] = "0";
            return baseDictionary;
        }
       
        /// <summary>
        /// 导出封面数据
        /// </summary>
        /// <param name="currentNode"></param>
        private void ExportCover(XmlNodeExtend currentNode)
        {
            // Each cover field becomes an ITEM child carrying 名称 and 值, under a COVER node that is
            // itself labelled 封面.
            XmlNodeExtend topNode = new XmlNodeExtend();
            topNode.Name = "COVER";
            topNode.SetAttribute("名称", "封面");
            currentNode.AddChild(topNode);
            Dictionary<string, string> coverDictioanry = CoverDictionary();
            foreach (var pair in coverDictioanry)
            {
                XmlNodeExtend itemNode = new XmlNodeExtend();
                itemNode.Name = "ITEM";
                itemNode.SetAttribute("名称", pair.Key);
                itemNode.SetAttribute("值", pair.Value);
                topNode.AddChild(itemNode);
            }
        }
        /// <summary>
        /// 导出封面的字典 
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> CoverDictionary()
        {
            Dictionary<string, string> coverDictionary = new Dictionary<string, string>();
            // Every field below reads Rows[0] without a row check, so the cover table must hold at
            // least one row, or the first access throws IndexOutOfRangeException.
            DataTable coverTable = GetCover();
            coverDictionary["工程名称"] = coverTable.Rows[0]["PROJECT_NAME"].ToString();
            // The initial DateTime.Now is a placeholder only; TryParse assigns its out parameter
            // whether or not parsing succeeds.
            DateTime createTime = DateTime.Now;
            if (DateTime.TryParse(coverTable.Rows[0]["LAST_MODIFY_TIME"].ToString(), out createTime))
            {
                // A parsable timestamp is cut to its year-month-day part. Text that does not parse
                // is copied unchanged in the else branch, so 创建时间 is always filled.
                coverDictionary["创建时间"] = createTime.ToString("yyyy-MM-dd");
            }
            else
            {
                coverDictionary["创建时间"] = coverTable.Rows[0]["LAST_MODIFY_TIME"].ToString();
            }

            coverDictionary["总费用(元)"] = coverTable.Rows[0]["TOTAL_FUND"].ToString();
            coverDictionary["施工费(元)"] = coverTable.Rows[0]["CONSTRUCT_FUND"].ToString();
            coverDictionary["其他费用(元)"] = coverTable.Rows[0]["OTHER_FUND"].ToString();
            coverDictionary["设计费(元)"] = coverTable.Rows[0]["PLAN_FUND"].ToString();
            coverDictionary["工程地点"] = coverTable.Rows[0]["CONSTRUCT_POSITION"].ToString();
            coverDictionary["编制人"] = coverTable.Rows[0]["WEAVE"].ToString();
            coverDictionary["编制日期"] = coverTable.Rows[0]["WEAVE_DATA"].ToString();
            coverDictionary["校核"] = coverTable.Rows[0]["COLLATE"].ToString();
            coverDictionary["校核日期"] = coverTable.Rows[0]["COLLATE_DATA"].ToString();
            coverDictionary["审核"] = coverTable.Rows[0]["CENSOR"].ToString();
            coverDictionary["审核日期"] = coverTable.Rows[0]["CENSOR_DATA"].ToString();
            coverDictionary["主管"] = coverTable.Rows[0]["DIRECTOR"].ToString();
            coverDictionary["主管审核日期"] = coverTable.Rows[0]["DIRECTOR_DATA"].ToString();
            coverDictionary["联系人"] = coverTable.Rows[0]["LINKMAN"].ToString();
            coverDictionary["联系人审核日期"] = coverTable.Rows[0]["LINKMAN_DATA"].ToString();
            // A DBNull logo becomes an empty string through ToString and is skipped. A stored byte
            // array's ToString is its non-empty type name, so it reaches the cast, which requires
            // the value to be byte[].
            if (coverTable.Rows[0]["COVER_LOGO"].ToString().Length > 0)
            {
                // The logo bytes are written inline as Base64 text, so the image travels as an
                // ordinary XML attribute value.
                string strBase64 = Convert.ToBase64String((byte[])coverTable.Rows[0]["COVER_LOGO"]);
                coverDictionary["公司LOGO"] = strBase64;
            }
            else
            {
                coverDictionary["公司LOGO"] = "";
            }
            coverDictionary["图  号"] = coverTable.Rows[0]["BLUEPRINT_CODE"].ToString();
            coverDictionary["单位名称"] = coverTable.Rows[0]["DEPARTMENT"].ToString();
            coverDictionary["设计证书编号"] = coverTable.Rows[0]["CERTIFICATE_CODE"].ToString();
            coverDictionary["地区"] = coverTable.Rows[0]["AREA"].ToString();
            coverDictionary["项目类型"] = coverTable.Rows[0]["PROJECT_TYPE"].ToString();
            coverDictionary["图纸类型"] = coverTable.Rows[0]["BLUEPRINT_TYPE"].ToString();
            coverDictionary["建设单位"] = coverTable.Rows[0]["CONSTRUCT_DEPARTMENT"].ToString();
            coverDictionary["施工单位"] = coverTable.Rows[0]["BUILD_DEPARTMENT"].ToString();
            coverDictionary["监理单位"] = coverTable.Rows[0]["SUPERVISE_DEPARTMENT"].ToString();
            coverDictionary["设计单位"] = coverTable.Rows[0]["DESIGN_DEPARTMENT"].ToString();
            return coverDictionary;
        }
        /// <summary>
        /// 导出土石方工程信息
        /// </summary>
        /// <param name="currentNode"></param>
        private void ExportEarthWork(XmlNodeExtend currentNode)
        {
            // EARTHWORK_LIST is always added, even when the earthwork table has no rows.
            XmlNodeExtend earthTopNode = new XmlNodeExtend();
            earthTopNode.Name = "EARTHWORK_LIST";
            currentNode.AddChild(earthTopNode);
            DataTable earthWorkItemTable = GetEarthWorkItem();
            for (int i = 0; i < earthWorkItemTable.Rows.Count; i++)
            {
                XmlNodeExtend itemNode = new XmlNodeExtend();
                itemNode.Name = "EARTHWORK_ITEM";
                // In 清单 mode, a row with an empty BILL_POSITION is skipped before any attribute is
                // set, and the node built for it is never attached; in other modes every row is
                // exported.
                if (ProjectInfo.WeaveType == "清单")
                {
                    string strBillPosition = earthWorkItemTable.Rows[i]["BILL_POSITION"].ToString();
                    if (strBillPosition.Length == 0) continue;//数据库中没有相对应的数据项
                }
                // FOUNDATION_TYPE written here is read again in InitEarthWorkItemChild to choose
                // the optional pit type.
                itemNode.SetAttribute("名称", earthWorkItemTable.Rows[i]["FORMULAE_NAME"].ToString());
                itemNode.SetAttribute("计算公式", earthWorkItemTable.Rows[i]["COMPUTE_FORMULAE"].ToString());
                itemNode.SetAttribute("图片", earthWorkItemTable.Rows[i]["GRAPH_ID"].ToString());
                itemNode.SetAttribute("埋深", earthWorkItemTable.Rows[i]["DEPTH"].ToString());
                itemNode.SetAttribute("数量", earthWorkItemTable.Rows[i]["AMOUNT"].ToString());
                itemNode.SetAttribute("坑类型", earthWorkItemTable.Rows[i]["FOUNDATION_TYPE"].ToString());
                earthTopNode.AddChild(itemNode);
                // Runs after the item is attached and issues one extra query per exported row, to
                // fetch that row's variables.
                InitEarthWorkItemChild(itemNode, earthWorkItemTable, earthWorkItemTable.Rows[i]);
            }
        }
        /// <summary>
        /// 初始化土石方工程子节点
        /// </summary>
        /// <param name="earthWorkItemNode">工程节点</param>
        /// <param name="table"></param>
        /// <param name="row"></param>
        private void InitEarthWorkItemChild(XmlNodeExtend earthWorkItemNode, DataTable table, DataRow row)
        {
            // The ID is passed as text and quoted inside GetEarthWorkVarialble; rows return
            // ordered by TAXIS_POSITION, so the VARIABLE children keep that order.
            DataTable earthVariableTable = GetEarthWorkVarialble(row["EARTHWORK_ID"].ToString());
            for (int i = 0; i < earthVariableTable.Rows.Count; i++)
            {
                XmlNodeExtend itemNode = new XmlNodeExtend();
                itemNode.Name = "VARIABLE";
                itemNode.SetAttribute("代号", earthVariableTable.Rows[i]["VARIABLE_CODE"].ToString());
                itemNode.SetAttribute("名称", earthVariableTable.Rows[i]["COMMENTS"].ToString());
                itemNode.SetAttribute("数值", earthVariableTable.Rows[i]["AMOUNT"].ToString());
                earthWorkItemNode.AddChild(itemNode);
            }
            //石方坑类型
            XmlNodeExtend tunnelOptionalNode = new XmlNodeExtend();
            // TUNNEL_OPTIONAL is always added and holds at most one ITEM. It stays empty when
            // FOUNDATION_TYPE is blank or is not one of the seven pit types in
            // GetDictionaryBillOption.
            tunnelOptionalNode.Name = "TUNNEL_OPTIONAL";
            tunnelOptionalNode.SetAttribute("注释", "可选坑类型");
            string earthKindType = row["FOUNDATION_TYPE"].ToString();
            if (earthKindType.Length > 0)
            {
                // The pit-type map is rebuilt for each earthwork row that has a non-empty pit
                // type.
                Dictionary<string, string> billOptionDic = GetDictionaryBillOption();
                if (billOptionDic.ContainsKey(earthKindType))
                {
                    XmlNodeExtend kindTypeNode = new XmlNodeExtend();
                    kindTypeNode.Name = "ITEM";
                    kindTypeNode.SetAttribute("名称", earthKindType);
                    kindTypeNode.SetAttribute("清单编号", billOptionDic[earthKindType]);
                    tunnelOptionalNode.AddChild(kindTypeNode);
                }
            }
            earthWorkItemNode.AddChild(tunnelOptionalNode);
            //土壤节点
            XmlNodeExtend earthPercentNode = new XmlNodeExtend();
            earthPercentNode.Name = "SOIL_PERCENT";
            earthWorkItemNode.AddChild(earthPercentNode);
            // The table argument is used only for this column check; it tells whether the database
            // has the per-soil percentage column at all.
            if (table.Columns.Contains("EARTH_PERCENT"))
            {
                string earthWorkPercentStr = row["EARTH_PERCENT"].ToString();
                // Parses comma-separated "name:percent" pairs. Example: "普通土:60,坚石:40" gives two
                // SOIL_TYPE nodes, (普通土, 60) and (坚石, 40). An entry without a colon, such as the
                // single empty entry produced by an empty string, is skipped, and "a:b:c" keeps
                // only a and b. Percentages are copied as text without checking that they add up
                // to 100.
                string[] earthArr = earthWorkPercentStr.Split(',');
                for (int i = 0; i < earthArr.Count(); i++)
                {
                    string kv = earthArr[i];
                    string[] typePercentArr = kv.Split(':');
                    if (typePercentArr.Count() < 2) continue;
                    XmlNodeExtend soilNode = new XmlNodeExtend();
                    soilNode.Name = "SOIL_TYPE";
                    soilNode.SetAttribute("名称", typePercentArr[0]);
                    soilNode.SetAttribute("所占比例", typePercentArr[1]);
                    earthPercentNode.AddChild(soilNode);
                }
            }
            else
            {//兼容老工程
                // Databases without the EARTH_PERCENT column get a single SOIL_TYPE of 普通土 at 100
                // percent, so SOIL_PERCENT is never empty in that case.
                XmlNodeExtend soilNode = new XmlNodeExtend();
                soilNode.Name = "SOIL_TYPE";
                soilNode.SetAttribute("名称", "普通土");
                soilNode.SetAttribute("所占比例", "100");
                earthPercentNode.AddChild(soilNode);
            }
        }
        /// <summary>
        /// 坑类型对应的清单编号字典
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> GetDictionaryBillOption()
        {
            // Lookups are exact string matches on FOUNDATION_TYPE. The three pole, guy and tower
            // pits share one bill code, and 基面 and 尖峰 share another.
            Dictionary<string, string> dictionaryBillOption = new Dictionary<string, string>();
            dictionaryBillOption["电杆坑"] = "PT20102"; //土方阶梯开挖（ｍ³） 
            dictionaryBillOption["拉线坑"] = "PT20102"; //土方阶梯开挖（ｍ³） 		
            dictionaryBillOption["铁塔坑"] = "PT20102"; //土方阶梯开挖（ｍ³） 			
            dictionaryBillOption["排水沟"] = "PT20104";  //土方原松填土夯实
            dictionaryBillOption["基面"] = "PT20105"; //土方 开挖				
            dictionaryBillOption["尖峰"] = "PT20105"; //土方 开挖			
            dictionaryBillOption["接地槽"] = "PT20103"; //土方直槽开挖（ｍ）
            return dictionaryBillOption;
        }
        /// <summary>
        /// 导出技术经济指标
        /// </summary>
        /// <param name="currentNode"></param>
        private void ExportTechEcnomic(XmlNodeExtend currentNode)
        {
            // Builds five PROJECT_ITEM children in a fixed order. The name string passed to each
            // call both labels the node and selects the table in GetTechEconomic, so the two must
            // match exactly.
            XmlNodeExtend topFatherNode = new XmlNodeExtend();
            topFatherNode.Name = "TECH_ECNOMIC_INDEX";
            currentNode.AddChild(topFatherNode);
            XmlNodeExtend projectItemNode = new XmlNodeExtend();
            //配电站开关站
            projectItemNode.Name = "PROJECT_ITEM";
            projectItemNode.SetAttribute("名称", "配电站（开关站）");
            topFatherNode.AddChild(projectItemNode);
            GetTechEconomicDictioary("配电站（开关站）", projectItemNode);
            //成套式变电站
            projectItemNode = new XmlNodeExtend();
            projectItemNode.Name = "PROJECT_ITEM";
            projectItemNode.SetAttribute("名称", "成套式变电站");
            topFatherNode.AddChild(projectItemNode);
            GetTechEconomicDictioary("成套式变电站", projectItemNode);
            //架空线路工程
            projectItemNode = new XmlNodeExtend();
            projectItemNode.Name = "PROJECT_ITEM";
            projectItemNode.SetAttribute("名称", "架空线路工程");
            topFatherNode.AddChild(projectItemNode);
            GetTechEconomicDictioary("架空线路工程", projectItemNode);
            //电缆线路工程
            projectItemNode = new XmlNodeExtend();
            projectItemNode.Name = "PROJECT_ITEM";
            projectItemNode.SetAttribute("名称", "电缆线路工程");
            topFatherNode.AddChild(projectItemNode);
            GetTechEconomicDictioary("电缆线路工程", projectItemNode);
            //通信及调度自动化
            projectItemNode = new XmlNodeExtend();
            projectItemNode.Name = "PROJECT_ITEM";
            projectItemNode.SetAttribute("名称", "通信及调度自动化");
            topFatherNode.AddChild(projectItemNode);
            GetTechEconomicDictioary("通信及调度自动化", projectItemNode);
        }
        /// <summary>
        /// 获取技术经济指标的字典
        /// </summary>
        /// <param name="strProjectType"></param>
        /// <param name="projectItemNode"></param>
        /// <returns></returns>
        private Dictionary<string, string> GetTechEconomicDictioary(string strProjectType,
            XmlNodeExtend projectItemNode)
        {
            // Keys of the shared name dictionary are column names. Only columns present in the
            // queried table become ITEM nodes, so a column missing from one project type's table
            // simply drops that item for that type.
            Dictionary<string, string> techEconomicDictionary = techEcnomicParameters.TechEcnomicNameDictionary;
            DataTable techEconomicTable = GetTechEconomic(strProjectType);
            foreach (var pair in techEconomicDictionary)
            {
                if (techEconomicTable.Columns.Contains(pair.Key))
                {
                    XmlNodeExtend itemNode = new XmlNodeExtend();
                    itemNode.Name = "ITEM";
                    // The PROJECT_ID column takes its label from ProjectIdNameDictionary keyed by
                    // the project type, so each of the five type strings must be a key there, or
                    // the lookup throws KeyNotFoundException. Other columns use the dictionary
                    // value as the label.
                    itemNode.SetAttribute("名称", pair.Key == "PROJECT_ID" ? techEcnomicParameters.ProjectIdNameDictionary[strProjectType] : pair.Value);
                    // Only the first row is read. A table with columns but no rows still yields
                    // items, with an empty 值.
                    if (techEconomicTable.Rows.Count > 0)
                    {
                        itemNode.SetAttribute("值", techEconomicTable.Rows[0][pair.Key].ToString());
                    }
                    else
                    {
                        itemNode.SetAttribute("值", "");
                    }
                    projectItemNode.AddChild(itemNode);
                }
            }
            return techEconomicDictionary;
        }
        /// <summary>
        /// 导出编制说明
        /// </summary>
        /// <param name="currentNode"></param>
        private void ExportMakeDescription(XmlNodeExtend currentNode)
        {
            XmlNodeExtend topNode = new XmlNodeExtend();//编制说明父节点
            topNode.Name = "MAKE_DESCRIPTION";
            currentNode.AddChild(topNode);
            // The six items below read Rows[0] directly, so the description table must hold at
            // least one row. The items are added in the fixed order shown.
            DataTable makeDescriptionTable = GetMakeDescription();

            XmlNodeExtend itemNode = new XmlNodeExtend();
            itemNode.Name = "ITEM";
            itemNode.SetAttribute("名称", "设计依据");
            itemNode.SetAttribute("值", makeDescriptionTable.Rows[0]["PLAN_BASE"].ToString());
            topNode.AddChild(itemNode);

            itemNode = new XmlNodeExtend();
            itemNode.Name = "ITEM";
            itemNode.SetAttribute("名称", "工程动态投资");
            itemNode.SetAttribute("值", makeDescriptionTable.Rows[0]["DYNAMIC_INVEST"].ToString());
            topNode.AddChild(itemNode);

            itemNode = new XmlNodeExtend();
            itemNode.Name = "ITEM";
            itemNode.SetAttribute("名称", "工程静态投资");
            itemNode.SetAttribute("值", makeDescriptionTable.Rows[0]["STATIC_INVEST"].ToString());
            topNode.AddChild(itemNode);

            itemNode = new XmlNodeExtend();
            itemNode.Name = "ITEM";
            itemNode.SetAttribute("名称", "工程概况");
            itemNode.SetAttribute("值", makeDescriptionTable.Rows[0]["PROJECT_THING"].ToString());
            topNode.AddChild(itemNode);

            itemNode = new XmlNodeExtend();
            itemNode.Name = "ITEM";
            itemNode.SetAttribute("名称", "编制依据");
            itemNode.SetAttribute("值", makeDescriptionTable.Rows[0]["WEAVE_BASE"].ToString());
            topNode.AddChild(itemNode);

            itemNode = new XmlNodeExtend();
            itemNode.Name = "ITEM";
            itemNode.SetAttribute("名称", "编制方法");
            itemNode.SetAttribute("值", makeDescriptionTable.Rows[0]["WEAVE_MEAN"].ToString());
            topNode.AddChild(itemNode);
        }
        /// <summary>
        /// 导出工程文件信息
        /// </summary>
        /// <param name="currentNode"></param>
        private void ExportProjectType(XmlNodeExtend currentNode)
        {
            XmlNodeExtend projectInfoNode = new XmlNodeExtend();
            projectInfoNode.Name = "PROJECT_FILE";
            if (null == projectInfoNode.Attributes) projectInfoNode.Attributes = new List<KeyValue>();
            projectInfoNode.SetAttribute("软件类型", "配网");
            // Software type and version are literals. Only 工程模式 comes from the project, recording
            // the WeaveType that decided which tables supplied the rest of the export.
            projectInfoNode.SetAttribute("工程模式", ProjectInfo.WeaveType);
            projectInfoNode.SetAttribute("工程版本号", "1.0.0.0");
            currentNode.AddChild(projectInfoNode);
        }
        /// <summary>
        /// 导出架空线路和电缆线路运输参数配置信息
        /// </summary>
        /// <param name="currentNode"></param>
        private void ExportOverHeadAndCableTransport(XmlNodeExtend currentNode)
        {
            // TRANSPORT_CONFIG always gets two TRANSPORT_TYPE children, 架空 first and then 电缆, even
            // when their tables are empty.
            XmlNodeExtend transportConfigNode = new XmlNodeExtend();
            transportConfigNode.Name = "TRANSPORT_CONFIG";
            currentNode.AddChild(transportConfigNode);

            //架空运输参数
            DataTable overHeadTransPortTable = GetTransportParameter(2);
            // Rows queried with project type 2 are exported under the node labelled 架空.
            XmlNodeExtend overheadChildNode = new XmlNodeExtend();
            overheadChildNode.Name = "TRANSPORT_TYPE";
            overheadChildNode.SetAttribute("名称", "架空");
            transportConfigNode.AddChild(overheadChildNode);
            ExportTransPort(overheadChildNode, overHeadTransPortTable.Rows);



            //电缆运输参数
            DataTable cableTransPortTable = GetTransportParameter(3);
            // Rows queried with project type 3 are exported under the node labelled 电缆.
            XmlNodeExtend cableChildNode = new XmlNodeExtend();
            cableChildNode.Name = "TRANSPORT_TYPE";
            cableChildNode.SetAttribute("名称", "电缆");
            transportConfigNode.AddChild(cableChildNode);
            ExportTransPort(cableChildNode, cableTransPortTable.Rows);
        }
        /// <summary>
        /// 导出架空运输和电缆运输架
        /// </summary>
        /// <param name="tranConfigNode"></param>
        /// <param name="rows"></param>
        private void ExportTransPort(XmlNodeExtend tranConfigNode, DataRowCollection rows)
        {
            // Loss rates are not read from the table; they are looked up by TRANSIT_TYPE_NAME in
            // the fixed map. Every transit name in the table must therefore be one of its eight
            // keys, or the indexer throws KeyNotFoundException.
            Dictionary<string, string> transPortDictionary = TransportDictionary();
            for (int i = 0; i < rows.Count; i++)
            {
                XmlNodeExtend childNode = new XmlNodeExtend();//架空运输参数子节点
                childNode.Name = "ITEM";
                // Each ITEM copies the type ID and name, then the ratio and transport columns for
                // manpower, car and ship, with the looked-up loss rate placed between them.
                childNode.SetAttribute("ID", rows[i]["TRANSIT_TYPE_ID"].ToString());
                childNode.SetAttribute("名称", rows[i]["TRANSIT_TYPE_NAME"].ToString());
                childNode.SetAttribute("损耗率", transPortDictionary[rows[i]["TRANSIT_TYPE_NAME"].ToString()]);
                childNode.SetAttribute("人力比例", rows[i]["MANPOWER_SCALE"].ToString());
                childNode.SetAttribute("人力运输", rows[i]["MANPOWER_TRANSIT"].ToString());
                childNode.SetAttribute("汽车比例", rows[i]["CAR_SCALE"].ToString());
                childNode.SetAttribute("汽车运输", rows[i]["CAR_TRANSIT"].ToString());
                childNode.SetAttribute("船舶比例", rows[i]["SHIP_SCALE"].ToString());
                childNode.SetAttribute("船舶运输", rows[i]["SHIP_TRANSIT"].ToString());
                tranConfigNode.AddChild(childNode);
            }
        }
        /// <summary>
        /// 损耗字典 硬编写
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> TransportDictionary()
        {
            // Rates are kept as strings so they go straight into attributes; 木杆 and 钢管杆 carry "0".
            Dictionary<string, string> transportDictionary = new Dictionary<string, string>();
            transportDictionary["混凝土杆"] = "0.5";
            transportDictionary["混凝土预制品"] = "3.5";
            transportDictionary["木杆"] = "0";
            transportDictionary["塔材"] = "0.5";
            transportDictionary["线材"] = "0.6";
            transportDictionary["金具、绝缘子、零星钢材"] = "0.5";
            transportDictionary["砂、石、石灰、水泥、砖、土、水"] = "2.5";
            transportDictionary["钢管杆"] = "0";
            return transportDictionary;
        }

        /// <summary>
        /// 导出土建 安装 调整系数
        /// </summary>
        /// <param name="currentNode"></param>
        private void ExportAjustModuls(XmlNodeExtend currentNode)
        {
            // Every value below reads ajustRows[0], so the adjustment table must hold at least one
            // row, or building LABOR throws IndexOutOfRangeException.
            DataTable ajustTable = GetAjustModuls();
            DataRowCollection ajustRows = ajustTable.Rows;
            XmlNodeExtend topFatherNode = new XmlNodeExtend();
            topFatherNode.Name = "RATE_ADJUST";
            if (null == topFatherNode.Attributes) topFatherNode.Attributes = new List<KeyValue>();
            // The region and price-name labels are fixed literals and are not read from the
            // database.
            topFatherNode.SetAttribute("地区", "广东(一类地区)");
            topFatherNode.SetAttribute("价格名称", "2011年上半年调整系数");

            XmlNodeExtend labor = new XmlNodeExtend();
            labor.Name = "LABOR";
            // LABOR holds the building and installation labour coefficients from the same first
            // row.
            labor.SetAttribute("建筑", ajustRows[0]["BUILD_MANPOWER"].ToString());
            labor.SetAttribute("安装", ajustRows[0]["INSTALL_MANPOWER"].ToString());
            topFatherNode.AddChild(labor);
            XmlNodeExtend stuffMachine = new XmlNodeExtend();
            stuffMachine.Name = "STUFF_MACHINE";
            // The 建筑 set yields five categories (配电, 架空, 电缆, 通信, 工程单项) and the 安装 set four.
            // STUFF_MACHINE therefore ends up with nine COEFFICIENT nodes, the 建筑 ones first.
            Dictionary<string, AjustModel> buildDictionary = AjustModulsDictionary(ajustRows[0], "建筑");
            foreach (var pair in buildDictionary)
            {
                AjustModel ajustModel = pair.Value;
                XmlNodeExtend coefficient = new XmlNodeExtend();
                coefficient.Name = "COEFFICIENT";
                coefficient.SetAttribute("专业", "建筑");
                coefficient.SetAttribute("工程类别", pair.Key);
                // 电压等级 is always written as an empty string.
                coefficient.SetAttribute("电压等级", "");
                coefficient.SetAttribute("材料系数", ajustModel.Material);
                coefficient.SetAttribute("机械系数", ajustModel.Machine);
                stuffMachine.AddChild(coefficient);
            }
            Dictionary<string, AjustModel> installDictionary = AjustModulsDictionary(ajustRows[0], "安装");
            foreach (var pair in installDictionary)
            {
                AjustModel ajustModel = pair.Value;
                XmlNodeExtend coefficient = new XmlNodeExtend();
                coefficient.Name = "COEFFICIENT";
                coefficient.SetAttribute("专业", "安装");
                coefficient.SetAttribute("工程类别", pair.Key);
                coefficient.SetAttribute("电压等级", "");
                coefficient.SetAttribute("材料系数", ajustModel.Material);
                coefficient.SetAttribute("机械系数", ajustModel.Machine);
                stuffMachine.AddChild(coefficient);
            }
            topFatherNode.AddChild(stuffMachine);
            // RATE_ADJUST is attached only after all its children are built, so if any column read
            // above throws, no partial RATE_ADJUST node reaches the root.
            currentNode.AddChild(topFatherNode);
        }
        /// <summary>
        /// 调整系数模型
        /// </summary>
        private class AjustModel
        {
            /// <summary>
            /// 材料系数
            /// </summary>
            public string Material { get; set; }
            /// <summary>
            /// 机械系数
            /// </summary>
            public string Machine { get; set; }
        }
        /// <summary>
        /// 获取调整系数的字典 
        /// </summary>
        /// <param name="row"></param>
        /// <param name="ProjectSpecType"></param>
        /// <returns>string为工程类别 为unicode编码</returns>
        private Dictionary<string, AjustModel> AjustModulsDictionary(DataRow row, string ProjectSpecType)
        {
            // Maps category labels to material and machine pairs read from category-specific
            // columns. Any ProjectSpecType other than 建筑 or 安装 returns an empty dictionary.
            Dictionary<string, AjustModel> ajustModuls = new Dictionary<string, AjustModel>();
            if (ProjectSpecType == "建筑")
            {//配电
                // The 建筑 branch reads columns prefixed BUILD_, and 工程单项 exists only in this
                // branch.
                AjustModel collumModel = new AjustModel();
                collumModel.Material = row["BUILD_POWER_MATERIAL"].ToString();
                collumModel.Machine = row["BUILD_POWER_MACHINE"].ToString();
                ajustModuls["配电"] = collumModel;
                //架空
                collumModel = new AjustModel();
                collumModel.Material = row["BUILD_TROLLY_WIRE_MATERIAL"].ToString();
                collumModel.Machine = row["BUILD_TROLLY_WIRE_MACHINE"].ToString();
                ajustModuls["架空"] = collumModel;
                //电缆
                collumModel = new AjustModel();
                collumModel.Material = row["BUILD_CABLE_MATERIAL"].ToString();
                collumModel.Machine = row["BUILD_CABLE_MACHINE"].ToString();
                ajustModuls["电缆"] = collumModel;
                //通信
                collumModel = new AjustModel();
                collumModel.Material = row["BUILD_COMMUNICATE_MATERIAL"].ToString();
                collumModel.Machine = row["BUILD_COMMUNICATE_MACHINE"].ToString();
                ajustModuls["通信"] = collumModel;
                //其他
                collumModel = new AjustModel();
                collumModel.Material = row["BUILD_MONOMIAL_MATERIAL"].ToString();
                collumModel.Machine = row["BUILD_MONOMIAL_MACHINE"].ToString();
                ajustModuls["工程单项"] = collumModel;
            }
            else if (ProjectSpecType == "安装")
            {
                // Mirrors the 建筑 branch using INSTALL_ columns, but has no 工程单项 entry, so it
                // returns four pairs.
                AjustModel collumModel = new AjustModel();
                collumModel.Material = row["INSTALL_POWER_MATERIAL"].ToString();
                collumModel.Machine = row["INSTALL_POWER_MACHINE"].ToString();
                ajustModuls["配电"] = collumModel;
                //架空
                collumModel = new AjustModel();
                collumModel.Material = row["INSTALL_TROLLY_WIRE_MATERIAL"].ToString();
                collumModel.Machine = row["INSTALL_TROLLY_WIRE_MACHINE"].ToString();
                ajustModuls["架空"] = collumModel;
                //电缆
                collumModel = new AjustModel();
                collumModel.Material = row["INSTALL_CABLE_MATERIAL"].ToString();
                collumModel.Machine = row["INSTALL_CABLE_MACHINE"].ToString();
                ajustModuls["电缆"] = collumModel;
                //通信
                collumModel = new AjustModel();
                collumModel.Material = row["INSTALL_COMMUNICATE_MATERIAL"].ToString();
                collumModel.Machine = row["INSTALL_COMMUNICATE_MACHINE"].ToString();
                ajustModuls["通信"] = collumModel;
            }
            return ajustModuls;
        }
        /// <summary>
        /// 查询调整系数数据
        /// </summary>
        /// <returns></returns>
        private DataTable GetAjustModuls()
        {
            // All query helpers follow one pattern: 清单 mode reads the BILL table, and any other
            // WeaveType reads the PROJ table.
            string strSelect = "";
            if (ProjectInfo.WeaveType == "清单")
            {
                strSelect = "Select * from EPPD_B_BILL_ADJUST_MODULUS";
            }
            else
            {
                strSelect = "Select * from EPPD_B_PROJ_ADJUST_MODULUS";
            }

            DataSet dsCinfigInfo = new DataSet();
            try
            {
                dsCinfigInfo = DbSQL.Query(strSelect);
            }
            catch (System.Exception e)
            {
                // On failure, a message box shows the exception text, and the method returns an
                // empty DataTable with no columns and no rows instead of rethrowing.
                string strException = "获取调整系数模板错误！";
                MessageBoxExtend.Show(strException + e.Message.ToString(), "提示", false);
                return new DataTable();
            }
            // On success, the first table of the result set is handed back.
            return dsCinfigInfo.Tables[0];
        }
        /// <summary>
        /// 获取运输参数
        /// </summary>
        /// <param name="ProjectType"></param>
        /// <returns></returns>
        private DataTable GetTransportParameter(int ProjectType)
        {
            string strSelect = "";
            if (ProjectInfo.WeaveType == "清单")
            {
                // The integer type is concatenated into the SQL, and rows are ordered by
                // TAXIS_POSITION, so the exported ITEM nodes follow that order.
                strSelect = "Select * from EPPD_B_BILL_TRANSIT where PROJECT_TYPE = " + ProjectType + "  order by TAXIS_POSITION asc";
            }
            else
            {
                strSelect = "Select * from EPPD_B_PROJ_TRANSIT where PROJECT_TYPE = " + ProjectType + " order by TAXIS_POSITION asc";
            }

            DataSet dsCinfigInfo = new DataSet();
            try
            {
                dsCinfigInfo = DbSQL.Query(strSelect);
            }
            catch (System.Exception e)
            {
                string strException = "获取运输参数模板错误！";
                MessageBoxExtend.Show(strException + e.Message.ToString(), "提示", false);
                return new DataTable();
            }
            return dsCinfigInfo.Tables[0];
        }
        /// <summary>
        /// 获取编制说明
        /// </summary>
        /// <returns></returns>
        private DataTable GetMakeDescription()
        {
            string strSelect = "";
            if (ProjectInfo.WeaveType == "清单")
            {
                strSelect = "Select * from EPPD_B_BILL_WEAVE_DEPICT";
            }
            else
            {
                strSelect = "Select * from EPPD_B_PROJ_WEAVE_DEPICT";
            }
            DataSet dsCinfigInfo = new DataSet();
            try
            {
                dsCinfigInfo = DbSQL.Query(strSelect);
            }
            catch (System.Exception e)
            {
                // Handles failure like GetAjustModuls: a message box, then an empty DataTable.
                string strException = "获取编制说明！";
                MessageBoxExtend.Show(strException + e.Message.ToString(), "提示", false);
                return new DataTable();
            }
            return dsCinfigInfo.Tables[0];
        }
        /// <summary>
        /// 封面数据获取
        /// </summary>
        /// <returns></returns>
        private DataTable GetCover()
        {
            string strSelect = "";
            if (ProjectInfo.WeaveType == "清单")
            {
                strSelect = "Select * from EPPD_B_BILL_COVER";
            }
            else
            {
                strSelect = "Select * from EPPD_B_PROJ_COVER";
            }
            DataSet dsCinfigInfo = new DataSet();
            try
            {
                dsCinfigInfo = DbSQL.Query(strSelect);
            }
            catch (System.Exception e)
            {
                // Handles failure like the other helpers; the caller then reads Rows[0] from
                // whatever comes back.
                string strException = "获取封面数据！";
                MessageBoxExtend.Show(strException + e.Message.ToString(), "提示", false);
                return new DataTable();
            }
            return dsCinfigInfo.Tables[0];
        }
        /// <summary>
        /// 获取土石方工程数据
        /// </summary>
        /// <returns></returns>
        private DataTable GetEarthWorkItem()
        {
            string strSelect = "";
            if (ProjectInfo.WeaveType == "清单")
            {
                strSelect = "Select * from EPPD_B_BILL_EARTHWORK";
            }
            else
            {
                strSelect = "Select * from EPPD_B_PROJ_EARTHWORK";
            }
            DataSet dsCinfigInfo = new DataSet();
            try
            {
                dsCinfigInfo = DbSQL.Query(strSelect);
            }
            catch (System.Exception e)
            {
                // Handles failure like the other helpers; an empty table leaves EARTHWORK_LIST
                // without children.
                string strException = "获取土石方数据！";
                MessageBoxExtend.Show(strException + e.Message.ToString(), "提示", false);
                return new DataTable();
            }
            return dsCinfigInfo.Tables[0];
        }
        /// <summary>
        /// 获取土石方工程变量数据
        /// </summary>
        /// <param name="strEarthID"></param>
        /// <returns></returns>
        private DataTable GetEarthWorkVarialble(string strEarthID)
        {
            string strSelect = "";
            // A null ID becomes an empty string, and each single quote is doubled, so the ID stays
            // inside the quoted SQL literal.
            string safeEarthID = (strEarthID ?? "").Replace("'", "''");
            if (ProjectInfo.WeaveType == "清单")
            {
                strSelect = "Select * from EPPD_B_BILL_EARTHWORK_MOUNT where EARTHWORK_ID = '" + safeEarthID + "'  order by TAXIS_POSITION asc";
            }
            else
            {
                strSelect = "Select * from EPPD_B_PROJ_EARTHWORK_MOUNT where EARTHWORK_ID = '" + safeEarthID + "'  order by TAXIS_POSITION asc";
            }
            DataSet dsCinfigInfo = new DataSet();
            try
            {
                dsCinfigInfo = DbSQL.Query(strSelect);
            }
            catch (System.Exception e)
            {
                string strException = "获取代号数值数据！";
                MessageBoxExtend.Show(strException + e.Message.ToString(), "提示", false);
                return new DataTable();
            }
            return dsCinfigInfo.Tables[0];
        }
        /// <summary>
        /// 获取技术经济指标数据
        /// </summary>
        /// <param name="strProjectType"></param>
        /// <returns></returns>
        private DataTable GetTechEconomic(string strProjectType)
        {
            string strSelect = "";       
            DataSet dsCinfigInfo;
            // The type string must match one of the five literals exactly; these are the same
            // strings ExportTechEcnomic passes in.
            if (strProjectType == "配电站（开关站）")
            {
                if (ProjectInfo.WeaveType == "清单")
                    strSelect = "Select * from EPPD_B_BILL_POWER_STATION";
                else
                    strSelect = "Select * from EPPD_B_PROJ_POWER_STATION";
            }
            else if (strProjectType == "成套式变电站")
            {
                if (ProjectInfo.WeaveType == "清单")
                    strSelect = "Select * from EPPD_B_BILL_KIT_SUBSTATION";
                else
                    strSelect = "Select * from EPPD_B_PROJ_KIT_SUBSTATION";
            }
            else if (strProjectType == "架空线路工程")
            {
                // In project mode, overhead-line data comes from EPPD_B_PROJ_SUBSE_GATHER, while
                // bill mode uses EPPD_B_BILL_TROLLY_WIRE.
                if (ProjectInfo.WeaveType == "清单")
                    strSelect = "Select * from EPPD_B_BILL_TROLLY_WIRE";
                else
                    strSelect = "Select * from EPPD_B_PROJ_SUBSE_GATHER";
            }
            else if (strProjectType == "电缆线路工程")
            {
                if (ProjectInfo.WeaveType == "清单")
                    strSelect = "Select * from EPPD_B_BILL_CABLE";
                else
                    strSelect = "Select * from EPPD_B_PROJ_CABLE";
            }
            else if (strProjectType == "通信及调度自动化")
            {
                if (ProjectInfo.WeaveType == "清单")
                    strSelect = "Select * from EPPD_B_BILL_CBMM_ROBO";
                else
                    strSelect = "Select * from EPPD_B_PROJ_CBMM_ROBO";
            }
            dsCinfigInfo = new DataSet();
            try
            {
                dsCinfigInfo = DbSQL.Query(strSelect);
            }
            catch (System.Exception e)
            {
                // A failed query shows this message once per project type, and that PROJECT_ITEM
                // then gets no ITEM children.
                string strException = "获取技经表数据失败！";
                MessageBoxExtend.Show(strException + e.Message.ToString(), "提示", false);
                return new DataTable();
            }
            return dsCinfigInfo.Tables[0];
        }
        /// <summary>
        /// 得到设计费
        /// </summary>
        /// <returns></returns>
        private DataTable GetDesignFee()
        {
            string strSelect = "";
            if (ProjectInfo.WeaveType == "清单")
            {
                strSelect = "Select * from EPPD_B_BILL_PLAN_FUND";
            }
            else
            {
                strSelect = "Select * from EPPD_B_PROJ_PLAN_FUND";
            }
            DataSet dsCinfigInfo = new DataSet();
            try
            {
                dsCinfigInfo = DbSQL.Query(strSelect);
            }
            catch (System.Exception e)
            {
                // After this fallback, ExportDesignFee sees zero rows and leaves DESIGN_FEE
                // without attributes.
                string strException = "获取设计费数据错误！";
                MessageBoxExtend.Show(strException + e.Message.ToString(), "提示", false);
                return new DataTable();
            }
            return dsCinfigInfo.Tables[0];
        }

        /// <summary>
        /// 获取项目依据 项目建设方案和备注汇总列表
        /// </summary>
        /// <returns></returns>
        private DataTable GetExtendScale()
        {
            // Only a 清单 query is defined here; the only caller reaches this method in 清单 mode.
            string strSelect = "";
            if (ProjectInfo.WeaveType == "清单")
            {
                strSelect = "Select * from EPPD_EXTEND_SCALE";
            }
            DataSet dsCinfigInfo = new DataSet();
            try
            {
                dsCinfigInfo = DbSQL.Query(strSelect);
            }
            catch (System.Exception)
            {
                // Unlike most helpers, a failure here is silent: no message box, just an empty
                // DataTable. Items whose columns would have come from this table are then missing
                // from CONSTRUCTION_SCALE.
                return new DataTable();
            }
            return dsCinfigInfo.Tables[0];
        }
        /// <summary>
        /// 建设规模线路信息
        /// </summary>
        /// <returns></returns>
        private DataTable GetProjectScale()
        {
            string strSelect = "";
            if (ProjectInfo.WeaveType == "清单")
            {
                strSelect = "Select * from EPPD_PROJECT_SCALE";
            }
            DataSet dsCinfigInfo = new DataSet();
            try
            {
                dsCinfigInfo = DbSQL.Query(strSelect);
            }
            catch (System.Exception)
            {
                // Fails silently in the same way as GetExtendScale, so items whose columns would
                // have come from this table are missing from the output.
                return new DataTable();
            }
            return dsCinfigInfo.Tables[0];
        }
    }
}
