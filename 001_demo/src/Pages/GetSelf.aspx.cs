/*
 * Code-behind for a page with a form, object data source, container and grid view; its load
 * handler is empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using demo.Objects.BLL;
using demo.Objects.Model;

namespace demo.Pages
{
    public partial class GetSelf : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
