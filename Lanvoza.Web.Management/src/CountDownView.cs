/*
 * Template control holding the countdown form fields, shared by the add and edit pages.
 * LoadCountDown moves a stored CountDownInfo into the controls, and FillCountDown moves the
 * controls back into an info object. FillCountDown collects missing-field problems in errors and
 * isValid, which callers read afterwards through CurrentErrors and IsValid. The child controls
 * must be found, through AttachChildControls, before either method runs.
 */
using System;
using System.Web.UI;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Lanvoza.Web.Management
{
    public class CountDownView : AdminTemplatedWebControl
    {
        /// <summary>
        /// Messages are joined with no separator and are never cleared, so they build up for the
        /// life of this control instance.
        /// </summary>
        private string errors = string.Empty;
        private bool isValid = true;
        private GroupBuyProductDropDownList dropGroupBuyProduct;

        private WebCalendar calendarEnd;

        private System.Web.UI.WebControls.TextBox txtPrice;

        private System.Web.UI.WebControls.TextBox txtContent;

        private DropDownList dropHour;

        /// <summary>
        /// Binds the product list and rebuilds the 24 hour items on every call, so dropHour always
        /// holds values "0" to "23".
        /// </summary>
        protected override void AttachChildControls()
        {
            this.dropGroupBuyProduct = (GroupBuyProductDropDownList)this.FindControl("dropGroupBuyProduct");
            this.calendarEnd = (WebCalendar)this.FindControl("calendarEnd");
            this.txtPrice = (System.Web.UI.WebControls.TextBox)this.FindControl("txtPrice");
            this.txtContent = (System.Web.UI.WebControls.TextBox)this.FindControl("txtContent");
            this.dropHour = (DropDownList)this.FindControl("dropHour");

            this.dropGroupBuyProduct.DataBind();
            this.BindHours();
        }

        private void BindHours()
        {
            this.dropHour.Items.Clear();

            for (int i = 0; i <= 23; i++)
            {
                this.dropHour.Items.Add(new ListItem(i.ToString(), i.ToString()));
            }

            // Midnight is the default hour for a new countdown.
            this.dropHour.SelectedValue = "0";
        }

        public void LoadCountDown(CountDownInfo countDownInfo)
        {
            this.dropGroupBuyProduct.SelectedValue = countDownInfo.ProductId;
            this.calendarEnd.SelectedDate = countDownInfo.EndDate;
            // Hour is 0 to 23, so its text always matches one of the items BindHours added.
            this.dropHour.SelectedValue = countDownInfo.EndDate.Hour.ToString();
            // The "F" fixed-point format uses the current culture's default number of decimal
            // places.
            this.txtPrice.Text = countDownInfo.CountDownPrice.ToString("F");
            this.txtContent.Text = Globals.HtmlDecode(countDownInfo.Content);
        }

        /// <summary>
        /// Hides the base member with `new` so that pages can trigger the protected
        /// EnsureChildControls. EditCountDown calls it before LoadCountDown, which reads the child
        /// control fields.
        /// </summary>
        public new void EnsureControls()
        {
            this.EnsureChildControls();
        }

        /// <summary>
        /// Only the product and the end date can make the form invalid. Price and content are
        /// always assigned, and ProductId is left unchanged when no product is chosen.
        /// </summary>
        public void FillCountDown(CountDownInfo countDownInfo)
        {
            if (this.dropGroupBuyProduct.SelectedValue.HasValue)
            {
                countDownInfo.ProductId = this.dropGroupBuyProduct.SelectedValue.Value;
            }
            else
            {
                this.isValid = false;
                this.errors += "限时抢购商品为必选项";
            }
            // Blank or unparseable price text is passed to SafeDecimal with 0 as the fallback
            // value.
            countDownInfo.CountDownPrice = Globals.SafeDecimal(this.txtPrice.Text.Trim(), 0.0M);
            countDownInfo.Content = Globals.HtmlEncode(this.txtContent.Text.Trim());

            // A missing date returns early, leaving EndDate as it was on the passed object.
            if (!this.calendarEnd.SelectedDate.HasValue)
            {
                this.isValid = false;
                this.errors += "结束日期为必填项";
                return;
            }
            else
            {
                // Combines the calendar's day with the hour list. Choosing hour "17" gives an end
                // time of 17:00:00 on that day, with minutes and seconds always 0.
                countDownInfo.EndDate = new DateTime(this.calendarEnd.SelectedDate.Value.Year, this.calendarEnd.SelectedDate.Value.Month, this.calendarEnd.SelectedDate.Value.Day, int.Parse(this.dropHour.SelectedValue), 0, 0);
            }
        }

        /// <summary>
        /// Reads the price box directly. It returns 0 when the control has not been found yet, when
        /// the text is empty, or when decimal.TryParse (current culture) fails.
        /// </summary>
        public decimal NeedPrice
        {
            get
            {
                if (this.txtPrice == null)
                {
                    return 0;
                }
                decimal needPrice = 0M;
                if (string.IsNullOrEmpty(this.txtPrice.Text) || !decimal.TryParse(this.txtPrice.Text.Trim(), out needPrice))
                {
                    return 0;
                }
                return needPrice;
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
    }
}
