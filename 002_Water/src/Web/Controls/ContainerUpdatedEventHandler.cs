/*
 * Handler signature for after a container update, taking ContainerUpdatedEventArgs.
 */
namespace Water.Web.Controls
{
    public delegate void ContainerUpdatedEventHandler(object sender, ContainerUpdatedEventArgs e);
}
