/*
 * Binds the help categories into the dlstMainCategories DataList found in the control's skin. The
 * skin is SkinName when one is set, otherwise the default file.
 */
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using System.Web.UI;
using Lanvoza.Common;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class HelpCategory : TemplatedWebControl
    {
        private DataList dlstMainCategories;

        protected override void OnInit(System.EventArgs e)
        {
            if (SkinName == null)
            {
                ExternalSkinFileName = "Tags/Skin-HelpCategory.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            dlstMainCategories = (DataList)this.FindControl("dlstMainCategories");
            // Bound only on the first request; postbacks rely on the DataList restoring its items
            // from view state.
            if (!Page.IsPostBack)
            {
                BindList();
            }
        }

        private void BindList()
        {
            dlstMainCategories.DataSource = Article.GetHelpCategorys();
            dlstMainCategories.DataBind();
        }
        
    }
}
