using Water.Architecture2.IDAL;
using demo.Objects.Model;

namespace demo.Objects.IDAL
{
    /// <summary>
    /// The interface for the Department entity persistence.
    /// </summary>
    public interface IDepartmentsDAL : IBaseDAL<DepartmentsInfo>
    {
    }
}
