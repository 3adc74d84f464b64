/*
 * Describes a named lookup list and the items it holds. The id and name are fixed at construction,
 * and the item list is created empty there. The getter hands that list out by reference, so
 * callers add or remove items through it.
 */
using Lanvoza.SystemServices;
using System.Collections;
using System.Collections.Generic;
namespace Lanvoza.Common
{
	public class AttributeLookupListInfo
	{
		private int lookupListId;
		private string name;
		private IList<AttributeListItemInfo> lookupListItems;
		public int LookupListId
		{
			get
			{
				return this.lookupListId;
			}
		}
		public string Name
		{
			get
			{
				return this.name;
			}
		}
		public IList<AttributeListItemInfo> LookupListItems
		{
			get
			{
				return this.lookupListItems;
			}
		}
		public AttributeLookupListInfo(int lookupListId, string name)
		{
			this.lookupListId = lookupListId;
			this.name = name;
			this.lookupListItems = new List<AttributeListItemInfo>();
		}
		/// <summary>
		/// The finalizer empties the item list when the object is collected.
		/// </summary>
		~AttributeLookupListInfo()
		{
			if (this.lookupListItems != null)
			{
				this.lookupListItems.Clear();
			}
		}
	}
}
