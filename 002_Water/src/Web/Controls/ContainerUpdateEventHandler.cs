/*
 * Handler signature raised before a container update, taking ContainerUpdateEventArgs.
 */
namespace Water.Web.Controls
{
    public delegate void ContainerUpdateEventHandler(object sender, ContainerUpdateEventArgs e);
}
