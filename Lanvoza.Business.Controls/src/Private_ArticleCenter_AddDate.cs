/*
 * Shows the current data item's AddedDate. OnDataBinding stores it in Text as a string, and Render
 * turns Text back into a date through Globals.SafeDateTime and formats it with
 * Formatter.FormatDate and ShowTime.
 */
using System;
using System.Web.UI.WebControls;
using System.Web;
using System.Web.UI;
using Lanvoza.Common;
using Lanvoza.SystemServices;
namespace Lanvoza.Business.Controls
{
	public class Private_ArticleCenter_AddDate : Literal
	{
        public const string TagID = "lit_Private_ArticleCenter_AddDate";
        private bool showTime;
        public Private_ArticleCenter_AddDate()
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
			base.Text = Formatter.FormatDate(Lanvoza.SystemServices.Globals.SafeDateTime(Text,DateTime.MinValue), ShowTime);
			base.Render(writer);
		}

		protected override void OnDataBinding(EventArgs e)
		{
			// Needs an active data-binding context, so the control belongs inside a data-bound
			// template; a null or DBNull value leaves Text as it was.
			object addedDate = DataBinder.Eval(this.Page.GetDataItem(), "AddedDate");
			if (addedDate != null && addedDate != DBNull.Value)
			{
				Text = addedDate.ToString();
			}

			base.OnDataBinding(e);
		}

		public bool ShowTime
		{
			get
			{
				return this.showTime;
			}
			set
			{
				this.showTime = value;
			}
		}
	}
}
