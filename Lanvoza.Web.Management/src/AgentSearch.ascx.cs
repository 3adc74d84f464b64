/*
 * Builds an agent search form inside an admin template. On first load it fills the status, rank
 * and page-size lists, and the Item property turns the current form values into a UserSearchQuery.
 * Clicking the search button raises ReSearch, so the hosting page can read Item and rerun its own
 * search. AttachChildControls must run first, because every other member works through the
 * controls it looks up by ID.
 */
namespace Lanvoza.Web.Management
{
    using Lanvoza.SystemServices;
    using ASPNET.WebControls;
    using Lanvoza.Web.Controls;
    using System;
    using System.Runtime.CompilerServices;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class AgentSearch : AdminTemplatedWebControl
    {
        /// <summary>
        /// Backing delegate for ReSearch, which stays null until a handler subscribes.
        /// </summary>
        private ReSearchEventHandler reSearchHandler;
        private TextBox txtSearchText;
        private TextBox txtMaxBalance;
        private TextBox txtMinBalance;
        private YesNoRadioButtonList radlSearchUsername;
        private YesNoRadioButtonList radlSearchEmail;
        private PageSizeDropDownList dropPageSize;
        private AccountStatusDropDownList dropAccountStatus;
        private IButton btnSearchButton;
        private AgentialRankDropDownList dropAgentRank;

        public event ReSearchEventHandler ReSearch
        {
            // Synchronized locks the instance, so concurrent add and remove calls cannot lose a
            // handler while the delegates are combined.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.reSearchHandler = (ReSearchEventHandler) System.Delegate.Combine(this.reSearchHandler, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.reSearchHandler = (ReSearchEventHandler) System.Delegate.Remove(this.reSearchHandler, value);
            }
        }

        /// <summary>
        /// This method is public, so other code can raise the event too. With no subscribers it
        /// does nothing, and it passes the original sender through unchanged.
        /// </summary>
        public void OnReSearch(object sender, System.EventArgs e)
        {
            if (this.reSearchHandler != null)
            {
                this.reSearchHandler(sender, e);
            }
        }

        protected override void AttachChildControls()
        {
            this.txtSearchText = (TextBox) this.FindControl("txtSearchText");
            this.dropPageSize = (PageSizeDropDownList) this.FindControl("dropPageSize");
            // The control IDs differ from the field names here, so the template must use
            // dropUserStateList and drpAgentRankList.
            this.dropAccountStatus = (AccountStatusDropDownList) this.FindControl("dropUserStateList");
            this.radlSearchUsername = (YesNoRadioButtonList) this.FindControl("radlSearchUsername");
            this.radlSearchEmail = (YesNoRadioButtonList) this.FindControl("radlSearchEmail");
            this.btnSearchButton = ButtonManager.Create(this.FindControl("btnSearchButton"));
            this.dropAgentRank = (AgentialRankDropDownList) this.FindControl("drpAgentRankList");
            this.txtMaxBalance = (TextBox) this.FindControl("txtMaxBalance");
            this.txtMinBalance = (TextBox) this.FindControl("txtMinBalance");
            // Handlers are not kept between requests, so the click handler is wired on each
            // request, postbacks included.
            this.btnSearchButton.Click += new System.EventHandler(this.btnSearchButton_Click);
            // Defaults are set only on first load, so a postback keeps what the user chose.
            if (!base.Page.IsPostBack)
            {
                this.InitializeControls();
            }
        }

        private void btnSearchButton_Click(object sender, System.EventArgs e)
        {
            this.OnReSearch(sender, e);
        }

        protected void InitializeControls()
        {
            // A fresh UserQuery is used only to read its default page size.
            UserQuery query = new UserQuery();
            if (this.dropAccountStatus != null)
            {
                this.dropAccountStatus.DataBind();
            }
            if (this.dropPageSize != null)
            {
                this.dropPageSize.SelectedValue = query.PageSize;
            }
            if (this.dropAgentRank != null)
            {
                this.dropAgentRank.DataBind();
            }
            int result = 0;
            // A numeric rankId in the URL preselects that rank; for example, ?rankId=3 selects
            // rank 3. A missing or non-numeric value leaves the list's bound selection in place.
            if ((base.Page.Request.QueryString["rankId"] != null) && int.TryParse(base.Page.Request.QueryString["rankId"], out result))
            {
                this.dropAgentRank.SelectedValue = new int?(result);
            }
        }

        public Lanvoza.Customers.Components.UserSearchQuery Item
        {
            get
            {
                int? nullable;
                Lanvoza.Customers.Components.UserSearchQuery query = new Lanvoza.Customers.Components.UserSearchQuery();
                if (this.txtSearchText != null)
                {
                    // The trimmed text is HTML-encoded before it goes into the query, and an empty
                    // box gives an empty name.
                    query.UserName = Globals.HtmlEncode(this.txtSearchText.Text.Trim());
                }
                if (this.dropAccountStatus != null)
                {
                    query.Status = this.dropAccountStatus.SelectedValue;
                }
                if (this.dropAgentRank != null)
                {
                    nullable = this.dropAgentRank.SelectedValue;
                    // When no rank is selected, RankId keeps the query's default value.
                    if (nullable.HasValue)
                    {
                        query.RankId = new int?(this.dropAgentRank.SelectedValue.Value);
                    }
                }
                if (this.dropPageSize != null)
                {
                    query.PageSize = this.dropPageSize.SelectedValue;
                }
                return query;
            }
        }

        /// <summary>
        /// Returns the parsed value when the text parses under the current culture, and the given
        /// fallback otherwise: "12.5" gives 12.5, and "abc" with fallback 0 gives 0.
        /// </summary>
        private decimal SafeDecimal(string text, decimal result)
        {
            decimal parsed;
            if (decimal.TryParse(text, out parsed))
            {
                result = parsed;
            }
            return result;
        }

        public delegate void ReSearchEventHandler(object sender, System.EventArgs e);
    }
}
