/*
 * Lists the rechargeable cards of one gift, chosen by the giftId query string, in pages of 20 with
 * number and password masked. It also lets an admin delete cards one at a time or by checkbox, or
 * go to the page that adds cards. On the first request CheckGift confirms the gift exists and is a
 * rechargeable phone card, the due-time calendar defaults to a year ahead, and BindData loads the
 * first page. Later searches, page changes and deletes call BindData again, which rebuilds the
 * query from the query string, the calendar and the pager each time.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [PrivilegeCheck(Resource.ReceivingCardSet), ParseChildren(true)]
    public class GiftRechargeableCard : AdminFramedTemplatedWebControl
    {
        private Label lblGiftName;
        private Lanvoza.Web.Controls.Calendar calDueTime;
        private IButton btnSearch;
        private GridView grdGiftCard;
        private CurrentPage currentPage;
        private Pager pager;
        private IButton lkbAddGiftCard;
        private IButton lkbDelectCheck;

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-GiftRechargeableCard.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.lblGiftName = (Label) this.FindControl("lblGiftName");
            this.currentPage = (CurrentPage) this.FindControl("currentPage");
            this.pager = (Pager) this.FindControl("pager");
            this.calDueTime = (Lanvoza.Web.Controls.Calendar) this.FindControl("calDueTime");
            this.btnSearch = ButtonManager.Create(this.FindControl("btnSearch"));
            this.grdGiftCard = (GridView) this.FindControl("grdGiftCard");
            this.lkbAddGiftCard = ButtonManager.Create(this.FindControl("lkbAddGiftCard"));
            this.lkbDelectCheck = ButtonManager.Create(this.FindControl("lkbDelectCheck"));
            // Handlers are attached on every request, postbacks included, because the child
            // controls are looked up again each time.
            this.lkbDelectCheck.Click += new EventHandler(this.lkbDelectCheck_Click);
            this.lkbAddGiftCard.Click += new EventHandler(this.lkbAddGiftCard_Click);
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.grdGiftCard.RowDeleting += new GridViewDeleteEventHandler(this.grdGiftCard_RowDeleting);
            this.grdGiftCard.RowDataBound += new GridViewRowEventHandler(this.grdGiftCard_RowDataBound);
            if (!base.Page.IsPostBack)
            {
                // The default due time is the end of the day one year from today: the short date
                // string gets " 23:59:59" appended and is parsed back, both in the current
                // culture. BindData relies on this, since it reads SelectedDate.Value.
                this.calDueTime.SelectedDate = new DateTime?(DateTime.Parse(DateTime.Now.AddYears(1).ToShortDateString() + " 23:59:59"));
                // CheckGift runs before BindData so an unknown or wrong-type gift throws before
                // any card is listed.
                this.CheckGift();
                this.BindData();
            }
            // Registered on every request, not only when the grid is bound.
            CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
        }

        /// <summary>
        /// Masks every character but the last three of both the card number and the password; for
        /// example 12345678 becomes *****678. Texts of three characters or fewer are left as they
        /// are.
        /// </summary>
        private void grdGiftCard_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The skin's row template must hold labels with these ids.
                Label numberLabel = (Label) e.Row.FindControl("lblNumero");
                Label passwordLabel = (Label) e.Row.FindControl("lblPassWord");
                if (numberLabel.Text.Length > 3)
                {
                    string numberMask = string.Empty;
                    for (int i = 0; i < (numberLabel.Text.Length - 3); i++)
                    {
                        numberMask = numberMask + "*";
                    }
                    numberLabel.Text = numberMask + numberLabel.Text.Substring(numberLabel.Text.Length - 3);
                }
                if (passwordLabel.Text.Length > 3)
                {
                    string passwordMask = string.Empty;
                    for (int j = 0; j < (passwordLabel.Text.Length - 3); j++)
                    {
                        passwordMask = passwordMask + "*";
                    }
                    passwordLabel.Text = passwordMask + passwordLabel.Text.Substring(passwordLabel.Text.Length - 3);
                }
            }
        }

        /// <summary>
        /// The first data key of each checked row goes into cardIds and the second supplies giftId;
        /// all are removed in one call. With nothing checked only a message is shown.
        /// </summary>
        private void lkbDelectCheck_Click(object sender, EventArgs e)
        {
            CheckBox checkBox;
            IList<long> cardIds = new List<long>();
            int giftId = 0;
            foreach (GridViewRow row in this.grdGiftCard.Rows)
            {
                checkBox = (CheckBox) row.FindControl("checkboxCol");
                // giftId is overwritten on every row, checked or not, so the call below gets the
                // value from the last row.
                giftId = Convert.ToInt32(this.grdGiftCard.DataKeys[row.RowIndex].Values[1], CultureInfo.InvariantCulture);
                if (checkBox.Checked)
                {
                    cardIds.Add(Convert.ToInt64(this.grdGiftCard.DataKeys[row.RowIndex].Values[0], CultureInfo.InvariantCulture));
                }
            }
            if (cardIds.Count > 0)
            {
                ProductCatalogManager.RemoveGiftRechargeableCard(giftId, cardIds);
                this.BindData();
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("GiftRechargeableCard", "IDS_Message_Delete_Success"), true);
            }
            else
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("GiftRechargeableCard", "IDS_ErrorMessage_No_Check"), false, true);
            }
        }

        private void lkbAddGiftCard_Click(object sender, EventArgs e)
        {
            // The gift id from the query string is passed on to the add-card page URL.
            int giftId = Globals.SafeInt(base.Page.Request.QueryString["giftId"], 0);
            HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_addGiftCard", new object[] { giftId }));
        }

        /// <summary>
        /// DataKeys[...].Value is the row's first key, the same one the checkbox delete reads as
        /// Values[0], and it must unbox as a long. The list is rebound only when removal succeeds.
        /// </summary>
        private void grdGiftCard_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            if (ProductCatalogManager.RemoveGiftRechargeableCard((long) this.grdGiftCard.DataKeys[e.RowIndex].Value))
            {
                this.BindData();
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("GiftRechargeableCard", "IDS_Message_Delete_Success"), true);
            }
            else
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("GiftRechargeableCard", "IDS_ErrorMessage_Delete_Error"), false);
            }
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindData();
        }

        /// <summary>
        /// Sets the pager index to -1 before rebinding, so that is the value BindData copies into
        /// the query's PageIndex.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            this.pager.PageIndex = -1;
            this.BindData();
        }

        /// <summary>
        /// Throws ResourceNotFoundException when the gift is missing or is not a
        /// RechargeablePhoneCard; otherwise shows the gift's name.
        /// </summary>
        private void CheckGift()
        {
            int giftId = Globals.SafeInt(base.Page.Request.QueryString["giftId"], 0);
            GiftInfo giftDetails = ProductCatalog.GetGiftDetails(giftId);
            if (giftDetails == null)
            {
                throw new ResourceNotFoundException(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("GiftRechargeableCard", "IDS_ErrorMessage_GiftNotFound"), new object[] { giftId }));
            }
            if (giftDetails.GiftType != GiftTypes.RechargeablePhoneCard)
            {
                throw new ResourceNotFoundException(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("GiftRechargeableCard", "IDS_ErrorMessage_GiftType"), new object[] { giftId }));
            }
            this.lblGiftName.Text = giftDetails.Name;
        }

        private void BindData()
        {
            // The page size is fixed at 20 here and copied to the pager so the page count it
            // computes matches.
            Pagination page = new Pagination();
            page.PageSize = 20;
            GiftCardQuery query = new GiftCardQuery();
            query.Page = page;
            // The key is spelled GiftId here and giftId elsewhere; ASP.NET query string lookup
            // ignores case, so both read the same value.
            query.GiftId = Globals.SafeInt(base.Page.Request.QueryString["GiftId"], 0);
            // Requires a date in the calendar; the first request supplies the default one.
            query.DueTime = new DateTime?(this.calDueTime.SelectedDate.Value);
            this.pager.PageSize = query.Page.PageSize;
            query.Page.PageIndex = this.pager.PageIndex;
            RecordSet<long, GiftRechargeableCardInfo> giftCardList = ProductCatalogManager.GetGiftCardList(query);
            this.grdGiftCard.DataSource = giftCardList.Items;
            this.grdGiftCard.DataBind();
            // The pager must have both PageSize and TotalRecords set before CalculateTotalPages is
            // called.
            this.pager.TotalRecords = this.currentPage.TotalRecords = giftCardList.TotalRecords;
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
            this.currentPage.PageIndex = this.pager.PageIndex;
            CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
        }
    }
}
