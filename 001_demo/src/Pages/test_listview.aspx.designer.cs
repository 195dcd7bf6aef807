namespace demo.Pages
{
    public partial class test_listview
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Water.Web.Controls.ListView ListView1;
    }
}
