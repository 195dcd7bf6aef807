using System;
using System.Xml.Serialization;
using Water.Architecture2.Model;

namespace demo.Objects.Model
{   
	/// <summary>
	/// The entity class for the Region.
	/// </summary>
	[Serializable]
	public class RegionsInfo : BaseEntity
    {      
    }
}
