/*
 * Lists the entries returned by EventLogs in a grid, binding them once when the page is first
 * requested.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System;

namespace Lanvoza.Backstage.Controls
{
    [PrivilegeCheck(Resource.systemAnalysis)]
    [ParseChildren(true)]
    public class SystemLogs : AdminFramedTemplatedWebControl
    {
        private CustomGridView grdSystemLogs;

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Shop/Skin-SystemLogs.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {

            grdSystemLogs = (CustomGridView)FindControl("grdSystemLogs");
            // On postback the grid keeps its rows from view state, so entries are fetched again
            // only on a fresh request.
            if (!Page.IsPostBack)
            {
                GetSystemLogs();
            }

        }

        /// <summary>
        /// 装载系统日志
        /// </summary>
        public void GetSystemLogs()
        {
            // Every entry that GetEventLogEntries returns is bound to the grid in one call.
            grdSystemLogs.DataSource = EventLogs.GetEventLogEntries();
            grdSystemLogs.DataBind();
        }

    }
}
