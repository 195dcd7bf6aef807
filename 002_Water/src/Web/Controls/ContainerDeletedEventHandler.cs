/*
 * Handler signature for after a container delete, taking ContainerDeletedEventArgs.
 */
namespace Water.Web.Controls
{
    public delegate void ContainerDeletedEventHandler(object sender, ContainerDeletedEventArgs e);
}
