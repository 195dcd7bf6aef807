/*
 * Roles a field can play in a transform: X, Y, data or header.
 */
namespace Water.Web.Controls.Transform
{
    public enum FieldType
    {
        XField,
        YField,
        DataField,
        HeaderField
    }
}
