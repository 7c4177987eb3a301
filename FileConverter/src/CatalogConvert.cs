/*
 * Converts a project's catalog from database tables, read through CatalogDataAccess, into an
 * XmlDocumentExtend tree, then writes that tree into a zip file. StartConvertProjectCatalog builds
 * the root and template nodes and loads the transport-type map. ConvertCatalog then reads three
 * catalog groups. ProcessCatalogChapter nests the rows by the hyphen count in SUPERIOR_CODE and
 * hangs bill items under each chapter, and those bill items pull in following quantities, rations,
 * materials, mixture ratios, equipment and extra bill data. CurrentProjectType should be set
 * before conversion starts. SaveXml only writes once conversion has created the document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using Base.BaseSetting;
using Data.DataAccess;

namespace FileConverter
{
    /// <summary>
    /// Holds the document being built and the transport-type map between calls, so one instance
    /// converts one catalog at a time, and a new StartConvertProjectCatalog call discards the
    /// previous tree.
    /// </summary>
    public class CatalogConvert
    {
        /// <summary>
        /// Stays null until StartConvertProjectCatalog runs. SaveXml uses that null to skip
        /// writing.
        /// </summary>
        private XmlDocumentExtend m_xmlDocExtend = null;
        /// <summary>
        /// Name of the entry written inside the zip file by SaveXml.
        /// </summary>
        private string m_exportFileName = "工程量编辑.binary";

        /// <summary>
        /// Maps a transit class code to its display text. Material and mixture-ratio setters read
        /// it, so it must be filled before any rows are converted.
        /// </summary>
        private Dictionary<decimal, string> m_transTypeDictionary = new Dictionary<decimal, string>();
        /// <summary>
        /// Read by ConvertCatalog to choose the catalog table. Only "清单" and "定额" select a table;
        /// any other value leaves the table name empty.
        /// </summary>
        public string CurrentProjectType = string.Empty;
        public CatalogConvert()
        {
           
        }

        /// <summary>
        /// Entry point of a conversion: it creates a fresh document with PROJECT_QUANTITY_EDIT as
        /// root and one CATALOG_TEMPLATE child, which receives every catalog item.
        /// </summary>
        public void StartConvertProjectCatalog(string dataBasePath)
        {
            //处理项目目录子框架
            m_xmlDocExtend = new XmlDocumentExtend();
            XmlNodeExtend rootNode = new XmlNodeExtend();
            rootNode.Name = "PROJECT_QUANTITY_EDIT";
            m_xmlDocExtend.SetRootNode(rootNode);

            XmlNodeExtend templateNode = new XmlNodeExtend();
            templateNode.Name = "CATALOG_TEMPLATE";
            rootNode.AddChild(templateNode);

            // Loaded before ConvertCatalog because the setters reached through it look codes up in
            // this map during the same pass.
            m_transTypeDictionary = GetDictionarTranstype();//运输类型是编辑器导入时自动分配的，每次导入会动态分配，不固定
            ConvertCatalog(templateNode);
        }

        /// <summary>
        /// Fetches the three catalog groups in order 1, 2, 3 and appends each to the template node,
        /// so group order in the output follows these calls.
        /// </summary>
        private void ConvertCatalog(XmlNodeExtend currentNode)
        {
            string catalogTable = string.Empty;
            if (CurrentProjectType == "清单")
            {
                catalogTable = "EPPD_B_BILL_SUBSE_SUBENTR";
            }
            else if (CurrentProjectType == "定额")
            {
                catalogTable = "EPPD_B_PROJ_SUBSE_SUBENTR";
            }
            // Each call starts at row 0 with level 0 and the template node as the current node.
            // The first row of every group is therefore always deeper and becomes a direct child
            // of the template. The last argument, 1, 2 or 3, becomes the 类别 text in
            // SetCatalogAttributes.
            DataTable table = CatalogDataAccess.GetCatalogList("1%",catalogTable);
            ProcessCatalogChapter(table.Rows, 0, 0, currentNode, 1);

            table = CatalogDataAccess.GetCatalogList("2%",catalogTable);
            ProcessCatalogChapter(table.Rows, 0, 0, currentNode, 2);

            table = CatalogDataAccess.GetCatalogList("3%",catalogTable);
            ProcessCatalogChapter(table.Rows, 0, 0, currentNode, 3);
        }

        /// <summary>
        /// Handles one row per call and recurses for the next row instead of looping. currentNode
        /// is the item built for the previous row and currentNodeLevel is its depth, which is how a
        /// row finds where it belongs in the tree.
        /// </summary>
        private void ProcessCatalogChapter(DataRowCollection rows, int currentIndex, int currentNodeLevel, XmlNodeExtend currentNode, int type)
        {
            if (currentIndex >= rows.Count)
            {
                return;
            }

            XmlNodeExtend catalogItemNode = new XmlNodeExtend();
            catalogItemNode.Name = "CATALOG_ITEM";
            SetCatalogAttributes(rows[currentIndex], catalogItemNode, type);

            // Depth is the number of '-' in SUPERIOR_CODE plus one. For example, "01-02" has one
            // hyphen and gives level 2, and an empty code gives level 1.
            int newNodeLevel = CountCharacterInString(rows[currentIndex]["SUPERIOR_CODE"].ToString(), '-') + 1;
            // At the same depth, the new item becomes a sibling of the previous item under that
            // item's parent.
            if (currentNodeLevel == newNodeLevel)
            {
                catalogItemNode.Parent = currentNode.Parent;
                currentNode.Parent.AddChild(catalogItemNode);
            }
            else if (currentNodeLevel > newNodeLevel)
            {
                int levelGap = currentNodeLevel - newNodeLevel;
                XmlNodeExtend updateNode = currentNode.Parent;
                while (levelGap > 0)
                {
                    updateNode = updateNode.Parent;
                    levelGap--;
                }
                catalogItemNode.Parent = updateNode;
                updateNode.AddChild(catalogItemNode);
            }
            else if (currentNodeLevel < newNodeLevel)
            {
                catalogItemNode.Parent = currentNode;
                currentNode.AddChild(catalogItemNode);
            }

            string parentId = rows[currentIndex]["SUBSE_ID"].ToString();
            // Bill items for the chapter are matched by its SUBSE_ID and always come from the bill
            // ration table, whatever CurrentProjectType is.
            DataTable billTable = CatalogDataAccess.GetQuantityItemsByCatalogId("EPPD_B_BILL_SUBSE_RATION", parentId, 1);
            int count = billTable.Rows.Count;
            if (count > 0)
            {
                ProcessBillQuantity(billTable.Rows, catalogItemNode);
            }

            // Passes the new item and its depth forward, so the next row is placed relative to
            // this one.
            ProcessCatalogChapter(rows, ++currentIndex, newNodeLevel, catalogItemNode, type);
        }

        /// <summary>
        /// Each row becomes a QUANTITY_ITEM under the chapter. Independent-fee rows get only flat
        /// attributes and no children. Every other row gets its following quantities first and then
        /// its extra bill groups, in that order.
        /// </summary>
        private void ProcessBillQuantity(DataRowCollection rows, XmlNodeExtend currentNode)
        {
            foreach (DataRow row in rows)
            {
                XmlNodeExtend billItemNode = new XmlNodeExtend();
                billItemNode.Name = "QUANTITY_ITEM";
                currentNode.AddChild(billItemNode);
                if (isOnlyFee(row))
                {
                    SetOnlyFeeAttributes(row, billItemNode);
                }
                else
                {
                    SetBillQuantityAttributes(row, billItemNode);
                    // Following quantities are keyed by the bill row's own SUBSE_ID.
                    DataTable followQuantaty = CatalogDataAccess.GetBillFollowingQuantity("EPPD_B_BILL_SUBSE_RATION", row["SUBSE_ID"].ToString());
                    int count = followQuantaty.Rows.Count;
                    if (count > 0)
                    {
                        ProcessQuantitys(followQuantaty.Rows, billItemNode);
                    }
                    // The extra bill groups are looked up by BILL_POSITION, not by SUBSE_ID.
                    string billPosition = row["BILL_POSITION"].ToString();
                    GetBillOtherChilds(billItemNode, billPosition);
                }

            }
        }

        /// <summary>
        /// Writes an independent-fee item: 类别 is fixed to 独立费 and the fee amount comes from
        /// SUBTOTAL.
        /// </summary>
        private void SetOnlyFeeAttributes(DataRow row, XmlNodeExtend node)
        {
            node.SetAttribute("编号", row["ITEM_CODE"].ToString());
            node.SetAttribute("类别", "独立费");
            node.SetAttribute("名称", row["ITEM_NAME"].ToString());
            node.SetAttribute("单位", row["UNIT"].ToString());
            string formular = row["AMOUNT_FORMULAE"].ToString();
            // An empty or blank formula is written as "0", so 计算式 is never empty. The same rule is
            // applied in every quantity setter below.
            formular = formular.Length > 0 && !formular.IsBlank() ? formular : "0";
            node.SetAttribute("计算式", formular);
            node.SetAttribute("数量", row["AMOUNT"].ToString());

            node.SetAttribute("独立费", row["SUBTOTAL"].ToString());
            node.SetAttribute("组合件ID", row["COMB_KEY_CODE"].ToString());
            node.SetAttribute("项目划分名称", "");

            node.SetAttribute("可编辑", "True");
            string proportionable = row["IS_PROPORTION"].ToString();
            // 是否乘上级数量 is "True" when IS_PROPORTION is "0" or blank, and "False" for any other
            // value such as "1".
            string multiplied = (proportionable == "0" || proportionable.IsBlank()) ? "True" : "False";
            node.SetAttribute("是否乘上级数量", multiplied);
        }

        /// <summary>
        /// The test trims FUND_TYPE, so the value 独立费 surrounded by spaces still counts as an
        /// independent fee.
        /// </summary>
        private bool isOnlyFee(DataRow row)
        {
            string feeType = row["FUND_TYPE"].ToString();
            if (feeType.Trim() == "独立费")
            {
                return true;
            }
            return false;
        }

        //获取工作内容、询价附加条件等数据
        private void GetBillOtherChilds(XmlNodeExtend currentNode, string strBillID)
        {
            //询价附加条件
            DataTable table = CatalogDataAccess.GetBillAttibutes("EPPD_B_BILL_SUBSE_CHARACTER", strBillID);
            // Each of the four groups is added only when its query returns rows. They are appended
            // in a fixed order: characters, work content, rules, then earthwork.
            if (table.Rows.Count > 0)//处理询价附加条件
            {
                XmlNodeExtend priceExtendNode = new XmlNodeExtend();
                priceExtendNode.Name = "BILL_GUIDE_CHARACTER";
                currentNode.AddChild(priceExtendNode);
                foreach (DataRow row in table.Rows)
                {
                    XmlNodeExtend childNode = new XmlNodeExtend();
                    childNode.Name = "CHARACTER_ITEM";
                    childNode.SetAttribute("特征项", row["CHARACTER_ITEM"].ToString());
                    childNode.SetAttribute("特征值", row["CHARACTER_VALUE"].ToString());
                    priceExtendNode.AddChild(childNode);
                }
            }

            //工作内容
            DataTable workDetailTable = CatalogDataAccess.GetBillAttibutes("EPPD_B_BILL_SUBSE_CONTENT", strBillID);
            if (workDetailTable.Rows.Count > 0)//处理工作内容
            {
                XmlNodeExtend workDetail = new XmlNodeExtend();
                workDetail.Name = "BILL_WORK_CONTENT";
                currentNode.AddChild(workDetail);
                foreach (DataRow row in workDetailTable.Rows)
                {
                    XmlNodeExtend childNode = new XmlNodeExtend();
                    childNode.Name = "WORK_CONTENT";
                    childNode.SetAttribute("名称", row["WORK_CONTENT"].ToString());
                    workDetail.AddChild(childNode);
                }
            }

            //工程量计算指引
            DataTable ruleTable = CatalogDataAccess.GetBillAttibutes("EPPD_B_BILL_SUBSE_RULE", strBillID);
            if (ruleTable.Rows.Count > 0)//处理工程量计算指引
            {
                XmlNodeExtend ruleNode = new XmlNodeExtend();
                ruleNode.Name = "BILL_GUIDE_RULE";
                currentNode.AddChild(ruleNode);
                // The rules are joined into the node text with a running number and no separator.
                // For example, rows "a" and "b" give "1.a2.b".
                int i = 1;
                foreach (DataRow row in ruleTable.Rows)
                {
                    ruleNode.Text += i.ToString() + ".";
                    ruleNode.Text += row["RULE"].ToString();
                    i++;
                }
            }

            //土石方
            DataTable earthWorkTable = CatalogDataAccess.GetBillEarthWorkList("EPPD_B_BILL_EARTHWORK", strBillID);
            if (earthWorkTable.Rows.Count > 0)
            {
                XmlNodeExtend earthWorkListNode = new XmlNodeExtend();
                earthWorkListNode.Name = "EARTHWORK_LIST";
                currentNode.AddChild(earthWorkListNode);
                // Earthwork items go under one EARTHWORK_LIST node, which is added even if every
                // row is later skipped.
                for (int i = 0; i < earthWorkTable.Rows.Count; i++)
                {
                    XmlNodeExtend earthWorkItemNode = new XmlNodeExtend();
                    earthWorkItemNode.Name = "EARTHWORK_ITEM";
                    string tunnelPosition = earthWorkTable.Rows[i]["BILL_POSITION"].ToString();
                    // Rows with an empty BILL_POSITION are skipped before any attributes are set,
                    // and their node is never attached. The length check does not trim, so a value
                    // of spaces is kept.
                    if (tunnelPosition.Length == 0)
                    {
                        continue;
                    }
                    earthWorkItemNode.SetAttribute("名称", earthWorkTable.Rows[i]["FORMULAE_NAME"].ToString());
                    earthWorkItemNode.SetAttribute("计算公式", earthWorkTable.Rows[i]["COMPUTE_FORMULAE"].ToString());

                    earthWorkItemNode.SetAttribute("图片", earthWorkTable.Rows[i]["GRAPH_ID"].ToString());
                    earthWorkItemNode.SetAttribute("埋深", earthWorkTable.Rows[i]["DEPTH"].ToString());
                    earthWorkItemNode.SetAttribute("数量", earthWorkTable.Rows[i]["AMOUNT"].ToString());

                    earthWorkItemNode.SetAttribute("坑类型", earthWorkTable.Rows[i]["FOUNDATION_TYPE"].ToString());
                    earthWorkListNode.AddChild(earthWorkItemNode);
                    // Called after the item is attached, and fills it with variables, a pit-type
                    // node and the soil split.
                    InitEarthWorkItemChild(earthWorkItemNode, earthWorkTable, earthWorkTable.Rows[i]);
                    
                }

            }
        }

        /// <summary>
        /// Adds the VARIABLE nodes matched by EARTHWORK_ID, then one TUNNEL_OPTIONAL node and one
        /// SOIL_PERCENT node, both always present. SOIL_PERCENT stays empty when there is no soil
        /// data.
        /// </summary>
        private void InitEarthWorkItemChild(XmlNodeExtend earthWorkItemNode, DataTable table, DataRow row)
        {
            //根据Id查询具体的变量
            DataTable varialbleTable = CatalogDataAccess.GetEarthWorkVarialble("EPPD_B_BILL_EARTHWORK_MOUNT",
                                                                               row["EARTHWORK_ID"].ToString());
            for (int i = 0; i < varialbleTable.Rows.Count; i++)
            {
                XmlNodeExtend varialbleNode = new XmlNodeExtend();
                varialbleNode.Name = "VARIABLE";
                varialbleNode.SetAttribute("代号", varialbleTable.Rows[i]["VARIABLE_CODE"].ToString());
                varialbleNode.SetAttribute("名称", varialbleTable.Rows[i]["COMMENTS"].ToString());
                varialbleNode.SetAttribute("数值", varialbleTable.Rows[i]["AMOUNT"].ToString());
                earthWorkItemNode.AddChild(varialbleNode);
            }

            XmlNodeExtend pitTypeNode = new XmlNodeExtend();
            pitTypeNode.Name = "TUNNEL_OPTIONAL";
            pitTypeNode.SetAttribute("注释", "可选坑类型");
            earthWorkItemNode.AddChild(pitTypeNode);

            XmlNodeExtend soilPercentNode = new XmlNodeExtend();
            soilPercentNode.Name = "SOIL_PERCENT";
            earthWorkItemNode.AddChild(soilPercentNode);


            // The soil split is read only if the earthwork table has an EARTH_PERCENT column;
            // otherwise SOIL_PERCENT gets no children.
            if (table.Columns.Contains("EARTH_PERCENT"))
            {
                string percent = row["EARTH_PERCENT"].ToString();
                // Expects "name:ratio" pairs separated by commas. For example, "A:60,B:40" gives
                // two SOIL_TYPE nodes. An entry without a colon, including the single empty entry
                // from an empty string, is skipped. Text after a second colon is ignored.
                string[] pers = percent.Split(',');
                for (int i = 0; i < pers.Count(); i++)
                {
                    string[] per = pers[i].Split(':');
                    if (per.Count() < 2)
                    {
                        continue;
                    }
                    XmlNodeExtend soilTypeNode = new XmlNodeExtend();
                    soilTypeNode.Name = "SOIL_TYPE";
                    soilTypeNode.SetAttribute("名称", per[0]);
                    soilTypeNode.SetAttribute("所占比例", per[1]);
                    soilPercentNode.AddChild(soilTypeNode);
                }
            }
            
        }

        /// <summary>
        /// Turns each following-quantity row into a QUANTITY_ITEM according to TYPE_POSITION: "2"
        /// ration, "3" material, "4" mixture ratio, "5" equipment. Rows with any other value are
        /// dropped.
        /// </summary>
        private void ProcessQuantitys(DataRowCollection rows, XmlNodeExtend currentNode)
        {
            foreach (DataRow row in rows)
            {
                string typePosition = row["TYPE_POSITION"].ToString();
                switch (typePosition)
                {
                    case "2":
                        // Under each ration node, children are added in this order: materials and
                        // ratios below it, then the labour-material-machine list, then append
                        // rates. Each block is added only when its query returns rows.
                        XmlNodeExtend rationNode = new XmlNodeExtend();
                        rationNode.Name = "QUANTITY_ITEM";
                        SetRationQuantityAttributes(row, rationNode);
                        currentNode.AddChild(rationNode);

                        //定额下面的材料、配比
                        DataTable otherQuantity = CatalogDataAccess.GetOtherQuantityBellowRation("EPPD_B_BILL_SUBSE_RATION", row["SUBSE_ID"].ToString());
                        if (otherQuantity.Rows.Count > 0)
                        {
                            ProcessRationBellowQuantity(otherQuantity.Rows, rationNode);
                        }

                        DataTable lsmTable = CatalogDataAccess.GetLsmDataTable("EPPD_B_BILL_SUBSE_RATION_LIST",
                                                                               row["SUBSE_ID"].ToString());
                        if (lsmTable.Rows.Count > 0)
                        {
                            ProcessLsm(lsmTable.Rows, rationNode);
                        }

                        DataTable rationAppendTable = CatalogDataAccess.GetRationAppendData("EPPD_B_BILL_SUBSE_RATION_MODU",
                                                                                           row["SUBSE_ID"].ToString());
                        if (rationAppendTable.Rows.Count > 0)
                        {
                            ProcessRationAppendData(rationAppendTable.Rows, rationNode);
                        }

                        break;
                    case "3":
                        // A material row is kept only when both RATION_POSITION and
                        // MATERIAL_POSITION are empty after trimming. Rows tied to a ration or a
                        // material are skipped here.
                        if (!(row["RATION_POSITION"].ToString().Trim().Length > 0 || row["MATERIAL_POSITION"].ToString().Trim().Length > 0))
                        {
                            XmlNodeExtend materialNode = new XmlNodeExtend();
                            materialNode.Name = "QUANTITY_ITEM";
                            SetMaterialQuantityAttributes(row, materialNode);
                            currentNode.AddChild(materialNode);
                        }
                        break;
                    case "4":
                        // Only a ratio row without a RATION_POSITION is added at this level. Its
                        // own components are fetched by its SUBSE_ID and labelled 主材 by
                        // ProcessMixtureRatio.
                        if (row["RATION_POSITION"].ToString().Trim().Length <= 0)
                        {
                            //代表配比
                            XmlNodeExtend ratioNode = new XmlNodeExtend();
                            ratioNode.Name = "QUANTITY_ITEM";
                            SetMixtureRatioAttributes(row, ratioNode, "配合比");
                            currentNode.AddChild(ratioNode);

                            DataTable mixtureTable = CatalogDataAccess.GetMixtureBellow(
                                "EPPD_B_BILL_SUBSE_RATION",
                                row["SUBSE_ID"].ToString());
                            if (mixtureTable.Rows.Count > 0)
                            {
                                ProcessMixtureRatio(mixtureTable.Rows, ratioNode);
                            }
                        }
                        break;
                    // An equipment row never gets children.
                    case "5":
                        XmlNodeExtend equipmentNode = new XmlNodeExtend();
                        equipmentNode.Name = "QUANTITY_ITEM";
                        SetEquipmentQuantityAttributes(row, equipmentNode);
                        currentNode.AddChild(equipmentNode);
                        break;
                }
            }
        }

        /// <summary>
        /// Creates one LABOUR_STUFF_MACHINE wrapper per ration with an ITEM per row. The caller
        /// only calls it when rows exist, so the wrapper is never empty.
        /// </summary>
        private void ProcessLsm(DataRowCollection rows, XmlNodeExtend currentNode)
        {
            XmlNodeExtend lsmNode = new XmlNodeExtend();
            lsmNode.Name = "LABOUR_STUFF_MACHINE";
            currentNode.AddChild(lsmNode);
            foreach (DataRow row in rows)
            {
                XmlNodeExtend itemNode = new XmlNodeExtend();
                itemNode.Name = "ITEM";
                lsmNode.AddChild(itemNode);
                SetLsmAttributes(row, itemNode);
            }
        }

        /// <summary>
        /// Creates one APPEND_RATE wrapper per ration with an ITEM per coefficient row. Like
        /// ProcessLsm, it is only called when rows exist.
        /// </summary>
        private void ProcessRationAppendData(DataRowCollection rows, XmlNodeExtend currentNode)
        {
            XmlNodeExtend appendNode = new XmlNodeExtend();
            appendNode.Name = "APPEND_RATE";
            currentNode.AddChild(appendNode);
            foreach (DataRow row in rows)
            {
                XmlNodeExtend itemNode = new XmlNodeExtend();
                itemNode.Name = "ITEM";
                appendNode.AddChild(itemNode);
                SetAppendDataAttributes(row, itemNode);
            }
        }

        private void SetAppendDataAttributes(DataRow row, XmlNodeExtend node)
        {
            string name = row["MODULUS_NAME"].ToString();
            node.SetAttribute("名称", name); // name
            node.SetAttribute("人工系数", row["MANPOWER_MODULUS"].ToString());
            node.SetAttribute("辅材系数", row["MATERIAL_MODULUS"].ToString());
            node.SetAttribute("机械系数", row["MACHINE_MODULUS"].ToString());

            // The formula text is the name followed by COMMENTS in parentheses. For example, name
            // "X" and comments "y" give "X(y)".
            node.SetAttribute("计算式", name + "(" + row["COMMENTS"].ToString() + ")");
            string enable = row["MODULUS_JUDGE"].ToString();
            // Only the exact value "0" disables the coefficient. An empty MODULUS_JUDGE gives
            // "True".
            string check = enable == "0" ? "False" : "True";
            node.SetAttribute("是否启用", check);
        }

        //配合比是在定额下面，老表在规格一列中两套定额都是在同一个表中，新表是分开存在配合比位置中
        private void ProcessMixtureRatio(DataRowCollection rows, XmlNodeExtend currentNode)
        {
            // Each component under a ratio is written with 类别 主材, unlike the ratio itself, which
            // uses 配合比.
            foreach (DataRow row in rows)
            {
                XmlNodeExtend itemNode = new XmlNodeExtend();
                itemNode.Name = "QUANTITY_ITEM";
                currentNode.AddChild(itemNode);
                SetMixtureRatioAttributes(row, itemNode, "主材");
            }
        }

        /// <summary>
        /// Handles rows found under a ration. Material rows ("3") are kept only without a
        /// MATERIAL_POSITION. Ratio rows ("4") are always kept here, unlike in ProcessQuantitys,
        /// which also checks RATION_POSITION. Other types are ignored.
        /// </summary>
        private void ProcessRationBellowQuantity(DataRowCollection rows, XmlNodeExtend currentNode)
        {
            foreach (DataRow row in rows)
            {
                string typePosition = row["TYPE_POSITION"].ToString();
                switch (typePosition)
                {
                    case "3":
                        if (row["MATERIAL_POSITION"].ToString().Trim().Length <= 0)
                        {
                            XmlNodeExtend materialNode = new XmlNodeExtend();
                            materialNode.Name = "QUANTITY_ITEM";
                            SetMaterialQuantityAttributes(row, materialNode);
                            currentNode.AddChild(materialNode);
                        }
                        break;
                    case "4":
                        //代表配比
                        XmlNodeExtend ratioNode = new XmlNodeExtend();
                        ratioNode.Name = "QUANTITY_ITEM";
                        // The ratio node gets its own component rows, fetched by its SUBSE_ID.
                        SetMixtureRatioAttributes(row, ratioNode, "配合比");
                        currentNode.AddChild(ratioNode);

                        DataTable mixtureTable = CatalogDataAccess.GetMixtureBellow("EPPD_B_BILL_SUBSE_RATION",
                                                                                   row["SUBSE_ID"].ToString());
                        if (mixtureTable.Rows.Count > 0)
                        {
                            ProcessMixtureRatio(mixtureTable.Rows, ratioNode);
                        }
                        break;
                }
            }
        }

        private void SetCatalogAttributes(DataRow row, XmlNodeExtend catalogItemNode, int type)
        {
            catalogItemNode.SetAttribute("编号", row["ITEM_CODE"].ToString());
            // 通讯及调度自动化 改为通信
            if (row["ITEM_NAME"].ToString().Contains("通讯及调度自动化"))
            {
                catalogItemNode.SetAttribute("名称", row["ITEM_NAME"].ToString().Replace("通讯", "通信"));
            }
            else
            {
                catalogItemNode.SetAttribute("名称", row["ITEM_NAME"].ToString());
            }         

            string typeText = string.Empty;
            // Group 1, 2 and 3 map to 建筑, 安装 and 拆除. Any other number leaves 类别 empty.
            switch (type)
            {
                case 1:
                    typeText = "建筑";
                    break;
                case 2:
                    typeText = "安装";
                    break;
                case 3:
                    typeText = "拆除";
                    break;
            }
            catalogItemNode.SetAttribute("类别", typeText);
            catalogItemNode.SetAttribute("可编辑", "False");
            catalogItemNode.SetAttribute("自定义", "False");
            catalogItemNode.SetAttribute("单位", row["UNIT"].ToString());
            // GetBoolValueByNumber treats every value except the exact string "0" as true, so an
            // empty control column gives "True".
            catalogItemNode.SetAttribute("安装是否计费额", GetBoolValueByNumber(row["CONTROL_PLAN_FUND"].ToString()));
            catalogItemNode.SetAttribute("设备是否计费额", GetBoolValueByNumber(row["CONTROL_PLAN_EQUIPMENT"].ToString()));
            catalogItemNode.SetAttribute("价差是否计费额", GetBoolValueByNumber(row["CONTROL_PLAN_GAP"].ToString()));

            catalogItemNode.SetAttribute("安装是否计算费率", GetBoolValueByNumber(row["CONTROL_RATIO_FUND"].ToString()));
            catalogItemNode.SetAttribute("设备是否计算费率", GetBoolValueByNumber(row["CONTROL_RATIO_EQUIPMENT"].ToString()));
            catalogItemNode.SetAttribute("价差是否计算费率", GetBoolValueByNumber(row["CONTROL_RATIO_GAP"].ToString()));

            catalogItemNode.SetAttribute("拆除取费基数", row["RATIO_RADIX"].ToString());
            catalogItemNode.SetAttribute("拆除费率", row["RATIO"].ToString());
            catalogItemNode.SetAttribute("取费表ID", "");
            catalogItemNode.SetAttribute("指标数量", row["AMOUNT"].ToString());

        }

        private void SetBillQuantityAttributes(DataRow row, XmlNodeExtend node)
        {
            node.SetAttribute("编号", row["ITEM_CODE"].ToString());
            node.SetAttribute("类别", "清单");
            node.SetAttribute("名称", row["ITEM_NAME"].ToString());
            node.SetAttribute("单位", row["UNIT"].ToString());
            string formular = row["AMOUNT_FORMULAE"].ToString();
            formular = formular.Length > 0 && !formular.IsBlank() ? formular : "0";
            node.SetAttribute("计算式", formular);
            node.SetAttribute("数量", row["AMOUNT"].ToString());

            node.SetAttribute("备注", "");
            node.SetAttribute("只读", "False");
            string optrType = row["OPERATE_TYPE"].ToString();
            // OPERATE_TYPE decides two attributes: "3" makes the item 自定义 "True" and 可编辑 "False".
            // Any other value, empty included, gives the opposite pair.
            string isUserDefined = optrType == "3" ? "True" : "False"; //3表示为用户添加， 自定义
            node.SetAttribute("自定义", isUserDefined);
            node.SetAttribute("资源库名称", "");
            node.SetAttribute("组合件ID", row["COMB_KEY_CODE"].ToString());
            node.SetAttribute("项目划分名称", "");
            node.SetAttribute("取费表ID", "");

            isUserDefined = optrType == "3" ? "False" : "True";
            node.SetAttribute("可编辑", isUserDefined);
            string proportionable = row["IS_PROPORTION"].ToString();
            string multiplied = (proportionable == "0" || proportionable.IsBlank()) ? "True" : "False";
            node.SetAttribute("是否乘上级数量", multiplied);
        }

        /// <summary>
        /// Writes a ration item. Each of the labour, auxiliary-material and machine costs gets a
        /// coefficient that falls back to "1" when its price is non-zero.
        /// </summary>
        private void SetRationQuantityAttributes(DataRow row, XmlNodeExtend node)
        {
            node.SetAttribute("编号", row["ITEM_CODE"].ToString());
            node.SetAttribute("类别", "定额");
            node.SetAttribute("名称", row["ITEM_NAME"].ToString());
            string formular = row["AMOUNT_FORMULAE"].ToString();
            formular = formular.Length > 0 && !formular.IsBlank() ? formular : "0";
            node.SetAttribute("计算式", formular);
            node.SetAttribute("单位", row["UNIT"].ToString());
            node.SetAttribute("数量", row["AMOUNT"].ToString());
            node.SetAttribute("备注", "");
            node.SetAttribute("定额费", row["MANAGE_FUND"].ToString());

            node.SetAttribute("定额系数", row["MANAGE_MODULUS"].ToString());
            string manpowerPrice = row["MANPOWER_FUND"].ToString();
            string manpowerCoefficient = row["MANPOWER_MODULUS"].ToString().Trim();
            // If the price is non-empty and non-zero, an empty or zero coefficient becomes "1".
            // For example, MANPOWER_FUND "12.5" with an empty MANPOWER_MODULUS gives "1". With a
            // price of "0" the coefficient is written unchanged, even if empty. Convert.ToDecimal
            // throws FormatException on non-numeric text, so both columns must hold numbers when
            // filled.
            if (manpowerPrice.Length > 0 && Convert.ToDecimal(manpowerPrice) != 0)
            {
                manpowerCoefficient = manpowerCoefficient.Length <= 0 || Convert.ToDecimal(manpowerCoefficient) == 0 ? "1" : manpowerCoefficient;
            }
            node.SetAttribute("人工费", row["MANPOWER_FUND"].ToString());
            node.SetAttribute("人工系数", manpowerCoefficient);

            string materialPrice = row["MATERIAL_FUND"].ToString();
            string materialCoefficient = row["MATERIAL_MODULUS"].ToString().Trim();
            if (materialPrice.Length > 0 && Convert.ToDecimal(materialPrice) != 0)
            {
                materialCoefficient = materialCoefficient.Length <= 0 || Convert.ToDecimal(materialCoefficient) == 0 ? "1" : materialCoefficient;
            }
            node.SetAttribute("辅材费", row["MATERIAL_FUND"].ToString());
            node.SetAttribute("辅材系数", materialCoefficient);

            string machinePrice = row["MACHINE_FUND"].ToString();
            string machineCoefficient = row["MACHINE_MODULUS"].ToString().Trim();
            if (machinePrice.Length > 0 && Convert.ToDecimal(machinePrice) != 0)
            {
                machineCoefficient = machineCoefficient.Length <= 0 || Convert.ToDecimal(machineCoefficient) == 0 ? "1" : machineCoefficient;
            }
            node.SetAttribute("机械费", row["MACHINE_FUND"].ToString());
            node.SetAttribute("机械系数", machineCoefficient);

            node.SetAttribute("定额基价合计", row["TOTAL_FUND"].ToString());
            node.SetAttribute("只读", "False");
            string isTemp = row["OPERATE_TYPE"].ToString();
            // Unlike bill items, any OPERATE_TYPE other than "0" or empty marks a ration as
            // user-defined.
            string usrDefined = (isTemp == "0" || isTemp.Length <= 0) ? "False" : "True";
            node.SetAttribute("自定义", usrDefined);
            node.SetAttribute("资源库名称", "");
            node.SetAttribute("组合件ID", "");
            string originalQuotaCode = row["FORMER_RATION_CODE"].ToString();
            originalQuotaCode = originalQuotaCode.Length > 0 && !originalQuotaCode.IsBlank() ? originalQuotaCode : row["ITEM_CODE"].ToString(); //空值就使用编号
            node.SetAttribute("定额原始编号", originalQuotaCode);
            node.SetAttribute("项目划分名称", "");
            string controlAdjust = row["CONTROL_ADJUST"].ToString();
            string isAdjusted = ((controlAdjust == "0" || controlAdjust.Length <= 0 ) ? "False" : "True");
            node.SetAttribute("是否调增", isAdjusted);
            string rationFlag = row["MODULUS_ADJUST"].ToString(); //定额标记
            // Any non-empty MODULUS_ADJUST becomes the single mark 调, and FUND_TYPE is appended
            // after it. For example, "1" and "X" give "调X", while an empty MODULUS_ADJUST leaves
            // only FUND_TYPE.
            rationFlag = rationFlag.Length > 0 ? "调" : rationFlag;
            rationFlag += row["FUND_TYPE"].ToString();
            node.SetAttribute("定额标记", rationFlag);

            // The raw OPERATE_TYPE value is written as the statistics type. The value "3" also
            // makes the ration non-editable.
            node.SetAttribute("统计类型", isTemp);
            string autoCalcluate = (isTemp == "3") ? "False" : "True";
            node.SetAttribute("可编辑", autoCalcluate);
            string proportionable = row["IS_PROPORTION"].ToString();
            string multiplied = (proportionable == "0" || proportionable.IsBlank()) ? "True" : "False";
            node.SetAttribute("是否乘上级数量", multiplied);
        }

        /// <summary>
        /// 配合比节点
        /// </summary>
        /// <param name="row"></param>
        /// <param name="node"></param>
        /// <param name="typeName">用到时才传值，自己下有2种情况</param>
        private void SetMixtureRatioAttributes(DataRow row, XmlNodeExtend node, string typeName)
        {
            // Used for both ratio rows and their components; only 类别 differs, taken from typeName.
            // The quantity goes into 工程量 and the formula into 计算公式, not the 数量 and 计算式 names used
            // by bill and ration items.
            node.SetAttribute("编号", row["ITEM_CODE"].ToString()); //INPUT->编号
            node.SetAttribute("类别", typeName);
            node.SetAttribute("名称", row["ITEM_NAME"].ToString());
            string formular = row["AMOUNT_FORMULAE"].ToString();
            formular = formular.Length > 0 && !formular.IsBlank() ? formular : "0";
            node.SetAttribute("计算公式", formular); //INPUT->计算式
            node.SetAttribute("单位", row["UNIT"].ToString());
            node.SetAttribute("工程量", row["AMOUNT"].ToString());
            node.SetAttribute("市场价", row["MATERIAL"].ToString());
            node.SetAttribute("供应类型", row["CODE"].ToString());
            node.SetAttribute("规格", row["ITEM_SPEC"].ToString());
            node.SetAttribute("单重", row["WEIGHT"].ToString());
            node.SetAttribute("是否计税", row["FUND_TYPE"].ToString().Trim());

            string transTypeMemo = "";
            // A non-empty code is parsed as a decimal and looked up in the transport map. A code
            // missing from the map leaves 运输类型ID empty, and non-numeric text makes
            // Convert.ToDecimal throw.
            if (row["TRANSIT_CLASS_CODE"].ToString().Length > 0)
            {
                decimal transType = Convert.ToDecimal(row["TRANSIT_CLASS_CODE"].ToString());
                if (m_transTypeDictionary.ContainsKey(transType))
                {
                    transTypeMemo = m_transTypeDictionary[transType];
                }
            }
            node.SetAttribute("运输类型ID", transTypeMemo);

            node.SetAttribute("材料包装系数", row["PACK_MODULUS"].ToString());
            node.SetAttribute("损耗率", row["WASTAGE"].ToString());

            string isboolean = row["CONTROL_STORAGE"].ToString();
            // CONTROL_STORAGE and CONTROL_SERVICE become "False" only when "0" or empty; any other
            // value gives "True".
            isboolean = (isboolean == "0" || isboolean.Length <= 0) ? "False" : "True";
            node.SetAttribute("是否计算采保费", isboolean);

            isboolean = "";
            isboolean = row["CONTROL_SERVICE"].ToString();
            isboolean = (isboolean == "0" || isboolean.Length <= 0) ? "False" : "True";
            node.SetAttribute("是否计算配送费", isboolean);

            node.SetAttribute("组合件ID", "");
            node.SetAttribute("项目划分名称", "");
            node.SetAttribute("可编辑", "True");
            string proportionable = row["IS_PROPORTION"].ToString();
            string multiplied = (proportionable == "0" || proportionable.IsBlank()) ? "True" : "False";
            node.SetAttribute("是否乘上级数量", multiplied);
        }

        /// <summary>
        /// Writes a material item with the same attribute set and rules as
        /// SetMixtureRatioAttributes. The differences are that 类别 is fixed to 主材 and the quantity
        /// is trimmed.
        /// </summary>
        private void SetMaterialQuantityAttributes(DataRow row, XmlNodeExtend node)
        {
            node.SetAttribute("编号", row["ITEM_CODE"].ToString());
            node.SetAttribute("类别", "主材");
            node.SetAttribute("名称", row["ITEM_NAME"].ToString());
            string formular = row["AMOUNT_FORMULAE"].ToString();
            formular = formular.Length > 0 && !formular.IsBlank() ? formular : "0";
            node.SetAttribute("计算公式", formular);//INPUT->计算式
            node.SetAttribute("单位", row["UNIT"].ToString());
            node.SetAttribute("工程量", row["AMOUNT"].ToString().Trim());
            node.SetAttribute("市场价", row["MATERIAL"].ToString());
            node.SetAttribute("供应类型", row["CODE"].ToString());
            node.SetAttribute("规格", row["ITEM_SPEC"].ToString());
            node.SetAttribute("单重", row["WEIGHT"].ToString());
            node.SetAttribute("是否计税", row["FUND_TYPE"].ToString().Trim());

            string transTypeMemo = "";
            if (row["TRANSIT_CLASS_CODE"].ToString().Length > 0)
            {
                decimal transType = Convert.ToDecimal(row["TRANSIT_CLASS_CODE"].ToString());
                if (m_transTypeDictionary.ContainsKey(transType))
                {
                    transTypeMemo = m_transTypeDictionary[transType];
                }
            }
            node.SetAttribute("运输类型ID", transTypeMemo);

            node.SetAttribute("材料包装系数", row["PACK_MODULUS"].ToString());
            node.SetAttribute("损耗率", row["WASTAGE"].ToString());

            string isboolean = row["CONTROL_STORAGE"].ToString();
            isboolean = (isboolean == "0" || isboolean.Length <= 0) ? "False" : "True";
            node.SetAttribute("是否计算采保费", isboolean);

            isboolean = "";
            isboolean = row["CONTROL_SERVICE"].ToString();
            isboolean = (isboolean == "0" || isboolean.Length <= 0) ? "False" : "True";
            node.SetAttribute("是否计算配送费", isboolean);

            node.SetAttribute("组合件ID", "");
            node.SetAttribute("项目划分名称", "");
            node.SetAttribute("可编辑", "True");
            string proportionable = row["IS_PROPORTION"].ToString();
            string multiplied = (proportionable == "0" || proportionable.IsBlank()) ? "True" : "False";
            node.SetAttribute("是否乘上级数量", multiplied);
        }

        /// <summary>
        /// Builds a new fixed map keyed 0 through 8 on each call; key 0 maps to an empty string.
        /// </summary>
        private Dictionary<decimal, string> GetDictionarTranstype()
        {
            Dictionary<decimal, string> transDic = new Dictionary<decimal, string>();
            transDic.Add(0, "");
            transDic.Add(1, "混凝土杆");
            transDic.Add(2, "混凝土预制品");
            transDic.Add(3, "木杆");
            transDic.Add(4, "塔材");
            transDic.Add(5, "线材");
            transDic.Add(6, "金具、绝缘子、零星钢材");
            transDic.Add(7, "砂、石、石灰、水泥、砖、土、水");
            transDic.Add(8, "钢管杆");
            return transDic;
        }

        /// <summary>
        /// Writes an equipment item. Its market price comes from the EQUIPMENT column and its
        /// freight rate from EQUIPMENT_TRANSIT. It has no transport-type lookup and no storage or
        /// service flags.
        /// </summary>
        private void SetEquipmentQuantityAttributes(DataRow row, XmlNodeExtend node)
        {
            node.SetAttribute("编号", row["ITEM_CODE"].ToString());
            node.SetAttribute("类别", "设备");
            node.SetAttribute("名称", row["ITEM_NAME"].ToString());
            string formular = row["AMOUNT_FORMULAE"].ToString();
            formular = formular.Length > 0 && !formular.IsBlank() ? formular : "0";
            node.SetAttribute("计算公式", formular);//INPUT->计算式
            node.SetAttribute("单位", row["UNIT"].ToString());
            node.SetAttribute("工程量", row["AMOUNT"].ToString());
            node.SetAttribute("市场价", row["EQUIPMENT"].ToString());
            node.SetAttribute("供应类型", row["CODE"].ToString());
            node.SetAttribute("运杂费率", row["EQUIPMENT_TRANSIT"].ToString());
            node.SetAttribute("规格", row["ITEM_SPEC"].ToString());
            node.SetAttribute("组合件ID", "");
            node.SetAttribute("项目划分名称", "");
            node.SetAttribute("可编辑", "True");
            string proportionable = row["IS_PROPORTION"].ToString();
            string multiplied = (proportionable == "0" || proportionable.IsBlank()) ? "True" : "False";
            node.SetAttribute("是否乘上级数量", multiplied);
        }

        private void SetLsmAttributes(DataRow row, XmlNodeExtend node)
        {
            node.SetAttribute("编号", row["MAN_MATE_MACH_CODE"].ToString());
            node.SetAttribute("名称", row["MAN_MATE_MACH_NAME"].ToString());
            node.SetAttribute("规格", row["MAN_MATE_MACH_SPEC"].ToString());
            node.SetAttribute("单位", row["UNIT"].ToString());
            node.SetAttribute("价格", row["PRICE"].ToString());
            node.SetAttribute("消耗量", row["AMOUNT"].ToString());
            // Only the exact, untrimmed text 计价 sets 是否计价 to "True".
            if (row["COMPUTE_TYPE"].ToString() == "计价")
            {
                node.SetAttribute("是否计价", "True");
            }
            else
            {
                node.SetAttribute("是否计价", "False");
            }
            // The type code is trimmed, then "1", "5" and "6" map to 人工, 材料 and 机械. Any other code
            // gives an empty 类别.
            string type = row["MAN_MATE_MACH_TYPE"].ToString().Trim();
            switch (type)
            {
                case "1":
                    node.SetAttribute("类别", "人工");
                    break;
                case "5":
                    node.SetAttribute("类别", "材料");
                    break;
                case "6":
                    node.SetAttribute("类别", "机械");
                    break;
                default:
                    node.SetAttribute("类别", "");
                    break;
            }
        }

        /// <summary>
        /// Counts occurrences of c in superCode. For example, "01-02-03" with '-' gives 2, and an
        /// empty string gives 0.
        /// </summary>
        private int CountCharacterInString(string superCode, char c)
        {
            int ndx = 0;
            foreach (char item in superCode)
            {
                if (item == c)
                {
                    ndx++;
                }
            }
            return ndx;
        }

        /// <summary>
        /// Compares exact text, so "", " 0" and "0.0" all return "True"; only "0" returns "False".
        /// </summary>
        private string GetBoolValueByNumber(string number)
        {
            if (number != "0")
            {
                return "True";
            }
            return "False";
        }

        /// <summary>
        /// Returns true without writing anything if no conversion has run. Otherwise it returns the
        /// result of SaveToZipFile, which writes the document under m_exportFileName inside
        /// zipFilePath.
        /// </summary>
        public bool SaveXml(string zipFilePath, bool bCompress = true)
        {
            bool bReturn = true;
            if (m_xmlDocExtend != null)
            {
                if (!m_xmlDocExtend.SaveToZipFile(zipFilePath, m_exportFileName, bCompress, ""))
                {
                    bReturn = false;
                }
            }

            return bReturn;
        }
    }
}
