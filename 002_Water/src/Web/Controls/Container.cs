using System.Web.UI;
using System.Web.UI.WebControls;

namespace Water.Web.Controls
{
    /// <summary>
    /// 容器：页面上放数据控件的面板
    /// </summary>
    [ToolboxData("<{0}:Container runat=server></{0}:Container>")]
    public class Container : Panel
    {
    }
}
