/*
 * Loads every row of the employees table into a data set and binds it to the list view, on the
 * page's first request only.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Water.DA;

namespace demo.Pages
{
    public partial class test_listview : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The query and bind run on the first request only, not again on each postback.
            if (!IsPostBack)
            {
                BindList();
            }
        }

        private void BindList()
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.CreateSqlCommand("select * from employees");
            DataSet ds = db.ExecuteDataSet(cmd);

            // The whole data set is the data source, not a single named table.
            ListView1.DataSource = ds;
            ListView1.DataBind();
        }
    }
}
