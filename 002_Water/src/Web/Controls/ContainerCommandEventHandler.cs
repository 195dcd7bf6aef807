/*
 * Handler signature for container command events, taking the sender and ContainerCommandEventArgs.
 */
namespace Water.Web.Controls
{
    public delegate void ContainerCommandEventHandler(object sender, ContainerCommandEventArgs e);
}
