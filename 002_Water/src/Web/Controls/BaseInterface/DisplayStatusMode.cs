/*
 * Three display states for a control: normal, read-only, edit-in-place.
 */
namespace Water.Web.Controls.BaseInterface
{
    public enum DisplayStatusMode
    {
        Normal,
        ReadOnly,
        EditInPlace
    }
}
