/*
 * Adds index-style helpers to the generic List, plus a Clone that copies the list by cloning each
 * element through ICloneable instead of sharing the elements.
 */
using System;
using System.Collections.Generic;

namespace Base.BaseData
{
    public class DataList<T> : List<T> //那种弱类型的Lis，因为在.net 2.0中已经是强类型了，所以只需继承一下就OK了，不需要其它操作
    {

        /// <summary>
        /// 取得列表中元素的个数
        /// </summary>
        /// <returns>元素个数</returns>
        public int GetCount()
        {
            return Count;
        }

        /// <summary>
        /// 取得指定索引的对象
        /// </summary>
        /// <param name="index">索引</param>
        /// <returns>指定的对象</returns>
        public T GetAt(int index)
        {
            // Only the upper bound is checked: an index at or past Count yields default(T), while
            // a negative index still reaches the indexer and throws ArgumentOutOfRangeException.
            if (index < Count)
            {
                return this[index];
            }
            else
            {
                return default(T);
            }
        }

        /// <summary>
        /// 在指定位置插入元素
        /// </summary>
        /// <param name="nIndex">索引</param>
        /// <param name="newElement">元素</param>
        /// <returns>列表中元素个数</returns>
        public int InsertAt(int nIndex, T newElement)
        {
            Insert(nIndex, newElement);
            // Returns the count after insertion, so inserting into a three-element list returns 4;
            // Insert itself throws when nIndex is outside 0..Count.
            return GetCount();
        }

        /// <summary>
        /// 克隆一个对象
        /// </summary>
        /// <returns></returns>
        public DataList<T> Clone()
        {
            DataList<T> obj = new DataList<T>();
            for (int nCnt = 0; nCnt <= GetCount() - 1; nCnt++)
            {
                // Every element must implement ICloneable: any other element throws
                // InvalidCastException, and a null element throws when Clone is called on it.
                ICloneable objcode = (ICloneable)GetAt(nCnt);
                obj.Add((T)objcode.Clone());
            }

            return obj;
        }
    }
}
