/*
 * Builds ready-to-send mail messages for coupon, product-notification, order-payment and
 * shipped-order events. Each builder loads a named template through Emails.GetEmailTemplet and
 * runs its text through a matching formatter that replaces $Token$ placeholders with values from
 * the coupon, product or order and from HiContext.Current. It then sets the sender to the site's
 * admin address and has EmailTemplateProvider, an alias for EmailQueueProvider, fill in the
 * recipient headers. Builders return null when no template is found, so callers must check the
 * result before sending. The formatters read HiContext.Current, so a current context must exist
 * when they run.
 */
namespace Lanvoza.Common
{
    using Lanvoza.SystemServices;
    using Lanvoza.Messages;
    using EmailTemplateProvider = Lanvoza.SystemServices.EmailQueueProvider;
    using System;
    using System.Globalization;
    using System.Net.Mail;
    using System.Runtime.CompilerServices;

    public class BizEmails
    {
        /// <summary>
        /// Returns null for a null recipient; an empty recipient string is not caught here. A
        /// non-empty couponDescription replaces the template: it becomes the formatted body, and
        /// the subject is the coupon name with no placeholder substitution.
        /// </summary>
        public static MailMessage Coupon(string emailType, string couponEmailTo, string couponDescription, CouponInfo coupon, string couponCode)
        {
            EmailTemplate mailMessageToSend = null;
            if (couponEmailTo == null)
            {
                return null;
            }
            if (!string.IsNullOrEmpty(couponDescription))
            {
                mailMessageToSend = new EmailTemplate();
                mailMessageToSend.Body = couponDescription;
                mailMessageToSend.Subject = coupon.Name;
                mailMessageToSend.Body = CouponEmailFormatter(mailMessageToSend.Body, coupon, couponCode);
            }
            else
            {
                mailMessageToSend = Emails.GetEmailTemplet(emailType);
                if (mailMessageToSend == null)
                {
                    return null;
                }
                mailMessageToSend.Subject = CouponEmailFormatter(mailMessageToSend.Subject, coupon, couponCode);
                mailMessageToSend.Body = CouponEmailFormatter(mailMessageToSend.Body, coupon, couponCode);
            }
            mailMessageToSend.From = new MailAddress(HiContext.Current.SiteSettings.AdminEmailAddress);
            EmailTemplateProvider.PopulateHeaders(mailMessageToSend, couponEmailTo, null, null, true);
            return mailMessageToSend;
        }

        /// <summary>
        /// Replaces tokens one after another with ordinal, case-sensitive String.Replace, so a
        /// value inserted early that itself contains a later token is replaced as well. Empty or
        /// null input yields the coupon name, so a blank template subject still produces a subject.
        /// A null couponCode removes $CouponCode$ rather than failing.
        /// </summary>
        public static string CouponEmailFormatter(string stringToFormatter, CouponInfo coupon, string couponCode)
        {
            if (string.IsNullOrEmpty(stringToFormatter))
            {
                return coupon.Name;
            }
            stringToFormatter = stringToFormatter.Replace("$SiteName$", HiContext.Current.SiteSettings.SiteName);
            stringToFormatter = stringToFormatter.Replace("$CouponName$", coupon.Name);
            stringToFormatter = stringToFormatter.Replace("$CouponCode$", couponCode);
            // Amount and discount use the current culture's default formatting, unlike the
            // invariant "N2" used by the order formatters.
            stringToFormatter = stringToFormatter.Replace("$Amount$", coupon.Amount.ToString());
            stringToFormatter = stringToFormatter.Replace("$Discount$", coupon.DiscountValue.ToString());
            // The closing time is converted through the current user's GetTimezone. The long date
            // string and the long time string are joined with no separator.
            stringToFormatter = stringToFormatter.Replace("$CouponTime$", HiContext.Current.User.GetTimezone(coupon.ClosingTime).ToLongDateString() + HiContext.Current.User.GetTimezone(coupon.ClosingTime).ToLongTimeString());
            return stringToFormatter.Replace("$Times$", coupon.EnabledTimes.ToString());
        }

        /// <summary>
        /// The subject is always the raw product name, and only the body is formatted. emailTo goes
        /// to PopulateHeaders without a null check.
        /// </summary>
        public static MailMessage ProductNotify(string emailType, string emailTo, ProductInfo product)
        {
            EmailTemplate mailMessageToSend = Emails.GetEmailTemplet(emailType);
            if (mailMessageToSend == null)
            {
                return null;
            }
            mailMessageToSend.Subject = product.ProductName;
            mailMessageToSend.Body = ProductNotifyEmailFormatter(mailMessageToSend.Body, product);
            mailMessageToSend.From = new MailAddress(HiContext.Current.SiteSettings.AdminEmailAddress);
            EmailTemplateProvider.PopulateHeaders(mailMessageToSend, emailTo, null, null, true);
            return mailMessageToSend;
        }

        /// <summary>
        /// A blank template yields the product's short description. The link defaults to the
        /// productDetails route, and the switch changes it only for group purchase, package sales
        /// and panic buying, so any other auction type keeps the default.
        /// </summary>
        public static string ProductNotifyEmailFormatter(string stringToFoormatter, ProductInfo product)
        {
            if (string.IsNullOrEmpty(stringToFoormatter))
            {
                return product.ShortDescription;
            }
            string url = Globals.GetSiteUrls().UrlData.FormatUrl("productDetails", new object[] { product.ProductId });
            switch (product.AuctionType)
            {
                case AuctionType.Common:
                    url = Globals.GetSiteUrls().UrlData.FormatUrl("productDetails", new object[] { product.ProductId });
                    break;

                case AuctionType.GroupPurchase:
                    url = Globals.GetSiteUrls().UrlData.FormatUrl("groupPurchaseDetails", new object[] { product.ProductId });
                    break;

                case AuctionType.PackageSales:
                    url = Globals.GetSiteUrls().UrlData.FormatUrl("PackageSalesDetails", new object[] { product.ProductId });
                    break;

                case AuctionType.PanicBuying:
                    url = Globals.GetSiteUrls().UrlData.FormatUrl("panicBuyingDetails", new object[] { product.ProductId });
                    break;
            }
            stringToFoormatter = stringToFoormatter.Replace("$ProductName$", product.ProductName);
            stringToFoormatter = stringToFoormatter.Replace("$ProductId$", product.ProductId.ToString());
            // The host part comes from the current request's URL, so the link points at whichever
            // host served the request that triggered the mail.
            stringToFoormatter = stringToFoormatter.Replace("$ProductUrl$", Globals.HostPath(HiContext.Current.Context.Request.Url) + url);
            stringToFoormatter = stringToFoormatter.Replace("$Description$", product.ShortDescription);
            return stringToFoormatter.Replace("$SiteName$", HiContext.Current.SiteSettings.SiteName);
        }

        /// <summary>
        /// Recipient headers are set only when the order has an email address. Without one, the
        /// message is still returned with its subject, body and sender, but no recipient is added
        /// here.
        /// </summary>
        public static MailMessage OrderPay(string emailType, OrderInfo order)
        {
            EmailTemplate mailMessageToSend = Emails.GetEmailTemplet(emailType);
            if (mailMessageToSend == null)
            {
                return null;
            }
            mailMessageToSend.Subject = OrderPayEmailFormatter(mailMessageToSend.Subject, order);
            mailMessageToSend.Body = OrderPayEmailFormatter(mailMessageToSend.Body, order);
            mailMessageToSend.From = new MailAddress(HiContext.Current.SiteSettings.AdminEmailAddress);
            if (!string.IsNullOrEmpty(order.EmailAddress))
            {
                EmailTemplateProvider.PopulateHeaders(mailMessageToSend, order.EmailAddress, null, null, true);
            }
            return mailMessageToSend;
        }

        /// <summary>
        /// A blank template yields the order id. $Amount$ is the order total in invariant "N2"
        /// form, so 1234.5 becomes "1,234.50".
        /// </summary>
        public static string OrderPayEmailFormatter(string stringToFoormatter, OrderInfo order)
        {
            if (string.IsNullOrEmpty(stringToFoormatter))
            {
                return order.OrderId;
            }
            stringToFoormatter = stringToFoormatter.Replace("$SiteName$", HiContext.Current.SiteSettings.SiteName);
            stringToFoormatter = stringToFoormatter.Replace("$UserName$", order.Username);
            stringToFoormatter = stringToFoormatter.Replace("$OrderId$", order.OrderId);
            stringToFoormatter = stringToFoormatter.Replace("$Amount$", order.GetTotal().ToString("N2", CultureInfo.InvariantCulture));
            // $Date$ is the server's date at the moment the mail is built, not a date stored on
            // the order.
            return stringToFoormatter.Replace("$Date$", DateTime.Now.ToLongDateString());
        }

        /// <summary>
        /// Follows the same steps as OrderPay, using the shipping formatter and adding a recipient
        /// only when the order has an email address.
        /// </summary>
        public static MailMessage OrderSendGoods(string emailType, OrderInfo order)
        {
            EmailTemplate mailMessageToSend = Emails.GetEmailTemplet(emailType);
            if (mailMessageToSend == null)
            {
                return null;
            }
            mailMessageToSend.Subject = OrdeSendGoodsEmailFormatter(mailMessageToSend.Subject, order);
            mailMessageToSend.Body = OrdeSendGoodsEmailFormatter(mailMessageToSend.Body, order);
            mailMessageToSend.From = new MailAddress(HiContext.Current.SiteSettings.AdminEmailAddress);
            if (!string.IsNullOrEmpty(order.EmailAddress))
            {
                EmailTemplateProvider.PopulateHeaders(mailMessageToSend, order.EmailAddress, null, null, true);
            }
            return mailMessageToSend;
        }

        /// <summary>
        /// Adds $ShipOrderNumber$ to the tokens used by OrderPayEmailFormatter. The other
        /// replacements, the blank-input fallback to the order id and the "N2" amount are the same.
        /// </summary>
        public static string OrdeSendGoodsEmailFormatter(string stringToFoormatter, OrderInfo order)
        {
            if (string.IsNullOrEmpty(stringToFoormatter))
            {
                return order.OrderId;
            }
            stringToFoormatter = stringToFoormatter.Replace("$SiteName$", HiContext.Current.SiteSettings.SiteName);
            stringToFoormatter = stringToFoormatter.Replace("$ShipOrderNumber$", order.ShipOrderNumber);
            stringToFoormatter = stringToFoormatter.Replace("$UserName$", order.Username);
            stringToFoormatter = stringToFoormatter.Replace("$OrderId$", order.OrderId);
            stringToFoormatter = stringToFoormatter.Replace("$Amount$", order.GetTotal().ToString("N2", CultureInfo.InvariantCulture));
            return stringToFoormatter.Replace("$Date$", DateTime.Now.ToLongDateString());
        }
    }
}
