namespace demo.Pages
{
    public partial class Nested_popup
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Water.Web.Controls.ObjectDataSource ObjectDataSource1;
        protected global::Water.Web.Controls.Container Container1;
    }
}
