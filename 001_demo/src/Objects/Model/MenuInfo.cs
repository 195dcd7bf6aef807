using System;
using Water.Architecture2.Model;

namespace demo.Objects.Model
{   
	/// <summary>
	/// The entity class for the Menu.
	/// </summary>
	[Serializable]
	public class MenuInfo : BaseEntity
    {      
    }
}
