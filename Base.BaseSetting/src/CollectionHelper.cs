using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.ComponentModel;

namespace Base.BaseSetting
{
    public class CollectionHelper
    {
        private CollectionHelper()
        {
        }
        /// <summary>
        /// 把List<T>集合转换成DataTable<T>
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        #region 把List转换成DataTable

        public static DataTable ConvertTo<T>(IList<T> list)
        {
            DataTable result = CreateTable<T>();

            Type entityType = typeof(T);
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(entityType);
            foreach (T item in list)
            {
                DataRow row = result.NewRow();
                foreach (PropertyDescriptor p in properties)
                {
                    // Copies only strings and value types; other reference-type properties stay
                    // DBNull in the row.
                    if (String.Compare(p.PropertyType.Name, "string", true) == 0 || p.PropertyType.IsValueType)
                    {
                        row[p.Name] = p.GetValue(item) ?? DBNull.Value;
                    }
                }
                result.Rows.Add(row);
            }

            return result;
        }

        /// <summary>
        /// 把集合中的List<DataRow>, 通过CreateItem<T>转换成IList<T>
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rows"></param>
        /// <returns></returns>
        public static IList<T> ConvertTo<T>(IList<DataRow> rows)
        {
            // A null rows argument gives null rather than an empty list.
            IList<T> list = null;

            if (rows != null)
            {
                list = new List<T>();

                foreach (DataRow row in rows)
                {
                    T item = CreateItem<T>(row);
                    list.Add(item);
                }
            }

            return list;
        }

        /// <summary>
        /// 把DataTable中的集合转换成IList<T>, 调用上面那个函数
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="table"></param>
        /// <returns></returns>
        public static IList<T> ConvertTo<T>(DataTable table)
        {
            if (table == null)
            {
                return null;
            }
            else
            {
                List<DataRow> rows = new List<DataRow>();
                foreach (DataRow row in table.Rows)
                {
                    rows.Add(row);
                }
                return ConvertTo<T>(rows);
            }
        }
        /// <summary>
        /// 得到表中的一行数据, 用反射方法给 item赋值, 审核一下看看是否每个列都正确
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="row"></param>
        /// <returns></returns>
        public static T CreateItem<T>(DataRow row)
        {
            T item = default(T);
            if (row != null)
            {
                // T needs a public parameterless constructor.
                item = Activator.CreateInstance<T>();

                foreach (DataColumn column in row.Table.Columns)
                {
                    // A column with no writable property of the same name, and a DBNull value, are
                    // skipped, so the property keeps its default. A value of an incompatible type
                    // still throws.
                    PropertyInfo prop = item.GetType().GetProperty(column.ColumnName);
                    try
                    {
                        object value = row[column.ColumnName];
                        if (prop != null && prop.CanWrite && value != DBNull.Value)
                            prop.SetValue(item, value, null);
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// 给特定类型的创建空白表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static DataTable CreateTable<T>()
        {
            Type entityType = typeof(T);
            DataTable table = new DataTable(entityType.Name);
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(entityType);

            foreach (PropertyDescriptor prop in properties)
            {
                // A Nullable<T> property type is stored as its underlying type.
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }
            return table;
        }
        #endregion
    }
}
