using Water.Architecture2.IDAL;
using demo.Objects.Model;

namespace demo.Objects.IDAL
{
    /// <summary>
    /// The interface for the Location entity persistence.
    /// </summary>
    public interface ILocationsDAL : IBaseDAL<LocationsInfo>
    {
    }
}
