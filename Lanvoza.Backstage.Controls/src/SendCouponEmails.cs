/*
 * Admin control that sends claim codes for one coupon to e-mail addresses entered one per line. On
 * the first request it requires couponId in the query string and shows the coupon's name. The
 * click handler reads couponId again and builds one coupon item per line, each with a new GUID
 * claim code and no user id. It keeps only items that pass validation and hands them to
 * SalesManager.SendClaimCodes, then reports the number of codes returned in a localized message.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// MethodBase 发送优惠券到E-mail
    /// </summary>
    [PrivilegeCheck(Resource.Backstage_SendCouponToUsers)]
    [System.Web.UI.ParseChildren(true)]
    public class SendCouponEmails : AdminFramedTemplatedWebControl
    {
        private Label lblCouponName;

        private TextBox txtEmailList;

        private IButton btnAdd;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Promote/Skin-SendCouponEmails.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.lblCouponName = (Label)FindControl("lblCouponName");
            this.txtEmailList = (TextBox)FindControl("txtEmailList");
            this.btnAdd = ButtonManager.Create(FindControl("btnAdd"));
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // The handler wiring above runs on every request so that postback clicks reach
            // btnAdd_Click. The coupon lookup runs only on the first load, and a missing couponId
            // aborts with ResourceNotFoundException.
            if (!this.Page.IsPostBack)
            {
                if (this.Page.Request.QueryString["couponId"] == null)
                {
                    throw new ResourceNotFoundException();
                }
                // A couponId that does not parse is passed on as 0.
                int couponId = Globals.SafeInt(this.Page.Request.QueryString["couponId"].ToString(), 0);
                this.lblCouponName.Text = Sales.GetCouponDetails(couponId).Name;

            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (this.Page.Request.QueryString["couponId"] != null)
            {
                int couponId = Globals.SafeInt(this.Page.Request.QueryString["couponId"].ToString(), 0);
                CouponItemInfo couponItem = new CouponItemInfo();
                IList<CouponItemInfo> list = new List<CouponItemInfo>();
                if (!string.IsNullOrEmpty(this.txtEmailList.Text.Trim()))
                {

                    string temp = this.txtEmailList.Text.Trim().Replace("\r\n", "\n");
                    string[] userList = temp.Replace("\n", "*").Split('*'); //逐行逐行去绑定处理
                    int? userId = null;
                    for (int i = 0; i < userList.Length; i++)
                    {
                        Guid claimcode = Guid.NewGuid();
                        couponItem = new CouponItemInfo(couponId, claimcode.ToString(), userId, userList[i].ToString(), System.DateTime.Now.ToUniversalTime());
                        // Items that fail the validation rules declared for CouponItemInfo are
                        // dropped without notice. A blank line still produces an entry and goes
                        // through the same check.
                        ValidationResults results = Validation.Validate<CouponItemInfo>(couponItem);
                        if (results.IsValid)
                        {
                            list.Add(couponItem);
                        }
                    }
                }
                // If no line passes, nothing is sent and an error message is shown.
                if (list.Count <= 0)
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("SendCouponEmails", "IDS_Message_AddSendCouponEmails_Error"), false);
                    return;
                }
                IList<string> claimCoupon;
                claimCoupon = SalesManager.SendClaimCodes(couponId, list);
                // The box is cleared only after a send, so rejected input stays on the page for
                // correction.
                this.txtEmailList.Text = string.Empty;
                this.ShowMsg(string.Format((string)HttpContext.GetGlobalResourceObject("SendCouponEmails", "IDS_Message_AddSendCouponEmails_Success"), claimCoupon.Count), true);
            }
        }    
    }
}
