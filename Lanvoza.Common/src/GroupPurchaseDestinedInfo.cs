/*
 * Records one user's group-purchase reservation of a product: who made it, which product with its
 * name and thumbnail, how many, at what price and when, plus a remark, a verification code and a
 * status. Values arrive either all at once through the ten-argument constructor or one by one
 * through the setters after the empty constructor. Only Remark carries validation attributes; the
 * other properties accept any value.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Lanvoza.Common
{
    [Serializable]
    public class GroupPurchaseDestinedInfo
    {
        private int userId;
        private int productId;
        private string productName;
        private string thumbnailsUrl;
        private int quantity;
        private decimal price;
        private DateTime groupTime;
        private string remark;
        private string verifyCode;
        private GroupPurchaseStatus status;

        #region 构造函数
        /// <summary>
        /// Leaves every field at its default. Ids and quantity are 0, price is 0, GroupTime is
        /// DateTime.MinValue, strings are null and Status is at the enum's zero value.
        /// </summary>
        public GroupPurchaseDestinedInfo()
        { }
        public GroupPurchaseDestinedInfo(int userId, int productId, string productName, string thumbnailsUrl, int quantity, decimal price, DateTime groupTime, string remark, string verifyCode, GroupPurchaseStatus status)
        {
            this.userId = userId;
            this.productId = productId;
            this.productName = productName;
            this.thumbnailsUrl = thumbnailsUrl;
            this.quantity = quantity;
            this.price = price;
            this.groupTime = groupTime;
            this.remark = remark;
            this.verifyCode = verifyCode;
            this.status = status;
        }
        #endregion

        public int UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        public int ProductId
        {
            get { return productId; }
            set { productId = value; }
        }

        public string ProductName
        {
            get { return productName; }
            set { productName = value; }
        }

        public string ThumbnailsUrl
        {
            get { return thumbnailsUrl; }
            set { thumbnailsUrl = value; }
        }

        /// <summary>
        /// 团购数量
        /// </summary>
        public int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        /// <summary>
        /// 团购时价格
        /// </summary>
        public decimal Price
        {
            get { return price; }
            set { price = value; }
        }
        /// <summary>
        /// 团购时间
        /// </summary> 
        public DateTime GroupTime
        {
            get { return groupTime; }
            set { groupTime = value; }
        }

        /// <summary>
        /// The remark is optional. IgnoreNulls lets null through, and the Or composition accepts an
        /// empty string or 1 to 2000 characters. A 2001-character remark fails with the
        /// IDS_Validation_GroupPurchase_Remark_StringLength message.
        /// </summary>
        [StringLengthValidator(1, 2000)]
        [ValidatorComposition(CompositionType.Or, MessageTemplateResourceName = "IDS_Validation_GroupPurchase_Remark_StringLength", MessageTemplateResourceType = typeof(Resources))]
        [StringLengthValidator(0)]
        [IgnoreNulls]
        public string Remark
        {
            get { return remark; }
            set { remark = value; }
        }

        /// <summary>
        /// The property only stores the code; nothing in this type generates or compares it.
        /// </summary>
        public string VerifyCode
        {
            get { return verifyCode; }
            set { verifyCode = value; }
        }

        public GroupPurchaseStatus Status
        {
            get { return status; }
            set { status = value; }
        }
    }
}
