/*
 * Shows the cart total, the item count and a My Account link from an .ascx skin.
 * AttachChildControls finds the two cart literals by their fixed TagID values. On the first
 * request, it loads the cart and fills them in, showing zero for agents and managers. The link is
 * visible only to members and agents.
 */
using System;
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Shopping.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;


    public class Common_ShoppingCart_Info : AscxTemplatedWebControl
    {
        private Common_ShoppingCart_Money cartMoney;
        private Common_ShoppingCart_ProductNum cartNum;
        private Common_Link_MyAccount linkMyAccount;

        protected override void OnInit(System.EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.SkinName = "/ascx/tags/Default/Skin-Common_ShoppingCart_Info.ascx";
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // These lookups by TagID work because Common_ShoppingCart_Money and
            // Common_ShoppingCart_ProductNum fix their own IDs, which a skin cannot change.
            this.cartMoney = (Common_ShoppingCart_Money)FindControl(Common_ShoppingCart_Money.TagID);
            this.cartNum = (Common_ShoppingCart_ProductNum)FindControl(Common_ShoppingCart_ProductNum.TagID);
            linkMyAccount = (Common_Link_MyAccount)FindControl("linkMyAccount");
            if (!Page.IsPostBack)
            {
                // The cart is fetched even for agents and managers, whose displayed values are
                // then replaced with zero.
                ShoppingCartInfo shoppingCart = ShoppingCartProvider.CreateProvider().GetShoppingCart();
                if (HiContext.Current.User.IsAgent || HiContext.Current.User.IsManager)
                {
                    this.cartMoney.Text = Lanvoza.SalesManagement.Components.Sales.FormatMoney(0);
                    this.cartNum.Text = "0";
                }
                else
                {
                    this.cartMoney.Text = Lanvoza.SalesManagement.Components.Sales.FormatMoney(shoppingCart.GetTotal());
                    this.cartNum.Text = shoppingCart.Quantity.ToString();
                }
                if (HiContext.Current.User.IsMember || HiContext.Current.User.IsAgent)
                {
                    linkMyAccount.Visible = true;
                }
                else
                {
                    linkMyAccount.Visible = false;
                }
            }
        }
    }
}
