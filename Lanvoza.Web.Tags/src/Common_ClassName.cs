/*
 * A Literal that writes a product category's name, looked up from the catalog by CategoryId when
 * it renders.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Commodities.Components;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_ClassName : Literal
    {
        protected override void Render(HtmlTextWriter writer)
        {
            // If the lookup returns null, Text keeps its previous value.
            CategoryInfo category = ProductCatalog.GetCategory(this.CategoryId);
            if (category != null)
            {
                this.Text = category.Name;
            }
            base.Render(writer);
        }

        public int CategoryId
        {
            get
            {
                // Stored in view state as "CategorieId"; it reads as 0 when it has never been set.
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
