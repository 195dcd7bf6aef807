using Water.Architecture2.DAL;
using demo.Objects.IDAL;
using demo.Objects.Model;

namespace demo.Objects.DAL
{
    /// <summary>
    /// The class for managing the Menu entity persistence.
    /// </summary>
    /// <remarks>
    /// Do not modify this class because it will be overwritten if the code is regenerated; otherwise, you may lose your changes.
    /// </remarks>
    public class MenuDAL : BaseDAL<MenuInfo>, IMenuDAL
    {
    }
}
