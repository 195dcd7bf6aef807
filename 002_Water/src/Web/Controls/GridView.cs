using System.Web.UI;

namespace Water.Web.Controls
{
    /// <summary>
    /// 表格
    /// </summary>
    [ToolboxData("<{0}:GridView runat=server></{0}:GridView>")]
    public class GridView : System.Web.UI.WebControls.GridView
    {
    }
}
