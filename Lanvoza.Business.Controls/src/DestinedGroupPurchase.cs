/*
 * Lets a signed-in user who is not a manager join the group purchase for the product named by the
 * productId query value. On the first request it reports when the product has no stock, sends
 * anonymous users and managers to login, and fills in the group price, the usable balance, the
 * quantity limit and a default quantity of 1. Changing the quantity recomputes the total in
 * lblPrice. The button handler reloads the product and runs a chain of checks before it stores the
 * order, lowers stock and redirects. Each check that fails shows a message and stops.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;

namespace Lanvoza.Business.Controls
{
	[ParseChildren(true)]
    public class DestinedGroupPurchase : UserTemplatedWebControl
    { 
        ProductBaseInfo productInfos;
        Common_ProductThumbnail imgProducts;
        FormatedMoneyLabel lblGroupPrice;
        FormatedMoneyLabel lblBanlance;
        TextBox txtQuantity;
        Literal litQuantityLimit;
        FormatedMoneyLabel lblPrice;
        Literal litPassWord;
		DefaultButtonTextBox txtPassWord;
		DefaultButtonTextBox txtRemark;
		IButton btnDestined;

        int productId;

        /// <summary>
        /// When no SkinName is set, the default user skin is loaded.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "User/Skin-DestinedGroupPurchase.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            //绑定
            productId = Globals.SafeInt(Page.Request.QueryString["productId"], 0);

            this.lblGroupPrice = (FormatedMoneyLabel)this.FindControl("lblGroupPrice");
            this.lblBanlance = (FormatedMoneyLabel)this.FindControl("lblBanlance");
            this.txtQuantity = (TextBox)this.FindControl("txtQuantity");
            this.litQuantityLimit = (Literal)this.FindControl("litQuantityLimit");
            this.lblPrice = (FormatedMoneyLabel)this.FindControl("lblPrice");
			this.litPassWord = (Literal)this.FindControl("litPassWord");
			this.txtPassWord = (DefaultButtonTextBox)this.FindControl("txtPassWord");
			this.txtRemark = (DefaultButtonTextBox)this.FindControl("txtRemark");
			this.btnDestined = ButtonManager.Create(this.FindControl("btnDestined"));
			this.productInfos = (ProductBaseInfo)this.FindControl("productInfos");
			this.imgProducts = (Common_ProductThumbnail)this.FindControl("imgProducts");

			PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("DestinedGroupPurchase", "IDS_PageTitle"), Lanvoza.SystemServices.HiContext.Current.Context);

			// These handlers are attached on every request, so TextChanged and Click are raised on
			// postback.
			this.txtQuantity.TextChanged += new EventHandler(this.txtQuantity_TextChanged);
			this.btnDestined.Click += new EventHandler(this.btnDestined_Click);

            if (!Page.IsPostBack)
            {

                //判断库存
                ProductBrowseItem model = BrowseWizard.GetProductDetails(this.productId);
                // When stock is zero or less, the button is hidden, but the login check and the
                // binding below still run.
                if (model.Stock <= 0)
                {
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("DestinedGroupPurchase", "IDS_ErrorMessage_Stock_No"), false);
					this.btnDestined.Visible = false;
                }
                else
                {
					this.btnDestined.Visible = true;
                }


                // The login URL carries the current RawUrl so the user can come back; passing true
                // ends the response.
                if (HiContext.Current.User.IsAnonymous || HiContext.Current.User.IsManager)
                {
                    Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("login", new object[] { Page.Request.RawUrl }), true);
                    return;
                }
                
                GetGroupPurchaseDetails();

                
            }
        }
	
        //参团
        private void btnDestined_Click(object sender, EventArgs e)
        {
            User user = HiContext.Current.User;

            // The product is read again, so stock and limits come from current data rather than
            // from what the page showed.
            ProductBrowseItem model = BrowseWizard.GetProductDetails(this.productId);
            if (model == null)
            {
                throw new ResourceNotFoundException();
            }

            //判断库存
            if (model.Stock <= 0)
            {
                return;
            }


            GroupPurchaseRecordsInfo record = UserControlPanel.GetGroupPurchaseRecord(this.productId, user.UserId);
            // A record with a positive quantity means this user already joined this product's
            // group purchase, so a second join is refused.
            if (record.Quantity > 0)
            {
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("DestinedGroupPurchase", "IDS_ErrorMessage_Destined_Exists"), false);
                return;
            }

            // A null QuantityLimit means no limit. For example, with a limit of 5, an input of "7"
            // shows the quantity error with 5 inserted.
            if (model.QuantityLimit != null
                && Globals.SafeInt(Globals.HtmlEncode(this.txtQuantity.Text.Trim()), 0) > model.QuantityLimit)
            {
                this.ShowMessage(string.Format((string)HttpContext.GetGlobalResourceObject("DestinedGroupPurchase", "IDS_ErrorMessage_QuantityError"), model.QuantityLimit), false);
                return;
            }

            GroupPurchaseDestinedInfo groupPurchaseDestined = new GroupPurchaseDestinedInfo();
            groupPurchaseDestined.ProductName = model.ProductName;
            groupPurchaseDestined.ThumbnailsUrl = model.ThumbnailsUrl;

            // Empty or non-numeric input parses to 0 and is rejected.
            int destinedQuantity = Globals.SafeInt(this.txtQuantity.Text, 0);
            if (destinedQuantity == 0)
            {
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("DestinedGroupPurchase", "IDS_ErrorMessage_NoStock"), false);
                return;
            }
            groupPurchaseDestined.Quantity = destinedQuantity;

            groupPurchaseDestined.ProductId = this.productId;
            groupPurchaseDestined.UserId = user.UserId;

			// lblPrice holds the total set by txtQuantity_TextChanged (or the unit price from
			// first load), and lblBanlance holds the usable balance. The order is refused when the
			// total exceeds the balance.
			if ((decimal)this.lblPrice.Money > (decimal)this.lblBanlance.Money)
			{
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("DestinedGroupPurchase", "IDS_ErrorMessage_Destined_No"), false);
                return;
            }
            groupPurchaseDestined.Price = (decimal)this.lblPrice.Money;

            groupPurchaseDestined.GroupTime = System.DateTime.UtcNow;
            groupPurchaseDestined.Remark = Globals.HtmlEncode(this.txtRemark.Text.Trim());
            // The price is formatted with the invariant culture, so the same price yields the same
            // hash whatever the request culture.
            groupPurchaseDestined.VerifyCode = Lanvoza.SystemServices.Cryptographer.CreateHash(groupPurchaseDestined.Price.ToString(System.Globalization.CultureInfo.InvariantCulture));

			// When quantity already bought plus this order reaches MinQuantity, the order is
			// marked Success. For example, with a minimum of 10 and 7 already bought, 3 gives
			// Success and 2 gives UnderWay. A null PurchaseQuantity makes .Value throw.
			if (model.MinQuantity <= model.PurchaseQuantity.Value + groupPurchaseDestined.Quantity)
            {
				groupPurchaseDestined.Status = GroupPurchaseStatus.Success;
            }
            else
            {
				groupPurchaseDestined.Status = GroupPurchaseStatus.UnderWay;
            }

            // Each validation message is formatted and appended into a single message.
            ValidationResults results = Validation.Validate<GroupPurchaseDestinedInfo>(groupPurchaseDestined);
            string message = string.Empty;
            if (!results.IsValid)
            {
                foreach (ValidationResult result in results)
                {
                    message += Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMessage(message, false);
                return;
            }

            // The entered password is placed on the user object, which ValidTradePassword then
            // checks.
            user.TradePassword = this.txtPassWord.Text;
            if (Users.ValidTradePassword(user))
            {
                // Stock left after the order must stay above zero. For example, stock 5 with
                // quantity 5 leaves 0, so the order is refused. Unknown (null) stock is refused
                // too.
                if (model.Stock == null
                    || model.Stock - groupPurchaseDestined.Quantity <= 0)
                {
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("DestinedGroupPurchase", "IDS_Message_Destined_StockError"), false);
                    return;
                }

                if (UserControlPanel.GroupPurchaseDestined(groupPurchaseDestined))
                {
                    // Stock is lowered only after the order has been stored successfully.
                    if (model.Stock != null)
                    {
                        ProductCatalog.UpdateProductStock(model.ProductId, model.Stock - groupPurchaseDestined.Quantity);
                    }
                    Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_myGroupPurchase"));
                }
                else
                {
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("DestinedGroupPurchase", "IDS_ErrorMessage_Destined_Fail"), false);
                }
            }
            else
            {
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("DestinedGroupPurchase", "IDS_ErrorMessage_PassWord_Fail"), false);
            }
        }

        //输入数量
        private void txtQuantity_TextChanged(object sender, EventArgs e)
        {
            // Zero here stands for empty, non-numeric or zero input.
            int quantity = Globals.SafeInt(Globals.HtmlEncode(this.txtQuantity.Text.Trim()), 0);
            if (quantity == 0)
            {
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("DestinedGroupPurchase", "IDS_ErrorMessage_NoStock"), false);
                return;
            }

            ProductBrowseItem model = BrowseWizard.GetProductDetails(this.productId);
            if (model.QuantityLimit != null)
            {
                if (Globals.SafeInt(Globals.HtmlEncode(this.txtQuantity.Text.Trim()), 0) > model.QuantityLimit)
                {
                    this.ShowMessage(string.Format((string)HttpContext.GetGlobalResourceObject("DestinedGroupPurchase", "IDS_ErrorMessage_QuantityError"), model.QuantityLimit), false);
                    return;
                }
            }
            // The total is quantity times the group price, for example 3 × 12.50 = 37.50. This is
            // the amount that btnDestined_Click compares with the balance and stores.
            decimal price = (decimal)this.lblGroupPrice.Money;
            this.lblPrice.Money =  quantity * price;
        }

        //绑定
        public void GetGroupPurchaseDetails()
        {
            // The product is fetched before the productId check; an id of 0 shows a message and
            // returns before the null check.
            ProductBrowseItem model = BrowseWizard.GetProductDetails(this.productId);

            User user = HiContext.Current.User;

            // The default quantity is 1, so the initial total set below equals the unit price.
            int quantity = 1;

			
			if (this.productId == 0)
			{
				this.ShowMessage((string)HttpContext.GetGlobalResourceObject("DestinedGroupPurchase", "IDS_ErrorMessage_NoProductId"), false);
                return;
            }

            if (model == null)
            {
                throw new ResourceNotFoundException();
            }

			
			this.productInfos.ProductDetails = model;
			this.imgProducts.ImageUrl = model.InFocusImageUrl;
			this.lblGroupPrice.Money = model.Price;

            // The usable balance shown here is the figure the join handler compares the total
            // against.
            AccountSummaryInfo account = UserControlPanel.GetAccountSummary(HiContext.Current.User.UserId);
            this.lblBanlance.Money = account.UseableBalance;

			this.txtQuantity.Text = quantity.ToString();
			// A null limit shows as empty text.
			this.litQuantityLimit.Text =Globals.HtmlDecode(model.QuantityLimit.ToString());
			this.lblPrice.Money = model.Price;
        }
	}
}
