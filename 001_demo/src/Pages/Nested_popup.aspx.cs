/*
 * Code-behind for a popup page with a form, object data source and container; its load handler is
 * empty and does no setup.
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
using Water.Web;

namespace demo.Pages
{
    public partial class Nested_popup : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {


        }
    }
}
