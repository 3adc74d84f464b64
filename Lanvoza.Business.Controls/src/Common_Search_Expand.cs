/*
 * Binds a DataList found in the loaded skin to the product attributes of a category chosen by the
 * categoryId query value. AttachChildControls does this on the first request only. It looks up the
 * category and asks BrowseWizard for the attributes of its TopCategoryId, filtered by the
 * HTML-encoded valueStr query value. The layout comes from the RepeatDirection and RepeatColumns
 * set on this control. On postbacks nothing is bound here, so the list must rebuild its items from
 * its own state.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class Common_Search_Expand : TemplatedWebControl
    {
        #region Private memebers

        private DataList dlstAttribute = null;

        #endregion

        #region Override methods

        protected override void OnInit(EventArgs e)
        {
            // A null SkinName selects the default skin path; an empty string is not null and is
            // passed through as the skin file name.
            if (SkinName == null)
            {
                ExternalSkinFileName = "Tags/Common_Search_Expand/Skin-Common_Search_Expand.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // Null when the skin has no control with this ID, in which case nothing is bound.
            dlstAttribute = (DataList) FindControl("dlstAttribute");

            if (!Page.IsPostBack)
            {
                if (dlstAttribute != null)
                {
                    CategoryInfo category;
                    // Null only when categoryId is missing or empty; any other value goes through
                    // Globals.SafeInt and is looked up, and a missing category also leaves the
                    // list unbound.
                    if (CategoryId != null)
                    {
                        category = ProductCatalog.GetCategory((int) CategoryId);
                        if (category != null)
                        {
                            dlstAttribute.RepeatDirection = RepeatDirection;
                            dlstAttribute.RepeatColumns = RepeatColumns;
                            // Attributes are fetched for the category's TopCategoryId rather than
                            // its own id, together with the encoded valueStr, or an empty string
                            // when that value is absent.
                            dlstAttribute.DataSource = BrowseWizard.GetProductAttributeByCategoryAndValue(category.TopCategoryId, Attributestr);
                            dlstAttribute.DataBind();
                        }
                    }
                }
            }
        }

        #endregion

        #region Private proprties

        private int? CategoryId
        {
            get
            {
                if (!string.IsNullOrEmpty(Page.Request.QueryString["categoryId"]))
                {
                    return Globals.SafeInt(Page.Request.QueryString["categoryId"], 0);
                }
                return null;
            }
        }

        private string Attributestr
        {
            get
            {
                if (Page.Request.QueryString["valueStr"] != null)
                {
                    return Globals.HtmlEncode(Page.Request.QueryString["valueStr"].ToString());
                }
                return string.Empty;
            }
        }

        #endregion

        #region Public Properties

        private RepeatDirection repeatDirection;
        /// <summary>
        /// Lays out one column unless configured; RepeatDirection keeps the enum's zero value.
        /// </summary>
        private int repeatColumns = 1;

        public  RepeatDirection RepeatDirection
        {
            get { return repeatDirection; }
            set { repeatDirection = value; }
        }

        public int RepeatColumns
        {
            get { return repeatColumns; }
            set { repeatColumns = value; }
        }

        #endregion
    }
}
