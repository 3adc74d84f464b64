/*
 * Provides a promotion search bar that leaves the actual querying to whoever subscribes to
 * ReSearch. When the search button is clicked, the click is forwarded as ReSearch with the same
 * sender and arguments. The subscriber then reads Item to get a PromoteSalesQuery built from the
 * name, promotion type and page size fields.
 */
using System;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using System.Web.UI.WebControls;

namespace Lanvoza.Backstage.Controls
{
    [System.Web.UI.ParseChildren(true)]
    public class PromoteSalesSearch : AdminTemplatedWebControl
    {
        // Events
        public event ReSearchEventHandler ReSearch;

        // Methods
        public void OnReSearch(object sender, EventArgs e)
        {
            // With no subscribers, a click does nothing.
            if (this.ReSearch != null)
            {
                this.ReSearch(sender, e);
            }
        }

        private PageSizeDropDownList dropPageSize;
        private TextBox txtPromoteSalesName;
        private PromoteTypeDropDownList dropPromoteType;
        private IButton btnSearchButton;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Promote/Skin-PromoteSalesSearch.ascx";
            }
            else
                this.ExternalSkinFileName = SkinName;

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            dropPageSize = (PageSizeDropDownList)FindControl("dropPageSize");
            txtPromoteSalesName = (TextBox)FindControl("txtPromoteSalesName");
            dropPromoteType = (PromoteTypeDropDownList)FindControl("dropPromoteType");
            btnSearchButton = ButtonManager.Create(FindControl("btnSearchButton"));
            // Only the search button is wired. Changing the page size or type alone raises no
            // event; the new values are only picked up on the next ReSearch.
            btnSearchButton.Click += new System.EventHandler(btnSearchButton_Click);


        }

        /// <summary>
        /// Each read builds a new query from the current field values. A skin that lacks one of the
        /// controls leaves that property at PromoteSalesQuery's default, and the name is trimmed.
        /// </summary>
        public PromoteSalesQuery Item
        {
            get
            {
                PromoteSalesQuery item = new PromoteSalesQuery();

                if (this.txtPromoteSalesName != null)
                {
                    item.Name = this.txtPromoteSalesName.Text.Trim();
                }
                if (this.dropPromoteType != null)
                {
                    item.PromoteSalesType = this.dropPromoteType.SelectedValue;
                }

                if (this.dropPageSize != null)
                {
                    item.Page.PageSize = this.dropPageSize.SelectedValue;
                }

                return item;
            }
        }

        private void btnSearchButton_Click(object sender, EventArgs e)
        {
            OnReSearch(sender, e);
        }

        // Nested Types
        public delegate void ReSearchEventHandler(object sender, EventArgs e);
    }
}
