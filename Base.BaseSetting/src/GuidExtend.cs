/*
 * Creates and checks uppercase GUID strings, fills a DataTable column with new ones, and converts
 * parsed GUIDs to the 32-digit form.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;

namespace Base.BaseSetting
{
    public static class GuidExtend
    {
        /// <summary>
        /// 随机生成32个大写字母的GUID
        /// </summary>
        /// <returns></returns>
        public static string GenGuid()
        {
            // Format "N" gives 32 hex digits without hyphens.
            return Guid.NewGuid().ToString("N").ToUpper();
        }

        /// <summary>
        /// 随机生成36个大写字母的GUID
        /// </summary>
        /// <returns></returns>
        public static string GenGuidWithBars()
        {
            // The default format has 36 characters with hyphens, the form IsGuid accepts.
            return Guid.NewGuid().ToString().ToUpper();
        }
        /// <summary>
        /// 填充GUID
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="guidCol"></param>
        public static void FillGuid(DataTable dt, int guidCol)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Every row gets a new value, overwriting what the column held.
                dt.Rows[i][guidCol] = GenGuid();
            }
        }

        public static void FillGuid(DataTable dt, string guidColName)
        {
            // IndexOf gives -1 for an unknown column name, and the row indexer then throws.
            FillGuid(dt, dt.Columns.IndexOf(guidColName));
        }

        //tryparse a guid   
        public static string GuidToStandard(string g)
        {
            try
            {
                // Accepts any form the Guid constructor parses, lowercase or braced included, and
                // returns the uppercase 32-digit form; null or unparsable input gives null.
                return new Guid(g).ToString("N").ToUpper();
            }
            catch
            {
                return null;
            }

        }
        //判断是否是带格式位的36字节大写guid
        public static bool IsGuid(string src)
        {
            // Matches only the hyphenated uppercase form, so lowercase or braced text fails.
            Regex validateGuidRegEx = new Regex("^[A-F0-9]{8}(-[A-F0-9]{4}){3}-[A-F0-9]{12}$", RegexOptions.Compiled);
            bool isMatch = validateGuidRegEx.IsMatch(src);
            validateGuidRegEx = null;
            return isMatch;
        }
    }
}
