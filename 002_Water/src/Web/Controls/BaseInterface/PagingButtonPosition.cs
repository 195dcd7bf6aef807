namespace Water.Web.Controls.BaseInterface
{
    /// <summary>
    /// paging button posistion
    /// </summary>
    public enum PagingButtonPosition:byte
    {
        /// <summary>
        /// Byte values are fixed. Beginning is the default.
        /// </summary>
        Beginning = 0,
        End = 1,
        Center = 2,
        Fixed = 3
    }
}
