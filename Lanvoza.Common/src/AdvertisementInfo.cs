/*
 * Holds one advertisement record as plain read/write properties: the position it belongs to, its
 * own number, its name, alternate text, link, image address and a count. Enterprise Library
 * validation attributes on the text properties set the rules that are checked when the object is
 * validated. The setters themselves check nothing. The Serializable attribute lets the runtime's
 * serializers store the object or pass it between processes.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Lanvoza.Common
{
    [Serializable]
    public class AdvertisementInfo
    {
		/// <summary>
		/// 广告员位置编号
		/// </summary>
		private long _advPositionId;
		/// <summary>
		/// 广告编号
		/// </summary>
		private long _advertisementId;
		/// <summary>
		/// 广告名称
		/// </summary>
		private string _advertisementName;
		/// <summary>
		/// 替换文本
		/// </summary>
		private string _alternateText;
		/// <summary>
		/// 跳转连接
		/// </summary>
		private string _navigateUrl;
		/// <summary>
		/// 图片地址
		/// </summary>
		private string _imageUrl;
		/// <summary>
		/// 点击数
		/// </summary>
		private int _impressions;
		/// <summary>
		/// 广告员位置编号
		/// </summary>
		public long AdvPositionId
		{
			set {this._advPositionId = value; }
			get {return this._advPositionId; }
		}
		/// <summary>
		/// 广告编号
		/// </summary>
		public long AdvertisementId
		{
			set{ this._advertisementId = value; }
			get{ return this._advertisementId; }
		}
		/// <summary>
		/// 广告名称
		/// </summary>
        [StringLengthValidator(1, 100, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_Advertisement_AdvertisementName_StringLength")]
        [NotNullValidator]
		public string AdvertisementName
		{
			// To pass validation, the name must be non-null and 1 to 100 characters long. An empty
			// string fails the length rule, and the error text comes from the named entry in
			// Resources.
			set{ this._advertisementName = value; }
			get{return this._advertisementName; }
		}
		/// <summary>
		/// 替换文本
		/// </summary>
        [ValidatorComposition(CompositionType.Or, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_Advertisement_AlternateText_StringLength")]
        [IgnoreNulls]
        [StringLengthValidator(0, 100)]
        public string AlternateText
		{
			// Because of the Or composition with IgnoreNulls, null passes. Any other value passes
			// only at 0 to 100 characters, so an empty string is accepted and a 101-character
			// value fails with the composition's message.
			set{ this._alternateText = value; }
			get{return this._alternateText;}
		}
		/// <summary>
		/// 跳转连接
		/// </summary>
        [ValidatorComposition(CompositionType.Or, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_Advertisement_NavigateUrl_StringLength")]
        [IgnoreNulls]
        [StringLengthValidator(0, 100)]
        public string NavigateUrl
		{
			// The link has the same rule as AlternateText: null, or at most 100 characters.
			set{ this._navigateUrl = value; }
			get{return this._navigateUrl;}
		}
		/// <summary>
		/// 图片地址
		/// </summary>
        [StringLengthValidator(1, 100, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_Advertisement_ImageUrl_StringLength")]
        [NotNullValidator]
		public string ImageUrl
		{
			// Unlike the link, the image address is required: it must be non-null and 1 to 100
			// characters long.
			set{ this._imageUrl = value; }
			get{return this._imageUrl;}
		}
		/// <summary>
		/// 点击数
		/// </summary>
		public int Impressions
		{
			// No validator is attached here, so any int passes validation, including a negative
			// one.
			set{ this._impressions = value; }
			get{return this._impressions;}
		}
    }
}
