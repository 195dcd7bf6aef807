namespace Water.Web.Controls.BaseInterface
{
    public enum ContainerMode
    {
        /// <summary>
        /// Item is the default value, shown as the plain display mode.
        /// </summary>
        Item,  //common mode
        Edit,  //edit mode
        Insert,  //new mode
        Query //query mode
    }
}
