using System;
using Water.Architecture2.Model;

namespace demo.Objects.Model
{   
	/// <summary>
	/// The entity class for the Department.
	/// </summary>
	[Serializable]
	public class DepartmentsInfo : BaseEntity
    {      
    }
}
