/*
 * Carries one attribute value for one product as a string, together with the attribute's display
 * name. It is marked serializable so instances can be stored or passed in serialized form.
 */
using System;
namespace Lanvoza.Common
{
	[Serializable]
	public class AttributeValueInfo
	{
		private int productId;
		private int attributeId;
		private string attributeDisplayName;
		private string valueStr;
		public AttributeValueInfo()
		{
		}
		/// <summary>
		/// AttributeDisplayName is not set here and stays null until assigned through its property.
		/// </summary>
		public AttributeValueInfo(int productId, int attributeId, string valueStr)
		{
			this.productId = productId;
			this.attributeId = attributeId;
			this.valueStr = valueStr;
		}
		public int ProductId
		{
			get
			{
				return this.productId;
			}
			set
			{
				this.productId = value;
			}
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
		public string AttributeDisplayName
		{
			get
			{
				return this.attributeDisplayName;
			}
			set
			{
				this.attributeDisplayName = value;
			}
		}
		public string ValueStr
		{
			get
			{
				return this.valueStr;
			}
			set
			{
				this.valueStr = value;
			}
		}
	}
}
