/*
 * Typed List<IconItem> carrying ASP.NET parser and designer attributes, and kept out of the
 * toolbox. Each member only forwards to the base list, so indexing, adding and removing behave
 * exactly as in List<IconItem>.
 */
namespace Water.Web.Controls {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Web.UI;

    [ParseChildren(true)]
    [ToolboxItem(false)]
    public class IconItemCollection : List<IconItem> {
        public IconItemCollection() {

        }

        /// <summary>
        /// These members hide the non-virtual List&lt;T&gt; ones, so a caller holding a
        /// List&lt;IconItem&gt; reference bypasses them; the results are the same either way.
        /// </summary>
        public int Count {
            get {
                return base.Count;
            }
        }


            public bool IsReadOnly {
            get {
                return false;
            }
        }

        public void Add(IconItem item) {
            base.Add(item);
        }

        public void Clear() {
            base.Clear();
        }

        public bool Contains(IconItem item) {
            return base.Contains(item);
        }

        public bool Remove(IconItem item) {
            return base.Remove(item);
        }

        public IconItem this[int index] {
            get {
                return base[index];
            }
            set {
                base[index] = value;
            }
        }
        
    }
}
