/*
 * A Literal that turns a review type code into a localized label from the ProductReviews resources
 * at render time. It falls back to NullToDisplay when no label applies.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class Private_ViewProduct_ReviewType : Literal
    {
        private string nullToDisplay = "-";

        /// <summary>
        /// 获取或设置审核类型.从审核类型编号转换成名称
        /// </summary>
        public object ReviewType
        {
            get
            {
                if (ViewState["ReviewType"] == null)
                {
                    return null;
                }
                return ViewState["ReviewType"];
            }
            set
            {
                // Null and DBNull are both stored as null, so a database value can be assigned
                // directly, and an unset value reads back as null.
                if (value == null || value == DBNull.Value)
                {
                    ViewState["ReviewType"] = null;
                    return;
                }
                ViewState["ReviewType"] = value;
            }
        }

        public string NullToDisplay
        {
            get { return nullToDisplay; }
            set { nullToDisplay = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (ReviewType != null && ReviewType != DBNull.Value)
            {
                // The value is compared by its string form, so an int 1 and the string "1" both
                // match; codes other than 1 to 4 leave Text as it was.
                if (ReviewType.ToString() == "1")
                {
                    Text = (string)HttpContext.GetGlobalResourceObject("ProductReviews", "IDS_Label_ReviewTypeValue");
                }
                if (ReviewType.ToString() == "2")
                {
                    Text = (string)HttpContext.GetGlobalResourceObject("ProductReviews", "IDS_Label_ReviewTypeDiscuss");
                }
                if (ReviewType.ToString() == "3")
                {
                    Text = (string)HttpContext.GetGlobalResourceObject("ProductReviews", "IDS_Label_ReviewTypeVouch");
                }
                if (ReviewType.ToString() == "4")
                {
                    Text = (string)HttpContext.GetGlobalResourceObject("ProductReviews", "IDS_Label_ReviewAsk");
                }
            }

            // The fallback applies when no code matched and Text was empty, or when the resource
            // returned null or empty; NullToDisplay is HTML-encoded, while resource text is not.
            if (string.IsNullOrEmpty(Text))
            {
                Text = Globals.HtmlEncode(NullToDisplay);
            }
            base.Render(writer);
        }
    }
}
