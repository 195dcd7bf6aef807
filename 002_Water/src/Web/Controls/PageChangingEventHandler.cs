/*
 * Handler signature for page changes, taking a source object and PageChangingEventArgs.
 */
namespace Water.Web.Controls
{
    public delegate void PageChangingEventHandler(object src, PageChangingEventArgs e);
}
