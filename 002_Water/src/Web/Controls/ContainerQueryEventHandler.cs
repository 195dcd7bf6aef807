/*
 * Handler signature for container query events; its argument type is ContainQueryEventArgs.
 */
namespace Water.Web.Controls
{
    public delegate void ContainerQueryEventHandler(object sender, ContainQueryEventArgs e);
}
