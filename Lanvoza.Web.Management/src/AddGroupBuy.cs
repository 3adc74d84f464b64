/*
 * Lets an administrator with the group-buy-add privilege create a group-buy. The embedded
 * GroupBuyView copies the form into a new GroupBuyInfo. The click handler then rejects a product
 * that already has a running group-buy and rejects any errors the view recorded. Otherwise it
 * saves through Promotion.AddGroupBuy, and every outcome is reported through ShowMsg.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheckAttribute(Privilege.GroupbuyAdd)]
    [ParseChildren(true)]
    public class AddGroupBuy : AdminFramedTemplatedWebControl
    {


        private GroupBuyView groupBuyView;
        private IButton btnAddGroupBuy;
        private ProductCategoriesDropDownList dropCategories;

        protected override void AttachChildControls()
        {
            this.groupBuyView = (GroupBuyView)this.FindControl("groupBuyView");
            this.btnAddGroupBuy = ButtonManager.Create(this.FindControl("btnAddGroupBuy"));
            this.dropCategories = (ProductCategoriesDropDownList)this.FindControl("dropCategories");
            this.btnAddGroupBuy.Click += new EventHandler(this.btnAddGroupBuy_Click);
            // Categories are bound only on the first load, so a postback keeps the user's
            // selection.
            if (!Page.IsPostBack)
            {
                this.dropCategories.DataBind();
            }
        }

        void btnAddGroupBuy_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid)
            {
                return;
            }
            GroupBuyInfo groupBuy = new GroupBuyInfo();

            groupBuyView.FillGroupBuy(groupBuy);
            // The existing-group-buy check runs before the view's own validity check, so a product
            // conflict is reported even when other fields are also wrong. The lookup is skipped
            // when FillGroupBuy set no positive product id.
            if (groupBuy.ProductId > 0)
            {
                if (Promotion.ProductGroupBuyExist(groupBuy.ProductId))
                {
                    this.ShowMsg("已经存在此商品的团购活动，并且活动正在进行中", false);
                    return;
                }
            }
            // Read only after FillGroupBuy, because that call is what records the missing-field
            // errors.
            if (!groupBuyView.IsValid)
            {
                this.ShowMsg(groupBuyView.CurrentErrors, false);
                return;
            }

            if (Promotion.AddGroupBuy(groupBuy))
            {
                this.ShowMsg("添加团购活动成功", true);
            }
            else
            {
                this.ShowMsg("添加团购活动失败", false);
            }
        }

    }
}
