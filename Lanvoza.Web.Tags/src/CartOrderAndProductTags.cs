/*
 * Declares ASP.NET server controls that skin templates use as named tags on the shopping cart,
 * order submission, user profile and product detail pages. Most of them set a fixed ID (or
 * CommandName) in the constructor and discard any later assignment, so each TagID constant names
 * the ID the control always carries. Button-style controls supply a default caption at render time
 * only when no Text was given. The data-bound literals read one field of the current template item
 * through Page.GetDataItem during OnDataBinding, so they must sit inside a data-bound template.
 * The two templated controls load a skin .ascx in OnInit, look up named children in
 * AttachChildControls, and then bind or fill those children.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Commodities.Components;
    using Lanvoza.Comments.Components;
    using Lanvoza.Shopping.Components;
    using Lanvoza.Customers.Components;
    using Lanvoza.Promotions.Components;
    using Lanvoza.SalesManagement.Components;
    using Lanvoza.StoreManagement.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;


    /// <summary>
    /// Image link button that carries a fixed ID and a built-in default caption.
    /// </summary>
    public class Private_ShoppingCart_Check_Out : ImageLinkButton
    {      
        /// <summary>
        /// Same string as the ID set in the constructor; change both together or the constant stops
        /// matching the control.
        /// </summary>
        public const string TagID = "btn_Private_ShoppingCart_Check_Out";
        
        public Private_ShoppingCart_Check_Out()
        {
            // Assigned through base because this class's own ID setter discards every value.
            base.ID = "btn_Private_ShoppingCart_Check_Out";
        }

        /// <summary>
        /// The empty setter drops IDs from markup or code. The control keeps the constructor's ID,
        /// and two of these in one naming container would collide.
        /// </summary>
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Fills the built-in caption only when Text is null or empty, so a caption from markup
            // or code takes precedence.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = "结帐";
            }
            base.Render(writer);
        }
    }

    /// <summary>
    /// Same fixed-ID and default-caption scheme as the check-out button, with its own ID and
    /// caption.
    /// </summary>
    public class Private_ShoppingCart_ClearButton : ImageLinkButton
    {
        public const string TagID = "btn_Private_ShoppingCart_ClearButton";

        public Private_ShoppingCart_ClearButton()
        {
            base.ID = "btn_Private_ShoppingCart_ClearButton";
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = "清空购物车";
            }
            base.Render(writer);
        }
    }

    /// <summary>
    /// Same fixed-ID and default-caption scheme, used for the continue-shopping button.
    /// </summary>
    public class Private_ShoppingCart_ContinueButton : ImageLinkButton
    {
        public const string TagID = "btn_Private_ShoppingCart_ContinueButton";

        public Private_ShoppingCart_ContinueButton()
        {
            base.ID = "btn_Private_ShoppingCart_ContinueButton";
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = "继续购物";
            }
            base.Render(writer);
        }
    }

    /// <summary>
    /// Delete link for a cart row. It fixes CommandName instead of ID, so one can appear in every
    /// repeated row without an ID clash, and the row command handler tells it apart by command
    /// name.
    /// </summary>
    public class Private_ShoppingCart_Delete : System.Web.UI.WebControls.LinkButton
    {
        public const string TagID = "btn_Private_ShoppingCart_Delete";

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                // The default caption comes from the global resource file Resources, key
                // IDS_Button_Delete, and follows the request's UI culture.
                this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Delete");
            }
            base.Render(writer);
        }

        public Private_ShoppingCart_Delete()
        {
            // Set on base because the CommandName declared below ignores assignments.
            base.CommandName = "btn_Private_ShoppingCart_Delete";
        }

        /// <summary>
        /// Hides rather than overrides the base property. Assignments made through this type are
        /// dropped, but code that holds a LinkButton reference still reaches base.CommandName.
        /// </summary>
        public string CommandName
        {
            get
            {
                return base.CommandName;
            }
            set
            {
            }
        }
    }

    public class Private_ShoppingCart_OneSubtotal : System.Web.UI.WebControls.Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {
            // Page.GetDataItem returns the item of the innermost binding container, so this
            // literal only works in a template bound to ShoppingCartItemInfo objects; any other
            // item type throws InvalidCastException.
            ShoppingCartItemInfo dataItem = (ShoppingCartItemInfo)this.Page.GetDataItem();
            // Boxed into object so that null and DBNull can be tested. A value that passes the
            // test must be a boxed decimal for the unboxing cast below.
            object subTotal = dataItem.SubTotal;
            if ((subTotal != null) && (subTotal != DBNull.Value))
            {
                // Uses the same Sales.ScaleMoney then Sales.FormatMoney pair as the price and
                // order subtotal literals, so all amounts come out in one format. When the value
                // is missing, Text keeps whatever markup gave it.
                this.Text = Sales.FormatMoney(Sales.ScaleMoney((decimal)subTotal));
            }
            base.OnDataBinding(e);
        }
    }
    /// <summary>
    /// Order-line counterpart of the cart subtotal literal. It binds to LineItemInfo items and
    /// takes the amount from GetSubTotal().
    /// </summary>
    public class Private_ShoppingCart_OneSubtotalForOrder : System.Web.UI.WebControls.Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {
            LineItemInfo item = (LineItemInfo)this.Page.GetDataItem();
            object subTotal = item.GetSubTotal();
            if ((subTotal != null) && (subTotal != DBNull.Value))
            {
                this.Text = Sales.FormatMoney(Sales.ScaleMoney((decimal)subTotal));
            }
            base.OnDataBinding(e);
        }
    }


    /// <summary>
    /// Writes the bound item's SkuList value as text. DataBinder.Eval resolves the property by
    /// reflection, so any item type with a SkuList member works.
    /// </summary>
    public class Private_ShoppingCart_AttributeValues : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Private_ShoppingCart_AttributeValues ";

    

        protected override void OnDataBinding(EventArgs e)
        {
            object skuList = DataBinder.Eval(this.Page.GetDataItem(), "SkuList");
            // A null SkuList throws NullReferenceException here. A DBNull value renders as an
            // empty string because DBNull.ToString returns "".
            this.Text = skuList.ToString();
            base.OnDataBinding(e);
        }
    }


    /// <summary>
    /// Shows the points a cart row earns: the row subtotal times the site-wide point rate.
    /// </summary>
    public class Private_ShoppingCart_Point : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Private_ShoppingCart_AttributeValues ";



        protected override void OnDataBinding(EventArgs e)
        {
            object boundSubTotal = DataBinder.Eval(this.Page.GetDataItem(), "SubTotal");
            // Goes through a string and decimal.Parse under the current culture, so any numeric
            // SubTotal type is accepted. A null value throws, and a DBNull value gives an empty
            // string that decimal.Parse rejects with FormatException.
            decimal subTotal = decimal.Parse(boundSubTotal.ToString());
            decimal pointSet = Lanvoza.SystemServices.HiContext.Current.SiteSettings.ProdectPointSet;
            // N0 rounds to a whole number and inserts group separators. For example, 1234.5 × 2 =
            // 2469.0 gives "2,469" under en-US, and 10.25 × 0.5 = 5.125 gives "5".
            string points = (subTotal * pointSet).ToString("N0");
           
                this.Text = points;

            
            base.OnDataBinding(e);
        }
    }

    

    public class Private_ShoppingCart_Price : System.Web.UI.WebControls.Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {
            // The unit price is read by name through reflection. A value that is present must be a
            // boxed decimal; null or DBNull leaves the markup Text as it is.
            object price = DataBinder.Eval(this.Page.GetDataItem(), "Price");
            if ((price != null) && (price != DBNull.Value))
            {
                this.Text = Sales.FormatMoney(Sales.ScaleMoney((decimal)price));
            }
            base.OnDataBinding(e);
        }
    }

    /// <summary>
    /// Product thumbnail for a cart row. Its size is held apart from the base control and applied
    /// only when it renders.
    /// </summary>
    public class Private_ShoppingCart_ProductImage : System.Web.UI.WebControls.Image
    {
        /// <summary>
        /// These back the hiding Width and Height properties. They are plain fields, not view
        /// state, so they hold only what was set during the current request.
        /// </summary>
        private Unit width;
        private Unit height;

        /// <summary>
        /// The new keyword hides WebControl.Width. Values set through this type take effect only
        /// when Render copies them onto the base.
        /// </summary>
        public new Unit Width
        {
            get { return width; }
            set { width = value; }
        }

        public new Unit Height
        {
            get { return height; }
            set { height = value; }
        }
        protected override void OnDataBinding(EventArgs e)
        {
            object imageUrl = DataBinder.Eval(this.Page.GetDataItem(), "ImageUrl");
            // The string cast requires a string value. A null, DBNull or empty value keeps
            // whatever ImageUrl was set before binding.
            if (((imageUrl != null) && (imageUrl != DBNull.Value)) && !string.IsNullOrEmpty((string)imageUrl))
            {
                this.ImageUrl = imageUrl.ToString();
            }
            base.OnDataBinding(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
           
            // Copies the hiding sizes onto the base just before output. If they were never set
            // through this type, Unit.Empty is copied, no size is rendered, and any size set
            // through an Image reference is overwritten.
            base.Height = this.Height;
            base.Width = this.Width;
            base.Render(writer);
        }
    }

    /// <summary>
    /// Writes the bound item's Name as text. A null Name throws NullReferenceException at ToString.
    /// </summary>
    public class Private_ShoppingCart_ProName : System.Web.UI.WebControls.Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {
            object name = DataBinder.Eval(this.Page.GetDataItem(), "Name");
            this.Text = name.ToString();
            base.OnDataBinding(e);
        }
    }

    /// <summary>
    /// Same fixed-ID and default-caption scheme. Its caption comes from the ShoppingCart global
    /// resource file, key IDS_Button_FlushCart.
    /// </summary>
    public class Private_ShoppingCart_RefButton : ImageLinkButton
    {
        public const string TagID = "btn_Private_ShoppingCart_RefButton";

        public Private_ShoppingCart_RefButton()
        {
            base.ID = "btn_Private_ShoppingCart_RefButton";
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("ShoppingCart", "IDS_Button_FlushCart");
            }
            base.Render(writer);
        }
    }

    public class Private_ShoppingCart_Remark : System.Web.UI.WebControls.Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {
            object remark = DataBinder.Eval(this.Page.GetDataItem(), "Remark");
            if ((DBNull.Value != remark) && (remark != null))
            {
                // The stored remark goes through Globals.HtmlDecode and then
                // HttpUtility.HtmlEncode, so the output is HTML-encoded whatever form the stored
                // text had.
                this.Text = HttpUtility.HtmlEncode(Globals.HtmlDecode((string)remark));
            }
            base.OnDataBinding(e);
        }
    }

    public class Private_ShoppingCart_Stock : System.Web.UI.WebControls.Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {
            // A stock value that is present must be a boxed int. InvariantCulture keeps the digits
            // free of culture-specific formatting.
            object stock = DataBinder.Eval(this.Page.GetDataItem(), "Stock");
            if ((stock != null) && (stock != DBNull.Value))
            {
                this.Text = ((int)stock).ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                // With no stock figure, the literal shows the resource text
                // Utilty_ShoppingCart_StockEnough from the Resources file instead of a number.
                this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_ShoppingCart_StockEnough");
            }
            base.OnDataBinding(e);
        }
    }

    /// <summary>
    /// Quantity-update image button for cart rows. Like the delete link, it fixes CommandName
    /// rather than ID so it can repeat per row, and it adds no default caption.
    /// </summary>
    public class Private_ShoppingCart_UpdateNum : ImageLinkButton
    {
        public const string TagID = "btn_Private_ShoppingCart_UpdateNum";

        public Private_ShoppingCart_UpdateNum()
        {
            base.CommandName = "btn_Private_ShoppingCart_UpdateNum";
        }

        /// <summary>
        /// Hides base.CommandName in the same way as the delete link: assignments made through this
        /// type are ignored.
        /// </summary>
        public string CommandName
        {
            get
            {
                return base.CommandName;
            }
            set
            {
            }
        }
    }


    /// <summary>
    /// Submit button for order payment, with a fixed ID and a built-in default caption.
    /// </summary>
    public class Private_SummitOrder_OrderButton : System.Web.UI.WebControls.Button
    {
        /// <summary>
        /// The image-link and link variants below use this same ID string. IDs must be unique
        /// within a naming container, so a template can hold only one of the three.
        /// </summary>
        public const string TagID = "Btn_Private_SummitOrder_OrderButton";

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = "支付";
            }
            base.Render(writer);
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        public Private_SummitOrder_OrderButton()
        {
            base.ID = "Btn_Private_SummitOrder_OrderButton";
        }
    }
    /// <summary>
    /// Literal with a fixed ID and no logic of its own. Its text has to be assigned by the code
    /// that finds it under this ID.
    /// </summary>
    public class Private_SummitOrder_OrderId : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Private_SummitOrder_OrderId";

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        public Private_SummitOrder_OrderId()
        {
            base.ID = "lit_Private_SummitOrder_OrderId";
        }
    }

    /// <summary>
    /// Image-link variant of the order button. It sets the same ID as
    /// Private_SummitOrder_OrderButton but declares no TagID and no default caption.
    /// </summary>
    public class Private_SummitOrder_OrderImageLinkButton : ImageLinkButton
    {

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        public Private_SummitOrder_OrderImageLinkButton()
        {
            base.ID = "Btn_Private_SummitOrder_OrderButton";
        }
    }
    /// <summary>
    /// Link variant of the order button. It uses the same ID and the same default caption as the
    /// Button version.
    /// </summary>
    public class Private_SummitOrder_OrderLinkButton : System.Web.UI.WebControls.LinkButton
    {
        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = "支付";
            }
            base.Render(writer);
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        public Private_SummitOrder_OrderLinkButton()
        {
            base.ID = "Btn_Private_SummitOrder_OrderButton";
        }
    }

    /// <summary>
    /// Fixed-ID literal for the payment mode; its text is set by whoever finds it under this ID.
    /// </summary>
    public class Private_SummitOrder_OrderPayMode : System.Web.UI.WebControls.Literal
    {

        public const string TagID = "lit_Private_SummitOrder_OrderPayMode";

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        public Private_SummitOrder_OrderPayMode()
        {
            base.ID = "lit_Private_SummitOrder_OrderPayMode";
        }
    }

    /// <summary>
    /// Fixed-ID money label for the order total. Formatting comes from FormatedMoneyLabel.
    /// </summary>
    public class Private_SummitOrder_OrderPrice : FormatedMoneyLabel
    {
        
        public const string TagID = "lit_Private_SummitOrder_OrderPrice";

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        public Private_SummitOrder_OrderPrice()
        {
            base.ID = "lit_Private_SummitOrder_OrderPrice";
        }
    }

    /// <summary>
    /// Confirm button on the profile form. The link-button variant below uses the same ID, while
    /// the image variant's ID is spelled AffirmBotton.
    /// </summary>
    public class Common_Userinfo_AffirmButton : System.Web.UI.WebControls.Button
    {
        public const string TagID = "btn_Common_Userinfo_AffirmButton";

        public Common_Userinfo_AffirmButton()
        {
            base.ID = "btn_Common_Userinfo_AffirmButton";
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                // Every profile button takes its default caption from the UserProfile resource
                // file, key IDS_Button_OK.
                this.Text = (string)HttpContext.GetGlobalResourceObject("UserProfile", "IDS_Button_OK");
            }
            base.Render(writer);
        }
    }

    /// <summary>
    /// Image-link confirm button. Its TagID and ID both read btn_Common_Userinfo_AffirmBotton,
    /// which differs from the other two confirm variants.
    /// </summary>
    public class Common_Userinfo_AffirmImageLinkButton : ImageLinkButton
    {
        public const string TagID = "btn_Common_Userinfo_AffirmBotton";

        public Common_Userinfo_AffirmImageLinkButton()
        {
            base.ID = "btn_Common_Userinfo_AffirmBotton";
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("UserProfile", "IDS_Button_OK");
            }
            base.Render(writer);
        }
    }

    /// <summary>
    /// Link confirm button that shares its ID with Common_Userinfo_AffirmButton, so only one of the
    /// two can sit in the same naming container.
    /// </summary>
    public class Common_Userinfo_AffirmLinkButton : System.Web.UI.WebControls.LinkButton
    {
        public const string TagID = "btn_Common_Userinfo_AffirmButton";

        public Common_Userinfo_AffirmLinkButton()
        {
            base.ID = "btn_Common_Userinfo_AffirmButton";
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("UserProfile", "IDS_Button_OK");
            }
            base.Render(writer);
        }
    }

    /// <summary>
    /// Birthday calendar input whose ID stays fixed, so form code always finds it under this ID.
    /// </summary>
    public class Common_Userinfo_Birthday : WebCalendar
    {
        public const string TagID = "calendar_Common_Userinfo_Birthday";

        public Common_Userinfo_Birthday()
        {
            base.ID = "calendar_Common_Userinfo_Birthday";
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }
    }

    /// <summary>
    /// Currency drop-down with a fixed ID. Its items come from SupportedCurrencyDropDownList.
    /// </summary>
    public class Common_Userinfo_Coin : SupportedCurrencyDropDownList
    {
        public const string TagID = "drop_Common_Userinfo_Coin";

        public Common_Userinfo_Coin()
        {
            base.ID = "drop_Common_Userinfo_Coin";
        }
 
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }
      
    }

    /// <summary>
    /// Date-format drop-down with a fixed ID.
    /// </summary>
    public class Common_Userinfo_DateTime : DateFormatDropDownList
    {
        public const string TagID = "drop_Common_Userinfo_DateTime";

        public Common_Userinfo_DateTime()
        {
            base.ID = "drop_Common_Userinfo_DateTime";
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }
    }

    /// <summary>
    /// E-mail text box with a fixed ID.
    /// </summary>
    public class Common_Userinfo_Email : System.Web.UI.WebControls.TextBox
    {
        public const string TagID = "txt_Common_Userinfo_Email";

        public Common_Userinfo_Email()
        {
            base.ID = "txt_Common_Userinfo_Email";
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }
    }

    /// <summary>
    /// Language drop-down with a fixed ID.
    /// </summary>
    public class Common_Userinfo_Language : LanguageDropDownList
    {
        public const string TagID = "drop_Common_Userinfo_Language";

        public Common_Userinfo_Language()
        {
            base.ID = "drop_Common_Userinfo_Language";
        }
    
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

       
    }

    /// <summary>
    /// Name text box with a fixed ID.
    /// </summary>
    public class Common_Userinfo_Name : System.Web.UI.WebControls.TextBox
    {
        public const string TagID = "txt_Common_Userinfo_Name";

        public Common_Userinfo_Name()
        {
            base.ID = "txt_Common_Userinfo_Name";
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }
    }

    /// <summary>
    /// Profile save button. The image-link variant uses the same ID, while the link variant's ID is
    /// spelled ProfileBotton.
    /// </summary>
    public class Common_Userinfo_ProfileButton : System.Web.UI.WebControls.Button
    {
        public const string TagID = "btn_Common_Userinfo_ProfileButton";

        public Common_Userinfo_ProfileButton()
        {
            base.ID = "btn_Common_Userinfo_ProfileButton";
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("UserProfile", "IDS_Button_OK");
            }
            base.Render(writer);
        }
    }

    /// <summary>
    /// Image-link profile button that shares btn_Common_Userinfo_ProfileButton with the Button
    /// version.
    /// </summary>
    public class Common_Userinfo_ProfileImageLinkButton : ImageLinkButton
    {
        public const string TagID = "btn_Common_Userinfo_ProfileButton";

        public Common_Userinfo_ProfileImageLinkButton()
        {
            base.ID = "btn_Common_Userinfo_ProfileButton";
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("UserProfile", "IDS_Button_OK");
            }
            base.Render(writer);
        }
    }

    /// <summary>
    /// Link profile button whose TagID and ID are both btn_Common_Userinfo_ProfileBotton.
    /// </summary>
    public class Common_Userinfo_ProfileLinkButton : System.Web.UI.WebControls.LinkButton
    {
        public const string TagID = "btn_Common_Userinfo_ProfileBotton";

        public Common_Userinfo_ProfileLinkButton()
        {
            base.ID = "btn_Common_Userinfo_ProfileBotton";
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("UserProfile", "IDS_Button_OK");
            }
            base.Render(writer);
        }
    }

    /// <summary>
    /// Gender radio list with a fixed ID.
    /// </summary>
    public class Common_Userinfo_Sex : GenderRadioButtonList
    {
        public const string TagID = "radio_Common_Userinfo_Sex";

        public Common_Userinfo_Sex()
        {
            base.ID = "radio_Common_Userinfo_Sex";
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }
    }

    /// <summary>
    /// Theme drop-down with a fixed ID.
    /// </summary>
    public class Common_Userinfo_Style : ThemeDropDownList
    {
        public const string TagID = "drop_Common_Userinfo_Style";

        public Common_Userinfo_Style()
        {
            base.ID = "drop_Common_Userinfo_Style";
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }
    }

    /// <summary>
    /// Time-zone drop-down with a fixed ID.
    /// </summary>
    public class Common_Userinfo_TimeZone : TimezoneDropDownList
    {
        public const string TagID = "drop_Common_Userinfo_TimeZone";

        public Common_Userinfo_TimeZone()
        {
            base.ID = "drop_Common_Userinfo_TimeZone";
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }
    }

    /// <summary>
    /// Templated list of related goods. It loads a skin containing a DataList named listItems,
    /// applies the layout settings to it, and binds at most MaxNum rows.
    /// </summary>
    public class Common_GoodsList_Correlative : AscxTemplatedWebControl
    {
        public const string TagID = "list_Common_GoodsList_Correlative";
        private DataList listItems;
        /// <summary>
        /// Left at the enum's zero value, Horizontal, unless it is set.
        /// </summary>
        private RepeatDirection repeatDirection;
        /// <summary>
        /// With both defaults at 6, an unconfigured list shows up to six items in a single
        /// horizontal row.
        /// </summary>
        private int repeatColumns = 6;
        private int maxNum = 6;

        public Common_GoodsList_Correlative()
        {
            base.ID = "list_Common_GoodsList_Correlative";
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                // Used only when no SkinName was given in markup, so a page can point to another
                // skin with the same listItems control.
                base.SkinName = "/ascx/tags/Common_GoodsList/Skin-Common_GoodsList_Correlative.ascx";
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            int productId = Globals.SafeInt(this.Page.Request.QueryString["productId"], 0);
            // The skin must contain a DataList with ID listItems. Otherwise FindControl returns
            // null and the next line throws NullReferenceException.
            this.listItems = (DataList)this.FindControl("listItems");
            // The layout values are copied when the children are attached. Changes made to the
            // properties after that do not reach the DataList unless the children are attached
            // again.
            this.listItems.RepeatDirection = this.RepeatDirection;
            this.listItems.RepeatColumns = this.RepeatColumns;
        }

        [Browsable(false)]
        public object DataSource
        {
            get
            {
                return this.listItems.DataSource;
            }
            set
            {
                // EnsureChildControls loads the skin first so that listItems exists. The value is
                // stored on the DataList itself, not on this control.
                base.EnsureChildControls();
                this.listItems.DataSource = value;
            }
        }

        public override void DataBind()
        {
            base.EnsureChildControls();
            // The data source must be a DataTable or null; any other type throws
            // InvalidCastException here.
            DataTable dtItems = (DataTable)this.DataSource;
            if ((dtItems != null) && (dtItems.Rows.Count > maxNum))
            {
                // Surplus rows are deleted from the caller's own table, starting at the last index
                // so the lower indices stay valid. For example, 10 rows with MaxNum 6 removes
                // indices 9, 8, 7 and 6 and keeps rows 0 to 5. A MaxNum of 0 empties the table.
                int maxCount = dtItems.Rows.Count - 1;
                for (int i = maxCount; i >= maxNum; i--)
                {
                    dtItems.Rows.RemoveAt(i);
                }
            }

            // Reassigns the same, now trimmed table before binding the DataList.
            this.listItems.DataSource = this.DataSource;
            this.listItems.DataBind();
        }

        public RepeatDirection RepeatDirection
        {
            get { return repeatDirection; }
            set { repeatDirection = value; }
        }

        public int RepeatColumns
        {
            get { return repeatColumns; }
            set { repeatColumns = value; }
        }
        public int MaxNum
        {
            get { return maxNum; }
            set { maxNum = value; }
        }
    }

    /// <summary>
    /// Resets Text from the GroupPurchase resource file on every render, so Text given in markup
    /// never shows.
    /// </summary>
    public class Common_GroupPurchasePosition : System.Web.UI.WebControls.Literal
    {
        protected override void Render(HtmlTextWriter writer)
        {
            this.Text = (string)HttpContext.GetGlobalResourceObject("GroupPurchase", "IDS_litGroupPurchase");
            base.Render(writer);
        }
    }
    /// <summary>
    /// Same as the group-purchase literal, with the PackageSales resource text.
    /// </summary>
    public class Common_PackageSalesPosition : System.Web.UI.WebControls.Literal
    {
        protected override void Render(HtmlTextWriter writer)
        {
            this.Text = (string)HttpContext.GetGlobalResourceObject("PackageSales", "IDS_litPackageSales");
            base.Render(writer);
        }
    }

    /// <summary>
    /// Same as the group-purchase literal, with the PanicBuying resource text.
    /// </summary>
    public class Common_PanicBuyingPosition : System.Web.UI.WebControls.Literal
    {
        protected override void Render(HtmlTextWriter writer)
        {
            this.Text = (string)HttpContext.GetGlobalResourceObject("PanicBuying", "IDS_litPanicBuying");
            base.Render(writer);
        }
    }

    /// <summary>
    /// Loads a skin with four hidden fields and fills them with the name, image address, page
    /// address and share text of either the product or the gift named in the query string.
    /// </summary>
    public class Common_ViewProduct_RecElse : AscxTemplatedWebControl
    {
        public const string TagID = "Common_ViewProduct_RecElse";

        private int productId;
        /// <summary>
        /// These fields are taken from the skin during AttachChildControls. They stay null if
        /// IsValue is neither 0 nor 1.
        /// </summary>
        private HiddenField detailsProductName;
        private HiddenField detailsProductImg;
        private HiddenField detailsProductTitle;
        private HiddenField detailsProductWebUrl;
        private int isvalue = 0;


        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

       

        /// <summary>
        /// 获取或设置一个标识，是商品，还是赠品
        /// </summary>
        public int IsValue
        {
            get { return isvalue; }
            set { isvalue = value; }
        }
        public Common_ViewProduct_RecElse()
        {
            base.ID = TagID;
        }

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                // Default skin path, used only when markup set no SkinName.
                base.SkinName = "/ascx/tags/Common_ViewProduct/Skin_Common_ViewProduct_RecElse.ascx";
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            // IsValue 0 fills from a product, 1 from a gift, and any other value fills nothing.
            // Both branches expect the same four hidden fields in the skin.
            if (this.IsValue == 0)
            {
                // The ProductId query value goes through Globals.SafeInt with 0 as the fallback.
                this.productId = Globals.SafeInt(this.Page.Request.QueryString["ProductId"], 0);
                this.detailsProductName = (HiddenField)this.FindControl("ProductName");
                this.detailsProductImg = (HiddenField)this.FindControl("ProductImg");
                this.detailsProductTitle = (HiddenField)this.FindControl("ProductTitle");
                this.detailsProductWebUrl = (HiddenField)this.FindControl("ProductWebUrl");

                // The fields are renamed after they are found. Later FindControl calls with the
                // skin names no longer find them, and the rendered IDs use these names;
                // ProductWebUrl keeps its skin name.
                this.detailsProductName.ID = "detailsProductName";
                this.detailsProductImg.ID = "detailsProductImg";
                this.detailsProductTitle.ID = "detailsProductTitle";
                this.detailsProductWebUrl.ID = "ProductWebUrl";

                // A null result from ProductCatalog.GetProductDetails would make the property
                // reads below throw NullReferenceException.
                ProductInfo productDetails = ProductCatalog.GetProductDetails(productId, false);
                this.detailsProductName.Value = productDetails.ProductName;
                // Plain string concatenation of host path, application path and the product's
                // focus image path, with no separator added between them.
                this.detailsProductImg.Value = HiContext.Current.HostPath + Globals.ApplicationPath + productDetails.InFocusImageUrl;
                // Rebuilds the page address from a fixed http scheme, the request host and the raw
                // path with its query. Url.Host carries no port.
                this.detailsProductWebUrl.Value = "http://" + this.Page.Request.Url.Host + this.Page.Request.RawUrl;
                // Joins the title, a newline, the product name, a fixed price label, the sale
                // price in its default ToString form under the current culture, and a fixed
                // closing phrase.
                this.detailsProductTitle.Value = productDetails.Title + "\n" + productDetails.ProductName + " 商城价：" + productDetails.SalePrice + "感觉不错，分享一下！";
            }
            #region 赠品详细页
            if (this.IsValue == 1)
            {
                // Same steps as the product branch, but with the giftId query value and the
                // details from Promotion.GetGiftDetails.
                int giftId = Globals.SafeInt(this.Page.Request.QueryString["giftId"], 0);
                this.detailsProductName = (HiddenField)this.FindControl("ProductName");
                this.detailsProductImg = (HiddenField)this.FindControl("ProductImg");
                this.detailsProductTitle = (HiddenField)this.FindControl("ProductTitle");
                this.detailsProductWebUrl = (HiddenField)this.FindControl("ProductWebUrl");

                this.detailsProductName.ID = "detailsProductName";
                this.detailsProductImg.ID = "detailsProductImg";
                this.detailsProductTitle.ID = "detailsProductTitle";
                this.detailsProductWebUrl.ID = "ProductWebUrl";


                GiftInfo giftDetails = Promotion.GetGiftDetails(giftId);
                this.detailsProductName.Value = giftDetails.Name;
                this.detailsProductImg.Value = HiContext.Current.HostPath + Globals.ApplicationPath + giftDetails.InFocusImageUrl;
                this.detailsProductWebUrl.Value = "http://" + this.Page.Request.Url.Host + Page.Request.RawUrl;
                this.detailsProductTitle.Value = giftDetails.Title + "\n" + giftDetails.Name + " 商城价：" + giftDetails.SalePrice + "感觉不错，分享一下！";
            }
            #endregion
        }
    }

    /// <summary>
    /// Fixed-ID money label for a bundle total. Formatting comes from FormatedMoneyLabel.
    /// </summary>
    public class Common_ViewProduct_BindingTotal : FormatedMoneyLabel
    {
     
        public const string TagID = "lit_Common_ViewProduct_BindingTotal";
      
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        public Common_ViewProduct_BindingTotal()
        {
            base.ID = "lit_Common_ViewProduct_BindingTotal";
        }
    }

    public class Common_ViewProduct_Blog : System.Web.UI.WebControls.HyperLink
    {
        protected override void Render(HtmlTextWriter writer)
        {
            // The link is rebuilt at every render, so a NavigateUrl from markup is always
            // replaced.
            SiteUrlsData urlData = Globals.GetSiteUrls().UrlData;
            string pageName = "BlogIt";
            // The productId query value goes into the BlogIt URL pattern as a raw string, and is
            // null when that query key is missing.
            object[] urlParames = new object[] { this.Page.Request.QueryString["productId"] };
            base.NavigateUrl = urlData.FormatUrl(pageName, urlParames);
            base.Render(writer);
        }
    }

    /// <summary>
    /// Fixed-ID literal for the view count; its text is set by whoever finds it under this ID.
    /// </summary>
    public class Common_ViewProduct_BrowseNum : System.Web.UI.WebControls.Literal
    {
       

        public const string TagID = "lit_Common_ViewProduct_BrowseNum";

     

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        public Common_ViewProduct_BrowseNum()
        {
            base.ID = "lit_Common_ViewProduct_BrowseNum";
        }
    }

    /// <summary>
    /// Product buy link that chooses between buying and an arrival notice, based on stock, when it
    /// renders.
    /// </summary>
    public class Common_ViewProduct_Buy : System.Web.UI.WebControls.HyperLink
    {
  
        public const string TagID = "lit_Common_ViewProduct_Buy";

        private string buyImageUrl;
        private string noteImageUrl;
        private string destinedImageUrl;
        private string overDateImageUrl;

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        public Common_ViewProduct_Buy()
        {
            base.ID = "lit_Common_ViewProduct_Buy";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // With ProductId 0, meaning unset, the link renders with whatever Text, ImageUrl and
            // NavigateUrl it already had.
            if (ProductId>0)
            {
                if (Stock != null)
                {
                    // A known stock of zero or less, for example 0 or -3, turns the link into the
                    // ProductNotify page for this product, with the note image and caption.
                    if (Stock.Value <= 0)
                    {
                        base.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_Note");
                        base.ImageUrl = NoteImageUrl;
                        SiteUrlsData urlData = Globals.GetSiteUrls().UrlData;
                         string pageName = "ProductNotify";
                        object[] urlParames = new object[] { ProductId };
                        base.NavigateUrl = urlData.FormatUrl(pageName, urlParames);
                    }
                }

                // The complement of the test above: positive stock, such as 5, or no stock value
                // at all leads to the addshoppingCart URL. The two branches never both run.
                if ((Stock != null && Stock.Value > 0)||(Stock==null))
                {
                    base.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_Buy");
                    // When ImageUrl is non-empty, HyperLink renders an image and uses Text as its
                    // alternate text; when it is empty, Text is shown as the link label.
                    base.ImageUrl = BuyImageUrl;
                    SiteUrlsData urlData = Globals.GetSiteUrls().UrlData;
                    string pageName = "addshoppingCart";
                    object[] urlParames = new object[] { ProductId };
                    base.NavigateUrl = urlData.FormatUrl(pageName, urlParames);
                }

            }
            base.Render(writer);
        }

        /// <summary>
        /// Kept in view state so it survives postbacks. Assigning null makes the getter return null
        /// again, which Render treats as buyable.
        /// </summary>
        public int? Stock
        {
            get
            {
                if (this.ViewState["Stock"] != null)
                {
                    // Read back through ToString and Globals.SafeInt with 0 as the fallback.
                    return Globals.SafeInt(this.ViewState["Stock"].ToString(), 0);
                }
                else
                {
                    return null;
                }
            }
            set
            {
                this.ViewState["Stock"] = value;
            }
        }
        public DateTime? ClosingTime
        {
            get
            {
                if (this.ViewState["ClosingTime"] != null)
                {
                    // A stored value must be a DateTime for this cast.
                    return (DateTime)this.ViewState["ClosingTime"];
                }
                else
                {
                    return null;
                }
            }
            set
            {
                this.ViewState["ClosingTime"] = value;
            }
        }

        public int ProductId
        {
            get
            {
                if (this.ViewState["ProductId"] != null)
                {
                    // Stored in view state. The getter returns 0 when the value was never set,
                    // which makes Render skip all link logic.
                    return Globals.SafeInt(this.ViewState["ProductId"].ToString(), 0);
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.ViewState["ProductId"] = value;
            }
        }
        /// <summary>
        /// 获取或设置购买按钮图片
        /// </summary>
        public string BuyImageUrl
        {
            get { return buyImageUrl; }
            set { buyImageUrl = value; }
        }

        /// <summary>
        /// 获取或设置到货通知按钮图片
        /// </summary>
        public string NoteImageUrl
        {
            get { return noteImageUrl; }
            set { noteImageUrl = value; }
        }

        /// <summary>
        /// 获取或设置预付定金按钮图片
        /// </summary>
        public string DestinedImageUrl
        {
            get { return destinedImageUrl; }
            set { destinedImageUrl = value; }
        }

        /// <summary>
        /// 获取或设置出售过期按钮图片
        /// </summary>
        public string OverDateImageUrl
        {
            get { return overDateImageUrl; }
            set { overDateImageUrl = value; }
        }

    }
}
