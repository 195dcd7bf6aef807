using System.IO.Compression;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

[assembly: WebResource("Water.Resources.Default.JS.jquery.js", "text/javascript")]
[assembly: WebResource("Water.Resources.Default.JS.Accordion.jquery.accordion.js", "text/javascript")]
[assembly: WebResource("Water.Resources.Default.JS.TabControl.TabControl.js", "text/javascript")]

namespace Water.Web
{
    /// <summary>
    /// Registers on a page what the Water controls need there.
    /// </summary>
    public static class PageManager
    {
        /// <summary>
        /// Registers jQuery once on the control's page.
        /// </summary>
        public static void Register(Control control)
        {
            control.Page.ClientScript.RegisterClientScriptResource(typeof(PageManager), "Water.Resources.Default.JS.jquery.js");
        }

        /// <summary>
        /// Adds to the page's header, once per key, a link to a style sheet under Path.ResourcePath.
        /// </summary>
        public static void RegisterPageStyleSheet(Control control, string key, string relativePath)
        {
            HtmlHead header = control.Page.Header;
            if (header.FindControl(key) != null) return;
            HtmlLink link = new HtmlLink();
            link.ID = key;
            link.Href = Path.ResourcePath + relativePath;
            link.Attributes["rel"] = "stylesheet";
            link.Attributes["type"] = "text/css";
            header.Controls.Add(link);
        }

        /// <summary>
        /// Gzips the response when the request accepts gzip.
        /// </summary>
        public static void StreamCompress(HttpContext context)
        {
            string acceptEncoding = context.Request.Headers["Accept-Encoding"];
            if (acceptEncoding == null || !acceptEncoding.ToLower().Contains("gzip")) return;
            context.Response.Filter = new GZipStream(context.Response.Filter, CompressionMode.Compress);
            context.Response.AppendHeader("Content-Encoding", "gzip");
        }
    }
}
