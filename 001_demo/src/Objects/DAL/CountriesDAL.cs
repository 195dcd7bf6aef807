using System.Data.Common;
using Water.Architecture2.DAL;
using Water.Architecture2.IDAL;
using demo.Objects.IDAL;
using demo.Objects.Model;
using Water.DA;
using Water.Architecture2.Model;

namespace demo.Objects.DAL
{
    /// <summary>
    /// The class for managing the Country entity persistence.
    /// </summary>
    /// <remarks>
    /// Do not modify this class because it will be overwritten if the code is regenerated; otherwise, you may lose your changes.
    /// </remarks>
    public class CountriesDAL : BaseDAL<CountriesInfo>, ICountriesDAL
    {
    }
}
