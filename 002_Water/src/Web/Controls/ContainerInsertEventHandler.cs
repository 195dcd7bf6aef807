/*
 * Handler signature raised before a container insert, taking ContainerInsertEventArgs.
 */
namespace Water.Web.Controls
{
    public delegate void ContainerInsertEventHandler(object sender, ContainerInsertEventArgs e);
}
