/*
 * Turns rows read from EPPD_B_BILL_SUBSE_RATION into an XML tree and writes it as one entry in a
 * zip file. StartConvertGroupWare must run first. It builds a new document with a COMBINATION_LIST
 * root, and ExportGroupWareList appends one COMBINATION child per table row. SaveXml then stores
 * that document, held in m_xmlDoc, under a fixed entry name.
 */
using System;
using ICSharpCode.SharpZipLib.Zip;
using System.Data;
using System.Windows.Forms;
using Base.CustomControls;

using C1.Win.C1FlexGrid;
using Base.BaseSetting;
using Data.DataAccess;

namespace FileConverter
{
    /// <summary>
    /// 组合件录入Xml转换类
    /// </summary>
    class GroupWareConvert
    {
        private XmlDocumentExtend m_xmlDoc = null;                      // XML保存对象
        /// <summary>
        /// Entry name under which the document is stored inside the zip file passed to SaveXml.
        /// </summary>
        private string m_exportFileName = "组合件录入.binary";          // 导出XML文件名
        public GroupWareConvert()
        {
        }

        /// <summary>
        ///  保存XML
        /// </summary>
        /// <returns></returns>
        public bool SaveXml(string zipFilePath, bool bCompress = true)
        {
            // Stays true when no document has been built yet, so calling SaveXml before
            // StartConvertGroupWare writes nothing and still reports success.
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
        /// 开始转换组合件数据
        /// </summary>
        /// <param name="dataBasePath"></param>
        public void StartConvertGroupWare(string dataBasePath)
        {
            // 保存组合件录入数据
            m_xmlDoc = new XmlDocumentExtend();
            // m_xmlDoc is replaced on every call, so a second call throws away the earlier tree
            // rather than adding to it; the root is created and attached only if the new document
            // does not already supply one.
            XmlNodeExtend rootNode = m_xmlDoc.GetRootNode();
            if (null == rootNode)
            {
                rootNode = new XmlNodeExtend();                             // 组合件列表
                rootNode.Name = "COMBINATION_LIST";                         // 节点名称
                m_xmlDoc.SetRootNode(rootNode);
            }

            DataTable dataTable = CatalogDataAccess.GetGroupWareByTypePosition("EPPD_B_BILL_SUBSE_RATION",0);
            ExportGroupWareList(rootNode, dataTable);
        }

        /// <summary>
        /// 转换组合件为XML形式
        /// </summary>
        /// <param name="curentNode"></param>
        private void ExportGroupWareList(XmlNodeExtend currentNode, System.Data.DataTable table)
        {
            // 遍历数据集，每一行对应于一个组合件
            for (int i = 0; i < table.Rows.Count; i++)
            {
                // Each row yields one node whose attributes come from the row's columns via
                // ToString, while 类别, 备注, 只读, 自定义, 资源库名称 and 可编辑 get the same constant values for
                // every row.
                XmlNodeExtend combinationNode = new XmlNodeExtend();
                combinationNode.Name = "COMBINATION";                       // 节点名称
                combinationNode.SetAttribute("编号", table.Rows[i]["ITEM_CODE"].ToString());   // 编号
                combinationNode.SetAttribute("ID", table.Rows[i]["COMB_KEY_CODE"].ToString());   // ID

                combinationNode.SetAttribute("类别", "组件");   // 类别
                combinationNode.SetAttribute("名称", table.Rows[i]["ITEM_NAME"].ToString());     // 名称
                combinationNode.SetAttribute("单位", table.Rows[i]["UNIT"].ToString());         // 单位
                combinationNode.SetAttribute("计算式", table.Rows[i]["AMOUNT_FORMULAE"].ToString());     // 计算式
                combinationNode.SetAttribute("数量", table.Rows[i]["AMOUNT"].ToString());       // 数量
                combinationNode.SetAttribute("备注", "");                   // 备注
                combinationNode.SetAttribute("只读", "False");              // 只读
                combinationNode.SetAttribute("自定义", "False");            // 自定义
                combinationNode.SetAttribute("资源库名称", "");             // 资源库名称
                combinationNode.SetAttribute("可编辑", "True");            // 可编辑

                string proportion = table.Rows[i]["IS_PROPORTION"].ToString();
                // IS_PROPORTION is inverted into the flag: "0" or a value that IsBlank accepts
                // gives "True", and any other value, such as "1", gives "False".
                string isProportion = (proportion.Equals("0") || proportion.IsBlank()) ? "True" : "False";
                combinationNode.SetAttribute("是否乘上级数量", isProportion);            // 是否乘上级数量

                // Nodes are appended in the table's row order.
                currentNode.AddChild(combinationNode);
            }
        }
    }
}
