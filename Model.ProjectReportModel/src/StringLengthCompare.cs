/*
 * Orders strings by length first, then by string.CompareTo for equal lengths, so "b" sorts before
 * "aa".
 */
using System.Collections.Generic;

namespace Model.ProjectReportModel
{
    /// <summary>
    /// 按字符串长度排序
    /// </summary>
    public class StringLengthCompare : IComparer<string>
    {
        /// <summary>
        /// 比较方法
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(string x, string y)
        {
            var nCompation = 0;
            // Lengths are non-negative, so this subtraction cannot overflow.
            nCompation = x.Length - y.Length;
            if (nCompation == 0)
            {
                nCompation = x.CompareTo(y);
            }
            return nCompation;
        }
    }
}
