/*
 * Issues claim codes for one coupon to a list of email addresses. The coupon ID comes from the
 * couponId query-string value and defaults to 0. The first request shows the coupon's name. The
 * add button turns each matching line of the text box into a CouponItemInfo with a fresh code,
 * then passes the list to SendClaimCodes.
 */
namespace Lanvoza.Web.Management
{
	using Lanvoza.Promotions.Components;
	using Lanvoza.SystemServices;
	using Lanvoza.Web.Controls;
	using System;
	using System.Collections.Generic;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	[PrivilegeCheck(Privilege.ClearOverdueCoupon), ParseChildren(true)]
	public class SendCouponEmails : AdminFramedTemplatedWebControl
	{
		private Label lblCouponName;
		private TextBox txtEmailList;
		private IButton btnAdd;

		protected override void AttachChildControls()
		{
			this.lblCouponName = (Label) this.FindControl("lblCouponName");
			this.txtEmailList = (TextBox) this.FindControl("txtEmailList");
			this.btnAdd = ButtonManager.Create(this.FindControl("btnAdd"));
			this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
			if (!base.Page.IsPostBack)
			{
                int couponId = Globals.SafeInt(base.Page.Request.QueryString["couponId"], 0);
				CouponInfo couponDetails = Promotion.GetCouponDetails(couponId);
				this.lblCouponName.Text = couponDetails.Name;
			}
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
            int couponId = Globals.SafeInt(base.Page.Request.QueryString["couponId"], 0);
			CouponItemInfo couponItem = new CouponItemInfo();
			IList<CouponItemInfo> couponItems = new List<CouponItemInfo>();
			if (!string.IsNullOrEmpty(this.txtEmailList.Text.Trim()))
			{
				// Windows line breaks are normalized to "\n" and then to "*" before splitting, so
				// each line becomes one candidate; empty lines are rejected by the pattern.
				string emailAddressesString = this.txtEmailList.Text.Trim().Replace("\r\n", "\n");
				string[] emailAddresses = emailAddressesString.Replace("\n", "*").Split(new char[] { '*' });
				int? noUserId = null;
				for (int i = 0; i < emailAddresses.Length; i++)
				{
					if (this.isEmail(emailAddresses[i]))
					{
						Guid guid = Guid.NewGuid();
						// The code is the first 15 of the 32 hex digits of a new GUID with hyphens
						// removed, and no user ID is attached.
						couponItem = new CouponItemInfo(couponId, guid.ToString().Replace("-", "").Substring(0, 15), noUserId, emailAddresses[i], DateTime.Now);
						couponItems.Add(couponItem);
					}
				}
			}
			if (couponItems.Count > 0)
			{
				IList<string> sentCodes = Promotion.SendClaimCodes(couponId, couponItems);
				this.txtEmailList.Text = string.Empty;
				// The success message is formatted with the number of codes that SendClaimCodes
				// returns.
				this.ShowMsg(string.Format((string) HttpContext.GetGlobalResourceObject("SendCouponEmails", "IDS_Message_AddSendCouponEmails_Success"), sentCodes.Count), true);
			}
			else
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("SendCouponEmails", "IDS_Message_AddSendCouponEmails_Error"), false);
			}
		}

		private bool isEmail(string inputEmail)
		{
			// Accepts a local part of letters, digits, underscores, hyphens or dots. The domain is
			// either a bracketed numeric prefix or a run of labels each ending in a dot, followed
			// by 2 to 4 letters or 1 to 3 digits and an optional closing bracket.
			string pattern = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
			System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(pattern);
			if (reg.IsMatch(inputEmail))
			{
				return true;
			}
			return false;
		}
	}
}
