/*
 * Holds one link entry: an optional number, an image address, a target address, a title, a
 * visibility flag and a display position. It can be built empty, with only the number, or with
 * every value at once. Validation attributes let both addresses and the title be null or empty,
 * and otherwise bound their lengths. The display position must be at least 1.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Lanvoza.Common
{
    [Serializable]
    public class FriendlyLinksInfo
    {
		/// <summary>
		/// 友情链接编号
		/// </summary>
		private int? _linkId;
		/// <summary>
		/// 图片地址
		/// </summary>
		private string _imageUrl;
		/// <summary>
		/// 跳转URL
		/// </summary>
		private string _linkUrl;
		/// <summary>
		/// 友情连接标题
		/// </summary>
		private string _title;
		/// <summary>
		/// 是否可视
		/// </summary>
		private bool _visible;
		/// <summary>
		/// 显示序列
		/// </summary>
		private int _displaySequence;

		public FriendlyLinksInfo()
		{ }
		/// <summary>
		/// Only the number is set here. The strings stay null, Visible stays false and
		/// DisplaySequence stays 0, which fails its range rule until it is assigned.
		/// </summary>
		public FriendlyLinksInfo(System.Nullable<int> linkId)
		{
			this._linkId = linkId;
		}
        public FriendlyLinksInfo(System.Nullable<int> linkId, string imageUrl, string linkUrl, string title, bool visible, int displaySequence)
        {
            this._linkId = linkId;
            this._imageUrl = imageUrl;
            this._linkUrl = linkUrl;
            this._title = title;
            this._visible = visible;
            this._displaySequence = displaySequence;
        }

		/// <summary>
		/// 友情链接编号
		/// </summary>
		public int? LinkId
		{
			set{ this._linkId = value; }
			get{ return this._linkId; }
		}
		/// <summary>
		/// 图片地址
		/// </summary>
        [ValidatorComposition(CompositionType.Or, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_FriendlyLink_ImageUrl_StringLength")]
        [IgnoreNulls]
        [StringLengthValidator(0)]
        [StringLengthValidator(5, 255)]
		public string ImageUrl
		{
			// A value passes validation if it is null, if it is empty (the single-argument
			// validator caps the length at 0), or if it has 5 to 255 characters. A 4-character
			// address therefore fails, while an empty one passes.
			set{ this._imageUrl = value; }
			get{return this._imageUrl; }
		}
		/// <summary>
		/// 跳转URL
		/// </summary>
        [ValidatorComposition(CompositionType.Or, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_FriendlyLink_LinkUrl_StringLength")]
        [IgnoreNulls]
        [StringLengthValidator(0)]
        [StringLengthValidator(5, 255)]
		public string LinkUrl
		{
			// The link has the same rule as ImageUrl: null, empty, or 5 to 255 characters.
			set{ this._linkUrl = value; }
			get{return this._linkUrl; }
		}
		/// <summary>
		/// 友情连接标题
		/// </summary>
        [ValidatorComposition(CompositionType.Or, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_FriendlyLink_Title_StringLength")]
        [IgnoreNulls]
        [StringLengthValidator(0)]
        [StringLengthValidator(1, 100)]
		public string Title
		{
			// Null, empty, or 1 to 100 characters all pass, so any title of at most 100 characters
			// is valid.
			set{ this._title = value; }
			get{return this._title; }
		}
		/// <summary>
		/// 是否可视
		/// </summary>
		public bool Visible
		{
			set{ this._visible = value; }
			get{return this._visible; }
		}
		/// <summary>
		/// 显示序列
		/// </summary>
        [RangeValidator(1, RangeBoundaryType.Inclusive, 2147483647, RangeBoundaryType.Inclusive, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_FriendlyLink_DisplaySequence_Error")]        
		public int DisplaySequence
		{
			// The range 1 to 2147483647 (int.MaxValue) is inclusive at both ends, so only 0 and
			// negative numbers are rejected.
			set{ this._displaySequence = value; }
			get{return this._displaySequence; }
		}
    }
}
