/*
 * Two choices for button presentation: a button, or plain text.
 */
namespace Water.Web.Controls
{
    public enum ButtonMode
    {
        Button,
        Text
    }
}
