/*
 * Handler signature for list view cell binding, taking ListViewCellDataBoundEventArgs.
 */
namespace Water.Web.Controls
{
    public delegate void ListViewCellDataBoundEventHandler(object sender, ListViewCellDataBoundEventArgs e);
}
