/*
 * A Literal that looks up a catalog category by CategoryId while rendering and writes its name. If
 * the lookup returns null, whatever Text was already set is rendered unchanged.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Common;

namespace Lanvoza.Business.Controls
{
    public class Common_ClassName : Literal
    {
        protected override void Render(HtmlTextWriter writer)
        {
            // The lookup runs in Render, so a CategoryId assigned at any earlier point in the page
            // lifecycle is used.
            CategoryInfo category = Lanvoza.Common.ProductCatalog.GetCategory(this.CategoryId);
            if (category != null)
            {
                this.Text = category.Name;
            }
            base.Render(writer);
        }

        /// <summary>
        /// Stored in ViewState under the key "CategorieId" so it survives postbacks; it reads 0
        /// when it was never set.
        /// </summary>
        public int CategoryId
        {
            get
            {
                if (this.ViewState["CategorieId"] != null)
                {
                    return (int)this.ViewState["CategorieId"];
                }
                return 0;
            }
            set
            {
                this.ViewState["CategorieId"] = value;
            }
        }
    }
}
