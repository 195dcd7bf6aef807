using Water.Architecture2.IDAL;
using demo.Objects.Model;

namespace demo.Objects.IDAL
{
    /// <summary>
    /// The interface for the Country entity persistence.
    /// </summary>
    public interface ICountriesDAL : IBaseDAL<CountriesInfo>
    {
    }
}
