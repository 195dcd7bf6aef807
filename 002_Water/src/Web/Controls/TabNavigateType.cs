/*
 * Three ways a tab navigates: contained content, an iframe, or Ajax.
 */
namespace Water.Web.Controls
{
    public enum TabNavigateType
    {
        Contain,
        Iframe,
        Ajax
    }
}
