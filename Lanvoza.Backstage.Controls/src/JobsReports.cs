/*
 * Shows the state of the job scheduler. Its timing values and running flag come from
 * Jobs.Instance().CurrentStats, and its jobs are split into two grids by their SingleThreaded
 * flag. The data is read and bound only on the first GET, and postbacks rely on the controls'
 * saved state.
 */
using Lanvoza.SystemServices.Configuration;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    [ ParseChildren(true)]
    [PrivilegeCheck(Resource.Schedulerreport_ManagePage)]
    public class JobsReports : AdminFramedTemplatedWebControl
    {
        private GridView grdSharedThreadJob;
        private GridView grdSingleThreadJob;
        private FormatedTimeLabel litCreateTime;
        private FormatedTimeLabel litLastStart;
        private FormatedTimeLabel litLastStop;
        private Literal litIsRunning;
        private Literal litInterval;

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                ExternalSkinFileName = "Admin/Shop/Skin-JobsReports.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            grdSharedThreadJob = (GridView)FindControl("grdSharedThreadJob");
            grdSingleThreadJob = (GridView)FindControl("grdSingleThreadJob");
            litCreateTime = (FormatedTimeLabel)FindControl("litCreateTime");
            litLastStart = (FormatedTimeLabel)FindControl("litLastStart");
            litLastStop = (FormatedTimeLabel)FindControl("litLastStop");
            litIsRunning = (Literal)FindControl("litIsRunning");
            litInterval = (Literal)FindControl("litInterval");
            // Because binding happens only outside postback, the page keeps the figures from its
            // first load; showing fresh ones needs a new GET.
            if (!Page.IsPostBack)
            {
                BingData();
            }
        }

        /// <summary>
        /// Each stats entry is unboxed directly, so Created, LastStart and LastStop must hold
        /// DateTime values and IsRunning a bool; a missing entry or a different type throws. The
        /// labels are optional and skipped when the skin lacks them, but both grids must exist.
        /// </summary>
        protected void BingData()
        {
            ListDictionary stats = Jobs.Instance().CurrentStats;
            if (this.litCreateTime != null)
            {
                this.litCreateTime.Time = (DateTime)stats["Created"];
            }
            if (this.litLastStart != null)
            {
                this.litLastStart.Time = (DateTime)stats["LastStart"];
            }
            if (this.litLastStop != null)
            {
                this.litLastStop.Time = (DateTime)stats["LastStop"];
            }
            if (this.litIsRunning != null)
            {
                // The running flag is shown as the localized yes or no text from the JobsReport
                // resources.
                this.litIsRunning.Text = (bool)stats["IsRunning"] ? (string)HttpContext.GetGlobalResourceObject("JobsReport", "IDS_Value_YES") : (string)HttpContext.GetGlobalResourceObject("JobsReport", "IDS_Value_NO");
            }
            if (this.litInterval != null)
            {
                // Convert.ToString with the invariant culture gives culture-independent text, and
                // a missing Minutes entry becomes an empty string.
                this.litInterval.Text = Convert.ToString(stats["Minutes"], CultureInfo.InvariantCulture);
            }
            
            ArrayList sharedJobs = new ArrayList();
            ArrayList singleJobs = new ArrayList();
            // Every job in CurrentJobs lands in exactly one of the two lists, decided only by
            // SingleThreaded.
            Hashtable jobs = Jobs.Instance().CurrentJobs;
            foreach (Job job in jobs.Values)
            {
                if (job.SingleThreaded)
                {
                    sharedJobs.Add(job);
                }
                else
                {
                    singleJobs.Add(job);
                }
            }
            this.grdSharedThreadJob.DataSource = sharedJobs;
            this.grdSingleThreadJob.DataSource = singleJobs;
            this.grdSharedThreadJob.DataBind();
            this.grdSingleThreadJob.DataBind();
        }
    }
}
