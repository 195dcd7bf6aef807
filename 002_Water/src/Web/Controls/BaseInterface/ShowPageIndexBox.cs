namespace Water.Web.Controls.BaseInterface
{
    public enum ShowPageIndexBox:byte
    {
        /// <summary>
        /// Never is 0 and is the default.
        /// </summary>
        Never=0,   //never display
        Auto=1,       // Automatic display
        Always=2  // always display
    }
}
