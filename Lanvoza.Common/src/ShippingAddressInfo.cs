/*
 * Serializable shipping address of a member: region, address id, owning user, recipient, street
 * address, postcode, email and two phone numbers. All fields are plain ints or strings with no
 * validation in this class.
 */
using System;

namespace Lanvoza.Common
{
	[Serializable]
	public  class ShippingAddressInfo
	{
		

		/// <summary>
		/// A plain int, unlike the nullable ids in RegionsInfo, so an unset region reads as 0.
		/// </summary>
		private int regionId;
		/// <summary>
		/// 地区ID
		/// </summary>
		public int RegionId
		{
			get { return regionId; }
			set { regionId = value; }
		}
		private int shippingId;
		/// <summary>
		/// 收货地址ID
		/// </summary>
		public int ShippingId
		{
			get { return shippingId; }
			set { shippingId = value; }
		}
		private int userId;
		/// <summary>
		/// 会员ID
		/// </summary>
		public int UserId
		{
			get { return userId; }
			set { userId = value; }
		}
		private string shipTo;
		/// <summary>
		/// 收货人姓名
		/// </summary>
		public string ShipTo
		{
			get { return shipTo; }
			set { shipTo = value; }
		}
		private string address;
		/// <summary>
		/// 详细地址
		/// </summary>
		public string Address
		{
			get { return address; }
			set { address = value; }
		}
		private string zipcode;
		/// <summary>
		/// 邮编
		/// </summary>
		public string Zipcode
		{
			get { return zipcode; }
			set { zipcode = value; }
		}
		private string emailAddress;
		/// <summary>
		/// Email
		/// </summary>
		public string EmailAddress
		{
			get { return emailAddress; }
			set { emailAddress = value; }
		}
		/// <summary>
		/// The landline and the mobile number are stored separately; either can be left null.
		/// </summary>
		private string telPhone;
		/// <summary>
		/// 收货人电话
		/// </summary>
		public string TelPhone
		{
			get { return telPhone; }
			set { telPhone = value; }
		}
		private string cellPhone;
		/// <summary>
		/// 收货人手机
		/// </summary>
		public string CellPhone
		{
			get { return cellPhone; }
			set { cellPhone = value; }
		}
		public ShippingAddressInfo()
		{}
		/// <summary>
		/// Takes regionId, shippingId and userId first, then the text fields; the three ids are all
		/// int, so swapping them compiles without error.
		/// </summary>
		public ShippingAddressInfo(int regionId,int shippingId,int userId,string shipTo,string address,string zipcode,string emailAddress,string telPhone,string cellPhone)
		{
		
			
			this.regionId = regionId;
			this.shippingId = shippingId;
			this.userId = userId;
			this.shipTo = shipTo;
			this.address = address;
			this.zipcode = zipcode;
			this.emailAddress = emailAddress;
			this.telPhone = telPhone;
			this.cellPhone = cellPhone;
		}
		/// <summary>
		/// Sets only ShippingId and leaves the other ints at 0 and the strings null, for callers
		/// that need just the key.
		/// </summary>
		public ShippingAddressInfo(int shippingId)
		{
			this.shippingId = shippingId;
		}

		
	}
}
