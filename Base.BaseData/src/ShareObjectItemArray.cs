/*
 * Ordered list of name and object pairs that other code searches by name, as
 * DataStorageItem.FindData does. Nothing here checks names, so the same name can appear more than
 * once and the order of adding decides which entry a name search finds first. Entries are reached
 * by index through GetDataAt and GetCount.
 */
using System.Collections.Generic;

namespace Base.BaseData
{
    public class ShareObjectItemArray //共享类，使用方式和Storage类似
    {
        public ShareObjectItemArray()
        {
            m_objList = new List<ShareObjectItem>();
        }
        private List<ShareObjectItem> m_objList;

        /// <summary>
        /// 移除所有共享对象
        /// </summary>
        public void RemoveAll()
        {
            m_objList.Clear();
        }

        /// <summary>
        /// 移除指定位置的共享对象
        /// </summary>
        /// <param name="index">共享对象索引</param>
        public void RemoveAt(int index)
        {
            // An index outside 0..Count-1 throws ArgumentOutOfRangeException, as it also does in
            // GetDataAt.
            m_objList.RemoveAt(index);
        }

        /// <summary>
        /// 增加共享对象
        /// </summary>
        /// <param name="name">共享名称</param>
        /// <param name="data">对象</param>
        /// <returns>共享对象</returns>
        public ShareObjectItem AddData(string name, object data)
        {
            ShareObjectItem item = new ShareObjectItem();
            item.ItemName = name;
            item.ItemData = data;
            m_objList.Add(item);
            // The new entry is returned so the caller can change its name or data later.
            return item;
        }

        /// <summary>
        /// 在指定位置插入共享对象
        /// </summary>
        /// <param name="index">索引</param>
        /// <param name="name">共享名称</param>
        /// <param name="data">共享对象</param>
        public void InsertAt(int index, string name, object data)
        {
            ShareObjectItem item = new ShareObjectItem();
            item.ItemName = name;
            item.ItemData = data;
            // The index may equal the count, which appends; anything past that or below zero
            // throws, and no entry is returned.
            m_objList.Insert(index, item);
        }

        /// <summary>
        /// 取得指定位置共享对象
        /// </summary>
        /// <param name="index">共享对象索引</param>
        /// <returns>共享对象</returns>
        public ShareObjectItem GetDataAt(int index)
        {
            return m_objList[index];
        }

        /// <summary>
        /// 取得共享对象数量
        /// </summary>
        /// <returns>共享对象数量</returns>
        public int GetCount()
        {
            return m_objList.Count;
        }
    }

    /// <summary>
    /// One named entry; its name starts as an empty string and its data as null until set.
    /// </summary>
    public class ShareObjectItem //共享对象类
    {
        private string m_itemName = string.Empty;

        /// <summary>
        /// 共享名称
        /// </summary>
        public string ItemName
        {
            get { return m_itemName; }
            set { m_itemName = value; }
        }

        private object m_itemData = null;

        /// <summary>
        /// 共享对象
        /// </summary>
        public object ItemData
        {
            get { return m_itemData; }
            set { m_itemData = value; }
        }
    }
}
