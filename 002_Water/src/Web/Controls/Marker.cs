namespace Water.Web.Controls
{
    /// <summary>
    /// HTML comments around the regions of a list view that an ajax call may replace.
    /// </summary>
    internal static class Marker
    {
        internal static string GetAJAXBeginMarker(ListView listView, string id)
        {
            return "<!--ajax_begin:" + id + "-->";
        }

        internal static string GetAJAXEndMarker(ListView listView)
        {
            return "<!--ajax_end-->";
        }
    }
}
