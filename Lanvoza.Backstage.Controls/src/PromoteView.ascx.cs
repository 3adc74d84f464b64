/*
 * Provides an edit form for a promotion's name, rich-text description and start/closing dates.
 * Setting Item stores a promotion, which AttachChildControls copies into the fields on the first
 * load only, so Item must be set before that runs. Reading Item does the reverse: it builds a new
 * PromoteSalesInfo from the fields, checks the dates, runs Enterprise Library validation, and
 * records the results in CurrentErrors and IsValid. Callers read Item first and then check IsValid
 * and CurrentErrors. The name is HTML-decoded into the textbox and HTML-encoded on the way out.
 */
using System;
using Lanvoza.Common;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using FredCK.FCKeditorV2;
using Lanvoza.Web.Controls;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using System.Web;

namespace Lanvoza.Backstage.Controls
{
    [System.Web.UI.ParseChildren(true)]
    public class PromoteView : AdminTemplatedWebControl
    {
        private TextBox txtPromoteSalesName;
        private FCKeditor fckDescription;
        private Lanvoza.Web.Controls.Calendar calendarStart;
        private Lanvoza.Web.Controls.Calendar calendarEnd;
        

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Promote/Skin-PromoteView.ascx";
            }
            else
                this.ExternalSkinFileName = SkinName;

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            txtPromoteSalesName = (TextBox)FindControl("txtPromoteSalesName");
            fckDescription = (FCKeditor)FindControl("fckDescription");
            calendarStart = (Lanvoza.Web.Controls.Calendar)FindControl("calendarStart");
            calendarEnd = (Lanvoza.Web.Controls.Calendar)FindControl("calendarEnd");
             if (!Page.IsPostBack)
            {
                // If no promotion was assigned through Item's setter, the fields are left as the
                // skin renders them.
                if (promoteSales != null)
                {
                    string date = HiContext.Current.User.Profile.DateFormat;

                    txtPromoteSalesName.Text = Globals.HtmlDecode(promoteSales.Name);
                    fckDescription.Value = promoteSales.Description;
                    calendarStart.SelectedDate = promoteSales.StartTime;
                    calendarEnd.SelectedDate = promoteSales.ClosingTime;
                }
            }
        }

        public PromoteSalesInfo Item
        {
            get
            {
                // The error text is cleared on each read, so it only describes the latest call.
                errors = string.Empty;
                PromoteSalesInfo item = new PromoteSalesInfo();

                item.Name = Globals.HtmlEncode(txtPromoteSalesName.Text);
                item.Description = fckDescription.Value;

                // The date checks form one chain, so only the first failure is reported. Dates are
                // copied only when both are present and end is not before start, which means equal
                // dates pass. For example, start on the 10th and end on the 9th adds EndTime_Error
                // and leaves the item's times at their defaults.
                if (!calendarStart.SelectedDate.HasValue)
                {

                    isValid = false;
                    errors += (string)HttpContext.GetGlobalResourceObject("PromoteView", "IDS_ErrorMessage_StartTime_None");
                }
                else if (!calendarEnd.SelectedDate.HasValue)
                {


                    isValid = false;
                    errors += (string)HttpContext.GetGlobalResourceObject("PromoteView", "IDS_ErrorMessage_EndTime_None");
                }
                else if (calendarEnd.SelectedDate.Value < calendarStart.SelectedDate.Value)
                {


                    isValid = false;
                    errors += (string)HttpContext.GetGlobalResourceObject("PromoteView", "IDS_ErrorMessage_EndTime_Error");
                }
                else
                {
                    item.StartTime = calendarStart.SelectedDate.Value;
                    item.ClosingTime = calendarEnd.SelectedDate.Value;
                }
                // Validation runs even after a date error, so messages from both steps can pile up
                // in errors.
                ValidationResults results = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate<PromoteSalesInfo>(item);
                if (!results.IsValid)
                {
                    isValid = false;
                    foreach (ValidationResult result in results)
                    {
                        this.errors += Formatter.FormatErrorMessage(result.Message);
                    }
                }
                

                return item;
            }
            set
            {
                promoteSales = value;
            }
        }

        /// <summary>
        /// Clears only the name and description; the dates, errors and isValid are left as they
        /// are.
        /// </summary>
        public void Reset()
        {
            this.txtPromoteSalesName.Text = string.Empty;
            this.fckDescription.Value = string.Empty;
        }

        /// <summary>
        /// Starts true; the Item getter only ever sets it to false.
        /// </summary>
        private bool isValid = true;

        public string CurrentErrors
        {
            get { return errors; }
        }

        public bool IsValid
        {
            get { return isValid; }
        }

        private Lanvoza.Promotions.Components.PromoteSalesInfo promoteSales;
        private string errors;
    }
}
