/*
 * Turns fee formulas built from fee codes and arithmetic operators into readable text, and loads a
 * parameter table from the database. ReplaceTheCodeInString walks the formula one character at a
 * time. It collects the characters between operators into a token, passes each token to
 * GetNameByCode and copies each operator through unchanged. A token missing from
 * m_codeNameDictionary, such as a number, appears as written. GetParameters is a separate path: it
 * checks a table name, queries every row ordered by PARAMETER_CODE, and returns an empty table
 * when the name is rejected or the query throws.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using Base.CustomControls;
namespace FileConverter
{
    /// <summary>
    /// Holds only static members. The code table is built once, on first use of the class.
    /// </summary>
    public class FeeCommonFunctions
    {

        /// <summary>
        /// 编码到显示名称的映射表，取的时候请优先调用ReplaceTheCodeInString
        /// </summary>
        static Dictionary<string, string> m_codeNameDictionary = new Dictionary<string, string>
        {
            //定额费
            {"FDE",       "定额费"       },     //定额费
            {"FDERG",     "定额人工"     },     //定额人工费
            {"FDECL",     "定额材料"     },     //定额材料费
            {"FDEJX",     "定额机械"     },     //定额机械费
            //主材费                        
            {"FZC",       "主材费"       },     //主材费
            {"FJGZC",     "甲供主材"     },     //甲供主材费
            {"FYGZC",     "乙供主材"     },     //乙供主材费
            {"FJGZCSH",   "甲供主材损耗" },     //甲供主材损耗费
            {"FYGZCSH",   "乙供主材损耗" },     //乙供主材损耗费
            {"FBJSZC",    "不计税主材"     },   //不计税主材费
            {"FBJSZCSH",  "不计税主材损耗" },   //不计税主材损耗费
            {"FBJSYGZC",     "不计税乙供主材"     },  //不计税乙供主材费
            {"FBJSYGZCSH",   "不计税乙供主材损耗" }, //不计税乙供主材损耗费
            //设备费                        
            {"FSB",       "设备费"       },     //设备费
            {"FJGSB",     "甲供设备"     },     //甲供设备购置费
            {"FYGSB",     "乙供设备"     },     //乙供设备购置费
            {"FJGSBYZ",   "甲供设备运杂费"    }, //甲供设备运杂费
            {"FYGSBYZ",   "乙供设备运杂费"    }, //乙供设备运杂费
            //定额价差                      
            {"FDEJC",     "定额价差"       },    //定额价差费
            {"FDERGJC",   "定额人工价差"   },   //定额人工价差费
            {"FDECLJC",   "定额材料价差"   },   //定额材料价差费
            {"FDEJXJC",   "定额机械价差"  },    //定额机械价差费
            {"FDEHSJC",   "定额含税价差" },       //定额含税价差
            {"FDERGHSJC",   "定额人工含税价差"        },  //定额人工含税价差
            {"FDECLHSJC",   "定额材料含税价差"       },  //定额材料含税价差
            {"FDEJXHSJC",   "定额机械含税价差"       },  //定额机械含税价差

            //独立费                        
            {"FDLF",      "独立费"       },     //独立费
            {"FPSF",      "配送费"       },     //配送费
            {"FCBF",      "采保费"       },    //采保费


            //动态费用
            //工程概算汇总表
            {"GJAF",	    "建安工程费" },     //建安工程费
            {"GJZGCF",	    "建筑工程费" },     //建筑工程费
            {"GAZGCF",    	"安装工程费" },     //安装工程费
            {"GSB",	    "设备购置费" },         //设备购置费
            {"GJGSB",       "甲供设备购置费" },   //甲供设备购置费
            {"GYGSB",       "乙供设备购置费" },   //乙供设备购置费
            {"GJGSBYZ",     "甲供设备运杂费"},   //甲供设备运杂费
            {"GYGSBYZ",     "乙供设备运杂费"},   //乙供设备运杂费
            {"GZC",	    "主材费"},          //主材费
            {"GJGZC",	    "甲供主材费"},     //甲供主材费
            {"GYGZC",       "乙供主材费"},     //乙供主材费
            {"GJGZCSH",     "甲供主材损耗费"}, //甲供主材损耗费
            {"GYGZCSH",     "乙供主材损费"},   //乙供主材损费

            {"GBZNJC", "编制年价差"},       //编制年价差
            {"GCCF", "拆除工程费"},         //拆除工程费
                        
            {"GJZRGJC", "建筑人工价差" },   //建筑人工价差
            {"GJZCLJC", "建筑辅材价差" },   //建筑辅材价差
            {"GJZJXJC", "建筑机械价差" },   //建筑机械价差
            {"GAZRGJC", "安装人工价差" },   //安装人工价差
            {"GAZCLJC", "安装辅材价差" },   //安装辅材价差
            {"GAZJXJC", "安装机械价差" },   //安装机械价差

            {"GTSXMF", "特殊项目费"},       //特殊项目费
            {"GJDLX", "建贷利息"},          //建贷利息
            {"GSJF", "设计费"},             //设计费

            //处置后结果表
            //安装工程费
            {"GPDZGC_AZGCF", "配电站（开关站）工程[安装工程费]"},          //配电站（开关站）工程安装工程费
            {"GPDZGC_SBF", "配电站（开关站）工程[设备购置费]"},            //配电站（开关站）工程设备购置费
            {"GJKXLGC_AZGCF", "架空线路工程[安装工程费]"},                 //架空线路工程安装工程费
            {"GJKXLGC_SBF", "架空线路工程[设备购置费]"},                   //架空线路工程设备购置费
            {"GDLXLGC_AZGCF", "电缆线路工程[安装工程费]"},                 //电缆线路工程安装工程费
            {"GDLXLGC_SBF", "电缆线路工程[设备购置费]"},                   //电缆线路工程设备购置费
            {"GTXJDDZDH_AZGCF", "通信及调度自动化[安装工程费]"},           //通信及调度自动化安装工程费
            {"GTXJDDZDH_SBF", "通信及调度自动化[设备购置费]"},             //通信及调度自动化设备购置费

            //建筑工程费
            {"GPDZGC_JZGCF", "配电站（开关站）工程[建筑工程费]"},          //配电站（开关站）工程建筑工程费
            {"GJKXLGC_JZGCF", "架空线路工程[建筑工程费]"},                 //架空线路工程建筑工程费
            {"GDLXLGC_JZGCF", "电缆线路工程[建筑工程费]"},                 //电缆线路工程建筑工程费
            {"GTXJDDZDH_JZGCF", "通信及调度自动化[建筑工程费]"},           //通信及调度自动化建筑工程费
            //工程相关单项工程
            {"GGCXGDXGC_JZGCF", "工程相关单项工程[建筑工程费]"},           //工程相关单项工程建筑工程费
            
            //其他费用
            {"JSCDZYJQLF", "其他费用[建设场地征用及清理费]"},             //建设场地征用及清理费
            {"XMJSGLF", "其他费用[项目建设管理费]"},                       //项目建设管理费
            {"XMJSJSFWF", "其他费用[项目建设技术服务费]"},                 //项目建设技术服务费
            {"GCJSJDJCF", "其他费用[工程建设监督检测费]"},                 //工程建设监督检测费
            {"SCZBF", "其他费用[生产准备费]"},                             //生产准备费
            {"JBYBF", "其他费用[基本预备费]"},                             //基本预备费
            
            {"TSXM", "特殊项目[营配一体化信息资料测录]"},                  //特殊项目[营配一体化信息资料测录]
            //动态费用
            {"(GCJTTZ.HJ*DKBL/100*DKSJ/12*NLL/100*0.5)*(1-DKLXLX)+DKLXLX*JDLX", "动态费用[建设期贷款利息]"},                                  //建设期贷款利息计算公式
            {"BQRL", "本期容量"},                                                  //本期容量
            {"JKXLCD10KV", "架空线长度10kV"},//架空线长度10kV
            {"JKXLCD1KV", "架空线长度1kV"},//架空线长度1kV
            {"DLXLCD", "电缆长度"},//电缆长度
            {"PDZGC_JZGCF", "配电站（开关站）工程[建筑工程费]"},//配电站（开关站）工程建筑工程费
            {"JKXLGC_JZGCF", "架空线路工程[建筑工程费]"},//架空线路工程建筑工程费
            {"DLXLGC_JZGCF", "电缆线路工程[建筑工程费]"},//电缆线路工程建筑工程费
            {"TXJDDZDH_JZGCF", "通信及调度自动化[建筑工程费]"},//通信及调度自动化建筑工程费
            {"GCXGDXGC_JZGCF", "工程相关单项工程[建筑工程费]"},//工程相关单项工程建筑工程费
            {"PDZGC_AZGCF", "配电站（开关站）工程[安装工程费]"},//配电站（开关站）工程安装工程费
            {"PDZGC_SBF", "配电站（开关站）工程[设备购置费]"},//配电站（开关站）工程设备购置费
            {"JKXLGC_AZGCF", "架空线路工程[安装工程费]"},//架空线路工程安装工程费
            {"JKXLGC_SBF", "架空线路工程[设备购置费]"},//架空线路工程设备购置费
            {"DLXLGC_AZGCF", "电缆线路工程[安装工程费]"},//电缆线路工程安装工程费
            {"DLXLGC_SBF", "电缆线路工程[设备购置费]"},//电缆线路工程设备购置费
            {"TXJDDZDH_AZGCF", "通信及调度自动化[安装工程费]"},//通信及调度自动化安装工程费
            {"TXJDDZDH_SBF", "通信及调度自动化[设备购置费]"},//通信及调度自动化设备购置费
            {"JZBZNJC", "建筑价差"},//建筑价差
            {"AZBZNJC", "安装价差"},//安装价差
            {"JZJGZC" , "建筑甲供材料费"},//建筑甲供材料费
            {"JZJGSB" , "建筑甲供设备费"},//建筑甲供设备费
            {"AZJGZC" , "安装甲供材料费"},//安装甲供材料费
            {"AZJGSB" , "安装甲供设备费"},//安装甲供设备费
        };
        /// <summary>
        /// 表达式分隔符
        /// </summary>
        const string FORMULA_SEPARATOR = "+-*/^()";

        /// <summary>
        /// 将表达式中编码替换为显示名称
        /// </summary>
        /// <param name="formulae"></param>
        /// <returns></returns>
        public static string ReplaceTheCodeInString(string formulae)
        {
            // A null formulae throws here on Trim, because nothing checks for null first.
            formulae = formulae.Trim();
            // An all-whitespace formula gives an empty string, not an empty token lookup.
            if (formulae.Length == 0)
            {
                return string.Empty;
            }
            // sbReplaced builds the output, while sbCode holds the code token read since the last
            // operator.
            StringBuilder sbReplaced = new StringBuilder();
            StringBuilder sbCode = new StringBuilder();
            foreach (char ch in formulae)
            {
                // Only the characters + - * / ^ ( ) split tokens. '.', '_' and spaces stay inside
                // a token, so "0.5" and "GPDZGC_AZGCF" each stay one token.
                if (IsSeparator(ch))
                {
                    //dealing last purpose fee code
                    if (sbCode.Length > 0)
                    {
                        // The token ends at this operator, so it is translated before the operator
                        // is appended, which keeps the original order.
                        sbReplaced.Append(GetNameByCode(sbCode.ToString()));
                        // Clearing the token here stops it from running into the next one.
                        sbCode.Clear();
                    }
                    //and then let sep fallow
                    sbReplaced.Append(ch);

                }
                else
                {
                    // Two operators in a row leave sbCode empty, so no empty lookup happens
                    // between them.
                    sbCode.Append(ch);
                }
            }
            // A formula that ends in a code has no closing operator, so the last token has to be
            // flushed here. For example, "FDE+FZC*2" gives "定额费+主材费*2": FDE is flushed at '+', FZC
            // at '*', and "2" here, unchanged because it has no entry.
            if (sbCode.Length > 0)
            {
                // Because GetNameByCode trims the token, spaces next to operators are lost. "FDE +
                // FZC" comes out as "定额费+主材费".
                sbReplaced.Append(GetNameByCode(sbCode.ToString()));
            }

            return sbReplaced.ToString();

        }


        /// <summary>
        /// 取编号匹配的显示名称，
        /// 如果没有找到，则返回参数
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private static string GetNameByCode(string code)
        {
            // Trimming lets codes padded with spaces still match. The result keeps the trimmed
            // form even when no match is found.
            code = code.Trim();
            string name = string.Empty;
            // TryGetValue sets name to null when the key is missing, and the check below relies on
            // that. The lookup is case-sensitive, so "fde" is not matched.
            m_codeNameDictionary.TryGetValue(code, out name);
            if (null == name)
            {
                // An unknown token, such as a literal number or an unlisted code, is returned as
                // itself, so the result is never null.
                name = code;
            }
            return name;
        }


        /// <summary>
        /// 判断是否是表达式分隔符
        /// </summary>
        /// <param name="ch"></param>
        /// <returns></returns>
        private static bool IsSeparator(char ch)
        {
            // Uses a plain character search in the separator string, so there is one place to add
            // a new operator.
            return FORMULA_SEPARATOR.IndexOf(ch) != -1;
        }


        /// <summary>
        /// Reads every column of tableName, sorted ascending by PARAMETER_CODE. The table must have
        /// that column.
        /// </summary>
        private static DataTable GetParameters(String tableName)
        {
            // The name is joined straight into the SQL text. Only letters, digits, '_', '.', '['
            // and ']' are allowed, so a name with spaces, quotes or ';' returns an empty table
            // before any query runs.
            if (tableName == null || !Regex.IsMatch(tableName, @"^[A-Za-z0-9_\.\[\]]+$"))
            {
                // An empty DataTable with no columns lets callers treat a rejected name like a
                // query that found nothing.
                return new DataTable();
            }
            String strSql = "Select * from " + tableName + " order by PARAMETER_CODE asc";
            // This instance is only a placeholder. It is replaced on success, and on failure the
            // method returns before using it.
            DataSet DS = new DataSet();
            try
            {
                DS = DbSQL.Query(strSql);
            }
            catch (System.Exception ex)
            {
                // The exception text is added to the warning so that the message box shows why the
                // query failed.
                String strWarning = "获取参数错误！";
                MessageBoxExtend.Show(strWarning + ex.Message.ToString(), "提示", false);
                // Returning an empty table after showing the message means the caller gets no
                // exception and no null.
                return new DataTable();
            }
            // Only the first result table is returned. The query result must hold at least one
            // table, or indexing throws.
            return DS.Tables[0];
        }
    }
}
