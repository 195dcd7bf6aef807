using System;

namespace Water.Web.Controls.BaseInterface
{
    /// <summary>
    /// Paging Button Type Enumeration
    /// </summary>
    internal enum PagerItemType:byte
    {
        /// <summary>
        /// Kinds of pager button, including numbered buttons and the More marker.
        /// </summary>
        First,
        Prev,
        Next,
        Last,
        Number,
        More
    }
}
