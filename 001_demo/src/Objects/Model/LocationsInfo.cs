using System;
using Water.Architecture2.Model;

namespace demo.Objects.Model
{   
	/// <summary>
	/// The entity class for the Location.
	/// </summary>
	[Serializable]
	public class LocationsInfo : BaseEntity
    {      
    }
}
