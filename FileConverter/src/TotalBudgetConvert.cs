using System;
using System.Data;
using Base.CustomControls;
using Data.DataAccess;

namespace FileConverter
{
    /// <summary>
    /// Builds the total budget template from the old database as a node tree, then writes it into
    /// the project zip file under "总算表模板.tfee.binary".
    /// </summary>
    class TotalBudgetConvert
    {
        /// <summary>
        /// Xml对象
        /// </summary>
        private XmlDocumentExtend m_xmlDoc = null;
        /// <summary>
        /// 输出文件的名字
        /// </summary>
        private string m_exportFileName = "总算表模板.tfee.binary";
        /// <summary>
        /// 无参构造
        /// </summary>
        public TotalBudgetConvert() { }

        /// <summary>
        /// 保存xml文件到压缩文件
        /// </summary>
        public void SaveXml(string zipFilePath, bool bCompress = true)
        {
            // Does nothing if StartExportTotalBudget was never called. It returns no success flag
            // to the caller.
            if (m_xmlDoc != null)
            {
                m_xmlDoc.SaveToZipFile(zipFilePath, m_exportFileName, bCompress);
            }
        }

        /// <summary>
        /// 启动从数据库到WEBAPP的转换
        /// </summary>
        /// <param name="dataBasePath">数据库的路径</param>
        public void StartExportTotalBudget(string dataBasePath)
        {
            // A new document is made on each call, so the root is always rebuilt and rows are
            // never added twice to an old tree.
            m_xmlDoc = new XmlDocumentExtend();
            ExportTotalBudgetItems();
        }

        /// <summary>
        /// 导出总算表模板费用项
        /// </summary>
        private void ExportTotalBudgetItems()
        {
            XmlNodeExtend rootInfo = m_xmlDoc.GetRootNode();
            if (null == rootInfo)//rootInfo为空时新建
            {
                rootInfo = new XmlNodeExtend();
                rootInfo.Name = "TOTAL_BUDGET_TEMPLATE";
                rootInfo.SetAttribute("名称","总算表模板");
                // Every converted template gets an empty GUID attribute.
                rootInfo.SetAttribute("GUID","");
                m_xmlDoc.SetRootNode(rootInfo);
            }
            DataTable dt = GetTotalBudgetItemList();
            DataRowCollection drs = dt.Rows;
            // An empty table, or a failed query, gives a root with no FEE_ITEM children.
            for (int k = 0; k < drs.Count; k++)
            {
                XmlNodeExtend totalBudget = new XmlNodeExtend();
                totalBudget.Name = "FEE_ITEM";
                totalBudget.SetAttribute("编号", drs[k]["CODE"].ToString());
                totalBudget.SetAttribute("代号", drs[k]["SYMBOL"].ToString());
                totalBudget.SetAttribute("名称", drs[k]["FUND_NAME"].ToString());
                totalBudget.SetAttribute("单位", drs[k]["UNIT"].ToString());
                // Formula columns go through ReplaceTheCodeInString. The amount columns below are
                // copied as plain text.
                totalBudget.SetAttribute("建筑工程费公式", FeeCommonFunctions.ReplaceTheCodeInString(drs[k]["BUILD_DEPICT"].ToString()));
                totalBudget.SetAttribute("安装工程费公式", FeeCommonFunctions.ReplaceTheCodeInString(drs[k]["INTALL_DEPICT"].ToString()));
                totalBudget.SetAttribute("设备购置费公式", FeeCommonFunctions.ReplaceTheCodeInString(drs[k]["EQUIPMENT_DEPICT"].ToString()));
                totalBudget.SetAttribute("其他费用公式", FeeCommonFunctions.ReplaceTheCodeInString(drs[k]["OTHER_DEPICT"].ToString()));
                totalBudget.SetAttribute("特殊项目费公式", FeeCommonFunctions.ReplaceTheCodeInString(drs[k]["SPECIAL_DEPICT"].ToString()));
                totalBudget.SetAttribute("合计公式", FeeCommonFunctions.ReplaceTheCodeInString(drs[k]["TOTAL_DEPICT"].ToString()));
                totalBudget.SetAttribute("占静态投资比例公式", FeeCommonFunctions.ReplaceTheCodeInString(drs[k]["STATIC_INVEST_DEPICT"].ToString()));
                totalBudget.SetAttribute("单位投资公式", FeeCommonFunctions.ReplaceTheCodeInString(drs[k]["UNITS_INVEST_DEPICT"].ToString()));
                totalBudget.SetAttribute("工程量公式", FeeCommonFunctions.ReplaceTheCodeInString(drs[k]["AMOUNT_DEPICT"].ToString()));
                totalBudget.SetAttribute("施工费公式", FeeCommonFunctions.ReplaceTheCodeInString(drs[k]["CONSTRUCT_DEPICT"].ToString()));
                totalBudget.SetAttribute("甲供材料设备费公式", FeeCommonFunctions.ReplaceTheCodeInString(drs[k]["SUPPLY_A_MATERIAL_DEPICT"].ToString()));
                // These three columns are optional. They are written only when the table has them,
                // so databases without them still convert.
                if (dt.Columns.Contains("MAIN_PROJECT_DEPICT"))
                {
                    totalBudget.SetAttribute("检修工程费公式", FeeCommonFunctions.ReplaceTheCodeInString(drs[k]["MAIN_PROJECT_DEPICT"].ToString()));
                }
                if (dt.Columns.Contains("FITTINGS_DEPICT"))
                {
                    totalBudget.SetAttribute("配件购置费公式", FeeCommonFunctions.ReplaceTheCodeInString(drs[k]["FITTINGS_DEPICT"].ToString()));
                }
                if (dt.Columns.Contains("BACKOUT_DEPICT"))
                {
                    totalBudget.SetAttribute("拆除工程费公式", FeeCommonFunctions.ReplaceTheCodeInString(drs[k]["BACKOUT_DEPICT"].ToString()));
                }
                totalBudget.SetAttribute("建筑工程费", drs[k]["BUILD_FUND"].ToString());
                totalBudget.SetAttribute("安装工程费", drs[k]["INSTALL_FUND"].ToString());
                totalBudget.SetAttribute("设备购置费", drs[k]["EQUIPMENT_FUND"].ToString());
                totalBudget.SetAttribute("其他费用", drs[k]["OTHER_FUND"].ToString());
                totalBudget.SetAttribute("特殊项目费", drs[k]["SPECIAL_FUND"].ToString());
                totalBudget.SetAttribute("合计", drs[k]["TOTAL_FUND"].ToString());
                totalBudget.SetAttribute("占静态投资比例", drs[k]["STATIC_INVEST_SCALE"].ToString());
                totalBudget.SetAttribute("单位投资", drs[k]["UNITS_INVEST"].ToString());
                totalBudget.SetAttribute("工程量", drs[k]["AMOUNT"].ToString());
                totalBudget.SetAttribute("施工费", drs[k]["CONSTRUCT_FUND"].ToString());
                totalBudget.SetAttribute("甲供材料设备费", drs[k]["SUPPLY_A_MATERIAL"].ToString());
                rootInfo.AddChild(totalBudget);
            }
        }


        /// <summary>
        /// 根据项目类型得到总算表模板数据
        /// </summary>
        /// <returns>数据集</returns>
        private DataTable GetTotalBudgetItemList()
        {
            string strSQL = "";
            // A project of type "清单" reads the bill total budget table. Every other type reads the
            // project table.
            if (ProjectInfo.WeaveType == "清单")
            {
                strSQL = "Select * from EPPD_B_BILL_TOTAL_BUDGET";
            }
            else
            {
                strSQL = "Select * from EPPD_B_PROJ_TOTAL_BUDGET";
            }
            DataSet ds = new DataSet();
            try
            {
                ds = DbSQL.Query(strSQL);
            }
            catch (Exception ex)
            {
                string msg = "获取总算表模板错误！";
                MessageBoxExtend.Show(msg + ex.Message.ToString(), "提示", false);
                return new DataTable();
            }
            return ds.Tables[0];
        }
    }
}
