using System;
using System.Xml.Serialization;
using Water.Architecture2.Model;
using Water.Validations;
using Water.Data;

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
