/*
 * Shows a bound item's AddedDate as formatted text. OnDataBinding copies the raw value into Text,
 * and Render parses Text back into a DateTime and formats it with Formatter.FormatDate, adding the
 * time when ShowTime is set.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class Private_HelpCenter_AddDate : Literal
    {
        public const string TagID = "lit_Private_HelpCenter_AddDate";

        public Private_HelpCenter_AddDate()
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
            // default(DateTime) is passed to SafeDateTime as the fallback value, and whatever it
            // returns is formatted.
            this.Text = Formatter.FormatDate(Globals.SafeDateTime(this.Text,default(DateTime)), ShowTime);

            base.Render(writer);
        }

        protected override void OnDataBinding(System.EventArgs e)
        {
            //获取帮助日期
            object addDate = DataBinder.Eval(this.Page.GetDataItem(), "AddedDate");
            // A null or DBNull value leaves Text as it was, so Render then formats that earlier
            // text instead.
            if (addDate != null && addDate != System.DBNull.Value)
                this.Text = addDate.ToString();

            base.OnDataBinding(e);
        }

        bool showTime;
        public bool ShowTime
        {
            get { return showTime; }
            set { showTime = value; }
        }
    }
}
