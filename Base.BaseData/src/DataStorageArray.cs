/*
 * Ordered list of storage items behind index-based access. It checks nothing itself: it does not
 * reject a type and name pair that already exists, and DataStorage is what looks for an existing
 * pair before it calls Add.
 */
using System.Collections.Generic;

namespace Base.BaseData
{
    public class DataStorageArray
    {
        public DataStorageArray()
        {
            m_dataList = new List<DataStorageItem>();
        }
        private List<DataStorageItem> m_dataList;

        /// <summary>
        /// 存储器数量
        /// </summary>
        public int Count
        {
            get { return m_dataList.Count; }
        }

        /// <summary>
        /// 获取指定位置的存储器
        /// </summary>
        /// <param name="index">存储器索引</param>
        /// <returns>存储器类</returns>
        public DataStorageItem GetItemAt(int index)
        {
            // An index outside 0..Count-1 makes the list throw ArgumentOutOfRangeException;
            // RemoveAt behaves the same way.
            return m_dataList[index];
        }

        /// <summary>
        /// 在指定位置删除一个存储器
        /// </summary>
        /// <param name="index">存储器索引</param>
        public void RemoveAt(int index)
        {
            m_dataList.RemoveAt(index);
        }

        /// <summary>
        /// 添加一个存储器
        /// </summary>
        /// <param name="dataType">存储器类型</param>
        /// <param name="dataName">存储器名称</param>
        /// <returns>存储器类</returns>
        public DataStorageItem Add(int dataType, string dataName)
        {
            // Always appends a new item, even if one with the same type and name already exists.
            DataStorageItem item = new DataStorageItem();
            item.DataName = dataName;
            item.DataType = dataType;
            m_dataList.Add(item);
            return item;
        }

        /// <summary>
        /// 移除所有存储器
        /// </summary>
        public void RemoveAll()
        {
            m_dataList.Clear();
        }
    }
}
