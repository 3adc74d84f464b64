using System;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Lanvoza.Common
{
    /// <summary>
    /// Only AdvPositionName carries validators. Width, Height and RepeatColumns accept any int,
    /// including zero or negative values.
    /// </summary>
    [Serializable]
    public class AdvPositionInfo
    {
		/// <summary>
		/// 广告位置编号
		/// </summary>
		private long _advPositionId;
		/// <summary>
		/// 广告位置名称
		/// </summary>
		private string _advPositionName;
		/// <summary>
		/// 广告显示方式
		/// </summary>
		private AdvPositionType _showType;
		/// <summary>
		/// 多行显示时，每行条数
		/// </summary>
		private int? _repeatColumns;
		/// <summary>
		/// 广告的宽度
		/// </summary>
		private int _width;
		/// <summary>
		/// 广告的高度
		/// </summary>
		private int _height;
        /// <summary>
        /// Stored as given with no validation or length limit.
        /// </summary>
        private string _advHtml;
		/// <summary>
		/// 广告位置编号
		/// </summary>
		public long AdvPositionId
		{
			set{ this._advPositionId = value; }
			get{ return this._advPositionId; }
		}
		/// <summary>
		/// 广告位置名称
		/// </summary>
        [StringLengthValidator(1, 100, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_AdvPosition_AdvPositionName_StringLength")]
        [NotNullValidator]
		public string AdvPositionName
		{
			// Null fails. Empty or over 100 characters fails the length check.
			set{ this._advPositionName = value; }
			get{return this._advPositionName;}
		}
		/// <summary>
		/// 广告显示方式
		/// </summary>
		public AdvPositionType ShowType
		{
			set{ this._showType = value; }
			get{return this._showType; }
		}
		/// <summary>
		/// 多行显示时，每行条数
		/// </summary>
		public int? RepeatColumns
		{
			// Null leaves the column count unset. It is not the same as 0.
			set{ this._repeatColumns = value; }
			get{return this._repeatColumns;}
		}
		/// <summary>
		/// 广告的宽度
		/// </summary>
		public int Width
		{
			set{ this._width = value; }
			get{return this._width; }
		}
		/// <summary>
		/// 广告的高度
		/// </summary>
		public int Height
		{
			set{ this._height = value; }
			get{return this._height; }
		}

        public string AdvHtml
		{
			set{ this._advHtml = value; }
			get{return this._advHtml; }
		}
    }
}
