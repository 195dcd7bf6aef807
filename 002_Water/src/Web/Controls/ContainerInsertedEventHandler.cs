/*
 * Handler signature for after a container insert, taking ContainerInsertedEventArgs.
 */
namespace Water.Web.Controls
{
    public delegate void ContainerInsertedEventHandler(object sender, ContainerInsertedEventArgs e);
}
