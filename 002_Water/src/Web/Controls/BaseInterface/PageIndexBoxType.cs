/*
 * Chooses whether the page-index input is a text box or a drop-down list.
 */
namespace Water.Web.Controls.BaseInterface
{
    public enum PageIndexBoxType 
    {
        TextBox,
        DropDownList
    }
}
