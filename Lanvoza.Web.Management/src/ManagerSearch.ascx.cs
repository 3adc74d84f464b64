/*
 * Search bar for the manager list that holds the search text, role and page size controls and
 * turns them into a ManagerQuery. Clicking the search button raises ReSearch so the host control
 * can rebind, and the host then reads Item to get the current filter.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// Manager管理时，用于查询的用户控件
    /// </summary>
    [ParseChildren(true)]
    public class ManagerSearch : AdminTemplatedWebControl
    {
        private TextBox txtSearchText;
        private PageSizeDropDownList dropPageSize;
        private IButton btnSearchButton;
        private RoleDropDownList dropRolesList;
        public event ReSearchEventHandler ReSearch;
        public delegate void ReSearchEventHandler(object sender, EventArgs e);
        /// <summary>
        /// ReSearch is raised only when a handler is attached; with none, the click has no effect.
        /// </summary>
        public void OnReSearch(object sender, EventArgs e)
        {
            if (ReSearch != null)
            {
                ReSearch(sender, e);
            }
        }

        protected override void AttachChildControls()
        {

            this.txtSearchText = (TextBox)this.FindControl("txtSearchText");
            this.dropPageSize = (PageSizeDropDownList)this.FindControl("dropPageSize");

            this.btnSearchButton = ButtonManager.Create(this.FindControl("btnSearchButton"));
            this.dropRolesList = (RoleDropDownList)this.FindControl("dropRolesList");
            this.btnSearchButton.Click += new EventHandler(this.btnSearchButton_Click);
            // A fresh ManagerQuery supplies the default page size shown in the drop-down.
            ManagerQuery query = new ManagerQuery();

            if (this.dropPageSize != null)
                this.dropPageSize.SelectedValue = query.PageSize;
            if (dropRolesList != null)
                dropRolesList.DataBind();

        }
        private void btnSearchButton_Click(object sender, EventArgs e)
        {
            this.OnReSearch(sender, e);
        }
        /// <summary>
        /// A new query is built on every read from the controls' current values, and a missing
        /// control leaves that field at the query's default.
        /// </summary>
        public ManagerQuery Item
        {
            get
            {
                ManagerQuery query = new ManagerQuery();
                if (this.txtSearchText != null)
                    query.SearchText = this.txtSearchText.Text.Trim();
                if (this.dropRolesList != null)
                {
                    // An empty role selection leaves RoleId at its default.
                    if (this.dropRolesList.SelectedValue.ToString().Length > 0)
                        query.RoleId = this.dropRolesList.SelectedValue;
                }
                if (this.dropPageSize != null)
                    query.PageSize = this.dropPageSize.SelectedValue;

                return query;
            }
        }
    }
}
