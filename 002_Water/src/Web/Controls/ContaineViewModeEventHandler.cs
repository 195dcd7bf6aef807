/*
 * Handler signature for container view-mode events, taking the sender and
 * ContainerViewModeEventArgs.
 */
namespace Water.Web.Controls
{
    public delegate void ContaineViewModeEventHandler(object sender, ContainerViewModeEventArgs e);
}
