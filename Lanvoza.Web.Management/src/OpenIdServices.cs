/*
 * Admin control that shows OpenID plugin items in two lists, one for configured items and one for
 * empty ones, each from its own helper call. Every request looks up the child grids and panels
 * from the template and hooks the delete handler on the configured grid. Both lists are bound only
 * on first load or after a delete. For each list, one of two panels is shown: the grid when items
 * exist, or a note otherwise.
 */
#region

using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Customers.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

#endregion

namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.PlatformServices)]
    public class OpenIdServices : AdminFramedTemplatedWebControl
    {
        #region Fields

        private GridView grdConfigedItems;
        GridView grdEmptyList;
        Panel pnlConfigedList;
        Panel pnlEmptyList;
        Panel pnlConfigedNote;
        Panel pnlEmptyNote;

        #endregion
        protected override void AttachChildControls()
        {
            grdConfigedItems = (GridView)FindControl("grdConfigedItems");
            grdEmptyList = (GridView)FindControl("grdEmptyList");
            pnlConfigedList = (Panel)FindControl("pnlConfigedList");
            pnlEmptyList = (Panel)FindControl("pnlEmptyList");
            pnlConfigedNote = (Panel)FindControl("pnlConfigedNote");
            pnlEmptyNote = (Panel)FindControl("pnlEmptyNote");

            // Attached on every request, postbacks included, so the delete event raised by a
            // postback reaches this handler.
            grdConfigedItems.RowDeleting += grdConfigedItems_RowDeleting;
            // Binding only on first load lets the grids keep their state across postbacks.
            if (!Page.IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            BindConfigedList();
            BindEmptyList();
        }

        private void BindConfigedList()
        {
            API.PluginItemCollection pluginItemCollection = OpenIdHelper.GetConfigedItems();

            // A null collection and an empty one both show the note panel instead of the grid.
            if (pluginItemCollection != null && pluginItemCollection.Count > 0)
            {
                grdConfigedItems.DataSource = pluginItemCollection.Items;
                grdConfigedItems.DataBind();
                
                pnlConfigedList.Visible = true;
                pnlConfigedNote.Visible = false;
            }
            else
            {
                pnlConfigedList.Visible = false;
                pnlConfigedNote.Visible = true;
            }
        }

        private void BindEmptyList()
        {
            API.PluginItemCollection pluginItemCollection = OpenIdHelper.GetEmptyItems();

            if (pluginItemCollection != null && pluginItemCollection.Count > 0)
            {
                grdEmptyList.DataSource = pluginItemCollection.Items;
                grdEmptyList.DataBind();

                pnlEmptyList.Visible = true;
                pnlEmptyNote.Visible = false;
            }
            else
            {
                pnlEmptyList.Visible = false;
                pnlEmptyNote.Visible = true;
            }
        }

        private void grdConfigedItems_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The row's FullName data key names the settings to remove, so the grid must declare
            // FullName among its data keys.
            string fullName = grdConfigedItems.DataKeys[e.RowIndex]["FullName"].ToString();
            OpenIdHelper.DeleteSettings(fullName);
            // Both lists are rebound because a postback does not rebind them otherwise.
            BindData();
        }
    }
}
