/*
 * Builds an XML tree of other-fee items from a database table and writes it as one entry in a zip
 * file. StartExportOtherFund creates the document with an OTHER_FEE_TABLE_TEMPLATE root and calls
 * ExportOtherFundItems. That method reads the rows through GetOtherFundItemList and places each
 * FEE_ITEM node either directly under the root, or through AddChildByCode and CheckAddChildNode
 * beneath an existing node whose dotted 编号 makes it the parent or a sibling. SaveXml must be
 * called afterwards to store the tree held in m_xmlDoc.
 */
using System;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using System.Data;
using System.Windows.Forms;
using Base.CustomControls;

using C1.Win.C1FlexGrid;
using System.Text.RegularExpressions;
using Base.BaseSetting;
using Data.DataAccess;

namespace FileConverter
{
    // 其他费用保存XML操作类
    class OtherFundConvert
    {
        private XmlDocumentExtend m_xmlDoc = null;                      // XML保存对象
        private string m_exportFileName = "其他费用模板.ofee.binary";   // 导出XML文件名
        public OtherFundConvert()
        {

        }

        /// <summary>
        ///  保存XML
        /// </summary>
        /// <returns></returns>
        public bool SaveXml(string zipFilePath, bool bCompress = true)
        {
            // Stays true when StartExportOtherFund has not run, so nothing is written and success
            // is still reported.
            bool ret = true;

            // 保存XML
            if (m_xmlDoc != null)
            {
                if (!m_xmlDoc.SaveToZipFile(zipFilePath, m_exportFileName, bCompress, ""))
                {
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// 开始转换其他费模板
        /// </summary>
        /// <param name="dataBasePath"></param>
        public void StartExportOtherFund(string dataBasePath)
        {
            // 保存经费模板信息
            m_xmlDoc = new XmlDocumentExtend();
            // m_xmlDoc is replaced on each call, so repeating the export builds a new tree instead
            // of extending the old one.
            XmlNodeExtend rootNode = m_xmlDoc.GetRootNode();
            if (null == rootNode)
            {
                rootNode = new XmlNodeExtend();                             // 费用模板树
                rootNode.Name = "OTHER_FEE_TABLE_TEMPLATE";                 // 节点名称
                rootNode.SetAttribute("名称", "其他费用模板");              // 名称
                rootNode.SetAttribute("GUID", "");                          // ID
                m_xmlDoc.SetRootNode(rootNode);
            }

            ExportOtherFundItems(rootNode);

            return;
        }

        /// <summary>
        /// 转换项下数据为XML形式
        /// </summary>
        /// <param name="curentNode"></param>
        private void ExportOtherFundItems(XmlNodeExtend curentNode)
        {
            // 获取其他费用数据列表
            DataTable dataTable = GetOtherFundItemList();
            // When the query failed this table is empty, and the loop adds no items.
            DataRowCollection rowCollection = dataTable.Rows;

            // 遍历其他费模板
            for (int i = 0; i < rowCollection.Count; i++)
            {
                XmlNodeExtend otherFundNode = new XmlNodeExtend();
                otherFundNode.Name = "FEE_ITEM";                                    // 费用项节点
                otherFundNode.SetAttribute("编号", rowCollection[i]["CODE"].ToString());
                otherFundNode.SetAttribute("代号", rowCollection[i]["SYMBOL"].ToString());
                otherFundNode.SetAttribute("名称", rowCollection[i]["OTHER_FUND"].ToString());
                otherFundNode.SetAttribute("费率", rowCollection[i]["RATIO"].ToString());
                // The stored formula is the COMPUTE_DEPICT text after it passes through
                // FeeCommonFunctions.ReplaceTheCodeInString, not the raw column value.
                otherFundNode.SetAttribute("计算公式", FeeCommonFunctions.ReplaceTheCodeInString(rowCollection[i]["COMPUTE_DEPICT"].ToString()));
                otherFundNode.SetAttribute("编制依据", rowCollection[i]["WEAVE_BASES"].ToString());
                otherFundNode.SetAttribute("备注", rowCollection[i]["COMMENTS"].ToString());

                // The level is one plus the number of "-" characters in SUPERIOR_CODE. A value
                // with no dash, including an empty one, goes straight under the root. Any dash
                // sends the node to AddChildByCode, whose result is ignored, so a node it cannot
                // place is not added anywhere.
                int dot = Regex.Matches(rowCollection[i]["SUPERIOR_CODE"].ToString(), "-").Count + 1;
                if (1 == dot)
                {
                    curentNode.AddChild(otherFundNode);
                }
                else
                {
                    AddChildByCode(otherFundNode, curentNode);
                }
            }

        }

        /// <summary>
        /// 根据编号加入子节点
        /// </summary>
        /// <param name="childNode">插入子节点</param>
        /// <param name="rootNode">预插入节点</param>
        private bool AddChildByCode(XmlNodeExtend childNode, XmlNodeExtend rootNode)
        {
            if (childNode == null || childNode.Attributes == null)
                return false;
            if (rootNode == null || rootNode.Attributes == null)
                return false;
            // Placement uses the node's own 编号 split on ".", not SUPERIOR_CODE. A node can only
            // attach to nodes already added, and the query returns rows sorted by SUPERIOR_CODE.
            string code = childNode.GetAttribute("编号");
            string[] dotChildList = code.Split('.');                    // 子节点编号各级，以"."作为分界，例如：1.1.1.1
            int childDot = dotChildList.Count();
            // 遍历该节点树下的所有子节点，寻找插入父节点
            foreach (XmlNodeExtend childRoot in rootNode.GetChildren())
            {
                string rootCode = childRoot.GetAttribute("编号");
                string[] dotRootList = rootCode.Split('.');             // 根节点数与子节点数意义相同

                // Candidates are the direct children of rootNode; any whose first segment differs
                // from the child's is skipped.
                if (dotRootList[0] != dotChildList[0]) continue;        // 如果子节点与根节点的第一个编号数不相等，则子节点一定不能插入到这根节点下

                int rootDot = dotRootList.Count();                      // 根节点数
                // At equal depth, if all segments but the last match, the node becomes a sibling
                // of childRoot under rootNode; for example, "1.2" is placed next to "1.1".
                if (rootDot == childDot)                                // 子父节点级数相等情况
                {
                    // 规则，同级节点除最后一位外编号都相同，则为兄弟节点
                    if (CheckAddChildNode(dotChildList, dotRootList))
                    {
                        rootNode.AddChild(childNode);                   //加入兄弟节点
                        return true;
                    }
                    continue;
                }

                if (rootDot < childDot)                                 // 子节点可能的父节点
                {
                    if (rootDot + 1 == childDot)                        // 子节点比父节点多一级情况
                    {
                        // 规则，如果子节点的编号数比根节点的编号数大1，则该节点有可能是其子节点！
                        if (CheckAddChildNode(dotChildList, dotRootList))
                        {
                            childRoot.AddChild(childNode);              // 加入子节点
                            return true;
                        }
                        continue;
                    }
                    // A candidate two or more levels shallower is searched recursively. For
                    // example, child "1.2.3" checked against "1" descends into "1", where "1.2"
                    // then matches as its parent. Candidates deeper than the child are ignored.
                    AddChildByCode(childNode, childRoot);               // 递归，这样在有父节点下寻找父节点
                }
            }
            // Reached when no candidate at this level accepts the node.
            return false;
        }

        /// <summary>
        /// 检查节点编号是否能插入到根节点下
        /// </summary>
        /// <param name="dotChildList"></param>
        /// <param name="dotRootList"></param>
        /// <returns></returns>
        private bool CheckAddChildNode(string[] dotChildList, string[] dotRootList)
        {
            int code;
            if (dotRootList.Count() <= 0) return false;
            // One level deeper: each parent segment must equal the child's segment at the same
            // index, so parent [1,2] accepts [1,2,5] but not [1,3,5].
            if (dotChildList.Count() == dotRootList.Count() + 1)        // 子比父多一级时，如果子代码前面各位与父代码都相同，则允许插入！
            {
                for (code = 0; code < dotRootList.Count(); code++)
                {
                    if (dotRootList[code] != dotChildList[code])
                        break;
                }
                if (code == dotRootList.Count()) return true;
            }
            else if (dotChildList.Count() == dotRootList.Count())       // 子父同级数量相等时，如果除最后一位外代码都相同，则允许插入！
            {
                // Equal depth compares all but the last segment, so [1,2] and [1,7] pass. For
                // single-segment codes the loop runs zero times and any pair passes.
                for (code = 0; code < dotRootList.Count() - 1; code++)
                {
                    if (dotRootList[code] != dotChildList[code])
                        break;
                }
                if (code == dotRootList.Count() - 1) return true;
            }
            // Any other depth difference is rejected.
            return false;
        }

        /// <summary>
        /// 获取其他费模板列表
        /// </summary>
        /// <returns></returns>
        private DataTable GetOtherFundItemList()
        {
            string strSQL = "";
            // ProjectInfo.WeaveType selects the table: "清单" reads EPPD_B_BILL_OTHER_FUND and
            // anything else reads EPPD_B_PROJ_OTHER_FUND, both ordered by SUPERIOR_CODE.
            if (ProjectInfo.WeaveType == "清单")
                strSQL = "Select * from EPPD_B_BILL_OTHER_FUND order by SUPERIOR_CODE asc";
            else
                strSQL = "Select * from EPPD_B_PROJ_OTHER_FUND order by SUPERIOR_CODE asc";
            DataSet ds = new DataSet();
            try
            {
                // 查询其他费模板
                ds = DbSQL.Query(strSQL);
            }
            catch (Exception e)
            {
                // 获取其他费模板列表错误
                MessageBoxExtend.Show("获取其他费模板列表错误！" + e.Message.ToString(), "提示", false);
                // A failed query is shown to the user in a message box and turned into an empty
                // table rather than an exception, so the export then produces a root with no
                // items.
                return new DataTable();
            }
            return ds.Tables[0];
        }
    }
}
