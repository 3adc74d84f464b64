/*
 * Holds the member search criteria inputs for a member list page. Clicking search raises the
 * public ReSearch event, and the host page then reads Item to build a MemberQuery from the current
 * inputs. Every input except the button is null-checked before use in Item, so a skin may leave
 * those out. On first load the dropdowns are bound and preset, including a rank taken from the
 * rankId query string.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class MemberSearch : AdminTemplatedWebControl
    {
        /// <summary>
        /// Backing delegate for the ReSearch event, managed through the explicit add and remove
        /// accessors below.
        /// </summary>
        private ReSearchEventHandler reSearchHandler;
        private TextBox txtSearchText;
        private PageSizeDropDownList dropPageSize;
        private AccountStatusDropDownList dropAccountStatus;
        private IButton btnSearchButton;
        private MemberRankDropDownList dropMemberRank;

        public event ReSearchEventHandler ReSearch
        {
            add
            {
                this.reSearchHandler += value;
            }
            remove
            {
                this.reSearchHandler -= value;
            }
        }

        /// <summary>
        /// Invokes subscribers only when at least one is attached. With none, a search click does
        /// nothing.
        /// </summary>
        public void OnReSearch(object sender, EventArgs e)
        {
            if (reSearchHandler != null)
            {
                reSearchHandler(sender, e);
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Membership/Skin-MemberSearch.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.txtSearchText = (TextBox) this.FindControl("txtSearchText");
            this.dropPageSize = (PageSizeDropDownList) this.FindControl("dropPageSize");
            this.dropAccountStatus = (AccountStatusDropDownList) this.FindControl("dropUserStateList");
            this.btnSearchButton = ButtonManager.Create(this.FindControl("btnSearchButton"));
            this.dropMemberRank = (MemberRankDropDownList) this.FindControl("rankList");
            this.btnSearchButton.Click += new EventHandler(this.btnSearchButton_Click);
            if (!this.Page.IsPostBack)
            {
                this.InitializeControls();
            }
        }

        /// <summary>
        /// Forwards the button's sender and arguments unchanged to ReSearch subscribers.
        /// </summary>
        private void btnSearchButton_Click(object sender, EventArgs e)
        {
            this.OnReSearch(sender, e);
        }

        protected void InitializeControls()
        {
            // Used only to read the default page size of a new MemberQuery, so the dropdown starts
            // on the same value that Item would use.
            MemberQuery query = new MemberQuery();
            if (this.dropAccountStatus != null)
            {
                this.dropAccountStatus.DataBind();
            }
            if (this.dropPageSize != null)
            {
                this.dropPageSize.SelectedValue = query.PageSize;
            }
            if (this.dropMemberRank != null)
            {
                this.dropMemberRank.DataBind();
            }
            int result = 0;
            // A rankId that is missing or not an integer leaves the rank dropdown at its bound
            // default.
            if ((this.Page.Request.QueryString["rankId"] != null) && int.TryParse(this.Page.Request.QueryString["rankId"], out result))
            {
                this.dropMemberRank.SelectedValue = new int?(result);
            }
        }

        /// <summary>
        /// Builds a new query on every read from the current control values. Anything the skin
        /// omits keeps the MemberQuery default, and the rank filter is set only when a rank is
        /// selected.
        /// </summary>
        public MemberQuery Item
        {
            get
            {
                MemberQuery query = new MemberQuery();
                if (this.txtSearchText != null)
                {
                    query.SearchText = this.txtSearchText.Text.Trim();
                }
                if (this.dropAccountStatus != null)
                {
                    query.Status = this.dropAccountStatus.SelectedValue;
                }
                if (this.dropPageSize != null)
                {
                    query.PageSize = this.dropPageSize.SelectedValue;
                }
                if ((this.dropMemberRank != null) && this.dropMemberRank.SelectedValue.HasValue)
                {
                    query.MemberRankId = this.dropMemberRank.SelectedValue.Value;
                }
                return query;
            }
        }

        /// <summary>
        /// The signature matches EventHandler, so the button's Click arguments can be passed
        /// straight through.
        /// </summary>
        public delegate void ReSearchEventHandler(object sender, EventArgs e);
    }
}
