using System;

namespace Water.Web.Controls.BaseInterface
{
    /// <summary>
    /// determines listview Paging Button Layout
    /// </summary>
    public enum PagingButtonLayoutType:byte
    {

        /// <summary>
        /// unordered list layout
        /// </summary>
        UnorderedList = 0,
        /// <summary>
        /// span layout
        /// </summary>
        Span = 1,
        /// <summary>
        /// None has the value 2 and renders no list or span wrapper.
        /// </summary>
        None=2
    }
}
