using System;
using System.Runtime.InteropServices;

namespace Water.Util
{
    /// <summary>
    /// 能存储三个对象的对象
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public struct MultilistEntity
    {
        /// <summary>
        /// key
        /// </summary>
        private Object key;
        /// <summary>
        /// 值1
        /// </summary>
        private Object value1;
        /// <summary>
        /// 值2
        /// </summary>
        private Object value2;

        /// <summary>
        /// 以指定的键和值初始化新实例。
        /// </summary>
        /// <param name="key">要添加的对象。 此参数不能为 null。</param>
        /// <param name="value1">要添加对象的定义此输入项的值。 此值可以是 null。</param>
        /// <param name="value2">要添加对象的定义此输入项的值。 此值可以是 null。</param>
        public MultilistEntity(Object key, Object value1, Object value2)
        {
            // As a struct, every instance is copied on assignment. MultilistHashtable.Current
            // builds a new one on each call, so changing its properties never changes the table.
            this.key = key;
            this.value1 = value1;
            this.value2 = value2;
        }

        /// <summary>
        /// 获取key
        /// </summary>
        public object Key
        {
            // The setter accepts null; the non-null rule holds only for entries created through
            // MultilistHashtable.Add.
            get { return key; }
            set { key = value; }
        }

        /// <summary>
        /// 获取或设置value1
        /// </summary>
        public object Value1
        {
            get { return value1; }
            set { value1 = value; }
        }

        /// <summary>
        /// 获取或设置value2
        /// </summary>
        public object Value2
        {
            get { return value2; }
            set { value2 = value; }
        }
    }
}
