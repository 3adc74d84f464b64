/*
 * Admin page control that loads a batch of rechargeable gift cards for one gift, chosen by the
 * giftId query value. On the first request it checks that the gift exists and is a
 * rechargeable-card gift, shows its name and sets the due date to one year ahead. The Open button
 * reads an uploaded text file into the text box and saves nothing. The Load button then parses
 * that text through the Cards property, one card per non-blank line, and passes the list to
 * ProductCatalogManager.AddGiftRechargeableCard. The Return button goes back to the page recorded
 * on the first request.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.Common;

namespace Lanvoza.Backstage.Controls
{
	/// <summary>
	/// 录入线下卡券页面
	/// </summary>
	[ParseChildren(true)]
	public class AddGiftRechargeableCard : AdminFramedTemplatedWebControl
	{
		protected override void OnInit(EventArgs e)
		{

			if (SkinName == null)
			{
				// A null SkinName means no skin was configured, so the default card-entry template
				// is used; AttachChildControls finds its controls by ID in whichever template is
				// loaded.
				this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-AddGiftRechargeableCard.ascx";
			}
			else
			{
				this.ExternalSkinFileName = SkinName;
			}
			base.OnInit(e);

		}

		private Label lblGiftName;
        private FileUpload file;
		private IButton btnOpen;
		private TextBox txtcontents;
		private Lanvoza.Web.Controls.Calendar calDueTime;
		private IButton btnLoad;
		private IButton btnReturn;

		private RowContentDropDownList dropRowContent;

        #region From之前的source 返回之前的source

        /// <summary>
        /// Kept in ViewState so the address captured on the first request survives every postback;
        /// it stays null when the browser sent no referrer.
        /// </summary>
        protected string ReferralLink
        {
            get { return this.ViewState["ReferralLink"] as string; }
            set { this.ViewState["ReferralLink"] = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Recorded only on the first request: on a postback the referrer would be this page
            // itself, and the Return button would just reload it.
            if (!Page.IsPostBack)
            {
                Uri referrer = this.Context.Request.UrlReferrer;
                if (referrer != null)
                {
                    this.ReferralLink = referrer.ToString();
                }
            }
        }

        #endregion


        protected override void AttachChildControls()
        {
 			this.lblGiftName = (Label)this.FindControl("lblGiftName");
			this. btnLoad = ButtonManager.Create(this.FindControl("btnLoad"));
			this. file = (FileUpload)this.FindControl("file");
			this. btnOpen = ButtonManager.Create(this.FindControl("btnOpen"));
			this. txtcontents = (TextBox)this.FindControl("txtcontents");
			this. calDueTime = (Lanvoza.Web.Controls.Calendar)this.FindControl("calDueTime");
			this. btnReturn = ButtonManager.Create(this.FindControl("btnReturn"));
			this. dropRowContent = (RowContentDropDownList)this.FindControl("dropRowContent");

			// Handlers are attached on every request because the clicks are raised while the
			// postback is processed and need a handler in place then.
			this.btnLoad.Click += new EventHandler(this.btnLoad_Click);
            this.btnOpen.Click += new EventHandler(this.btnOpen_Click);
            this.btnReturn.Click += new EventHandler(this.btnReturn_Click);


            // Done only on the first request so a date the user picks is not overwritten;
            // CheckGift throws if the gift is missing or of another type.
            if (!Page.IsPostBack)
            {
                this.calDueTime.SelectedDate = DateTime.Now.AddYears(1);
                this.CheckGift();
            }
        }

        #region 事件

        /// <summary>
        /// 返回到优惠券修改
        /// </summary>
        private void btnReturn_Click(object sender, EventArgs e)
        {
            // Without a recorded referrer the fallback is the gift card admin page for the current
            // giftId, or for 0 when the query value is missing or not a number.
            if (ReferralLink != null)
            {
                HttpContext.Current.Response.Redirect(ReferralLink);
            }
            else
            {
                HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_giftCard", Globals.SafeInt(Page.Request.QueryString["giftId"], 0)));
            }
        }

        /// <summary>
        /// 导入新内容
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            int giftId = Globals.SafeInt(Page.Request.QueryString["giftId"], -1);
            if (this.txtcontents.Text.Trim().Length == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddGiftRechargeableCard", "IDS_ErrorMessage_No_Contents"), false, true);
                return;
            }
            if (!this.calDueTime.SelectedDate.HasValue)
            {
                // A cleared due date falls back to the form's default of one year from now.
                this.calDueTime.SelectedDate = DateTime.Now.AddYears(1);
            }
            // Cards is rebuilt from the text box on each read; text made only of blank lines
            // passes the first check but yields zero cards, hence this second check.
            IList<GiftRechargeableCardInfo> cards = this.Cards;
            if (cards.Count == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddGiftRechargeableCard", "IDS_ErrorMessage_No_Contents"), false, true);
                return;
            }
            if (ProductCatalogManager.AddGiftRechargeableCard(giftId, cards))
            {
                // The text box is cleared only on success, so after a failure the same lines can
                // be corrected and loaded again; the success text is formatted with the number of
                // cards added.
                this.txtcontents.Text = string.Empty;
                this.ShowMsg(string.Format((string)HttpContext.GetGlobalResourceObject("AddDigitInventoryItem", "IDS_Message_Add_Success"), cards.Count), true);
                return;
            }
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddGiftRechargeableCard", "IDS_ErrorMessage_Add_Error"), false);
        }

        /// <summary>
        /// 打开文本文件
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (this.file.PostedFile == null || this.file.PostedFile.FileName.Length == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddGiftRechargeableCard", "IDS_ErrorMessage_Select_File"), false);
                return;
            }
            // The type checked is the one reported with the upload, so a file declared with
            // another type is rejected whatever its content.
            if (this.file.PostedFile.ContentType != "text/plain")
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddGiftRechargeableCard", "IDS_ErrorMessage_Select_TextFile"), false);
                return;
            }
            if (this.file.PostedFile.ContentLength == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddGiftRechargeableCard", "IDS_ErrorMessage_File_ExitsOrNull"), false);
                return;
            }
            // The file is decoded as GB2312 and replaces the text box content; nothing is stored
            // until Load is clicked.
            using (StreamReader stream = new StreamReader(this.file.PostedFile.InputStream, System.Text.Encoding.GetEncoding("gb2312")))
            {
                this.txtcontents.Text = stream.ReadToEnd();
            }
        }

        #endregion 事件


        /// <summary>
        /// 检测
        /// </summary>
        private void CheckGift()
        {
            // A missing or non-numeric giftId becomes 0 and is looked up as such; either exception
            // below aborts the page instead of showing a message.
            int giftId = Globals.SafeInt(Page.Request.QueryString["giftId"], 0);
            GiftInfo giftDetails = ProductCatalog.GetGiftDetails(giftId);
            if (giftDetails == null)
            {
                throw new ResourceNotFoundException(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("AddDigitInventoryItem", "IDS_ErrorMessage_ProductNotFound"), new object[] { giftId }));
            }
            if (giftDetails.GiftType != GiftTypes.RechargeableCard)
            {
                throw new ResourceNotFoundException(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("AddDigitInventoryItem", "IDS_ErrorMessage_ProductType"), new object[] { giftId }));
            }
            this.lblGiftName.Text = giftDetails.Name;
        }


		#region 属性

        private IList<GiftRechargeableCardInfo> Cards
        {
            get
            {
                IList<GiftRechargeableCardInfo> cards = new List<GiftRechargeableCardInfo>();
                GiftRechargeableCardInfo card;

                // Lines are split on CRLF: for example "A1 P1", CRLF, CRLF, "A2 P2" gives three
                // entries, the blank middle one is skipped, and the cards get numbers 1 and 3
                // because i + 1 counts blank lines too.
                string[] lines = this.txtcontents.Text.Replace("\r\n", "*").Split(new char[] { '*' });
                int giftId = Globals.SafeInt(Page.Request.QueryString["giftId"], 0);
                for (int i = 0; i < lines.Length; i++)
                {
                    if (lines[i].Trim().Length > 0)
                    {
                        // In Both mode the line is split on single spaces: "A1 P1" puts A1 in the
                        // third constructor argument and P1 in the fourth, a line with no space
                        // leaves the fourth null, and words after the second are dropped.
                        if (this.dropRowContent.SelectedValue == RowContent.Both)
                        {
                            string[] parts = lines[i].Split(new char[] { ' ' });
                            // SelectedDate.Value needs a date to be set; btnLoad_Click fills in
                            // the one-year default before reading Cards, so it is present on that
                            // path.
                            card = new GiftRechargeableCardInfo(i + 1, giftId, parts[0].Trim(), parts.Length > 1 ? parts[1].Trim() : null, DateTime.UtcNow, this.calDueTime.SelectedDate.Value);
                        }
                        else if (this.dropRowContent.SelectedValue == RowContent.Password)
                        {
                            // Password mode puts the whole trimmed line in the third argument and
                            // an empty string in the fourth; the last branch, for any other
                            // selection, does the reverse.
                            card = new GiftRechargeableCardInfo(i + 1, giftId, lines[i].Trim(), string.Empty, DateTime.UtcNow, this.calDueTime.SelectedDate.Value);
                        }
                        else
                        {
                            card = new GiftRechargeableCardInfo(i + 1, giftId, string.Empty, lines[i].Trim(), DateTime.UtcNow, this.calDueTime.SelectedDate.Value);
                        }
                        cards.Add(card);
                    }
                }
                return cards;
            }
        }
        #endregion 输出的所有字段所需要的方法

    }

}
