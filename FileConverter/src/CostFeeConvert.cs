/*
 * Builds cost-fee template XML documents from database tables and writes them as entries of one
 * zip file. StartExportCost reads every template name row, queries that template's fee items, and
 * turns each item table into a tree-shaped XmlDocumentExtend. Each document is stored in
 * m_feeModuleDictionary with its derived entry name. SaveXml later writes each stored document, so
 * it must run after StartExportCost. The queries read ProjectInfo.WeaveType to choose between two
 * pairs of tables.
 */
using System.Collections.Generic;
using System;
using System.Data;
using System.Windows.Forms;

using Base.CustomControls;
using Data.DataAccess;

namespace FileConverter
{
    class CostFeeConvert
    {
        /// <summary>
        /// Maps each generated document to its entry name. Entries pile up across calls to
        /// StartExportCost and are never removed here, so a second export adds to the first.
        /// </summary>
        public Dictionary<XmlDocumentExtend, string> m_feeModuleDictionary = null;

        /// <summary>
        /// Suffixes appended by SaveXml. The entry name's wording decides which one is used.
        /// </summary>
        private string m_exportInstallFileName = ".install.cfee.binary";
        private string m_exportbuildFileName = ".build.cfee.binary";

        public CostFeeConvert()
        {
            this.m_feeModuleDictionary = new Dictionary<XmlDocumentExtend, string>(); 
        }

        /// <summary>
        /// Writes every stored document into the zip at zipFilePath. A failed save does not stop
        /// the loop; the method returns false if any save failed, and true when the dictionary is
        /// empty.
        /// </summary>
        public bool SaveXml(string zipFilePath, bool bCompress = true) 
        {
            bool bSuccess = true; 
            foreach (KeyValuePair<XmlDocumentExtend, string> pair in this.m_feeModuleDictionary)
            {
                XmlDocumentExtend outXmlDoc = pair.Key;
                string strText = pair.Value;
                string strDefault = "";
                // Names containing "招标" only get the install suffix when they contain the exact
                // text "安装(招标)". Other names only need "安装". For example, "X安装" becomes
                // "X安装.install.cfee.binary".
                if (!strText.Contains("招标"))
                {
                     strDefault = strText.Contains("安装") ? m_exportInstallFileName : m_exportbuildFileName;
                }
                else
                {
                    //招标
                    strDefault = strText.Contains("安装(招标)") ? m_exportInstallFileName : m_exportbuildFileName;
                }
                // The loop adds the suffix to its local copy of the name only, so the dictionary
                // value is left unchanged.
                strText += strDefault;
                if (!outXmlDoc.SaveToZipFile(zipFilePath, strText, bCompress, ""))
                {

                    bSuccess = false;
                }
           }

            return bSuccess;
        }

        /// <summary>
        /// For each template row, builds the entry name, then queries the fee items by
        /// STENCIL_NAME_ID and converts them. If the name query fails, the table is empty and
        /// nothing is exported.
        /// </summary>
        public void StartExportCost(string dataBasePath)
        {
            DataTable dtTemplateNames = GetTemplateName();
            for (int i = 0; i < dtTemplateNames.Rows.Count; i++)
            {
                string strTemplateID = dtTemplateNames.Rows[i]["STENCIL_NAME_ID"].ToString();
                string fundType = dtTemplateNames.Rows[i]["FUND_TYPE"].ToString();
                string fundName = dtTemplateNames.Rows[i]["FUND_NAME"].ToString();
                // Tender templates get a "TENDER" prefix. For example, name "X" with type "安装(招标)"
                // becomes "TENDERX安装(招标)", which SaveXml later gives the install suffix.
                if (fundType.Contains("招标"))
                {
                    string tenderName = "TENDER";
                    fundName += fundType;
                    tenderName += fundName;
                    fundName = tenderName;
                }
                else
                {
                    fundName += fundType;
                }
                DataTable CostFeeItemTable = this.GetCostItemList(strTemplateID);
                ExportCostFeeTemplate(CostFeeItemTable, fundName);
            }
        }

        /// <summary>
        /// Only a null table is skipped. An empty table still produces a document holding just the
        /// root node.
        /// </summary>
        private void ExportCostFeeTemplate(DataTable costFeeItemTable, string strTemplateName)
        {
            if (null == costFeeItemTable)
                return;

            XmlDocumentExtend xmlDoc = new XmlDocumentExtend();
            XmlNodeExtend rootNode = xmlDoc.GetRootNode();
            // A new root is named COST_TABLE_TEMPLATE and given an empty GUID attribute.
            if (null == rootNode)   //如果规定的根节点名称不存在
            {
                rootNode = new XmlNodeExtend();
                rootNode.Name = "COST_TABLE_TEMPLATE";
                rootNode.SetAttribute("名称", "取费表模板");
                rootNode.SetAttribute("GUID", "");

                xmlDoc.SetRootNode(rootNode);
            }

            ExportCostItems(costFeeItemTable, xmlDoc, rootNode);

            // Each call creates a fresh document, so every call adds a new key rather than
            // replacing one.
            this.m_feeModuleDictionary[xmlDoc] = strTemplateName;
        }

        /// <summary>
        /// Nests rows into a tree of up to seven levels. Each level keeps the last node seen there,
        /// and a new row is attached under the current node one level up. This relies on parents
        /// coming before their children; the query sorts by SUPERIOR_CODE ascending, which puts a
        /// code like "1" before "1-2".
        /// </summary>
        private void ExportCostItems(DataTable costFeeItemTable, XmlDocumentExtend xmlDoc, XmlNodeExtend rootNode)
        {
            XmlNodeExtend curFeeItem1Node = null;	//当前一级费用项对应的节点
            XmlNodeExtend curFeeItem2Node = null;	//当前二级费用项对应的节点
            XmlNodeExtend curFeeItem3Node = null;	//当前三级费用项对应的节点
            XmlNodeExtend curFeeItem4Node = null;	//当前四级费用项对应的节点
            XmlNodeExtend curFeeItem5Node = null;	//当前五级费用项对应的节点
            XmlNodeExtend curFeeItem6Node = null;	//当前六级费用项对应的节点
            XmlNodeExtend curFeeItem7Node = null;	//当前七级费用项对应的节点

            DataRowCollection rowCollection = costFeeItemTable.Rows;
            for (int i = 0; i < rowCollection.Count; i++)
            {
                XmlNodeExtend curFeeItemNode = new XmlNodeExtend();
                curFeeItemNode.Name = "FEE_ITEM";
                curFeeItemNode.SetAttribute("编号", rowCollection[i]["CODE"].ToString());
                curFeeItemNode.SetAttribute("代号", rowCollection[i]["SYMBOL"].ToString());
                curFeeItemNode.SetAttribute("名称", rowCollection[i]["ITEM_NAME"].ToString());
                curFeeItemNode.SetAttribute("费率", rowCollection[i]["RATIO"].ToString());
                curFeeItemNode.SetAttribute("计算公式", FeeCommonFunctions.ReplaceTheCodeInString(rowCollection[i]["COMPUTE_DEPICT"].ToString()));
                curFeeItemNode.SetAttribute("备注", rowCollection[i]["COMMENTS"].ToString());

                // Depth is one more than the number of dashes. For example, "1-2-3" has two
                // dashes, giving level 3, so the node goes under the current level-2 node.
                int levelID = System.Text.RegularExpressions.Regex.Matches(rowCollection[i]["SUPERIOR_CODE"].ToString(), @"-").Count + 1;
                switch(levelID)
                {
                    case 1:
                        curFeeItem1Node = curFeeItemNode;
                        rootNode.AddChild(curFeeItem1Node);
                        break;
                    case 2:
                        curFeeItem2Node = curFeeItemNode;
                        curFeeItem1Node.AddChild(curFeeItem2Node);
                        break;
                    case 3:
                        curFeeItem3Node = curFeeItemNode;
                        curFeeItem2Node.AddChild(curFeeItem3Node);
                        break;
                    case 4:
                        curFeeItem4Node = curFeeItemNode;
                        curFeeItem3Node.AddChild(curFeeItem4Node);
                        break;
                    case 5:
                        curFeeItem5Node = curFeeItemNode;
                        curFeeItem4Node.AddChild(curFeeItem5Node);
                        break;
                    case 6:
                        curFeeItem6Node = curFeeItemNode;
                        curFeeItem5Node.AddChild(curFeeItem6Node);
                        break;
                    case 7:
                        curFeeItem7Node = curFeeItemNode;
                        curFeeItem6Node.AddChild(curFeeItem7Node);
                        break;
                    // Rows deeper than seven levels are skipped and not added to the tree.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Fetches one template's fee-item rows, using the template ID passed in by
        /// StartExportCost. The rows are ordered by SUPERIOR_CODE, which ExportCostItems needs for
        /// nesting.
        /// </summary>
        private DataTable GetCostItemList(string strFundName)
        {
            string strSQL = "";
            // A null ID becomes empty, and single quotes are doubled so they stay inside the SQL
            // string literal.
            string strSafeFundName = (strFundName ?? "").Replace("'", "''");
            // A WeaveType of "清单" selects the BILL table; any other value selects the PROJ table.
            if (ProjectInfo.WeaveType == "清单")
            {
                strSQL = "Select * from EPPD_B_BILL_PRICE_TEMPLATE where STENCIL_NAME_ID = '" + strSafeFundName + "'" +
                    "order by SUPERIOR_CODE asc";
            }
            else
            { 
                strSQL = "Select * from EPPD_B_PROJ_PRICE_TEMPLATE where STENCIL_NAME_ID = '" + strSafeFundName + "' " +
                    "order by SUPERIOR_CODE asc";
            }

           
            DataSet ds = new DataSet();
            try
            {
                ds = DbSQL.Query(strSQL);
            } 
            catch(Exception ex)
            {
                string str = "获取取费模板列表错误！";
                MessageBoxExtend.Show(str + ex.Message.ToString(), "提示", false);
                // On a query error, a message box is shown and an empty table is returned, so
                // callers simply get no rows.
                return new DataTable();
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Reads every template name row from the table chosen by WeaveType. The result supplies
        /// the STENCIL_NAME_ID, FUND_TYPE and FUND_NAME columns used by StartExportCost.
        /// </summary>
        private DataTable GetTemplateName()
        {
            string strSQL = "";
            if (ProjectInfo.WeaveType == "清单")
            {
                strSQL = "Select * from EPPD_B_BILL_PRI_TEMPLATE_NAME";
            }
            else
            {
                strSQL = "Select * from EPPD_B_PROJ_PRI_TEMPLATE_NAME";
            }
            DataSet ds = new DataSet();
            try
            {
                ds = DbSQL.Query(strSQL);
            }
            catch (Exception ex)
            {
                string str = "获取取费模板名称列表错误！";
                MessageBoxExtend.Show(str + ex.Message.ToString(), "提示", false);
                return new DataTable();
            }
            return ds.Tables[0];
        }
    }
}
