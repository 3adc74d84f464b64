/*
 * Admin page for editing one group-buy promotion, chosen by the GroupBuyId query-string value. On
 * the first request it binds the category list, loads the record into the GroupBuyView and shows
 * the status buttons that fit its current status. On postback the edit button reloads the stored
 * record, copies the edited fields into it from the view, checks it and saves it. The finish,
 * success and fail buttons change only the status through Promotion and then switch which buttons
 * are visible.
 */
using System;
using System.Web.UI.WebControls;
using ASPNET.WebControls;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
namespace Lanvoza.Web.Management
{
    /// <summary>
    /// 编辑团购活动
    /// </summary>

    [PrivilegeCheck(Privilege.EditPromotion)]
    public class EditGroupBuy : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// Loaded from the record by LoadGroupBuy; FillGroupBuy later copies the user's edits back
        /// into a record before saving.
        /// </summary>
        private GroupBuyView groupBuyView;
        private IButton btnEditGroupBuy;
        private IButton btnFinish;
        private IButton btnSuccess;
        private IButton btnFail;
        private ProductCategoriesDropDownList dropCategories;

        /// <summary>
        /// Read again on every request, so postback handlers act on the same record the page was
        /// opened for; 0 means no group buy is loaded.
        /// </summary>
        private int groupBuyId;

        /// <summary>
        /// 页面初始化时触发
        /// </summary>
        protected override void AttachChildControls()
        {
            groupBuyView = (GroupBuyView)FindControl("groupBuyView");
            btnEditGroupBuy = ButtonManager.Create(FindControl("btnEditGroupBuy"));
            btnFinish = ButtonManager.Create(FindControl("btnFinish"));
            btnSuccess = ButtonManager.Create(FindControl("btnSuccess"));
            btnFail = ButtonManager.Create(FindControl("btnFail"));
            dropCategories = (ProductCategoriesDropDownList)FindControl("dropCategories");

            // Handlers are attached on every request, because ASP.NET raises button click events
            // only on postback and only for handlers already attached.
            btnEditGroupBuy.Click += new EventHandler(this.btnEditGroupBuy_Click);
            btnFail.Click += new EventHandler(this.btnFail_Click);
            btnSuccess.Click += new EventHandler(this.btnSuccess_Click);
            btnFinish.Click += new EventHandler(this.btnFinish_Click);
            
            groupBuyId = Globals.SafeInt(Page.Request.QueryString["GroupBuyId"], 0);
            // Only on the first request; on postback view state keeps the form values and button
            // visibility, and reloading here would overwrite the user's edits before the click
            // handler reads them.
            if (!Page.IsPostBack)
            {
                dropCategories.DataBind();
                LoadGroupBuy();
            }
        }

        private void LoadGroupBuy()  //加载团购
        {
            if (groupBuyId != 0)
            {
                GroupBuyInfo groupBuy = Promotion.GetGroupBuy(groupBuyId);
                if (groupBuy == null)
                {
                    Page.Response.Redirect(Globals.ApplicationPath + "/Admin/ResourceNotFound.aspx");
                }
                // EnsureControls runs first so the view's child controls exist before values are
                // loaded into them.
                groupBuyView.EnsureControls();
                groupBuyView.LoadGroupBuy(groupBuy);
                // UnderWay offers fail or success and NotStarted offers finish; any other status
                // leaves the buttons as the markup sets them.
                if (groupBuy.Status == GroupBuyStatus.UnderWay) //进行中时
                {
                    btnFail.Visible = true;
                    btnSuccess.Visible = true;
                }
                if (groupBuy.Status == GroupBuyStatus.NotStarted)   //未开始时
                {
                    btnFinish.Visible = true;
                }
            }
        }

        private void btnEditGroupBuy_Click(object sender, EventArgs e)  //修改
        {
            if (!Page.IsValid)
            {
                return;
            }
            // Starts from the stored record so any fields the view does not fill keep their saved
            // values.
            GroupBuyInfo groupBuy = Promotion.GetGroupBuy(groupBuyId);
            // Kept before FillGroupBuy overwrites ProductId, so a product change can be detected
            // below.
            int oldProductId = groupBuy.ProductId;
            groupBuyView.FillGroupBuy(groupBuy);

            // Checks for a duplicate only when the product changed to a positive id, so keeping
            // the same product never matches its own record; for example changing product 12 to
            // 15, where 15 already has a group buy, is refused.
            if (groupBuy.ProductId > 0 && groupBuy.ProductId != oldProductId
                && Promotion.ProductGroupBuyExist(groupBuy.ProductId))
            {
                this.ShowMsg("已经存在此商品的团购活动，并且活动正在进行中", false);

                return;
            }
            // The view's own checks run only after the product check has passed.
            if (!groupBuyView.IsValid)
            {
                ShowMsg(groupBuyView.CurrentErrors, false);
                return;
            }
            if (Promotion.UpdateGroupBuy(groupBuy))
            {
                ShowMsg("更新团购活动成功", true);
            }
            else
            {
                ShowMsg("更新团购活动失败", false);
            }
        }

        private void btnFinish_Click(object sender, EventArgs e)  //完成
        {
            // Moves the group buy to an ended but not yet resolved state, which is why fail and
            // success become available and finish is hidden.
            if (Promotion.SetGroupBuyEndUntreated(groupBuyId))
            {
                btnFail.Visible = true;
                btnSuccess.Visible = true;
                btnFinish.Visible = false;
                ShowMsg("成功设置团购活动为结束状态", true);

            }
            else
            {
                ShowMsg("设置团购活动状态失败", true);
            }

        }

        private void btnFail_Click(object sender, EventArgs e)  //失败
        {
            if (Promotion.SetGroupBuyStatus(groupBuyId, GroupBuyStatus.Failed))
            {
                // Success and failure are both end states, so both buttons are hidden once either
                // one is set.
                btnFail.Visible = false;
                btnSuccess.Visible = false;
                ShowMsg("成功设置团购活动为失败状态", true);
            }
            else
            {
                ShowMsg("设置团购活动状态失败", true);
            }

        }

        private void btnSuccess_Click(object sender, EventArgs e)   //成功
        {
            if (Promotion.SetGroupBuyStatus(groupBuyId, GroupBuyStatus.Success))
            {
                btnFail.Visible = false;
                btnSuccess.Visible = false;
                ShowMsg("成功设置团购活动为成功状态", true);
            }
            else
            {
                ShowMsg("设置团购活动状态失败", true);
            }

        }
    }
}
