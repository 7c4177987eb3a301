/*
 * One named, typed storage item that owns a list of named data objects. Data is added through
 * AddStorageData and found again through FindData, which compares names after trimming and
 * upper-casing both sides.
 */
using System;

namespace Base.BaseData
{
    public class DataStorageItem //存储器类
    {
        public DataStorageItem()
        {
            // The list is created once here and exposed only through a read-only property, so
            // callers share this instance and cannot swap it out.
            m_storages = new ShareObjectItemArray();
        }

        private ShareObjectItemArray m_storages;

        /// <summary>
        /// 共享数据区
        /// </summary>
        public ShareObjectItemArray Storages
        {
            get { return m_storages; }
        }

        private string m_dataName;

        /// <summary>
        /// 存储器名称
        /// </summary>
        public string DataName
        {
            get { return m_dataName; }
            set { m_dataName = value; }
        }

        private int m_dataType;

        /// <summary>
        /// 存储器类型
        /// </summary>
        public int DataType
        {
            get { return m_dataType; }
            set { m_dataType = value; }
        }

        /// <summary>
        /// 增加存储数据
        /// </summary>
        /// <param name="name">数据名称</param>
        /// <param name="data">数据源</param>
        /// <returns>数据类</returns>
        public ShareObjectItem AddStorageData(string name, object data)
        {
            // Does not check for an existing entry with the same name, so a later FindData returns
            // the earliest one added.
            return m_storages.AddData(name, data);
        }

        /// <summary>
        /// 查找特定存储数据
        /// </summary>
        /// <param name="name">数据名称</param>
        /// <returns>数据类</returns>
        public ShareObjectItem FindData(string name)
        {
            for (int i = 0; i <= m_storages.GetCount() - 1; i++)
            {
                ShareObjectItem item = m_storages.GetDataAt(i);
                // Both names are trimmed and upper-cased, so " price " matches "PRICE"; a null
                // name throws when the list holds any data, and a null item name throws when that
                // item is reached.
                if (item.ItemName.Trim().ToUpper().Equals(name.Trim().ToUpper()))
                {
                    return item;
                }
            }
            return null;
        }

    }
}
