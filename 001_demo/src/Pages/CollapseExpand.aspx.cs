/*
 * Code-behind for a Web Forms page whose load handler is empty, so no server code runs here when
 * it loads.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Water.Web;

using demo.Objects.Model;
using demo.Objects.BLL;

namespace demo.Pages
{
    public partial class CollapseExpand : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           
        }
    }
}
