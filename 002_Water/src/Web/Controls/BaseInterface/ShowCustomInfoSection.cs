namespace Water.Web.Controls.BaseInterface
{
    public enum ShowCustomInfoSection: byte
    {
        /// <summary>
        /// Never is 0 and is the default.
        /// </summary>
        Never = 0,   //do not display
        Left =1,     //the display left
        Right=2       //The display right
    }
}
