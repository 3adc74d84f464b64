/*
 * Turns business events into filled-in emails and hands them to the mail queue. Order events go
 * through SendOrderMessage, then GetTemplate, then GenericOrderMessages, which fills subject and
 * body and builds the message, then Send, which queues it. Coupon and restock notices fill their
 * own templates and queue directly through Emails.EnqueuEmail. Each set of placeholders has its
 * own Format method doing plain string replacement, and no state is kept between calls.
 */
namespace Lanvoza.Messages
{
    using System;
    using System.Globalization;
    using System.Net.Mail;
    using Lanvoza.SystemServices;

    /// <summary>
    /// 给会员发送业务通知（订单付款、关闭、完成、退款，优惠券）。通知的内容来自同名的消息模板，
    /// 模板中的 $SiteName$、$Username$、$OrderId$ 等占位符被替换为实际的值；没有模板或会员没有邮箱时不发送。
    /// </summary>
    public static class Messenger
    {
        public static void OrderPayment(User user, string orderId, decimal total)
        {
            // An empty close reason is passed, so a $CloseReason$ placeholder in this template is
            // simply removed.
            SendOrderMessage("OrderPayment", user, orderId, total, string.Empty);
        }

        public static void OrderClosed(User user, string orderId, string reason)
        {
            // Passes 0M as the amount, so $Total$ and $RefundMoney$ in this template both become
            // "0.00".
            SendOrderMessage("OrderClosed", user, orderId, 0M, reason);
        }

        public static void OrderAutoComplete(User user, string orderId)
        {
            SendOrderMessage("OrderAutoComplete", user, orderId, 0M, string.Empty);
        }

        public static void OrderRefund(User user, string orderId, decimal amount)
        {
            // The refund amount travels as total, so for 30M both $Total$ and $RefundMoney$ read
            // "30.00".
            SendOrderMessage("OrderRefund", user, orderId, amount, string.Empty);
        }

        /// <summary>
        /// 发送优惠券：有说明时以说明为正文、优惠券名称为标题，否则用 "SendCoupon" 模板
        /// </summary>
        public static void UserSendCoupon(string email, string description, string couponName, string claimCode, decimal amount, decimal discountValue, DateTime closingTime, int enabledTimes, SiteSettings settings)
        {
            // Without an address or settings, nothing is built or queued.
            if (string.IsNullOrEmpty(email) || settings == null)
            {
                return;
            }
            MessageTemplate template;
            // A coupon description replaces the stored template entirely: the coupon name becomes
            // the subject and the description the body. Both still go through FormatCoupon, so
            // they can use the same placeholders.
            if (!string.IsNullOrEmpty(description))
            {
                template = new MessageTemplate();
                template.MessageType = "SendCoupon";
                template.EmailSubject = couponName;
                template.EmailBody = description;
            }
            else
            {
                // With no description and no stored SendCoupon template, the method returns
                // without sending.
                template = MessageTemplateHelper.GetTemplate("SendCoupon");
                if (template == null)
                {
                    return;
                }
            }
            // Both texts are formatted in place on the template; an empty subject or an empty body
            // each comes back as the coupon name.
            template.EmailSubject = FormatCoupon(template.EmailSubject, settings, couponName, claimCode, amount, discountValue, closingTime, enabledTimes);
            template.EmailBody = FormatCoupon(template.EmailBody, settings, couponName, claimCode, amount, discountValue, closingTime, enabledTimes);
            // GetEmailTemplate takes From from the current site's admin address, while the queue
            // check below uses the settings passed in.
            MailMessage message = MessageTemplateHelper.GetEmailTemplate(template, email);
            Emails.EnqueuEmail(message, settings);
        }

        /// <summary>
        /// 通知登记了到货通知的会员商品已到货：用 "ProductNotify" 模板，$ProductName$、$Description$、
        /// $ProductUrl$ 替换为商品名称、简介和商品页地址；没有模板或没有邮箱时不发送
        /// </summary>
        public static void ProductNotifyMessages(string email, string cellPhone, int userId, string productName, string shortDescription, string productUrl)
        {
            // No address means no template lookup and no send.
            if (string.IsNullOrEmpty(email))
            {
                return;
            }
            MessageTemplate template = MessageTemplateHelper.GetTemplate("ProductNotify");
            // SendEmail requires a body, so a template with only a subject is skipped here.
            if (template == null || !template.SendEmail)
            {
                return;
            }
            SiteSettings settings = HiContext.Current.SiteSettings;
            // Only the type, subject and body are carried into the new template; Name is left
            // null.
            MessageTemplate filled = new MessageTemplate();
            filled.MessageType = template.MessageType;
            filled.EmailSubject = FormatProductNotify(template.EmailSubject, settings, productName, shortDescription, productUrl);
            filled.EmailBody = FormatProductNotify(template.EmailBody, settings, productName, shortDescription, productUrl);
            MailMessage message = MessageTemplateHelper.GetEmailTemplate(filled, email);
            Emails.EnqueuEmail(message, settings);
        }

        private static string FormatProductNotify(string text, SiteSettings settings, string productName, string shortDescription, string productUrl)
        {
            // Null or empty text is returned as it is, before settings is touched.
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            // Replacement is ordinal and case-sensitive, so "$productname$" stays in the text; a
            // null value removes its placeholder.
            return text.Replace("$SiteName$", settings.SiteName)
                .Replace("$ProductName$", productName)
                .Replace("$Description$", shortDescription)
                .Replace("$ProductUrl$", productUrl);
        }

        /// <summary>
        /// 按订单信息填写模板，得到邮件、短信内容、标题和接收短信的手机号
        /// </summary>
        public static void GenericOrderMessages(SiteSettings settings, string username, string userEmail, string orderId, decimal total, string memo, string shippingType, string shippingTo, string shippingAddress, string shippingZip, string shippingPhone, string shippingCell, string shippingEmail, string shippingBillno, decimal refundMoney, string closeReason, MessageTemplate template, out MailMessage email, out string cellPhone, out string messageContent, out string subject)
        {
            email = null;
            // cellPhone is set before the null check, so even the early return hands back the
            // shipping cell number.
            cellPhone = shippingCell;
            messageContent = null;
            subject = null;
            if (template == null || settings == null)
            {
                return;
            }
            // Subject and content are filled whether or not an email is built, so callers get the
            // text even when there is no address.
            subject = FormatOrder(template.EmailSubject, settings, username, orderId, total, memo, shippingType, shippingTo, shippingAddress, shippingZip, shippingPhone, shippingCell, shippingEmail, shippingBillno, refundMoney, closeReason);
            messageContent = FormatOrder(template.EmailBody, settings, username, orderId, total, memo, shippingType, shippingTo, shippingAddress, shippingZip, shippingPhone, shippingCell, shippingEmail, shippingBillno, refundMoney, closeReason);
            // The email exists only when the template has a body and the user has an address;
            // otherwise it stays null and Send will do nothing.
            if (template.SendEmail && !string.IsNullOrEmpty(userEmail))
            {
                MessageTemplate filled = new MessageTemplate();
                filled.MessageType = template.MessageType;
                filled.EmailSubject = subject;
                filled.EmailBody = messageContent;
                email = MessageTemplateHelper.GetEmailTemplate(filled, userEmail);
            }
        }

        /// <summary>
        /// 发送已生成的通知：邮件放入发送队列。短信和站内信在这里没有发送通道，不发送。
        /// </summary>
        public static void Send(MessageTemplate template, SiteSettings settings, User user, bool sendFirst, MailMessage email, string messageContent, string subject, string cellPhone)
        {
            // Only the email is used; returning on a null email covers templates without a body
            // and users without an address.
            if (template == null || settings == null || email == null)
            {
                return;
            }
            Emails.EnqueuEmail(email, settings);
        }

        private static void SendOrderMessage(string messageType, User user, string orderId, decimal total, string closeReason)
        {
            // Checked before the template lookup, so a user without an email causes no template
            // read.
            if (user == null || string.IsNullOrEmpty(user.Email))
            {
                return;
            }
            MessageTemplate template = MessageTemplateHelper.GetTemplate(messageType);
            if (template == null)
            {
                return;
            }
            SiteSettings settings = HiContext.Current.SiteSettings;
            MailMessage email;
            string cellPhone;
            string messageContent;
            string subject;
            // Memo, shipping fields and bill number are passed as empty strings, so those
            // placeholders are removed. Total is passed a second time as refundMoney, and the
            // user's cell phone goes in as shippingCell.
            GenericOrderMessages(settings, user.Username, user.Email, orderId, total, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, user.CellPhone, string.Empty, string.Empty, total, closeReason, template, out email, out cellPhone, out messageContent, out subject);
            // Must follow GenericOrderMessages, since that call is what sets email.
            Send(template, settings, user, false, email, messageContent, subject, cellPhone);
        }

        private static string FormatOrder(string text, SiteSettings settings, string username, string orderId, decimal total, string memo, string shippingType, string shippingTo, string shippingAddress, string shippingZip, string shippingPhone, string shippingCell, string shippingEmail, string shippingBillno, decimal refundMoney, string closeReason)
        {
            // Null or empty text is returned untouched, so a template with no subject gives a null
            // subject.
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            return text.Replace("$SiteName$", settings.SiteName)
                .Replace("$Username$", username)
                .Replace("$OrderId$", orderId)
                .Replace("$Total$", total.ToString("F", CultureInfo.InvariantCulture))
                .Replace("$Memo$", memo)
                .Replace("$Shipping_Type$", shippingType)
                .Replace("$Shipping_Name$", shippingTo)
                .Replace("$Shipping_Addr$", shippingAddress)
                .Replace("$Shipping_Zip$", shippingZip)
                .Replace("$Shipping_Phone$", shippingPhone)
                .Replace("$Shipping_Cell$", shippingCell)
                .Replace("$Shipping_Email$", shippingEmail)
                .Replace("$Shipping_Billno$", shippingBillno)
                .Replace("$RefundMoney$", refundMoney.ToString("F", CultureInfo.InvariantCulture))
                .Replace("$CloseReason$", closeReason);
        }

        private static string FormatCoupon(string text, SiteSettings settings, string couponName, string claimCode, decimal amount, decimal discountValue, DateTime closingTime, int enabledTimes)
        {
            // Unlike FormatOrder, empty text is replaced by the coupon name; this is how an empty
            // subject or body still gets content.
            if (string.IsNullOrEmpty(text))
            {
                return couponName;
            }
            return text.Replace("$SiteName$", settings.SiteName)
                .Replace("$CouponName$", couponName)
                .Replace("$CouponCode$", claimCode)
                .Replace("$Amount$", amount.ToString(CultureInfo.InvariantCulture))
                .Replace("$Discount$", discountValue.ToString(CultureInfo.InvariantCulture))
                .Replace("$CouponTime$", closingTime.ToLongDateString() + closingTime.ToLongTimeString())
                .Replace("$Times$", enabledTimes.ToString(CultureInfo.InvariantCulture));
        }
    }
}
