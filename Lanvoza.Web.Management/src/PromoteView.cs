/*
 * Edits the shared fields of a promotion: name, rich-text description, and start and end dates. A
 * PromoteSalesInfo set through Item fills the controls on the first request. Reading Item builds a
 * new one from the inputs and records validation results that IsValid and CurrentErrors then
 * report, so callers must read Item first.
 */
namespace Lanvoza.Web.Management
{
	using Lanvoza.Promotions.Components;
	using Lanvoza.SystemServices;
	using Lanvoza.Web.Controls;
	using kindeditor.Net;
	using System;
	using System.ComponentModel;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	[ParseChildren(true)]
	public class PromoteView : AdminTemplatedWebControl
	{
		private TextBox txtPromoteSalesName;
		private KindeditorControl fckDescription;
		private WebCalendar calendarStart;
		private WebCalendar calendarEnd;
		private PromoteSalesInfo promoteSales;
		private string errors = null;
		private bool isValid = true;

		protected override void AttachChildControls()
		{
			this.txtPromoteSalesName = (TextBox) this.FindControl("txtPromoteSalesName");
			this.fckDescription = (KindeditorControl) this.FindControl("fckDescription");
			this.calendarStart = (WebCalendar) this.FindControl("calendarStart");
			this.calendarEnd = (WebCalendar) this.FindControl("calendarEnd");
			if (!base.Page.IsPostBack && (this.promoteSales != null))
			{
				// The stored name is HTML-encoded, so it is decoded for display here and encoded
				// again when Item is read.
				this.txtPromoteSalesName.Text = Globals.HtmlDecode(this.promoteSales.Name);
				this.fckDescription.Text = this.promoteSales.Description;
				this.calendarStart.SelectedDate = new DateTime?(this.promoteSales.StartTime);
				this.calendarEnd.SelectedDate = new DateTime?(this.promoteSales.ClosingTime);
			}
		}

		public string CurrentErrors
		{
			get
			{
				return this.errors;
			}
		}

		public bool IsValid
		{
			get
			{
				return this.isValid;
			}
		}

		public PromoteSalesInfo Item
		{
			get
			{
				PromoteSalesInfo info = new PromoteSalesInfo();
				this.errors = string.Empty;
                info.Name = Globals.HtmlEncode(this.txtPromoteSalesName.Text);
				info.Description = this.fckDescription.Text;
                // Only the first failing date rule is reported, checked in order: missing start,
                // missing end, then end before start. Equal dates pass. The dates are copied into
                // the result only when all three checks pass.
                if (!this.calendarStart.SelectedDate.HasValue)
				{
					this.isValid = false;
					this.errors += (string) HttpContext.GetGlobalResourceObject("PromoteView", "IDS_ErrorMessage_StartTime_None");
				}
				else if (!this.calendarEnd.SelectedDate.HasValue)
				{
					this.isValid = false;
					this.errors += (string) HttpContext.GetGlobalResourceObject("PromoteView", "IDS_ErrorMessage_EndTime_None");
				}
                else if (this.calendarEnd.SelectedDate.Value < this.calendarStart.SelectedDate.Value)
				{
					this.isValid = false;
					this.errors += (string) HttpContext.GetGlobalResourceObject("PromoteView", "IDS_ErrorMessage_EndTime_Error");
				}
				else
				{
                    info.StartTime = this.calendarStart.SelectedDate.Value;
                    info.ClosingTime = this.calendarEnd.SelectedDate.Value;
				}
				// The description check runs independently of the date checks, so its message is
				// appended after any date error in the same errors string.
				if (string.IsNullOrEmpty(info.Description))
				{
					this.isValid = false;
					this.errors += (string) HttpContext.GetGlobalResourceObject("PromoteView", "IDS_ErrorMessage_NoDescription");
				}
				return info;
			}
			set
			{
				this.promoteSales = value;
			}
		}

		public void Reset()
		{
			// With both dates cleared, a following Item read fails the start-date check until a
			// date is picked again.
			this.calendarStart.SelectedDate = null;
			this.calendarEnd.SelectedDate = null;
			this.txtPromoteSalesName.Text = string.Empty;
			this.fckDescription.Text = string.Empty;
		}
	}
}
