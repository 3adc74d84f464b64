/*
 * Shows a localized rating caption followed by a full-width colon whenever a rating value is
 * present. Otherwise, if Text is empty, it shows the HTML-encoded NullToDisplay, which is empty by
 * default. The rating value itself is never written; it only decides whether the caption appears.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class FormatReviewValueTitleLabel : Label
    {
        #region Fields
        private string nullToDisplay = "";
        #endregion

        #region Constructors

        #endregion

        #region Properties
        public object RatingValue
        {
            get
            {
                if (ViewState["RatingValue"] == null)
                {
                    return null;
                }
                else
                    return ViewState["RatingValue"];
            }
            set
            {
                if (value == null || value == DBNull.Value)
                {
                    ViewState["RatingValue"] = null;
                }
                else
                {
                    ViewState["RatingValue"] = value;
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
            // Any non-null value counts, including 0, so a rating of 0 still gets the caption.
            if (RatingValue != null && RatingValue != DBNull.Value)
            {
                this.Text = (string)System.Web.HttpContext.GetGlobalResourceObject("ProductReviews", "IDS_Label_RatingValue") + "：";
            }
            // Text is still empty here only when no rating is present and nothing was assigned in
            // markup or code.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = Globals.HtmlEncode(NullToDisplay);
            }
            base.Render(writer);
        }

        #endregion
    }
}
