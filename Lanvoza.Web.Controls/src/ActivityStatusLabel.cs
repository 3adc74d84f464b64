/*
 * Shows an activity status as fixed Chinese text, filling Label.Text at render time from the
 * status kept in view state.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.SalesManagement.Components;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// An order's activity state in words.
    /// </summary>
    public class ActivityStatusLabel : Label
    {
        public ActivityStatus StatusCode
        {
            get
            {
                // An unset status reads as InProgress, so a label given no status shows the
                // in-progress text.
                if (this.ViewState["StatusCode"] == null)
                {
                    return ActivityStatus.InProgress;
                }
                return (ActivityStatus) this.ViewState["StatusCode"];
            }
            set
            {
                this.ViewState["StatusCode"] = value;
            }
        }

        public static string GetStatusText(ActivityStatus status)
        {
            switch (status)
            {
                case ActivityStatus.InProgress:
                    return "进行中";

                case ActivityStatus.Closed:
                    return "已关闭";

                case ActivityStatus.Successed:
                    return "交易成功";

                case ActivityStatus.GroupBuyAccess:
                    return "团购成功";

                case ActivityStatus.GroupBuyFaild:
                    return "团购失败";
            }
            // Any status not listed here gives an empty string, so the label renders empty.
            return string.Empty;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Text is replaced on every render, so text assigned elsewhere never shows.
            this.Text = GetStatusText(this.StatusCode);
            base.Render(writer);
        }
    }
}
