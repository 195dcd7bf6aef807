using Water.Architecture2.IDAL;
using demo.Objects.Model;

namespace demo.Objects.IDAL
{
    /// <summary>
    /// The interface for the Menu entity persistence.
    /// </summary>
    public interface IMenuDAL : IBaseDAL<MenuInfo>
    {
    }
}
