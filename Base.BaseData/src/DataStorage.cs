/*
 * Keeps storage items identified by a pair of integer type and name. NewStorage finds or creates,
 * so items created only through it stay unique per pair, and RemoveAll empties the whole
 * collection.
 */
namespace Base.BaseData
{
    /// <summary>
    /// 数据存储器
    /// </summary>
    public class DataStorage //这个类更像是一个保管箱，用来存取东西
    {
        public DataStorage()
        {
            m_StorageObject = new DataStorageArray();
        }
        private DataStorageArray m_StorageObject;

        /// <summary>
        /// 移除所有存储器
        /// </summary>
        public void RemoveAll()
        {
            m_StorageObject.RemoveAll();
        }

        /// <summary>
        /// 创建一种类型的存储器
        /// </summary>
        /// <param name="DataType">存储器类型</param>
        /// <param name="DataName">存储器名称</param>
        /// <returns>存储器对应的类</returns>
        public DataStorageItem NewStorage(int DataType, string DataName)
        {
            // Get-or-create: NewStorage(1, "A") called twice returns the same item, and only the
            // first call appends one.
            DataStorageItem item = FindStorage(DataType, DataName);

            if (item == null)
            {
                item = m_StorageObject.Add(DataType, DataName);
            }
            return item;
        }

        /// <summary>
        /// 查找特定存储器
        /// </summary>
        /// <param name="type">存储器类型</param>
        /// <param name="name">存储器名称</param>
        /// <returns>存储器类</returns>
        public DataStorageItem FindStorage(int type, string name)
        {
            // Linear scan that returns the first match; the name is compared with ==, so it is
            // case-sensitive, unlike the trimmed, case-insensitive lookup DataStorageItem.FindData
            // uses for its data.
            for (int i = 0; i <= m_StorageObject.Count - 1; i++)
            {
                DataStorageItem item = m_StorageObject.GetItemAt(i);
                if (item.DataType == type && item.DataName == name)
                {
                    return item;
                }
            }
            return null;
        }
    }
}
