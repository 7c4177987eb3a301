using System;
using System.Collections.Specialized;

namespace Base.BaseData
{
    /// <summary>
    /// 对网格列的基本定义
    /// </summary>
    public class DefineColumn : ICloneable
    {
        /// <summary>
        /// 初始化一个网格列对象
        /// </summary>
        public DefineColumn()
        {
            Visable = true;
            Width = 100;
            Editable = false;
            DataType = typeof(String);
            TextAlign = TextAlign.Default;
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// 列名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 是否显示
        /// </summary>
        public bool Visable { get; set; }

        /// <summary>
        /// 宽度，默认为100
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// 数据类型
        /// </summary>
        public Type DataType { get; set; }

        /// <summary>
        /// 父列
        /// </summary>
        public string ParentName { get; set; }

        /// <summary>
        /// 可修改
        /// </summary>
        public bool Editable { get; set; }

        /// <summary>
        /// 数据转换map实际值
        /// </summary>
        public ListDictionary DataMapValue { get; set; }

        /// <summary>
        /// 数据转换中的下拉框
        /// </summary>
        public string ComboListValue { get; set; }

        /// <summary>
        /// 对齐方式
        /// </summary>
        public TextAlign TextAlign { get; set; }

        #region ICloneable 成员

        /// <summary>
        /// 克隆一对象
        /// </summary>
        /// <returns>本身的拷贝</returns>
        public object Clone()
        {
            return MemberwiseClone();
        }


        #endregion

    }
}
