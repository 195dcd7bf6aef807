namespace Water.Web.Controls.BaseInterface
{
    /// <summary>
    /// display mode interface
    /// </summary>
    interface IDisplayMode
    {
        /// <summary>
        /// Chooses normal, read-only or edit-in-place display.
        /// </summary>
        DisplayStatusMode DisplayModel { get; set; }
    }
}
