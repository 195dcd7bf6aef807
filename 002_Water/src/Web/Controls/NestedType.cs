namespace Water.Web.Controls
{
    /// <summary>
    /// display mode listview 
    /// </summary>
    public enum NestedType
    {
        /// <summary>
        /// How a nested list view is shown.
        /// </summary>
        Iframe,
        Ajax,
        Popup,
        NewWindow
    }
}
