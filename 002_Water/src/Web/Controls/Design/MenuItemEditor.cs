using System;
using System.ComponentModel.Design;

namespace Water.Web.Controls.Design
{
	public class MenuItemEditor : CollectionEditor
	{
		public MenuItemEditor(Type type)
			: base(type)
		{
		}
		/// <summary>
		/// Defines whether multiple menuitems can be edited
		/// simultaneously. Turning this off ensures serializability
		/// as it guarantees only one item at a time has focus.
		/// </summary>
		/// <returns>false</returns>
		protected override bool CanSelectMultipleInstances()
		{
			// One item at a time keeps a single item in focus while editing, which keeps
			// serialization consistent.
			return false;
		}
		/// <summary>
		/// Defines the specific type of object we
		/// must deal with.
		/// </summary>
		/// <returns>the type of this object</returns>
		protected override Type CreateCollectionItemType()
		{
			// New entries added in the editor are always created as MenuItem.
			return typeof(MenuItem);
		}
	}
}
