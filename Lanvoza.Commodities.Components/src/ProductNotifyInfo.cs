/*
 * Records one registration for a product arrival notice: the product, the email and mobile
 * contacts, the registering user and the site address at registration time. Every property is a
 * plain get/set pair with no validation, so Email and CellPhone may both be null or empty.
 */
using System;
using System.Collections.Generic;

namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 商品到货通知登记
    /// </summary>
    public class ProductNotifyInfo
    {
        private int productId;
        /// <summary>
        /// 商品编号
        /// </summary>
        public int ProductId
        {
            get { return this.productId; }
            set { this.productId = value; }
        }

        private string email;
        /// <summary>
        /// 通知邮箱
        /// </summary>
        public string Email
        {
            get { return this.email; }
            set { this.email = value; }
        }

        private string cellPhone;
        /// <summary>
        /// 通知手机
        /// </summary>
        public string CellPhone
        {
            get { return this.cellPhone; }
            set { this.cellPhone = value; }
        }

        /// <summary>
        /// A plain int that reads as 0 when never set; the class cannot tell a missing user apart
        /// from a user with id 0.
        /// </summary>
        private int userId;
        /// <summary>
        /// 登记的用户编号
        /// </summary>
        public int UserId
        {
            get { return this.userId; }
            set { this.userId = value; }
        }

        private string siteUrl;
        /// <summary>
        /// 登记时的站点地址
        /// </summary>
        public string SiteUrl
        {
            get { return this.siteUrl; }
            set { this.siteUrl = value; }
        }
    }
}
