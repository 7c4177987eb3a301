/*
 * Builds the rows of a budget export table, either from a project's quantity catalogs or from its
 * other-fee tree. It then rewrites the level numbers in the code column into hyphenated outline
 * codes. FillRecord is the entry point. It either picks catalog tables with GetSubseList and walks
 * them with FillSubseRecord, or walks the other-fee tree with FillOtherFund, and both write each
 * row's nesting depth as text into the 序号 column. ChangeCode numbers rows in table order, so it
 * runs only after every row, including the inserted summary row, is in place. CreateDataTable
 * supplies the column layout these methods write into, and GetExcelTemplateName picks the template
 * file that matches the export type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Model.ProjectModel;
using Model.FeeTableModel;
using Base.BaseData;

namespace ExportTool
{
    /// <summary>
    /// 主要数量表与建安工程费等费用导出
    /// </summary>
    public class ImpMainTotalBudget
    {
        public enum ExportType
        {
            SUBSE_FEE = 0, //建安工程费
            EQUIPMENT_FEE = 1, //设备购置费
            OTHER_FEE = 2//其他费用以及预备费用与建设期贷款利息
        }

        /// <summary>
        /// 根据导出类型获取按照对应的模板文件名称
        /// </summary>
        /// <param name="exportType"></param>
        /// <returns></returns>
        public static string GetExcelTemplateName(ExportType exportType)
        {
            // Any value other than SUBSE_FEE and EQUIPMENT_FEE, including an undefined enum value,
            // falls through to the other-fee template.
            if (exportType == ExportType.SUBSE_FEE)
            {
                return "项目概算分部.xls";
            }
            else if (exportType == ExportType.EQUIPMENT_FEE)
            {
                return "项目概算设备购置费.xls";
            }
            else
            {
                return "项目概算其他费用.xls";
            }
        }

        private const string COLNAME_CODE = "序号";
        private const string COLNAME_SUBSEID = "分部序号";

        private ProjectEntity m_project;
        /// <summary>
        /// Chinese numerals indexed by count, built once in the static constructor.
        /// </summary>
        private static string[] m_chineseNumList;
        /// <summary>
        /// When true, FillRecord drops the 分部序号 column as its last step; set it false to keep each
        /// catalog row's StorageGuid in the output.
        /// </summary>
        public bool m_DeleteSubseID = true;

        static ImpMainTotalBudget()
        {
            // The leading separator yields an empty entry at index 0, so the numeral for n sits at
            // index n for n from 1 to 10.
            string strNumList = "|一|二|三|四|五|六|七|八|九|十";
            m_chineseNumList = strNumList.Split(new char[] { '|' });
        }

        public ImpMainTotalBudget(ProjectEntity project)
        {
            m_project = project;
        }

        /// <summary>
        /// 创建导出数据表对象（表体）
        /// </summary>
        /// <returns></returns>
        public static DataTable CreateDataTable()
        {
            // The code column first holds each row's nesting level as text and is later
            // overwritten by ChangeCode. Other methods refer to these columns by literal name, so
            // a rename must be made everywhere.
            DataTable tbl = new DataTable();
            tbl.Columns.Add(COLNAME_CODE, typeof(string));
            tbl.Columns.Add("名称", typeof(string));
            tbl.Columns.Add("价值", typeof(decimal));
            tbl.Columns.Add("备注", typeof(string));
            tbl.Columns.Add(COLNAME_SUBSEID, typeof(string));
            return tbl;
        }

        /// <summary>
        /// 填充项目概况数据
        /// </summary>
        /// <param name="totalBudgetData">主要数量表对象</param>
        /// <param name="exportType">导出类型</param>
        public void FillRecord(DataTable totalBudgetData, ExportType exportType)
        {
            // Other-fee rows start at level 0, so top-level fees get codes 1, 2 and so on.
            if (exportType == ExportType.OTHER_FEE)
            {
                FillOtherFund(totalBudgetData);
                ChangeCode(totalBudgetData, COLNAME_CODE, COLNAME_CODE);
            }
            else
            {
                List<CatalogEntity> listCatalog = GetSubseList(m_project.BaseInfo.ProjectPropertyInfo.ProjectType,
                     m_project.BaseInfo.ProjectPropertyInfo.SubProjectType);
                // Sums what FillSubseRecord returns, which is not the sum of every row's value
                // (see FillSubseRecord).
                decimal totalValue = 0;
                foreach (CatalogEntity catalog in listCatalog)
                {
                    totalValue += FillSubseRecord(catalog, totalBudgetData, exportType, 1);
                }
                // The summary row is added only when some catalog produced rows. It is inserted at
                // index 0 before ChangeCode, so it becomes code 1 and every catalog row numbers
                // under it as 1-n.
                if (totalBudgetData != null && totalBudgetData.Rows.Count > 0)
                {
                    DataRow rw = totalBudgetData.NewRow();     
                    rw.SetField(COLNAME_CODE, "0");
                    if (exportType == ExportType.SUBSE_FEE)
                    {
                        rw.SetField("名称", "建安综合费");
                    }
                    else
                    {
                        rw.SetField("名称", "设备购置费");
                    }
                    rw.SetField("价值", totalValue);
                    totalBudgetData.Rows.InsertAt(rw, 0);
                }

                ChangeCode(totalBudgetData, COLNAME_CODE, COLNAME_CODE);
            }

            // Runs after ChangeCode, and only when the flag is set. Removing a column by name
            // throws if the column is absent, so the table needs the CreateDataTable layout.
            if (m_DeleteSubseID)
                totalBudgetData.Columns.Remove(COLNAME_SUBSEID);
        }

        /// <summary>
        /// 导出其他费用
        /// </summary>
        /// <param name="totalBudgetData"></param>
        private void FillOtherFund(DataTable totalBudgetData)
        {
            OtherFeeEntity otherFee = m_project.OtherFeeTable.FeeEntity;
            // Only the first top-level fee whose name contains 其他费用 is exported. That node gets no
            // row itself and its children become level-0 rows; if no name matches, the table stays
            // empty.
            foreach (OtherFeeEntity fee in otherFee.Children)
            {
                if (fee.Name.IndexOf("其他费用") >= 0)
                {
                    foreach (OtherFeeEntity childFee in fee.Children)
                    {
                        FillOtherFund(totalBudgetData, childFee, 0);
                    }
                    break;
                }
            }            
        }

        /// <summary>
        /// 填充其他费用费用记录
        /// </summary>
        /// <param name="totalBudgetData"></param>
        /// <param name="otherFee"></param>
        private void FillOtherFund(DataTable totalBudgetData, OtherFeeEntity otherFee, int ilevel)
        {
            // Writes the node before its children, giving depth-first pre-order, which ChangeCode
            // needs to number each child under its parent.
            DataRow row = totalBudgetData.NewRow();
            row.SetField(COLNAME_CODE, ilevel.ToString());
            row.SetField("名称", otherFee.Name);
            row.SetField("价值", otherFee.Totalprice);
            totalBudgetData.Rows.Add(row);

            if (otherFee.Children.Count > 0)
            {
                foreach (OtherFeeEntity childFee in otherFee.Children)
                {
                    FillOtherFund(totalBudgetData, childFee, ilevel + 1);
                }
            }
        }

        /// <summary>
        /// 填充分部记录
        /// </summary>
        /// <param name="catalog"></param>
        /// <param name="totalBudgetData"></param>
        /// <param name="exportType"></param>
        /// <param name="ilevel"></param>
        /// <returns></returns>
        private decimal FillSubseRecord(CatalogEntity catalog, DataTable totalBudgetData, ExportType exportType, int ilevel)
        {
            // Returns a catalog's own value only when it is named 整个工程, plus whatever its child
            // catalogs return. Any other catalog passes up only its descendants' contributions.
            decimal currTotalValue = 0;
            // A catalog whose TotalPrice is zero is skipped along with its whole subtree,
            // regardless of its EquipmentFee.
            if (catalog.TotalPrice != 0)
            {
                //主表记录
                DataRow row = totalBudgetData.NewRow();
                row.SetField(COLNAME_CODE, ilevel.ToString());
                // The whole-project node is shown as its TypeName followed by 工程.
                if (catalog.Name == "整个工程")
                {
                    row.SetField("名称", catalog.TypeName + "工程");
                    if (exportType == ExportType.SUBSE_FEE)
                        currTotalValue = catalog.TotalPrice; //建安工程
                    else
                        currTotalValue = catalog.EquipmentFee; //设备购置费
                }
                else
                {
                    row.SetField("名称", catalog.Name);
                }
                // Row value is EquipmentFee for equipment exports and TotalPrice for the other
                // export types.
                if (exportType == ExportType.EQUIPMENT_FEE)
                {
                    row.SetField("价值", catalog.EquipmentFee);//设备购置费
                }
                else
                {
                    row.SetField("价值", catalog.TotalPrice);//建安费
                }
                row.SetField(COLNAME_SUBSEID, catalog.StorageGuid);
                totalBudgetData.Rows.Add(row);

                //分部记录
                List<CatalogEntity> listChildCatalog = catalog.Children.FindAll(p => p is CatalogEntity)
                    .Select<QuantityBaseEntity, CatalogEntity>(p => p as CatalogEntity).ToList();
                // Children that are not CatalogEntity are dropped by the filter above; each child
                // catalog recurses one level deeper.
                foreach (CatalogEntity childCatalog in listChildCatalog)
                {
                    currTotalValue += FillSubseRecord(childCatalog, totalBudgetData, exportType, ilevel + 1);
                }
            }
            return currTotalValue;
        }

        /// <summary>
        /// 修改序号为Excel导出的编码
        /// </summary>
        /// <param name="tempDataTable"></param>
        /// <param name="strlevelcol"></param>
        /// <param name="strOutPutCol"></param>
        public void ChangeCode(DataTable tempDataTable, string strlevelcol, string strOutPutCol)
        {
            // iNumList[k] is the running count at depth k. Example: levels 0,1,2,2,1 yield codes
            // 1, 1-1, 1-1-1, 1-1-2, 1-2, and the reset loop makes a new parent restart its
            // children at 1.
            List<int> iNumList = new List<int>();//计数列表
            int ilevel = 0;
            for (int i = 0; i < tempDataTable.Rows.Count; i++)
            {
                ilevel = GetLevel(tempDataTable.Rows[i][strlevelcol].ToString());
                int j = ilevel + 1;
                while (j < iNumList.Count)//将大于ilevel的层级计数器清零
                {
                    iNumList[j] = 0;
                    j++;
                }
                // Grows the list until index ilevel exists. The list ends one slot past the
                // deepest level seen, and the join ignores that slot.
                j = iNumList.Count - 1;
                while (j <= ilevel)//增加一个新计数节对象
                {
                    iNumList.Add(0);
                    j++;
                }

                //为录入行递归设置编码
                iNumList[ilevel] = iNumList[ilevel] + 1;
                string strNewCode = GetCode4Export(ilevel, iNumList);

                // The output column may be the level column itself, as FillRecord passes it. This
                // works because each row's level is read before that row is overwritten, and rows
                // are visited in order.
                tempDataTable.Rows[i].SetField(strOutPutCol, strNewCode.Trim());
            }
        }

        /// <summary>
        /// 将Excel录入的层级转换成编码
        /// </summary>
        /// <param name="strFieldValue"></param>
        /// <returns></returns>
        public int GetLevel(string strFieldValue)
        {
            // Text that is not an integer, such as an empty cell, gives level 0 because TryParse
            // sets the out value to 0 on failure. ChangeCode expects the result to be zero or
            // greater.
            int ilevel = 0;
            try
            {
                int.TryParse(strFieldValue, out ilevel);
                return ilevel;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 根据编码类型获取导入的内部程序编码
        /// </summary>
        /// <param name="ilevel"></param>
        /// <param name="iNumList"></param>
        /// <returns></returns>
        private string GetCode(int ilevel, List<int> iNumList)
        {
            if (ilevel < 2 && iNumList[ilevel] > 10)
                return "";

            switch (ilevel)
            {
                case 0:
                    return m_chineseNumList[iNumList[ilevel]];

                case 1:
                    return "(" + m_chineseNumList[iNumList[ilevel]] + ")";

                default:
                    string strTempCode = "";
                    for (int i = 2; i <= ilevel; i++)
                    {
                        strTempCode += iNumList[i] + ".";
                    }
                    if (strTempCode != "")
                        strTempCode = strTempCode.Substring(0, strTempCode.Length - 1);
                    return strTempCode;
            }
        }

        /// <summary>
        /// 将层级和计数编码转换为Excel需要的编码
        /// 修改日期：2012-07-04
        /// </summary>
        /// <param name="ilevel"></param>
        /// <param name="iNumList"></param>
        /// <returns></returns>
        private string GetCode4Export(int ilevel, List<int> iNumList)
        {
            // Joins counters 0 through ilevel with hyphens; for example, ilevel 2 with counts
            // 1,3,2 gives 1-3-2. For ilevel 0 or more the loop runs at least once, so the trailing
            // hyphen is always trimmed.
            string strTempCode = "";
            for (int i = 0; i <= ilevel; i++)
            {
                strTempCode += iNumList[i] + "-";
            }
            if (strTempCode != "")
                strTempCode = strTempCode.Substring(0, strTempCode.Length - 1);
            return strTempCode;
        }

        /// <summary>
        /// 根据项目类型和子项目类型获取要导出的子项目列表
        /// </summary>
        /// <param name="projectType"></param>
        /// <param name="subProjectType"></param>
        public List<CatalogEntity> GetSubseList(Base.BaseData.DefineEnum.ProjectType projectType, Base.BaseData.DefineEnum.SubProjectType subProjectType)
        {
            List<CatalogEntity> listSubse = new List<CatalogEntity>();
            // A MAIN project exports the main quantity table only.
            if (projectType == Base.BaseData.DefineEnum.ProjectType.MAIN)
            {//变电工程
                listSubse.Add(m_project.MainQuantityTable);
                return listSubse;
            }
            else if (projectType == Base.BaseData.DefineEnum.ProjectType.IMP)
            {//线路工程
                // IMP projects choose by sub-type: overhead lines or cables alone, and any other
                // sub-type exports the installation then the building tables.
                if (subProjectType == Base.BaseData.DefineEnum.SubProjectType.OVERHEADLINES)
                {
                    listSubse.Add(m_project.OverheadLinesQuantityTable);
                    return listSubse;
                }
                else if (subProjectType == Base.BaseData.DefineEnum.SubProjectType.CABLES)
                {
                    listSubse.Add(m_project.CablesQuantityTable);
                    return listSubse;
                }else
                {
                    listSubse.Add(m_project.InstallQuantityTable);
                    listSubse.Add(m_project.BuildQuantityTable);
                    return listSubse;
                }
            }
            else
            {//其他子项目类型
                // Installation is added before building, so its rows come first in the table and
                // get the lower codes.
                listSubse.Add(m_project.InstallQuantityTable);
                listSubse.Add(m_project.BuildQuantityTable);
                return listSubse;
            }
        }
    }
}
