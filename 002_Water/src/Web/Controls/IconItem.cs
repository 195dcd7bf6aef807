namespace Water.Web.Controls
{
    /// <summary>
    /// An item of an IconItemCollection.
    /// </summary>
    public class IconItem
    {
    }
}
