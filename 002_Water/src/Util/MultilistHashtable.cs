using System;
using System.Collections;
using System.Collections.Generic;
using Water.Resources.Globalize;

namespace Water.Util
{
    /// <summary>
    /// 多值的哈希表
    /// </summary>
    public class MultilistHashtable : IEnumerable, IEnumerator
    {

        /// <summary>
        /// -1 means before the first entry, so Current is valid only after MoveNext has returned
        /// true.
        /// </summary>
        int position = -1;

        /// <summary>
        /// The two lists run in parallel: index i in both holds the same key, with value1 and
        /// value2 in turn. Only Add writes them, always together, so they keep the same length.
        /// Keys are not looked up, so duplicates are kept.
        /// </summary>
        List<DictionaryEntry> _value1 = new List<DictionaryEntry>();
        List<DictionaryEntry> _value2 = new List<DictionaryEntry>();

        /// <summary>
        /// Gets the number of key/value pairs contained in the System.Collections.Hashtable.
        /// </summary>
        /// <returns>The number of key/value pairs contained in the System.Collections.Hashtable.</returns>
        public virtual int Count
        {
            get
            {
                return count;
            }
        }

        /// <summary>
        /// Increased only by Add, so it always equals the length of each list.
        /// </summary>
        int count;


        /// <summary>
        /// 向此哈希表添加指定的键和值。
        /// 此集合末尾的 System.Collections.Hashtable 的 元素数目会增加1。 
        /// </summary>
        /// <param name="key">表示将添加的建和值的对象</param>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        public void Add(Object key, Object value1, Object value2)
        {
            if (key == null)
                throw new ArgumentNullException("key", ExceptionResource.ExceptionMultilistHashtable);

            // Only the key is checked; either value may be null.
            DictionaryEntry entry = new DictionaryEntry(key, value1);
            DictionaryEntry entry1 = new DictionaryEntry(key, value2);
            _value1.Add(entry);
            _value2.Add(entry1);
            count++;
        }

        /// <summary>
        /// 返回循环访问集合的一个枚举数。
        /// 覆盖IEnumerable.GetEnumerator()
        /// </summary>
        /// <returns>可用于循环访问集合的一个 System.Collections.IEnumerator 实例。</returns>
        public IEnumerator GetEnumerator()
        {
            // Each enumeration gets its own position over the same entries.
            MultilistHashtable enumerator = (MultilistHashtable)MemberwiseClone();
            // MemberwiseClone is shallow. The clone shares both lists, so entries added during an
            // enumeration show up in it.
            enumerator.Reset();
            return enumerator;
        }

        /// <summary>
        /// 获取集合中的当前元素。
        /// 覆盖IEnumerator.Current
        /// </summary>
        /// <returns>集合中的当前元素。</returns>
        public Object Current
        {
            get
            {
                // Before MoveNext, or after it has returned false, position is out of range and
                // the list indexer throws.
                DictionaryEntry entry1 = _value1[position];
                DictionaryEntry entry2 = _value2[position];

                return new MultilistEntity(entry1.Key, entry1.Value, entry2.Value);
            }
        }

        /// <summary>
        /// 前进到集合的下一个元素。
        /// 覆盖IEnumerator.MoveNext()
        /// </summary>
        /// <returns>如果枚举数成功地前进到下一个元素，为 true；如果枚举数已经超过了集合的末尾，则为 false。</returns>
        public bool MoveNext()
        {
            position++;
            // position keeps growing on repeated calls past the end. Reset is the only way back.
            return (position < _value1.Count);
        }

        /// <summary>
        /// 将枚举数设置为集合的初始位置。
        /// 覆盖IEnumerator.Reset() 
        /// </summary>
        public void Reset()
        {
            position = -1;
        }
    }
}
