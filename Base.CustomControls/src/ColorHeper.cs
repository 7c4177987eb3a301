/*
 * Lists the names of known colors that are neither system colors nor translucent, for choices that
 * Color.FromName turns back into colors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Base.CustomControls
{
    /// <summary>
    /// 颜色帮助类
    /// </summary>
    public static class ColorHeper
    {
        /// <summary>
        /// 可选颜色的名称(已知颜色中除去系统颜色和透明色), 可由Color.FromName取回颜色
        /// </summary>
        /// <returns></returns>
        public static object[] GetColorList()
        {
            List<object> list = new List<object>();
            foreach (KnownColor known in Enum.GetValues(typeof(KnownColor)))
            {
                Color color = Color.FromKnownColor(known);
                // A == 255 excludes Transparent; names are added in KnownColor order.
                if (!color.IsSystemColor && color.A == 255) list.Add(color.Name);
            }
            return list.ToArray();
        }
    }
}
