/*
 * Lists the store's forum integrations in a grid and turns the grid's edit action into a redirect
 * to that integration's own settings page. The first request binds the list; if it is empty, a
 * default row is inserted first, so the grid is not left empty.
 */
namespace Lanvoza.Web.Management
{
    using ASPNET.WebControls;
    using Lanvoza.StoreManagement.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true), PrivilegeCheck(Privilege.SiteConfig1)]
    public class IntegrationForum : AdminFramedTemplatedWebControl
    {
        private CustomGridView grdIntegrationForumList;

        protected override void AttachChildControls()
        {
            this.grdIntegrationForumList = (CustomGridView) this.FindControl("grdIntegrationForumList");
            CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
            this.grdIntegrationForumList.RowEditing += new GridViewEditEventHandler(this.grdIntegrationForumList_RowEditing);
            if (!base.Page.IsPostBack)
            {
                // Binds only on the first request; postbacks keep the grid and its DataKeys from
                // view state, and RowEditing depends on those keys.
                this.BindIntegrationForum();
            }
        }

        private void BindIntegrationForum()
        {
            IList<IntegrationForumInfo> integrationForum = StoreManager.GetIntegrationForum();
            if (integrationForum.Count > 0)
            {
                this.grdIntegrationForumList.DataSource = integrationForum;
                this.grdIntegrationForumList.DataBind();
            }
            else
            {
                // Inserts and then reloads, so a first visit shows whatever default row
                // InsertIntegrationForum creates.
                StoreManager.InsertIntegrationForum();
                this.grdIntegrationForumList.DataSource = StoreManager.GetIntegrationForum();
                this.grdIntegrationForumList.DataBind();
            }
        }

        private void grdIntegrationForumList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // The row's data key holds the integer integration id; it is read back to load the
            // full record, including its URL pattern.
            IntegrationForumInfo integrationForumById = StoreManager.GetIntegrationForumById((int) this.grdIntegrationForumList.DataKeys[e.NewEditIndex].Value);
            // The stored URL is a format string whose {0} is replaced by the id; the DZ settings
            // page reads that id from its IntegrationForumId query value.
            string url = string.Format(integrationForumById.IntegrationForumURL, integrationForumById.IntegrationForumId);
            // Response.Redirect ends the response by default, so the grid never enters edit mode.
            base.Page.Response.Redirect(url);
        }
    }
}
