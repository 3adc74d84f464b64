/*
 * Templated control that falls back to a default skin and looks up its rptCategorys repeater when
 * child controls are attached. It calls BindList only on a first, non-postback request. CategoryId
 * reads the current category from the query string.
 */
using Lanvoza.Commodities.Components;
using Lanvoza.Web.Controls;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    public class CategoryList : AscxTemplatedWebControl
    {
        private Repeater rptCategorys;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.SkinName = "/ascx/tags/Skin-CategoryList.ascx";
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.rptCategorys = (Repeater)this.FindControl("rptCategorys");
            if (!this.Page.IsPostBack)
            {
                this.BindList();
            }
        }

        private void BindList()
        {
        }

        public int? CategoryId
        {
            get
            {
                // A missing or unparseable categoryId becomes -1, and zero is rejected too, so
                // only positive ids come back: "12" gives 12, while "0" or "abc" give null.
                int currentCategoryId = Globals.SafeInt(Page.Request.QueryString["categoryId"], -1);
                if (currentCategoryId > 0)
                {
                    return currentCategoryId;
                }
                return null;
            }
        }
    }
}
