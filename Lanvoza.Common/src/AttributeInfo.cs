/*
 * Describes an attribute by id, name, lookup list id, category id, help text and a search flag,
 * along with its value strings and list items. The six-argument constructor fills the scalar
 * fields only, so Values and AttributeListItem stay unset until assigned through their setters.
 */
using Lanvoza.SystemServices;
using System.Collections;
using System.Collections.Generic;
namespace Lanvoza.Common
{
	public class AttributeInfo
	{
		private int attributeId;
		private string name;
		private int lookupListId;
		private int categoryId;
		private string customerHelp;
		private bool allowSearch;
		/// <summary>
		/// Not initialized, so Values returns null on a new instance, unlike AttributeListItem,
		/// whose getter never returns null.
		/// </summary>
		private IList<string> values;
		private IList<AttributeListItemInfo> attributeListItem;
		public AttributeInfo(int attributeId, string name, int lookupListId, int categoryId, string customerHelp, bool allowSearch)
		{
			this.attributeId = attributeId;
			this.name = name;
			this.lookupListId = lookupListId;
			this.categoryId = categoryId;
			this.customerHelp = customerHelp;
			this.allowSearch = allowSearch;
		}
		/// <summary>
		/// Leaves every field at its default, with both list fields null.
		/// </summary>
		public AttributeInfo()
		{
		}
		public int AttributeId
		{
			get
			{
				return this.attributeId;
			}
			set
			{
				this.attributeId = value;
			}
		}
		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}
		public int LookupListId
		{
			get
			{
				return this.lookupListId;
			}
			set
			{
				this.lookupListId = value;
			}
		}
		public int CategoryId
		{
			get
			{
				return this.categoryId;
			}
			set
			{
				this.categoryId = value;
			}
		}
		public string CustomerHelp
		{
			get
			{
				return this.customerHelp;
			}
			set
			{
				this.customerHelp = value;
			}
		}
		public bool AllowSearch
		{
			get
			{
				return this.allowSearch;
			}
			set
			{
				this.allowSearch = value;
			}
		}
		public IList<string> Values
		{
			get
			{
				return this.values;
			}
			set
			{
				this.values = value;
			}
		}
		public IList<AttributeListItemInfo> AttributeListItem
		{
			get
			{
				// When unset, the getter returns a new empty list instead of null, but that list
				// is not stored: items added to it do not reach this object, and each read returns
				// a different list.
				if (this.attributeListItem == null)
				{
					return new List<AttributeListItemInfo>();
				}
				return this.attributeListItem;
			}
			set
			{
				this.attributeListItem = value;
			}
		}
	}
}
