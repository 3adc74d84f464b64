/*
 * Describes one online-service entry: a number, an account, a service type, a display position, a
 * show flag and a display name. The account and name are required text with length limits, and the
 * display position must be positive. Unlike most of these entities, it has no Serializable
 * attribute.
 */
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Lanvoza.Common
{
    public class OnlineServiceInfo
    {
		private long _serviceId;
		private string _serviceAccount;
		private OnlineServiceItemType _serviceType;
		private int _displaySequence;
		private bool _isShowItem;
		private string _serviceName;
		public long ServiceId
		{
			set{ this._serviceId = value; }
			get{ return this._serviceId; }
		}
        /// <summary>
        /// To pass validation, the account must be non-null and 1 to 200 characters long; an empty
        /// string fails.
        /// </summary>
        [StringLengthValidator(1, 200, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_OnlineServiceItem_ServiceAccount_StringLength")]
        [NotNullValidator]
		public string ServiceAccount
		{
			set{ this._serviceAccount = value; }
			get{return this._serviceAccount; }
		}
		public OnlineServiceItemType ServiceType
		{
			set{ this._serviceType = value; }
			get{return this._serviceType; }
		}
        /// <summary>
        /// The accepted range is 1 to int.MaxValue inclusive. A fresh instance holds 0 and fails
        /// until a position is assigned.
        /// </summary>
        [RangeValidator(1, RangeBoundaryType.Inclusive, 2147483647, RangeBoundaryType.Inclusive, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_OnlineServiceItem_DisplaySequence_Error")]        
		public int DisplaySequence
		{
			set{ this._displaySequence = value; }
			get{return this._displaySequence; }
		}
		public bool IsShowItem
		{
			set{ this._isShowItem = value; }
			get{return this._isShowItem; }
		}
        /// <summary>
        /// The display name must be non-null and 1 to 100 characters long, a tighter limit than the
        /// account's 200.
        /// </summary>
        [StringLengthValidator(1, 100, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_OnlineServiceItem_ServiceName_StringLength")]
        [NotNullValidator]
        public string ServiceName
		{
			set{ this._serviceName = value; }
			get{return this._serviceName; }
		}
    }
}
