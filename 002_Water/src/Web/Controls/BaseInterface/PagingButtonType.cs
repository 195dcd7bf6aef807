using System;

namespace Water.Web.Controls.BaseInterface
{
    /// <summary>
    /// Paging Button Type Enumeration
    /// </summary>
    public enum PagingButtonType:byte
    {
        /// <summary>
        /// Text is the default value.
        /// </summary>
        Text=0,
        Image=1
    }
}
