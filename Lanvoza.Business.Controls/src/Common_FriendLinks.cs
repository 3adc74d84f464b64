/*
 * A templated control that lists friendly links in the skin's dlstFriendlyLinks DataList. Its
 * direction and column count come from the properties, which default to vertical with 10 columns,
 * and they are applied on every request. The link list from BrowseWizard.GetFriendlyLinkList is
 * bound only on the first request and only when it has at least one entry.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 友情链接
    /// </summary>
    public class Common_FriendLinks : Lanvoza.Web.Controls.TemplatedWebControl
    {
        DataList dlstFriendlyLinks;
        private RepeatDirection repeatDirection=RepeatDirection.Vertical;
        /// <summary>
        /// With a vertical direction, 10 columns means items fill downward and wrap across up to 10
        /// columns.
        /// </summary>
        private int repeatColumns=10;
        public int RepeatColumns
        {
            get {
                return this.repeatColumns; 
            }
            set { 
                this.repeatColumns = value;
            }
        }
        public RepeatDirection RepeatDirection
        {
            get {
                return this.repeatDirection; 
            }
            set {
                this.repeatDirection = value; 
            }
        }
        private int? maxNum;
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

        /// <summary>
        /// With no SkinName, the default skin Tags/Default/Skin-Common_FriendLinks.ascx is used;
        /// this is set before base.OnInit runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Default/Skin-Common_FriendLinks.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dlstFriendlyLinks = (DataList)this.FindControl("dlstFriendlyLinks");
            this.dlstFriendlyLinks.RepeatColumns = this.RepeatColumns;
            this.dlstFriendlyLinks.RepeatDirection = this.RepeatDirection;
            if (!Page.IsPostBack)
            {
                BindFriendlys();
            }
        }

        /// <summary>
        /// A null or empty result leaves the DataList unbound, so it renders no link items.
        /// </summary>
        private void BindFriendlys()
        {
            IList<FriendlyLinksInfo> links = BrowseWizard.GetFriendlyLinkList();
            if (links != null && links.Count != 0)
            {
                this.dlstFriendlyLinks.DataSource = links;
                this.dlstFriendlyLinks.DataBind();
            }
        }
    }
}
