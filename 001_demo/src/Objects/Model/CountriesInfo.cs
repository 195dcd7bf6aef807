using System;
using Water.Architecture2.Model;

namespace demo.Objects.Model
{   
	/// <summary>
	/// The entity class for the Country.
	/// </summary>
	[Serializable]
	public class CountriesInfo : BaseEntity
    {      
    }
}
