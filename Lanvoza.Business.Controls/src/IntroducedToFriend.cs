/*
 * Lets a visitor email a friend about a product. AttachChildControls finds the form controls in
 * the skin, sets the page title and wires the OK button. On the first request it fills the product
 * name and link from the productID query value, prefills the sender's name and email for a
 * signed-in user, and records the current page address. btnOK_Click then builds a mail from these
 * fields and puts it on the site's email queue.
 */
using Lanvoza.Messages;
using System;
using System.Net.Mail;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.Web.Validator;
using Lanvoza.SystemServices;


namespace Lanvoza.Business.Controls
{
	/// <summary>
	/// Introduce a product by email to a friend.
    /// 产品推荐给好友
	/// </summary>
	[ParseChildren( true )]
    public class IntroducedToFriend : TemplatedWebControl
    {
        /// <summary>
        /// Its ProductName is read again when the email body is built.
        /// </summary>
        private Common_Link_ProductDetails hlinkProductName;
        private Common_ViewProduct_Name litProductName;
        private Common_IntroducedToFriend_ProductUrl litCurrntUrl;
        private Common_IntroducedToFriend_FriendEmail txtFriendEmail;
        private Common_IntroducedToFriend_FriendName txtFriendName;
        private Common_IntroducedToFriend_UserName txtUserName;
        private Common_IntroducedToFriend_UserEmail txtUserEmail;
        private Common_IntroducedToFriend_Message txtMessage;
        /// <summary>
        /// Used without a null check, so a skin without the OK button fails when the handler is
        /// attached.
        /// </summary>
        private IButton btnOK;

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Skin-IntroducedToFriend.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.hlinkProductName = (Common_Link_ProductDetails)this.FindControl("hlink_Common_Link_ProductDetails");
            this.litProductName = (Common_ViewProduct_Name)this.FindControl("lit_Common_ViewProduct_Name");
            this.litCurrntUrl = (Common_IntroducedToFriend_ProductUrl)this.FindControl("lit_Common_IntroducedToFriend_ProductUrl");
            this.txtFriendEmail = (Common_IntroducedToFriend_FriendEmail)this.FindControl("txt_Common_IntroducedToFriend_FriendEmail");
            this.txtFriendName = (Common_IntroducedToFriend_FriendName)this.FindControl("txt_Common_IntroducedToFriend_FriendName");
            this.txtUserEmail = (Common_IntroducedToFriend_UserEmail)this.FindControl("txt_Common_IntroducedToFriend_UserEmail");
            this.txtUserName = (Common_IntroducedToFriend_UserName)this.FindControl("txt_Common_IntroducedToFriend_UserName");
            this.txtMessage = (Common_IntroducedToFriend_Message)this.FindControl("txt_Common_IntroducedToFriend_Message");
            this.btnOK = ButtonManager.Create(this.FindControl("btn_Common_IntroducedToFriend_OKButton"));
            // The title is set on every request, postbacks included.
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("IntroducedToFriend", "IDS_PageTitle") , HiContext.Current.Context);
            this.btnOK.Click += new EventHandler(btnOK_Click);
            if (!Page.IsPostBack)
            {
                if (Page.Request.QueryString["productID"] != null)
                {
                    // A non-numeric productID becomes 0 through SafeInt. The product name is
                    // copied to both the link and the plain name literal.
                    int productID = Globals.SafeInt(Page.Request.QueryString["productID"], 0);
                    Lanvoza.Common.ProductBrowseInfo productDetails = Lanvoza.Common.ProductCatalog.GetProductDetails(productID);
                    this.hlinkProductName.ProductName = productDetails.Product.ProductName;
                    this.hlinkProductName.ProductId = productDetails.Product.ProductId;
                    this.hlinkProductName.AuctionType = productDetails.Product.AuctionType;
                    this.litProductName.Text = productDetails.Product.ProductName;
                }
                // Only signed-in users get the sender fields prefilled; other visitors type them
                // in.
                if (HiContext.Current.User != null)
                {
                    this.txtUserEmail.Text = HiContext.Current.User.Profile.PublicEmail;
                    this.txtUserName.Text = HiContext.Current.UserName;
                }
                this.litCurrntUrl.Text = "http://" + HiContext.Current.SiteUrl + HttpContext.Current.Request.Url.PathAndQuery;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // When the site has no admin address, nothing is sent and no message is shown.
            if (!string.IsNullOrEmpty(HiContext.Current.SiteSettings.AdminEmailAddress))
            {
                MailMessage mail = new MailMessage();
                // The mail always comes from the admin address. The visitor's email, when entered,
                // becomes the Reply-To, so a reply from the friend goes to the visitor.
                if (this.txtUserEmail.Text != string.Empty)
                {
                    mail.From = new MailAddress(HiContext.Current.SiteSettings.AdminEmailAddress);
                    mail.ReplyTo = new MailAddress(this.txtUserEmail.Text);
                }
                else
                {
                    mail.From = new MailAddress(HiContext.Current.SiteSettings.AdminEmailAddress);
                }
                // The friend's address is trimmed first. MailAddress throws a FormatException if
                // the text is not a valid address.
                mail.To.Add(new MailAddress(this.txtFriendEmail.Text.Trim()));
                mail.Subject = string.Format((string)HttpContext.GetGlobalResourceObject("IntroducedToFriend", "IDS_Email_Subject") ,this.txtUserName.Text);
                // The body placeholders take, in order, the site URL, the product name, the page
                // address and the visitor's message.
                mail.Body = string.Format((string)HttpContext.GetGlobalResourceObject("IntroducedToFriend", "IDS_Email_Body") ,
                    HiContext.Current.SiteSettings.SiteUrl, this.hlinkProductName.ProductName, litCurrntUrl.Text, txtMessage.Text);
                // The mail is queued rather than sent here, and the success message follows as
                // soon as it is queued.
                Emails.EnqueuEmail(mail);
                ShowMessage((string)HttpContext.GetGlobalResourceObject("IntroducedToFriend", "IDS_EmailSend_Success"), true);
            }
        }
    }
}
