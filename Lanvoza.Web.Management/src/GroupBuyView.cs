/*
 * An admin form for creating or editing a group-buy promotion. Once the child controls are
 * located, LoadGroupBuy copies a GroupBuyInfo into the form fields, and FillGroupBuy reads the
 * fields back into a GroupBuyInfo. FillGroupBuy records missing required input in the isValid and
 * errors fields rather than throwing, so callers read IsValid and CurrentErrors after filling.
 */
using System;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;


namespace Lanvoza.Web.Management
{
    public class GroupBuyView : AdminTemplatedWebControl
    {
        /// <summary>
        /// Messages are appended with no separator and the field is never cleared, so they build up
        /// over the control's lifetime.
        /// </summary>
        private string errors = string.Empty;
        private bool isValid = true;
        private GroupBuyProductDropDownList dropGroupBuyProduct;
        private WebCalendar calendarEnd;
        private TextBox txtNeedPrice;
        private TextBox txtMaxCount;
        private TextBox txtCount;
        private TextBox txtPrice;
        private TextBox txtContent;
        private DropDownList dropHour;
        /// <summary>
        /// Each FindControl result is cast directly, so a missing ID or a control of the wrong type
        /// fails here or at the DataBind below.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.dropGroupBuyProduct = (GroupBuyProductDropDownList)this.FindControl("dropGroupBuyProduct");
            this.calendarEnd = (WebCalendar)this.FindControl("calendarEnd");
            this.txtNeedPrice = (TextBox)this.FindControl("txtNeedPrice");
            this.txtMaxCount = (TextBox)this.FindControl("txtMaxCount");
            this.txtCount = (TextBox)this.FindControl("txtCount");
            this.txtPrice = (TextBox)this.FindControl("txtPrice");
            this.txtContent = (TextBox)this.FindControl("txtContent");
            this.dropHour = (DropDownList)this.FindControl("dropHour");
            this.dropGroupBuyProduct.DataBind();
            this.BindHours();
        }
        /// <summary>
        /// Fills the hour list with 24 items, "0" through "23", and selects "0" by default.
        /// </summary>
        private void BindHours()
        {
            this.dropHour.Items.Clear();
            for (int i = 0; i <= 23; i++)
            {
                this.dropHour.Items.Add(new ListItem(i.ToString(), i.ToString()));
            }
            this.dropHour.SelectedValue = "0";
        }
        public void LoadGroupBuy(Lanvoza.Promotions.Components.GroupBuyInfo groupBuy)
        {
            this.dropGroupBuyProduct.SelectedValue =new int?(groupBuy.ProductId);
            this.calendarEnd.SelectedDate =new DateTime?( groupBuy.EndDate);
            // The end hour goes into dropHour because calendarEnd holds only the date part.
            this.dropHour.SelectedValue = groupBuy.EndDate.Hour.ToString();
            // Format "F" gives fixed-point text with the culture's default number of decimal
            // digits.
            this.txtNeedPrice.Text = groupBuy.NeedPrice.ToString("F");
            this.txtMaxCount.Text = groupBuy.MaxCount.ToString();
            this.txtCount.Text = groupBuy.Count.ToString();
            this.txtPrice.Text = groupBuy.Price.ToString("F");
            // Content is stored HTML-encoded (see FillGroupBuy), so it is decoded here for
            // editing.
            this.txtContent.Text = Globals.HtmlDecode(groupBuy.Content);
            // Once the group buy has any orders, the product cannot be changed.
            if (Lanvoza.Promotions.Components.Promotion.GetOrderCount(groupBuy.GroupBuyId) > 0)
            {
                this.dropGroupBuyProduct.Enabled = false;
            }
        }
        public void FillGroupBuy(Lanvoza.Promotions.Components.GroupBuyInfo groupBuy)
        {
            if (this.dropGroupBuyProduct.SelectedValue.HasValue)
            {
                groupBuy.ProductId = this.dropGroupBuyProduct.SelectedValue.Value;
            }
            else
            {
                this.isValid = false;
                errors+= "团购商品为必选项";
            }
            groupBuy.NeedPrice = this.NeedPrice;
            // int.Parse throws on empty or non-numeric text, unlike the tolerant NeedPrice reader.
            groupBuy.MaxCount = int.Parse(this.txtMaxCount.Text.Trim());
            groupBuy.Count = int.Parse(this.txtCount.Text.Trim());
            groupBuy.Price =Globals.SafeDecimal(this.txtPrice.Text.Trim(),0);
            groupBuy.Content = Globals.HtmlEncode(this.txtContent.Text.Trim());
            // When no date is chosen, groupBuy.EndDate keeps whatever value it had.
            if (!this.calendarEnd.SelectedDate.HasValue)
            {
                this.isValid = false;
                errors += "结束日期为必填项";
            }
            else
            {
                // The date is combined with the selected hour, and minutes and seconds are zero.
                // For example, a chosen day with hour "14" gives that day at 14:00:00.
                groupBuy.EndDate = new DateTime(this.calendarEnd.SelectedDate.Value.Year, this.calendarEnd.SelectedDate.Value.Month, this.calendarEnd.SelectedDate.Value.Day, int.Parse(this.dropHour.SelectedValue.ToString()), 0, 0);
            }
        }
        /// <summary>
        /// Returns 0 when the textbox is absent, empty or unparsable. For example, "abc" gives 0
        /// and " 12.5 " gives 12.5 after trimming.
        /// </summary>
        public decimal NeedPrice
        {
            get
            {
                if (this.txtNeedPrice == null)
                {
                    return 0;
                }
                decimal needPrice;
                if ((string.IsNullOrEmpty(this.txtNeedPrice.Text) || !decimal.TryParse(this.txtNeedPrice.Text.Trim(), out needPrice)))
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
        /// <summary>
        /// Exposes the protected EnsureChildControls so a host page can force child-control setup
        /// before calling LoadGroupBuy or FillGroupBuy.
        /// </summary>
        public void EnsureControls()
        {
            this.EnsureChildControls();
        }
    }
}
