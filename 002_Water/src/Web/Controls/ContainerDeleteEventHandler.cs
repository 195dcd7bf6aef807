/*
 * Handler signature raised before a container delete, taking ContainerDeleteEventArgs.
 */
namespace Water.Web.Controls
{
    public delegate void ContainerDeleteEventHandler(object sender, ContainerDeleteEventArgs e);
}
