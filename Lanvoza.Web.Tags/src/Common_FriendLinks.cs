/*
 * Shows friendly links in a DataList from an .ascx skin. OnInit sets the default skin path, and
 * AttachChildControls applies the layout. On the first request only, BindFriendlys fetches the
 * visible links, capped by MaxNum. It reads them from agent settings or from the store, depending
 * on whether the request is an agent request.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Agents.Components;
    using Lanvoza.StoreManagement.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Collections.Generic;
    using System.Web.UI.WebControls;

    public class Common_FriendLinks : AscxTemplatedWebControl
    {
        private DataList dlstFriendlyLinks;
        private RepeatDirection repeatDirection = RepeatDirection.Vertical;
        /// <summary>
        /// The defaults are ten columns in vertical order; MaxNum starts as null and is passed to
        /// the managers as null.
        /// </summary>
        private int repeatColumns = 10;
        private int? maxNum;

        public int RepeatColumns
        {
            get
            {
                return this.repeatColumns;
            }
            set
            {
                this.repeatColumns = value;
            }
        }

        public RepeatDirection RepeatDirection
        {
            get
            {
                return this.repeatDirection;
            }
            set
            {
                this.repeatDirection = value;
            }
        }

        public int? MaxNum
        {
            get
            {
                return this.maxNum;
            }
            set
            {
                this.maxNum = value;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.SkinName = "/ascx/tags/Default/Skin-Common_FriendLinks.ascx";
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dlstFriendlyLinks = (DataList) this.FindControl("dlstFriendlyLinks");
            this.dlstFriendlyLinks.RepeatColumns = this.RepeatColumns;
            this.dlstFriendlyLinks.RepeatDirection = this.RepeatDirection;
            if (!base.Page.IsPostBack)
            {
                this.BindFriendlys();
            }
        }

        private void BindFriendlys()
        {
            IList<FriendlyLinksInfo> friendlyLinksIsVisible = null;
            // Agent requests read the agent's own link list; all other requests read the store's
            // list.
            if (HiContext.Current.IsAgentRequest)
            {
                friendlyLinksIsVisible = AgentSettingManage.GetFriendlyLinksIsVisible(this.MaxNum);
            }
            else
            {
                friendlyLinksIsVisible = StoreManager.GetFriendlyLinksIsVisible(this.MaxNum);
            }
            // On the first request nothing is bound when the result is null or empty, so the
            // DataList shows no items.
            if ((friendlyLinksIsVisible != null) && (friendlyLinksIsVisible.Count != 0))
            {
                this.dlstFriendlyLinks.DataSource = friendlyLinksIsVisible;
                this.dlstFriendlyLinks.DataBind();
            }
        }
    }
}
