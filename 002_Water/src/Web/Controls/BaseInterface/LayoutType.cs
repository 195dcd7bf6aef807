namespace Water.Web.Controls.BaseInterface
{
    /// <summary>
    /// Stored as a byte. Table is 0 and is the default.
    /// </summary>
    public enum LayoutType:byte
    {

        /// <summary>
        ///display tables
        /// </summary>
        Table = 0,
        /// <summary>
        /// display div
        /// </summary>
        Div = 1
    }
}
