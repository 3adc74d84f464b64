/*
 * Writes one of a category's five note fields as literal text. The category comes from the
 * categoryId query value, and NotesNum picks which note, Notes1 through Notes5, replaces Text
 * before the normal Literal rendering.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Commodities.Components;
    using Lanvoza.SystemServices;
    using System.Drawing.Imaging;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Search_LeadBuy : Literal
    {
        /// <summary>
        /// Compared as text, so "1" matches but " 1" or "01" do not.
        /// </summary>
        private string notesNum;

        public string NotesNum
        {
            get
            {
                return this.notesNum;
            }
            set
            {
                this.notesNum = value;
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // If categoryId is absent, the category is unknown, or NotesNum is anything other than
            // "1" to "5", Text keeps whatever it already held and is rendered as it is.
            if (this.Page.Request.QueryString["categoryId"] != null)
            {
                int categoryId = Globals.SafeInt(this.Page.Request.QueryString["categoryId"].ToString(), 0);
                CategoryInfo category = ProductCatalog.GetCategory(categoryId);
                if (category != null)
                {
                    if (this.NotesNum == "1")
                    {
                        base.Text = category.Notes1;
                    }
                    if (this.NotesNum == "2")
                    {
                        base.Text = category.Notes2;
                    }
                    if (this.NotesNum == "3")
                    {
                        base.Text = category.Notes3;
                    }
                    if (this.NotesNum == "4")
                    {
                        base.Text = category.Notes4;
                    }
                    if (this.NotesNum == "5")
                    {
                        base.Text = category.Notes5;
                    }
                }
            }
            base.Render(writer);
        }
    }
}
