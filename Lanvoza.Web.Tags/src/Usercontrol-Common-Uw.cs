/*
 * Server controls for a storefront's order-submission and product-listing pages. Several label
 * controls render a span with a fixed id beginning SubmitOrder_, and the PriceLabel subclasses
 * pass a pair of such names to their base constructor. The text-holding labels keep their text in
 * view state and build a single literal child on demand. The remaining controls decide at
 * construction, data binding or render time whether to output anything, based on site or agent
 * settings, the bound row's stock, or a category lookup.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System.Globalization;
using System.Collections.Generic;
using Lanvoza.Commodities.Components;
using Lanvoza.SalesManagement.Components;
using Lanvoza.Shopping.Components;

namespace Lanvoza.Web.Tags
{
    public enum ImagePosition
    {
        /// <summary>
        /// Explicit values 0 and 1 keep the numeric form fixed even if the members are reordered.
        /// </summary>
        Left = 0,
        Right = 1
    }

    /// <summary>
    /// Renders a span whose content is Text, with a fixed id that ignores the control's own ID and
    /// naming container.
    /// </summary>
    public class OrderOptionNameLabel : WebControl
    {
        public OrderOptionNameLabel()
            : base(HtmlTextWriterTag.Span)
        {
        }

        public string Text
        {
            get
            {
                // A missing entry yields null, and a literal built from null renders nothing.
                if (ViewState["OrderOptionNameText"] == null)
                {
                    return null;
                }
                return (string)ViewState["OrderOptionNameText"];
            }
            set
            {
                ViewState["OrderOptionNameText"] = value;
            }
        }

        /// <summary>
        /// Calling EnsureChildControls here means any access to the collection builds the literal
        /// first, so callers never see it empty before rendering.
        /// </summary>
        public override ControlCollection Controls
        {
            get
            {
                this.EnsureChildControls();
                return base.Controls;
            }
        }

        protected override void CreateChildControls()
        {
            // Clearing first keeps exactly one literal if child controls are recreated.
            base.Controls.Clear();
            // Text is read once when the literal is built, so later changes to Text show only if
            // the child controls are built again.
            base.Controls.Add(new LiteralControl(this.Text));
        }

        /// <summary>
        /// The base method is not called, so only class and id are written; Style and other
        /// attributes set on the control are not rendered.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(this.CssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "SubmitOrder_OrderOptionName");
        }
    }

    /// <summary>
    /// Each PriceLabel subclass only supplies two names to the base constructor: the plain name and
    /// the same name with _v appended.
    /// </summary>
    public class OrderOptionPriceLabel :PriceLabel
    {
        public OrderOptionPriceLabel()
            : base("SubmitOrder_OrderOptionPriceLabel", "SubmitOrder_OrderOptionPriceLabel_v")
        {
        }
    }

    public class ShopCartPriceLabel : PriceLabel
    {
        public ShopCartPriceLabel()
            : base("SubmitOrder_ShopCartPriceLabel", "SubmitOrder_ShopCartPriceLabel_v")
        {
        }

        /// <summary>
        /// Replaces the attribute output entirely with an inline display:none, so the span is
        /// present in the page but hidden, and nothing the base class would add here is written.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Style, "display:none");
        }
    }

    public class OrderTotalPriceLabel : PriceLabel
    {
        public OrderTotalPriceLabel()
            : base("SubmitOrder_OrderTotalPriceLabel", "SubmitOrder_OrderTotalPriceLabel_v")
        {
        }
    }

    public class CouponPriceLabel : PriceLabel
    {
        public CouponPriceLabel()
            : base("SubmitOrder_CouponPriceLabel", "SubmitOrder_CouponPriceLabel_v")
        {
        }
    }

    /// <summary>
    /// Same pattern as OrderOptionNameLabel, with its own view-state key and the fixed id
    /// SubmitOrder_CouponName.
    /// </summary>
    public class CouponNameLabel : WebControl
    {
        public CouponNameLabel()
            : base(HtmlTextWriterTag.Span)
        {
        }

        public string Text
        {
            get
            {
                if (ViewState["CouponNameText"] == null)
                {
                    return null;
                }
                return (string)ViewState["CouponNameText"];
            }
            set
            {
                ViewState["CouponNameText"] = value;
            }
        }

        public override ControlCollection Controls
        {
            get
            {
                this.EnsureChildControls();
                return base.Controls;
            }
        }

        protected override void CreateChildControls()
        {
            base.Controls.Clear();
            base.Controls.Add(new LiteralControl(this.Text));
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(this.CssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "SubmitOrder_CouponName");
        }
    }

    public class ShipChargeFeePriceLabel : PriceLabel
    {
        public ShipChargeFeePriceLabel()
            : base("SubmitOrder_ShipChargeFeePriceLabel", "SubmitOrder_ShipChargeFeePriceLabel_v")
        {
        }
    }

    public class PackingChargeFreePriceLabel : PriceLabel
    {
        public PackingChargeFreePriceLabel()
            : base("SubmitOrder_PackingChargeFreePriceLabel", "SubmitOrder_PackingChargeFreePriceLabel_v")
        {
        }
    }

    public class ServiceChargeFreePriceLabel : PriceLabel
    {
        public ServiceChargeFreePriceLabel()
            : base("SubmitOrder_ServiceChargeFreePriceLabel", "SubmitOrder_ServiceChargeFreePriceLabel_v")
        {
        }
    }

    /// <summary>
    /// Same pattern again, keyed by WeightText and rendered with id SubmitOrder_Weight.
    /// </summary>
    public class WeightLabel : WebControl
    {
        public WeightLabel()
            : base(HtmlTextWriterTag.Span)
        {
        }

        public string Text
        {
            get
            {
                if (ViewState["WeightText"] == null)
                {
                    return null;
                }
                return (string)ViewState["WeightText"];
            }
            set
            {
                ViewState["WeightText"] = value;
            }
        }

        public override ControlCollection Controls
        {
            get
            {
                this.EnsureChildControls();
                return base.Controls;
            }
        }

        protected override void CreateChildControls()
        {
            base.Controls.Clear();
            base.Controls.Add(new LiteralControl(this.Text));
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(this.CssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "SubmitOrder_Weight");
        }
    }

    /// <summary>
    /// Sets Text in the constructor from HiContext.Current, so the choice is made when the control
    /// is created; if the relevant flag is off, Text stays empty and nothing is output.
    /// </summary>
    public class TQOnlineServer : Literal
    {
        public TQOnlineServer()
        {
            User user;
            if (HiContext.Current.IsAgentRequest)
            {
                // For an agent request the snippet comes from the agent user's settings, found by
                // the agent's UserId.
                user = Lanvoza.SystemServices.Users.GetUser(HiContext.Current.AgentSettings.UserId);
                if (user.Settings.IsShowTQServer)
                {
                    // Backslashes become single quotes before HTML-decoding, and the resulting
                    // markup is emitted through Literal.Text as is in the default mode.
                    Text = Globals.HtmlDecode(user.Settings.TQServices.Replace("\\", "'"));
                }
            }
            else
            {
                SiteSettings settings = HiContext.Current.SiteSettings;
                if (settings.DefaultEnableTQ)
                {
                    Text = Globals.HtmlDecode(settings.TQCode.Replace("\\", "'"));
                }
            }
        }
    }

    public class ViewGroupPurchase : AscxTemplatedWebControl
    {
        private Repeater rptListItems;

        protected override void OnInit(EventArgs e)
        {
            // The default is set before base.OnInit only when no SkinName was given, so a value
            // set in markup takes precedence.
            if (this.SkinName == null)
            {
                this.SkinName = "/ascx/tags/Skin-ViewGroupPurchase.ascx";
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // The skin must contain a Repeater named rptListItems, because ProductIdList reads its
            // items.
            rptListItems = (Repeater)this.FindControl("rptListItems");
            if (!this.Page.IsPostBack)
                BindList();
        }

        public void BindList()
        {

        }

        /// <summary>
        /// Walks the repeater rows in order and collects the product id of each row whose checkBox
        /// is checked; each row must contain controls named checkBox and litProductId, or the cast
        /// or dereference fails.
        /// </summary>
        public IList<int> ProductIdList
        {
            get
            {
                IList<int> productList = new List<int>();
                foreach (RepeaterItem item in rptListItems.Items)
                {
                    CheckBox cb = (CheckBox)item.FindControl("checkBox");
                    if (cb.Checked)
                    {
                        Literal litProductId = (Literal)item.FindControl("litProductId");
                        // The trimmed literal text is converted with 0 passed as the fallback
                        // value, and ids are added without removing duplicates.
                        int productId = Globals.SafeInt(litProductId.Text.Trim(), 0);
                        productList.Add(productId);
                    }
                }
                return productList;
            }
        }
    }

    /// <summary>
    /// Renders an anchor to the ProductNotify page for the bound product only when its stock is
    /// zero or less; ParseChildren(false) lets nested markup become child content of the anchor.
    /// </summary>
    [ToolboxData("<{0}:ListNotifyButton runat=\"server\"></{0}:ListNotifyButton>"), ParseChildren(false) ]
    public class ListNotifyButton : WebControl
    {
        private int productId;
        private int stock;

        private string target = "_blank";

        public ListNotifyButton()
            : base(HtmlTextWriterTag.A)
        {
        }

        protected override void OnDataBinding(EventArgs e)
        {
            base.OnDataBinding(e);
            // Page.GetDataItem needs an active data-binding context, so the control must be bound
            // inside a data-bound template, and ProductId must unbox as an int.
            this.productId = (int)DataBinder.Eval(this.Page.GetDataItem(), "ProductId");

            object stockValue = DataBinder.Eval(this.Page.GetDataItem(), "Stock");
            // A null or DBNull stock leaves the field at its current value, 0 for a new control,
            // so the link is then rendered.
            if ((stockValue != null) && (stockValue != DBNull.Value))
                stock = (int)stockValue;

        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);

            if (!string.IsNullOrEmpty(this.CssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);
            }

            // For product 42, the id is formatted with the invariant culture as "42" and passed as
            // the single argument to the ProductNotify URL pattern.
            writer.AddAttribute(HtmlTextWriterAttribute.Href, Globals.GetSiteUrls().UrlData.FormatUrl("ProductNotify", new object[] { this.productId.ToString(CultureInfo.InvariantCulture) }));

            writer.AddAttribute(HtmlTextWriterAttribute.Target, this.Target);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // With stock 0 or -3 the anchor and its children render; with stock 5 nothing at all
            // is written.
            if (this.stock <= 0)
                base.Render(writer);
        }

        public string Target
        {
            get
            {
                return this.target;
            }
            set
            {
                this.target = value;
            }
        }
    }

    /// <summary>
    /// Data must hold a boxed int category id; null or another type makes the cast in Render throw.
    /// </summary>
    public class Common_Categorys : Label
    {

        private object data;

        public object Data
        {
            get { return data; }
            set { data = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            int categoryId = (int)Data;
            // The lookup runs on every render, with 1000 passed as the second argument.
            IList<CategoryInfo> categoryInfos = ProductCatalog.GetMaxSubCategories(categoryId, 1000);

            if (categoryInfos != null)
            {
                foreach (CategoryInfo category in categoryInfos)
                {
                    // A separator is added only when Text already has content, so for categories A
                    // and B the output is the A link, " | ", then the B link, appended after any
                    // preset Text.
                    if (!string.IsNullOrEmpty(Text))
                        Text += " | ";
                    Text += "<a href=\"" + Globals.GetSiteUrls().SubCategory(category.CategoryId, category.RewriteName) + "\" >" + category.Name + "</a>";
                }
            }
            base.Render(writer);
        }
    }
    /// <summary>
    /// Outputs nothing unless the site setting IsShowOnlineGift is on; otherwise it wraps the link
    /// in a span.
    /// </summary>
    public class Common_OnlineGiftLink : HyperLink
    {
        protected override void Render(HtmlTextWriter writer)
        {
            SiteSettings settings = HiContext.Current.SiteSettings;

            if (settings.IsShowOnlineGift)
            {
                writer.Write("<span>");
                // NavigateUrl is assigned at render time, replacing any value set in markup.
                this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("OnlineGifts");
                base.Render(writer);
                writer.Write("</span>");
            }
        }
    }
}
