/*
 * Serves ASP.NET requests inside the test process without IIS. The static constructor registers
 * the test folder as the application. The overrides capture headers in a dictionary and body bytes
 * in a memory stream instead of writing them out, and Text decodes them afterwards. RenderPage
 * builds a context on a fresh request, runs a page that the caller fills during Init, then flushes
 * so the buffered response reaches SendResponseFromMemory before the HTML is read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Water.Tests
{
    /// <summary>
    /// A request served in this process: it records the response's headers and bytes.
    /// </summary>
    public class WebRequest : SimpleWorkerRequest
    {
        /// <summary>
        /// Keyed by header name; a header sent twice keeps only its last value.
        /// </summary>
        public Dictionary<string, string> Headers = new Dictionary<string, string>();
        public MemoryStream Body = new MemoryStream();
        private string acceptEncoding;

        static WebRequest()
        {
            // The application is this folder, so a request maps its paths and finds Web.config here.
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>
        /// A null acceptEncoding leaves Accept-Encoding to the base request; any other value is
        /// reported for that header only.
        /// </summary>
        public WebRequest(string acceptEncoding = null)
            : base("/", AppDomain.CurrentDomain.BaseDirectory, "test.aspx", "", new StringWriter())
        {
            this.acceptEncoding = acceptEncoding;
        }

        public string Text
        {
            get { return Encoding.UTF8.GetString(Body.ToArray()); }
        }

        public override string GetKnownRequestHeader(int index)
        {
            return index == HeaderAcceptEncoding ? acceptEncoding : base.GetKnownRequestHeader(index);
        }

        public override string MapPath(string virtualPath)
        {
            // Leading slashes are trimmed because Path.Combine treats a rooted second path as the
            // whole result and would drop the base directory.
            return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, virtualPath.TrimStart('/'));
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            Headers[GetKnownResponseHeaderName(index)] = value;
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            Headers[name] = value;
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            Body.Write(data, 0, length);
        }

        /// <summary>
        /// Runs a page, with a header and a form that build fills, through its whole life and returns its HTML.
        /// </summary>
        public static string RenderPage(Action<Page, HtmlForm> build)
        {
            WebRequest request = new WebRequest();
            HttpContext context = new HttpContext(request);
            HttpContext.Current = context;
            ((IHttpHandler)new TestPage(build)).ProcessRequest(context);
            // Page output is buffered in the response; flushing pushes it through
            // SendResponseFromMemory into Body before Text is read.
            context.Response.Flush();
            HttpContext.Current = null;
            return request.Text;
        }

        private class TestPage : Page
        {
            private Action<Page, HtmlForm> build;

            public TestPage(Action<Page, HtmlForm> build)
            {
                this.build = build;
                AppRelativeVirtualPath = "~/test.aspx";
            }

            /// <summary>
            /// The head and form are added, and build runs, before base.OnInit raises Init, so
            /// controls that build adds take part in the rest of the page life.
            /// </summary>
            protected override void OnInit(EventArgs e)
            {
                HtmlForm form = new HtmlForm();
                Controls.Add(new HtmlHead());
                Controls.Add(form);
                build(this, form);
                base.OnInit(e);
            }
        }
    }
}
