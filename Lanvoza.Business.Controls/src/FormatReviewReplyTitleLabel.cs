/*
 * Renders the title label of a review row. When IndexId is 1, it shows the localized
 * ProductReviews reply caption. Otherwise it keeps any Text already set, and falls back to the
 * HTML-encoded NullToDisplay when Text is empty.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class FormatReviewReplyTitleLabel : Label
    {
        #region Fields
        private string nullToDisplay = "";
        #endregion

        #region Constructors

        #endregion

        #region Properties
        public object IndexId
        {
            get
            {
                if (ViewState["IndexId"] == null)
                {
                    return null;
                }
                else
                    return ViewState["IndexId"];
            }
            set
            {
                // DBNull from a data row is stored as null, so the getter returns either null or
                // the bound value.
                if (value == null || value == DBNull.Value)
                {
                    ViewState["IndexId"] = null;
                }
                else
                {
                    ViewState["IndexId"] = value;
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
            // The comparison uses the string form, so an int 1, a long 1 or the string "1" all
            // match. Any other value leaves Text untouched, so a Text set in markup survives.
            if ((IndexId != null) && (IndexId != DBNull.Value) && (IndexId.ToString()=="1"))
            {
                this.Text = (string)System.Web.HttpContext.GetGlobalResourceObject("ProductReviews", "IDS_Label_Reply");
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
