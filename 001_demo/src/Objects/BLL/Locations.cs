using Water.Architecture2.BLL;
using demo.Objects.IDAL;
using demo.Objects.Model;

namespace demo.Objects.BLL
{   
	/// <summary>
	/// The class for managing the Location entity.
	/// </summary>
	public class Locations : BaseBLL<LocationsInfo, ILocationsDAL>
    {

    }
}
