/*
 * A Literal that renders AddedDate through Formatter.FormatDate, and includes the time when
 * ShowTime is set. Its ID stays fixed at TagID.
 */
using System;
using System.ComponentModel;
using System.Web;

using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;


namespace Lanvoza.Business.Controls
{
    public class Common_Help_Time : Literal
    {
        public const string TagID = "lit_Common_Help_Time";

        public Common_Help_Time()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Text is replaced at render time, so any text set earlier is overwritten by the
            // formatted date.
            this.Text = Lanvoza.SystemServices.Formatter.FormatDate(this.AddedDate, this.ShowTime);
            base.Render(writer);
        }

        [Browsable(false)]
        public DateTime AddedDate
        {
            // The date is kept in view state so it survives postbacks. ShowTime, by contrast, is a
            // plain field and must be set on each request.
            get { return (DateTime)ViewState["AddedDate"]; }
            set { ViewState["AddedDate"] = value; }
        }


        bool showTime;
        public bool ShowTime
        {
            get { return showTime; }
            set { showTime = value; }
        }
    }
}
