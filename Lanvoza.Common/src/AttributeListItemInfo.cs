/*
 * Holds one selectable value of an attribute: the attribute it belongs to, the item's own id and
 * its display text. Every field can be set freely, and all of them start at zero or null when the
 * parameterless constructor is used.
 */
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
	public class AttributeListItemInfo
	{
		private int attributeId;
		private int listItemId;
		private string displayName;
		public AttributeListItemInfo(int attributeId, int listItemId, string displayName)
		{
			this.AttributeId = attributeId;
			this.listItemId = listItemId;
			this.displayName = displayName;
		}
		public AttributeListItemInfo()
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
		public int ListItemId
		{
			get
			{
				return this.listItemId;
			}
			set
			{
				this.listItemId = value;
			}
		}
		public string DisplayName
		{
			get
			{
				return this.displayName;
			}
			set
			{
				this.displayName = value;
			}
		}
	}
}
