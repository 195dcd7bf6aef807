using Water.Architecture2.BLL;
using demo.Objects.IDAL;
using demo.Objects.Model;

namespace demo.Objects.BLL
{   
	/// <summary>
	/// The class for managing the Menu entity.
	/// </summary>
	public class Menu : BaseBLL<MenuInfo, IMenuDAL>
    {
                
    }
}
