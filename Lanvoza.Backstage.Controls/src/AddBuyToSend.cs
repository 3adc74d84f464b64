/*
 * Back-office control that creates a buy-some-get-some promotion. Once the skin is loaded and its
 * child views and button are wired, a click combines two sources into one GiveInfo: the shared
 * promotion fields come from the PromoteView, and the buy and give quantities come from the
 * BuyToSendView. That GiveInfo goes to SalesManager.CreatePromote. The returned status decides
 * which message is shown and whether both views are cleared.
 */
namespace Lanvoza.Backstage.Controls
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using Lanvoza.Web.Controls;
	using Lanvoza.Common;
	using Lanvoza.SystemServices;
	using Lanvoza.SystemServices;

	/// <summary>
    /// 添加买几送几活动自定义控件
	/// </summary>
	[ParseChildren(true)]
    [PrivilegeCheck(Resource.Discount)]
	public class AddBuyToSend : AdminFramedTemplatedWebControl
	{
		#region 控件声明

        private PromoteView addpromoteSales;
        private BuyToSendView addBuyToSend;
		private IButton btnAddBuyToSend;
        #endregion


        #region 重载方法
        /// <summary>
        /// 加载皮肤
        /// </summary>
        /// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
			// A null SkinName falls back to the default promotion skin; any other value, even an
			// empty one, is used as the skin path.
			if (SkinName == null)
			{
				ExternalSkinFileName = "Admin/Promote/Skin-AddBuyToSend.ascx";
			}
			else
			{
				ExternalSkinFileName = SkinName;
			}
			base.OnInit(e);
		}

        /// <summary>
        /// 绑定数据到控件
        /// </summary>
		protected override void AttachChildControls()
		{
            this.addpromoteSales = (PromoteView)this.FindControl("addpromoteSales");
            this.addBuyToSend = (BuyToSendView)this.FindControl("addBuyToSend");
			btnAddBuyToSend = ButtonManager.Create(FindControl("btnAddBuyToSend"));
			// The handler is attached each time the child controls are built, so a postback click
			// on the skin's button reaches btnAddBuyToSend_Click.
			btnAddBuyToSend.Click +=new EventHandler(btnAddBuyToSend_Click);
		}

        #endregion
		#region 事件处理

        /// <summary>
        /// 创建活动按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnAddBuyToSend_Click(object sender, EventArgs e)
		{
			// Stops as soon as any page validator has failed; the view-level checks below run only
			// after the page passes.
			if (!Page.IsValid)
			{
				return;
			}

            GiveInfo buybuysend = this.addBuyToSend.Item;

            PromoteSalesInfo promote = this.addpromoteSales.Item;
            // Item is read before IsValid is checked; if the promotion view reports errors they
            // are shown and nothing is created.
            if (!this.addpromoteSales.IsValid)
            {
                this.ShowMsg(this.addpromoteSales.CurrentErrors, false);
                return;
            }

            // The id 0 and PromoteType.BuyOneSendSomething are fixed here. Both times are
            // converted to UTC using the server's zone, so a local 08:00 on a UTC+8 server is
            // stored as 00:00.
            PromoteSalesInfo newpromote = new GiveInfo(
                0,
                promote.Name,
				PromoteType.BuyOneSendSomething,
                promote.Description,
                promote.StartTime.ToUniversalTime(),
                promote.ClosingTime.ToUniversalTime(),
                buybuysend.BuyQuantity,
                buybuysend.GiveQuantity);
			var status = SalesManager.CreatePromote(newpromote);

			if (status == PromoteActionStatus.Success)
			{
                // On success both views are emptied so the next promotion starts from a blank
                // form.
                this.addBuyToSend.Reset();
                this.addpromoteSales.Reset();
                ShowMsg((string)HttpContext.GetGlobalResourceObject("AddBuyToSend", "IDS_Message_Success"), true);
			}
			else if (status == PromoteActionStatus.DuplicateName)
			{
                // A duplicate name keeps every entry in both views so only the name has to be
                // changed; only this path passes the third ShowMsg argument.
                ShowMsg((string)HttpContext.GetGlobalResourceObject("AddBuyToSend", "IDS_Message_DuplicateName"), false, true);
            }
            else
            {
                // Any other status clears both views just like success does, but shows the general
                // error message.
                this.addBuyToSend.Reset();
                this.addpromoteSales.Reset();
                ShowMsg((string)HttpContext.GetGlobalResourceObject("AddBuyToSend", "IDS_ErrorMessage_Error"), false);
			}
        }


        #endregion
	}

}
