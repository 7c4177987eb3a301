using System.Collections.Generic;

namespace Base.BaseSetting
{
    /// <summary>
    /// 定义可扩展的字典集合
    /// </summary>
    /// <typeparam name="TKey">键值泛型</typeparam>
    /// <typeparam name="TValue">类型的泛型</typeparam>
    /// <remarks>可扩展的字典集合</remarks>
    public class DictionaryExtend<TKey, TValue> : Dictionary<TKey, TValue>, IDictionary<TKey, TValue>
    {
        /// <summary>
        ///初始化 DictionaryExtend 的新实例 
        /// </summary>
        /// <remarks>初始化 DictionaryExtend 的新实例</remarks>
        public DictionaryExtend()
            : base()
        {
        
        }

        /// <summary>
        /// 初始化 DictionaryExtend 的新实例 
        /// </summary>
        /// <param name="dictionary">类型为 System.Collections.Generic.IDictionary<TKey, TValue>
        /// 的 System.Collections.Generic.IDictionary<TKey, TValue> ，它的元素被复制到新的
        /// DictionaryExtend<TKey, TValue> 中。</param>
        /// <remarks>初始化 DictionaryExtend 的新实例</remarks>
        public DictionaryExtend(IDictionary<TKey, TValue> dictionary)
            : base(dictionary)
        {

        }
        /// <summary>
        /// 初始化 DictionaryExtend 的新实例 
        /// </summary>
        /// <param name="comparer">比较键时要使用的 IEqualityComparer<T> 实现，如果为空引用，则为指定类型的默认
        /// System.Collections.Generic.EqualityComparer; 对于字符串键，这意味着不区分大小写，否则意味着区分大小写。</param>
        /// <remarks>初始化 DictionaryExtend 的新实例</remarks>
        public DictionaryExtend(IEqualityComparer<TKey> comparer)
            : base(comparer)
        {

        }

        /// <summary>
        /// 初始化 DictionaryExtend 的新实例 
        /// </summary>
        /// <param name="capacity">DictionaryExtend<TKey, TValue> 可包含的初始元素数。
        /// 参数不能为负数。</param>
        /// <remarks>初始化 DictionaryExtend 的新实例</remarks>
        public DictionaryExtend(int capacity)
            : base(capacity)
        {

        }

        /// <summary>
        /// 初始化 DictionaryExtend 的新实例 
        /// </summary>
        /// <param name="dictionary">类型为 System.Collections.Generic.IDictionary<TKey, TValue>
        /// 的 System.Collections.Generic.IDictionary<TKey, TValue> ，它的元素被复制到新的
        /// DictionaryExtend<TKey, TValue> 中。
        /// </param>
        /// <param name="comparer">比较键时要使用的 IEqualityComparer<T> 实现，如果为空引用，则为指定类型的默认
        /// System.Collections.Generic.EqualityComparer; 对于字符串键，这意味着不区分大小写，否则意味着区分大小写。</param>
        /// <remarks>初始化 DictionaryExtend 的新实例</remarks>
        public DictionaryExtend(IDictionary<TKey, TValue> dictionary, IEqualityComparer<TKey> comparer)
            : base(dictionary,comparer)
        {

        }

        /// <summary>
        /// 初始化 DictionaryExtend 的新实例 
        /// </summary>
        /// <param name="capacity">DictionaryExtend<TKey, TValue> 可包含的初始元素数。
        /// 参数不能为负数。</param>
        /// <param name="comparer">比较键时要使用的 IEqualityComparer<T> 实现，如果为空引用，则为指定类型的默认
        /// System.Collections.Generic.EqualityComparer; 对于字符串键，这意味着不区分大小写，否则意味着区分大小写。</param>
        /// <remarks>初始化 DictionaryExtend 的新实例</remarks>
        public DictionaryExtend(int capacity, IEqualityComparer<TKey> comparer)
            : base(comparer)
        {

        }

        /// <summary>
        /// 获取或设置与指定的键相关联的值。
        /// </summary>
        /// <param name="key">要获取或设置的值的键</param>
        /// <returns>与指定的键相关联的值。如果指定的键未找到，尝试获取操作将返回一个都为 null 的 TValue 实例，尝试设置该属性的新值将添加
        /// 指定的键及关联值。</returns>
        /// <exception cref="System.ArgumentNullException">key 为空引用。</exception>
        ///<exception cref="System.NotSupportedException">已检索到该属性且集合为只读的。</exception>
        public new TValue this[TKey key]
        {
            // Unlike the Dictionary indexer, a missing key returns default(TValue), which is null
            // for reference types and 0 for numbers, and does not throw KeyNotFoundException.
            get
            {
                // The key is looked up twice, once by ContainsKey and once by the base indexer.
                if (ContainsKey(key))
                {
                    return base[key];
                }
                return default(TValue);
            }
            // Setting adds a missing key or overwrites an existing one.
            set
            {
                base[key] = value;
            }
        }

    }
}
