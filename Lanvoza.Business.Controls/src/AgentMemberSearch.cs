/*
 * Reads a member search form from a skin and turns it into a MemberQuery. AttachChildControls
 * finds the skin's child controls and hooks the search button. On the first request it also fills
 * the lists through InitializeControls. A button click is passed on as the ReSearch event, after
 * which a host reads Item to get the current filters. Item builds a fresh query on each read and
 * skips any control the skin does not contain.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class AgentMemberSearch : TemplatedWebControl
    {
        /// <summary>
        /// Raised when the search button is clicked; handlers are expected to read Item afterwards
        /// to run the search.
        /// </summary>
        public event ReSearchEventHandler ReSearch;

        private TextBox txtSearchText;
        private PageSizeDropDownList dropPageSize;
        private AccountStatusDropDownList dropAccountStatus;
        private IButton btnSearchButton;
        private MemberRankDropDownList dropMemberRank;
        public delegate void ReSearchEventHandler(object sender, EventArgs e);


        public void OnReSearch(object sender, EventArgs e)
        {
            if (ReSearch != null)
            {
                ReSearch(sender, e);
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // With no skin name set, the bundled agent skin is loaded; otherwise the named skin
            // replaces it.
            if (base.SkinName == null)
            {
                ExternalSkinFileName = "Agent/Skin-AgentMemberSearch.ascx";
            }
            else
            {
                ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// 搜索控件绑定
        /// </summary>
        protected override void AttachChildControls()
        {
            // FindControl yields null for an id the skin lacks; the search button below is used
            // without a check, so the skin must supply it.
            this.txtSearchText = (TextBox)FindControl("txtSearchText");
            this.dropPageSize = (PageSizeDropDownList)FindControl("dropPageSize");
            this.dropAccountStatus = (AccountStatusDropDownList)FindControl("dropUserStateList");
            this.btnSearchButton = ButtonManager.Create(FindControl("btnSearchButton"));
            this.dropMemberRank = (MemberRankDropDownList)FindControl("rankList");

            this.btnSearchButton.Click += new EventHandler(this.btnSearchButton_Click);

            // Lists are bound and defaults set only on the first request; on postbacks the
            // controls keep what the user posted.
            if (!Page.IsPostBack)
            {
                this.InitializeControls();
            }
           
        }

        #region 事件
        private void btnSearchButton_Click(object sender, EventArgs e)
        {
            this.OnReSearch(sender, e);
        }


        #endregion


        protected void InitializeControls()
        {
            // A fresh query supplies the default page size shown in the drop-down.
            MemberQuery memberQuery = new MemberQuery();
            if (this.dropAccountStatus != null)
            {
                this.dropAccountStatus.DataBind();
            }

            if (this.dropPageSize != null)
            {
                this.dropPageSize.SelectedValue = memberQuery.PageSize;
            }

            if (this.dropMemberRank != null)
            {
                this.dropMemberRank.DataBind();
            }

            int rankId;
            // A rankId in the URL, e.g. ?rankId=3, preselects that rank; a missing or non-numeric
            // value leaves the list's bound default.
            if (Page.Request.QueryString["rankId"] != null && int.TryParse(Page.Request.QueryString["rankId"], out rankId))
            {
                this.dropMemberRank.SelectedValue = rankId;
            }

        }


        #region public method

        public MemberQuery Item
        {
            get
            {

                // Each read starts from a new query, so fields whose control is absent keep the
                // query's defaults.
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
                if (this.dropMemberRank != null)
                {
                    // A null selection leaves MemberRankId at its default value.
                    int? rankId = this.dropMemberRank.SelectedValue;
                    if (rankId.HasValue)
                        query.MemberRankId = this.dropMemberRank.SelectedValue.Value;
                }

                return query;
            }
        }


        #endregion


    }
}
