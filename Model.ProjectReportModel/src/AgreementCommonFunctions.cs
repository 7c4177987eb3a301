/*
 * Merges several XML report exports of the same project into one combined XML tree.
 * MergeWelnoNorAgreementDataTable groups the child elements by element name and 报表名 title. Each
 * DataTable group is parsed into a DataTable by ChangeWelnoNorAgreementXMLToTable and folded
 * pairwise through the merge method chosen by its title, then written back out as TH plus TRS.
 * Other groups fold their Var entries into one name/value dictionary that all of them share. Every
 * merge method starts with EasyMerge, so the first table of a group passes through unchanged, and
 * later tables are combined with the running result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Model.ProjectModel;
using Model.FeeTableModel;
using Data.DataAccess;
using Base.BaseSetting;
using Base.BaseData;
using Model.CommonModel;
using Business.StatisticProject;

namespace Model.ProjectReportModel
{
    /// <summary>
    /// Stateless static helpers. The only state is passed between calls: the running merged
    /// DataTable and the shared variable dictionary built inside MergeWelnoNorAgreementDataTable.
    /// </summary>
    public class AgreementCommonFunctions
    {
        /// <summary>
        /// Parses one report element into a DataTable. It returns null when the node is missing or
        /// its 报表名 attribute is blank. It returns a table with no columns when there is no TH/FIELD
        /// header, and one with columns but no rows when TRS is absent. The table is named after
        /// the title.
        /// </summary>
        public static DataTable ChangeWelnoNorAgreementXMLToTable(XmlNodeExtend node)
        {
            if (node == null)
            {
                return null;
            }
            string strTableName = node.GetAttribute("报表名") ?? "";
            if (strTableName.IsBlank())
            {
                return null;
            }
            DataTable dtTableInfo = new DataTable(strTableName);
            // 获取表头
            XmlNodeExtend nodeTitles = node.GetFirstChildByName("TH");
            if (nodeTitles == null || nodeTitles.GetChildrenByName("FIELD") == null ||
                nodeTitles.GetChildrenByName("FIELD").Count <= 0)
            {
                return dtTableInfo;
            }
            List<XmlNodeExtend> nodeFields = nodeTitles.GetChildrenByName("FIELD");
            for (int i = 0; i < nodeFields.Count; i++)
            {
                // Each FIELD becomes a column named "I" plus its Index attribute. Only the Type
                // value "字符串" gives a string column; any other value, or a missing one, gives
                // decimal.
                DataColumn dtColumn = dtTableInfo.Columns.Add("I" + (nodeFields[i].GetAttribute("Index") ?? ""));
                dtColumn.DataType = (nodeFields[i].GetAttribute("Type") == "字符串") ? typeof(string) : typeof(decimal);
            }
            // 获取数据
            int nFieldsCount = nodeFields.Count;
            XmlNodeExtend nodeTrs = node.GetFirstChildByName("TRS");
            if (nodeTrs == null)
            {
                return dtTableInfo;
            }
            // All Rd rows come first and then all RS rows, so rows of the two kinds are not kept
            // in their interleaved document order.
            List<XmlNodeExtend> nodesList = nodeTrs.GetChildrenByName("Rd");
            nodesList.AddRange(nodeTrs.GetChildrenByName("RS"));
            if (nodesList == null)
            {
                return dtTableInfo;
            }
            for (int i = 0; i < nodesList.Count; i++)
            {
                DataRow drInfo = dtTableInfo.NewRow();
                // Cells are read by attribute "I0", "I1" and so on, and placed by column position.
                for (int n = 0; n < nFieldsCount; n++)
                {
                    string strColumn = "I" + n.ToString();
                    if (dtTableInfo.Columns[n].DataType == typeof(string))
                    {
                        drInfo[strColumn] = nodesList[i].GetAttribute(strColumn);
                    }
                    else
                    {
                        // A missing attribute is turned into an empty string before conversion, so
                        // the cell is never left as DBNull.
                        drInfo[strColumn] = (nodesList[i].GetAttribute(strColumn) ?? "").ToDecimal();
                    }
                }
                dtTableInfo.Rows.Add(drInfo);
            }
            return dtTableInfo;
        }

        /// <summary>
        /// Folds every Var child of the node into the shared dictionary. A new name is added. An
        /// existing blank value is overwritten. When both the old and the new value are numeric
        /// they are added, so "1200" followed by "300" gives "1500". Otherwise the later value
        /// replaces the earlier one.
        /// </summary>
        public static void ChangeWelnoNorAgreementXMLToTable4Vars(DictionaryExtend<string, string> dicVar, XmlNodeExtend node)
        {
            if (node == null)
            {
                return;
            }
            List<XmlNodeExtend> listChildNodes = node.GetChildrenByName("Var");
            foreach (XmlNodeExtend nodeChild in listChildNodes)
            {
                string strName = nodeChild.GetAttribute("Name") ?? "";
                string strValue = nodeChild.GetAttribute("Value") ?? "";
                if (dicVar.ContainsKey(strName))
                {
                    if (dicVar[strName].IsBlank())
                    {
                        dicVar[strName] = strValue;
                    }
                    else
                    {
                        // This name check is only reached once the key already holds a non-blank
                        // value. A blank name therefore keeps its first non-blank value and is
                        // never summed.
                        if (strName.IsBlank())
                        {
                            continue;
                        }

                        // 数字类型自动累加
                        if (dicVar[strName].IsNumeric() && strValue.IsNumeric())
                        {
                            dicVar[strName] = (dicVar[strName].ToDecimal() + strValue.ToDecimal()).ToString();
                        }
                        else if (dicVar[strName] == strValue)
                        {
                            // 内容相同自动跳过
                            dicVar[strName] = strValue;
                        }
                        else 
                        {
                            dicVar[strName] = strValue;
                        }
                    }
                }
                else
                {
                    dicVar[strName] = strValue;
                }
            }
        }

        /// <summary>
        /// 合并南网竣工结算明细表-汇总表
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        public static XmlNodeExtend MergeWelnoNorAgreementDataTable(List<XmlNodeExtend> nodes)
        {
            // Root element of the merged output. Every group that produces output is appended to
            // it as a child, in group order.
            XmlNodeExtend nodeTables = new XmlNodeExtend();
            nodeTables.Name = "Tables";
            nodeTables.SetAttribute("source", "康拓普工程数据");

            List<XmlNodeExtend> nodesAll = new List<XmlNodeExtend>();
            // Input roots that are null or have no children are skipped. Children of all other
            // roots are pooled, so tables with the same title from different inputs end up in one
            // group.
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i] == null || nodes[i].GetChildren() == null)
                {
                    continue;
                }
                nodesAll.AddRange(nodes[i].GetChildren());
            }


            // Returns null instead of an empty root when no input contributed any child.
            if (nodesAll.Count == 0)
            {
                return null;
            }

            // 按报表类型和报表名两个字段分组
            var QGroupByNameAndTitle = nodesAll.
                GroupBy(row => new { ItemType = row.Name, ItemName = (row.GetAttribute("报表名") ?? "")});

            // 用于存储表格和变量
            DictionaryExtend<string, string> dicVar = new DictionaryExtend<string,string>();
            foreach (var v in QGroupByNameAndTitle)
            {
                XmlNodeExtend nodeOneTable = new XmlNodeExtend();
                nodeOneTable.Name = v.Key.ItemType;
                // 变量数据类型不需要设置名称，因为其名称固定为Vars
                if (v.Key.ItemName.IsNotBlank())
                {
                    nodeOneTable.SetAttribute("报表名", v.Key.ItemName);
                }

                // 普通的表格数据
                if (v.Key.ItemType == "DataTable")
                {
                    // Running merge result for this group. It stays null until a recognised title
                    // is parsed, and titles matched by no case leave it unchanged.
                    DataTable dtCurrTemp = null;
                    foreach (XmlNodeExtend nodeCurr in v)
                    {
                        string strCurrTitle = nodeCurr.GetAttribute("报表名");
                        switch (strCurrTitle)
                        {
                            case "总算表（表一）":
                            case "单项工程限价（报价）表（表一）":
                            case "单项工程结算表（表一）":
                                DataTable dtMoreTableOne = ChangeWelnoNorAgreementXMLToTable(nodeCurr);
                                // Table one is expected to have 13 columns, I0 to I12. Renaming
                                // runs from the last column down to I6 so that each new name is
                                // already free. For example, with 12 columns, I11 becomes I12
                                // first and I6 becomes I7 last. The blank decimal I6 is then
                                // inserted at position 6.
                                if (dtMoreTableOne.Columns.Count != 13)
                                {
                                    // 因存在表格中单元格跨行的情况，视作“I6”列不存在，需补齐
                                    // 需要将表格后续列号后移
                                    for (int i = dtMoreTableOne.Columns.Count-1; i >= 6; i--)
                                    {
                                        dtMoreTableOne.Columns[i].ColumnName = "I" + (i + 1).ToString();
                                    }
                                    dtMoreTableOne.Columns.Add("I6", typeof(decimal)).SetOrdinal(6);
                                }
                                dtCurrTemp = MergeWelnoNorAgreementTableOne(dtCurrTemp, dtMoreTableOne);
                                break;
                            case "安装工程部分汇总表（表二甲）":
                            case "安装工程部分限价（报价）表（表二甲）":
                            case "安装工程部分结算表（表二甲）":
                            case "建筑工程部分汇总表（表二乙）":
                            case "建筑工程部分限价（报价）表（表二乙）":
                            case "建筑工程部分结算表（表二乙）":
                                dtCurrTemp = MergeWelnoNorAgreementTableTwo(dtCurrTemp,
                                    ChangeWelnoNorAgreementXMLToTable(nodeCurr));
                                break;
                            case "其他费用表（表四）":
                            case "其他费用表限价（报价）（表四）":
                                dtCurrTemp = MergeWelnoNorAgreementTableFour(dtCurrTemp,
                                    ChangeWelnoNorAgreementXMLToTable(nodeCurr));
                                break;
                            case "甲供主材汇总表":
                                dtCurrTemp = MergeWelnoNorAgreementMatATable(dtCurrTemp,
                                    ChangeWelnoNorAgreementXMLToTable(nodeCurr));
                                break;
                            case "甲供设备汇总表":
                                dtCurrTemp = MergeWelnoNorAgreementEquATable(dtCurrTemp,
                                    ChangeWelnoNorAgreementXMLToTable(nodeCurr));
                                break;
                            case "乙供主材汇总表":
                                dtCurrTemp = MergeWelnoNorAgreementMatBTable(dtCurrTemp,
                                    ChangeWelnoNorAgreementXMLToTable(nodeCurr));
                                break;
                            case "乙供设备汇总表":
                                dtCurrTemp = MergeWelnoNorAgreementEquBTable(dtCurrTemp,
                                    ChangeWelnoNorAgreementXMLToTable(nodeCurr));
                                break;
                            case "建筑编制年价差明细表":
                            case "安装编制年价差明细表":
                                dtCurrTemp = MergeWelnoNorAgreementDiffTable(dtCurrTemp,
                                    ChangeWelnoNorAgreementXMLToTable(nodeCurr));
                                break;
                            default:
                                break;
                        }
                    }
                    // A group whose titles all fell through the switch produces no output element.
                    if (dtCurrTemp == null)
                    {
                        continue;
                    }
                    // 加表头
                    nodeOneTable.AddChild(v.First().GetFirstChildByName("TH"));
                    // 加表格数据
                    nodeOneTable.AddChild(GetRdContent(dtCurrTemp));
                    nodeTables.AddChild(nodeOneTable);
                }
                else // 变量替换
                {
                    foreach (XmlNodeExtend nodeCurr in v)
                    {
                        ChangeWelnoNorAgreementXMLToTable4Vars(dicVar, nodeCurr);
                    }
                    nodeTables.AddChild(GetVarContent(dicVar));
                }
            }
            return nodeTables;
        }

        /// <summary>
        /// Serialises the table as a TRS element with one Rd child per row. Attributes I0..In are
        /// named by column position. Each value is written with ToString, so a DBNull becomes an
        /// empty string.
        /// </summary>
        private static XmlNodeExtend GetRdContent(DataTable tableContent)
        {
            XmlNodeExtend nodeTRS = new XmlNodeExtend();
            nodeTRS.Name = "TRS";
            for (int i = 0; i < tableContent.Rows.Count; i++)
            {
                XmlNodeExtend nodeRow = new XmlNodeExtend();
                nodeRow.Name = "Rd";
                for (int j = 0; j < tableContent.Columns.Count; j++)
                {
                    nodeRow.SetAttribute("I" + j.ToString(), tableContent.Rows[i][j].ToString());
                }
                nodeTRS.AddChild(nodeRow);
            }
            return nodeTRS;
        }

        /// <summary>
        /// Copies the dictionary into a Name/Value string table in enumeration order and hands it
        /// to ReportCommonFunctions for the conversion to XML.
        /// </summary>
        private static XmlNodeExtend GetVarContent(DictionaryExtend<string, string> dicVar)
        {
            DataTable dte = new DataTable();
            dte.Columns.Add("Name", typeof(string));
            dte.Columns.Add("Value", typeof(string));
            foreach (KeyValuePair<string, string> kvp in dicVar)
            {
                DataRow dr = dte.NewRow();
                dr["Name"] = kvp.Key;
                dr["Value"] = kvp.Value;
                dte.Rows.Add(dr);
            }
            return ReportCommonFunctions.ChangeWelnoNorAgreementVarsToXML(dte);
        }

        private static XmlNodeExtend FindChildrenByName(XmlNodeExtend rootNode, string tableName)
        {
            return rootNode.GetChildren().Find(p => (p.Name == "DataTable") && p.GetAttribute("报表名") == "");
        }

        /// <summary>
        /// Builds the summary table in a fixed 22-row layout. For each layout row it sums every
        /// decimal column from index 2 onward across the matching rows of both inputs. Text columns
        /// other than I0, I1, I10 and I12 stay empty.
        /// </summary>
        public static DataTable MergeWelnoNorAgreementTableOne(DataTable dt1, DataTable dt2)
        {
            DataTable dtResult = null;
            if (EasyMerge(dt1, dt2, out dtResult))
            {
                return dtResult;
            }
            dtResult = dt1.Clone();
            #region 拷贝表格数据
            // The serial, name, unit and code arrays are parallel and must all have 22 entries.
            // AjustTableOne relies on the fixed positions: row 17 is static investment, row 18 its
            // percentages, row 20 dynamic investment and row 21 its percentages.
            string[] strSerials = new string[] {"一", "二", "三", "四", "五", " ", "六", "七",
                "（一）", "（二）", "（三）", "（四）", "（五）", "（六）", " ",
                "八", "（一）", " ", " ", "九", " ", " "};
            // A "|n" suffix selects the n-th matching source row. "小计|2" therefore takes the
            // second subtotal row, not the first.
            string[] strNames = new string[] {"配电站（开关站）工程", "架空线路工程", "电缆线路工程", "通信与调度自动化",
                "工程相关单项工程", "小计|1", "编制年价差", "其他费用", "建设场地征用及清理费", "项目建设管理费", "项目建设技术服务费",
                "工程建设监督检测费", "生产准备费", "基本预备费", "小计|2", "特殊项目", "营配信息系统工程资料测录费",
                "工程静态投资", "各项占静态投资的比例%", "建设期贷款利息", "工程动态投资", "各项占动态投资的比例%"};
            string[] strUnits = new string[] {"元/kVA", "元/km", "元/km", "", "", "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", ""};
            string[] strLimitIDs = new string[] { "", "", "", "", "", "", "PW4000000", "PW3000000", 
                "PW3100000", "PW3200000", "PW3300000", "PW3400000", "PW3500000", "PW3600000",
                "", "PW5000000", "", "PW6000000", "", "PW7100000", "PWC000000", ""};
            for (int i = 0; i < strNames.Length; i++)
            {
                DataRow drInfo = dtResult.NewRow();
                drInfo["I0"] = strSerials[i];
                string[] strName = strNames[i].Split(new char[] { '|' });
                string str1 = strName[0];
                int nSerial = 1;
                if (strName.Length > 1)
                {
                    nSerial = strName[1].ToInt();
                }
                drInfo["I1"] = str1;

                    List<string> sList = new List<string>();
                    sList.Add(str1);
                    // Extra spellings for the same label. The label "特殊项目(营配系统资料测录费）" is listed
                    // for two layout rows, so a source row carrying it feeds both.
                    switch (str1)
                    {
                        case "通信与调度自动化":
                            sList.Add("通信及调度自动化");
                            break;
                        case "小计":
                            sList.Add("小  计");
                            break;
                        case "特殊项目":
                            sList.Add("特殊项目(营配系统资料测录费）");
                            break;
                        case "营配信息系统工程资料测录费":
                            sList.Add("营配一体化信息资料测录费");
                            sList.Add("特殊项目(营配系统资料测录费）");
                            break;
                        case "各项占静态投资的比例%":
                            sList.Add("各项占静态投资比例 %");
                            break;
                        case "各项占动态投资的比例%":
                            sList.Add("各项占动态投资的比例 %");
                            break;
                    }
                    DataRow drCurr1 = FindDataRow(dt1, 1, sList, nSerial);
                    DataRow drCurr2 = FindDataRow(dt2, 1, sList, nSerial);
                    for (int j = 2; j < dtResult.Columns.Count; j++)
                    {
                        if (dtResult.Columns[j].DataType == typeof(decimal))
                        {
                            // A side with no matching row adds 0. A row missing from both inputs
                            // therefore still appears, with zero amounts.
                            drInfo[j] = ((drCurr1 == null) ? 0 : drCurr1[j].ToString().ToDecimal()) +
                                ((drCurr2 == null) ? 0 : drCurr2[j].ToString().ToDecimal());
                        }
                    }

                    drInfo["I10"] = strUnits[i];
                    drInfo["I12"] = strLimitIDs[i];
                    dtResult.Rows.Add(drInfo);
            }
            #endregion

            AjustTableOne(dtResult);
            return dtResult;
        }

        /// <summary>
        /// Recomputes the derived cells of the fixed layout after summing, because percentages and
        /// unit prices cannot simply be added across inputs.
        /// </summary>
        private static void AjustTableOne(DataTable dtTableOne)
        {
            // Column I7 of the static (row 17) and dynamic (row 20) investment rows is used as the
            // divisor. A zero total is replaced by 1 so the division cannot throw.
            decimal decMoney01 = dtTableOne.Rows[17]["I" + 7.ToString()].ToString().ToDecimal();
            decimal decMoney02 = dtTableOne.Rows[20]["I" + 7.ToString()].ToString().ToDecimal();
            if (decMoney01 == 0)
            {
                decMoney01 = 1;
            }
            if (decMoney02 == 0)
            {
                decMoney02 = 1;
            }

            for (int j = 0; j < dtTableOne.Columns.Count; j++)
            {
                if (dtTableOne.Columns[j].DataType != typeof(decimal))
                {
                    continue;
                }
                if (dtTableOne.Columns[j].ColumnName == "I" + 7.ToString())
                {
                    dtTableOne.Rows[18][j] = dtTableOne.Rows[21][j] = 100;
                }
                // Each decimal column of rows 18 and 21 becomes that column's total as a
                // percentage of the I7 total. For example, 300 out of 1000 gives 30.
                dtTableOne.Rows[18][j] = dtTableOne.Rows[17][j].ToString().ToDecimal() / decMoney01 * 100;
                dtTableOne.Rows[21][j] = dtTableOne.Rows[20][j].ToString().ToDecimal() / decMoney02 * 100;
            }

            // Column I8 of rows 0 to 17 becomes that row's I7 as a share of static investment. For
            // example, 250 against a total of 1000 gives 25. Row 18 gets 0, and rows after 18 keep
            // their summed I8.
            for (int j = 0; j < dtTableOne.Rows.Count; j++)
            {
                if (j > 18)
                {
                    continue;
                }
                if (j == 18)
                {
                    dtTableOne.Rows[j]["I" + 8.ToString()] = 0;
                    continue;
                }
                if (j == 17)
                {
                    dtTableOne.Rows[j]["I" + 8.ToString()] = "100";
                }
                dtTableOne.Rows[j]["I" + 8.ToString()] = dtTableOne.Rows[j]["I" + 7.ToString()].ToString().ToDecimal() / decMoney01 * 100;
            }

            // I11
            for (int j = 0; j < 5; j++)
            {
                decimal decMoneyI9 = dtTableOne.Rows[j]["I9"].ToString().ToDecimal();
                if (decMoneyI9 != 0)
                {
                    dtTableOne.Rows[j]["I11"] = dtTableOne.Rows[j]["I7"].ToString().ToDecimal() / decMoneyI9;
                }
                else
                {
                    dtTableOne.Rows[j]["I11"] = 0;
                }
            }
        }

        /// <summary>
        /// Returns the instance_num-th row whose findCol text exactly equals any of the keys,
        /// counting from 1. A value of zero or less counts as 1. Returns null when there are fewer
        /// matches.
        /// </summary>
        private static DataRow FindDataRow(DataTable dtTemp, int findCol, List<string> sKeys, int instance_num)
        {
            if (instance_num <= 0)
            {
                instance_num = 1;
            }
            int instance_count = 0;
            for (int i = 0; i < dtTemp.Rows.Count; i++)
            {
                for (int n = 0; n < sKeys.Count; n++)
                {
                    if (dtTemp.Rows[i][findCol].ToString() == sKeys[n])
                    {
                        instance_count++;
                        if (instance_count == instance_num)
                        {
                            return dtTemp.Rows[i];
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Concatenates both inputs and collapses them to one row per classification code in column
        /// 13. Rows with a blank code are dropped. This also drops the 合计 row added by an earlier
        /// merge, so totals are not carried over twice.
        /// </summary>
        public static DataTable MergeWelnoNorAgreementTableTwo(DataTable dt1, DataTable dt2)
        {
            DataTable dtResult = null;
            if (EasyMerge(dt1, dt2, out dtResult))
            {
                return dtResult;
            }
            dtResult = dt1.Clone();
            List<DataRow> listRows = new List<DataRow>();
            for (int i = 0; i < dt1.Rows.Count; i++)
            {
                listRows.Add(dt1.Rows[i]);
            }
            for (int i = 0; i < dt2.Rows.Count; i++)
            {
                listRows.Add(dt2.Rows[i]);
            }
            // 按分类码分组
            var QGroupByKey = from row in listRows.AsEnumerable() where row[13].ToString().IsNotBlank() orderby row[13].ToString() group row by new { Key = row[13].ToString() };
            foreach (var v in QGroupByKey)
            {
                DataRow drInfo = dtResult.NewRow();
                for (int i = 0; i < dtResult.Columns.Count; i++)
                {
                    if (dtResult.Columns[i].DataType == typeof(decimal))
                    {
                        drInfo[i] = v.Sum(p => p[i].ToString().ToDecimal());
                    }
                    else
                    {
                        drInfo[i] = v.First()[i];
                    }
                }
                dtResult.Rows.Add(drInfo);
            }

            // 添加合计行
            if (dtResult.Rows.Count > 0)
            {
                // The total row is labelled 合计 in column 1 and has a blank code. Every other cell
                // is copied from the first merged row: the root catalog, whose code sorts first and
                // whose amounts are the totals. The rows nest, so a sum would count them twice.
                DataRow drCountInfo = dtResult.NewRow();
                for (int i = 0; i < dtResult.Columns.Count; i++)
                {
                    if (i == 1)
                    {
                        drCountInfo[i] = "合计";
                        continue;
                    }
                    if (i == 13)
                    {
                        drCountInfo[i] = "";
                        continue;
                    }
                    drCountInfo[i] = dtResult.Rows[0][i];
                }
                dtResult.Rows.Add(drCountInfo);
            }

            return dtResult;
        }

        /// <summary>
        /// Handles the accumulator case. When one side is null the other side is returned as-is,
        /// which may be null too. Because of this a lone table skips the reshaping and Ajust steps
        /// of the merge methods.
        /// </summary>
        private static bool EasyMerge(DataTable dt1, DataTable dt2, out DataTable result)
        {
            if (dt1 == null)
            {
                result = dt2;
                return true;
            }
            else if (dt2 == null)
            {
                result = dt1;
                return true;
            }
            result = null;
            return false;
        }

        /// <summary>
        /// Builds table four in a fixed 20-row layout. Serial goes in column 0 and name in column
        /// 1. Column 2, when it is not decimal, is copied from the first input that has the row,
        /// and every decimal column is summed from both inputs.
        /// </summary>
        public static DataTable MergeWelnoNorAgreementTableFour(DataTable dt1, DataTable dt2)
        {
            DataTable dtResult = null;
            if (EasyMerge(dt1, dt2, out dtResult))
            {
                return dtResult;
            }
            dtResult = dt1.Clone();
            #region 拷贝表格数据
            string[] strSerials = new string[] {"1", "1.1", "1.2", "1.3", "1.4", "2", "2.1", "2.2", "2.3", 
            "3", "3.1", "3.2", "3.3", "3.4", "3.5", "3.6", "4", "5", "6", "7"};
            string[] strNames = new string[] {"建设场地征用及清理费", "土地征用补偿费", "余物清理费", "施工场地租用费", "线路施工赔偿费",
                "项目建设管理费", "项目管理经费", "招标费", "工程监理费", 
                "项目建设技术服务费", "工程勘察费", "工程设计费", "施工图预算编制费", "设计文件评审费", "项目后评价费", "技术经济标准编制管理费",
                "工程建设监督检测费", "生产准备费", "基本预备费", "前期费用"};
            for (int i = 0; i < strNames.Length; i++)
            {
                DataRow drInfo = dtResult.NewRow();
                drInfo[0] = strSerials[i];
                List<string> sTemp = new List<string>();
                string[] strIndeces = strNames[i].Split('|');
                string strMainName = strIndeces[0];
                int ip1 = 1;
                if (strIndeces.Length > 1)
                {
                    ip1 = StringExtend.ToInt(strIndeces[1]);
                }
                drInfo[1] = strMainName;
                sTemp.Add(strMainName);
                // Adds the alternate name for the 前期费用 row. For other rows the same name is simply
                // added a second time, which does not change which row is found first.
                sTemp.Add(GetTableFourUnityName(strMainName));
                DataRow drPrevious1 = FindDataRow(dt1, 1, sTemp, ip1);
                DataRow drPrevious2 = FindDataRow(dt2, 1, sTemp, ip1);
                for (int n = 2; n < dtResult.Columns.Count; n++)
                {
                    if (dtResult.Columns[n].DataType == typeof(decimal))
                    {
                        drInfo[n] = ((drPrevious1 == null) ? 0 : drPrevious1[n].ToString().ToDecimal()) +
                            ((drPrevious2 == null) ? 0 : drPrevious2[n].ToString().ToDecimal());
                    }
                    else if (n == 2)
                    {
                        drInfo[n] = (drPrevious1 != null) ? drPrevious1[n] : ((drPrevious2 != null) ? drPrevious2[n] : "");
                    }
                }
                dtResult.Rows.Add(drInfo);
            }
            #endregion

            AjustTableFour(dtResult);
            return dtResult;
        }

        /// <summary>
        /// The code array is matched to rows by index and must stay aligned with strNames in
        /// MergeWelnoNorAgreementTableFour.
        /// </summary>
        private static void AjustTableFour(DataTable tableFour)
        {
            string[] AjustTableFourPrefixCodes = new string[]{"PW3100000", "PW3110000", "PW3120000", "PW3130000", "PW3140000",
            "PW3200000", "PW3210000", "PW3220000", "PW3230000", "PW3300000", "PW3310000", "PW3320000", "PW3330000", "PW3340000",
            "PW3350000", "PW3360000", "PW3400000", "PW3500000", "PW3600000", "PW3700000"};
            if (tableFour == null || tableFour.Rows.Count == 0)
            {
                return;
            }
            // Each row's column 3 becomes the sum of its child rows, found by the serial prefix
            // plus a dot. For example, "1" adds up 1.1 to 1.4, while "1.1" has no children and
            // keeps its own value. Parents come before their children in the layout, so the
            // children are still unchanged when summed.
            for (int nCurr = 0; nCurr < tableFour.Rows.Count; nCurr++)
            {
                string strPrefixCode = tableFour.Rows[nCurr][0].ToString() + ".";
                List<DataRow> dtRows = tableFour.AsEnumerable().ToList().FindAll(p => p[0].ToString().IndexOf(strPrefixCode) == 0);
                if (dtRows != null && dtRows.Count > 0)
                {
                    tableFour.Rows[nCurr][3] = dtRows.Sum(p => p[3].ToString().ToDecimal());
                }
                // Only rows with a non-zero amount get their code in column 4, so empty cost lines
                // carry no code.
                if (tableFour.Rows[nCurr][3].ToString().ToDecimal() != 0)
                {
                    tableFour.Rows[nCurr][4] = AjustTableFourPrefixCodes[nCurr];
                }
            }
        }

        /// <summary>
        /// Maps each of the two equivalent names to the other so either spelling matches. Any other
        /// name is returned unchanged.
        /// </summary>
        private static string GetTableFourUnityName(string oldName)
        {
            switch (oldName)
            {
                case "项目前期工作费":
                    return "前期费用";
                case "前期费用":
                    return "项目前期工作费";
                default:
                    break;
            }
            return oldName;
        }

        /// <summary>
        /// Drops the last dotted segment of a serial, so "3.1.2" gives "3.1". A serial without a
        /// dot gives an empty string.
        /// </summary>
        private static string GetPrefixCode(string strCode)
        {
            int index = strCode.LastIndexOf(".");
            if (index >= 0)
            {
                return strCode.Substring(0, index);
            }
            return "";
        }

        /// <summary>
        /// Merges material rows from both inputs. Step shifts the unit-weight and item-code
        /// columns: 8 and 10 by default, 17 and 19 for the MatA variant.
        /// </summary>
        public static DataTable MergeWelnoNorAgreementMatBTable(DataTable dt1, DataTable dt2, int step = 0)
        {
            DataTable dtResult = null;
            int UNIT_WEIGHT_COL = 8+step;
            int ITEM_CODE_COL = 10 + step;
            if (EasyMerge(dt1, dt2, out dtResult))
            {
                return dtResult;
            }
            dtResult = dt1.Clone();
            List<DataRow> listRows = new List<DataRow>();
            for (int i = 0; i < dt1.Rows.Count; i++)
            {
                listRows.Add(dt1.Rows[i]);
            }
            for (int i = 0; i < dt2.Rows.Count; i++)
            {
                listRows.Add(dt2.Rows[i]);
            }
            // 设备材料编码问题
            string strCodeTemp = "";
            // Rows with a blank item code but a non-blank column 3 inherit the last code seen
            // above them, across both inputs in order. The value is written into the source
            // DataRows, so both input tables are changed.
            for (int i = 0; i < listRows.Count; i++)
            {
                if(listRows[i][ITEM_CODE_COL].ToString().IsNotBlank())
                {
                    strCodeTemp = listRows[i][ITEM_CODE_COL].ToString();
                    continue;
                }
                else
                {
                    if (strCodeTemp.IsNotBlank() && listRows[i][3].ToString().IsNotBlank())
                    {
                        listRows[i][ITEM_CODE_COL] = strCodeTemp;
                    }
                }
            }

            // 按分类码、设备材料编码、材料名称分组(同名设备材料，单价、单重和物料编码均相同时视为同一种材料)
            var QGroupByKey = from row in listRows.AsEnumerable()
                              where row[3].ToString().IsNotBlank()
                              orderby row[0].ToString()
                              group row by new
                              {
                                  // Rows with a blank column 3 are dropped. Items merge only when
                                  // columns 0 to 2, the unit price in column 5, the unit weight
                                  // and the item code all match.
                                  Key1 = row[0].ToString(),
                                  Key2 = row[1].ToString(),
                                  Key3 = row[2].ToString(),
                                  Key4 = row[5].ToString().ToDecimal(),
                                  Key5 = row[UNIT_WEIGHT_COL].ToString().ToDecimal(),
                                  Key6 = row[ITEM_CODE_COL].ToString()
                              };

            foreach (var v in QGroupByKey)
            {
                DataRow drInfo = dtResult.NewRow();
                for (int i = 0; i < dtResult.Columns.Count; i++)
                {
                    // Unit price and unit weight are part of the grouping key, so they are copied
                    // once rather than summed. Quantities and amounts in the other decimal columns
                    // are added.
                    if (i == 5 || i == UNIT_WEIGHT_COL)
                    {
                        drInfo[i] = v.First()[i];
                    }
                    else if (dtResult.Columns[i].DataType == typeof(decimal))
                    {
                        drInfo[i] = v.Sum(p => p[i].ToString().ToDecimal());
                    }
                    else
                    {
                        drInfo[i] = v.First()[i];
                    }
                }
                dtResult.Rows.Add(drInfo);
            }
            return dtResult;
        }

        public static DataTable MergeWelnoNorAgreementMatATable(DataTable dt1, DataTable dt2)
        {
            return MergeWelnoNorAgreementMatBTable(dt1, dt2, 9);
        }

        /// <summary>
        /// Merges equipment rows the same way as the material merge. The item code sits in column
        /// 13 plus step, which is 28 for the EquA variant. The code is filled down but is not a
        /// grouping key: columns 0 to 2 and the decimal columns 6 to 8 are.
        /// </summary>
        public static DataTable MergeWelnoNorAgreementEquBTable(DataTable dt1, DataTable dt2, int step=0)
        {
            int ITEM_CODE_COL = 13 + step;
            DataTable dtResult = null;
            if (EasyMerge(dt1, dt2, out dtResult))
            {
                return dtResult;
            }
            dtResult = dt1.Clone();
            List<DataRow> listRows = new List<DataRow>();
            for (int i = 0; i < dt1.Rows.Count; i++)
            {
                listRows.Add(dt1.Rows[i]);
            }
            for (int i = 0; i < dt2.Rows.Count; i++)
            {
                listRows.Add(dt2.Rows[i]);
            }
            // 设备材料编码问题
            string strCodeTemp = "";
            for (int i = 0; i < listRows.Count; i++)
            {
                if (listRows[i][ITEM_CODE_COL].ToString().IsNotBlank())
                {
                    strCodeTemp = listRows[i][ITEM_CODE_COL].ToString();
                    continue;
                }
                else
                {
                    if (strCodeTemp.IsNotBlank() && listRows[i][3].ToString().IsNotBlank())
                    {
                        listRows[i][ITEM_CODE_COL] = strCodeTemp;
                    }
                }
            }
            // 按分类码、设备材料编码、材料名称分组
            var QGroupByKey = from row in listRows.AsEnumerable() where row[3].ToString().IsNotBlank() orderby row[0].ToString()
                              group row by new { Key1 = row[0].ToString(), Key2 = row[1].ToString(), Key3 = row[2].ToString(),
                                Key4 = row[6].ToString().ToDecimal(), Key5 = row[7].ToString().ToDecimal(), Key6 = row[8].ToString().ToDecimal()};
            foreach (var v in QGroupByKey)
            {
                DataRow drInfo = dtResult.NewRow();
                for (int i = 0; i < dtResult.Columns.Count; i++)
                {
                    // Columns 6 to 8 are grouping keys, so they are copied from the first row
                    // instead of being summed.
                    if (i == 6 || i == 7||i==8)
                    {
                        drInfo[i] = v.First()[i];
                    }
                    else if (dtResult.Columns[i].DataType == typeof(decimal))
                    {
                        drInfo[i] = v.Sum(p => p[i].ToString().ToDecimal());
                    }
                    else
                    {
                        drInfo[i] = v.First()[i];
                    }
                }
                dtResult.Rows.Add(drInfo);
            }
            return dtResult;
        }

        public static DataTable MergeWelnoNorAgreementEquATable(DataTable dt1, DataTable dt2)
        {
            return MergeWelnoNorAgreementEquBTable(dt1, dt2, 15);
        }

        /// <summary>
        /// 合并南网竣工结算明细表-编制年差汇总表
        /// </summary>
        /// <param name="dt1"></param>
        /// <param name="dt2"></param>
        /// <returns></returns>
        public static DataTable MergeWelnoNorAgreementDiffTable(DataTable dt1, DataTable dt2)
        {
            DataTable dtResult = null;
            if (EasyMerge(dt1, dt2, out dtResult))
            {
                return dtResult;
            }
            dtResult = dt1.Clone();
            List<DataRow> listRows = new List<DataRow>();
            for (int i = 0; i < dt1.Rows.Count; i++)
            {
                listRows.Add(dt1.Rows[i]);
            }
            for (int i = 0; i < dt2.Rows.Count; i++)
            {
                listRows.Add(dt2.Rows[i]);
            }
            // 按序号分组
            var QGroupByKey = from row in listRows.AsEnumerable() where row[4].ToString().IsNotBlank() orderby row[4].ToString()
                              group row by new { Key = row[4].ToString()};
            foreach (var v in QGroupByKey)
            {
                DataRow drInfo = dtResult.NewRow();
                for (int i = 0; i < dtResult.Columns.Count; i++)
                {
                    if (dtResult.Columns[i].DataType == typeof(decimal))
                    {
                        drInfo[i] = v.Sum(p => p[i].ToString().ToDecimal());
                    }
                    else
                    {
                        drInfo[i] = v.First()[i];
                    }
                }
                dtResult.Rows.Add(drInfo);
            }
            return dtResult;
        }
    }
}
