using System;

namespace Water.Web.Controls.BaseInterface
{
    /// <summary>
    /// refreshes the rendering mode
    /// </summary>
    public enum UpdatedableControlRenderMode
    {
        /// <summary>
        /// Wrapper element used when refreshing, or None for no wrapper.
        /// </summary>
        Div,
        Span,
        None
    }
}
