/*
 * Turns a numeric review type, kept in view state with DBNull stored as null, into its localized
 * ProductReviews caption at render time. When no caption applies and Text is empty, it falls back
 * to the HTML-encoded NullToDisplay, which is a dash unless changed.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class FormatReviewTypeLabel : Label
    {
        #region Fields
        /// <summary>
        /// This default placeholder makes a missing or unknown type render as "-" rather than an
        /// empty span.
        /// </summary>
        private string nullToDisplay = "-";
        #endregion

        #region Constructors

        #endregion

        #region Properties
        public object ReviewType
        {
            get
            {
                if (ViewState["ReviewType"] == null)
                {
                    return null;
                }
                else
                    return ViewState["ReviewType"];
            }
            set
            {
                if (value == null || value == DBNull.Value)
                {
                    ViewState["ReviewType"] = null;
                }
                else
                {
                    ViewState["ReviewType"] = value;
                }
            }
        }
        public string NullToDisplay
        {
            get { return nullToDisplay; }
            set { this.nullToDisplay = value; }
        }
        #endregion

        #region Methods

        protected override void Render(HtmlTextWriter writer)
        {
            if (ReviewType != null && ReviewType != DBNull.Value)
            {
                // Each of "1" to "4" picks its own resource key. The checks are independent, but
                // at most one can match, since each compares the same string. Any other value,
                // such as 5, leaves Text as it was, so a Text set in markup survives.
                if (ReviewType.ToString() == "1")
                {
                    this.Text = (string)System.Web.HttpContext.GetGlobalResourceObject("ProductReviews", "IDS_Label_ReviewTypeValue");
                }
                if (ReviewType.ToString() == "2")
                {
                    this.Text = (string)System.Web.HttpContext.GetGlobalResourceObject("ProductReviews", "IDS_Label_ReviewTypeDiscuss");
                }
                if (ReviewType.ToString() == "3")
                {
                    this.Text = (string)System.Web.HttpContext.GetGlobalResourceObject("ProductReviews", "IDS_Label_ReviewTypeVouch");
                }
                if (ReviewType.ToString() == "4")
                {
                    this.Text = (string)System.Web.HttpContext.GetGlobalResourceObject("ProductReviews", "IDS_Label_ReviewAsk");
                }
                
            }
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = Globals.HtmlEncode(NullToDisplay);
            }
            base.Render(writer);
        }

        #endregion

    }
}
