/*
 * Templated control that loads its skin, finds the dlstMainCategories list in it, and fills the
 * list with the help categories on the first request only.
 */
using System;
using System.Web.UI.WebControls;
using Lanvoza.Comments.Components;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    public class HelpCategory : AscxTemplatedWebControl
    {
        DataList dlstMainCategories;

        protected override void OnInit(EventArgs e)
        {
            // A skin set in markup wins; the default path applies only when none was given.
            if (SkinName == null)
            {
                SkinName = "/ascx/tags/Skin-HelpCategory.ascx";
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            dlstMainCategories = (DataList)FindControl("dlstMainCategories");
            // Post-backs skip rebinding, so on those requests the list shows the state it
            // restored.
            if (!Page.IsPostBack)
            {
                BindList();
            }
        }
        private void BindList()
        {
            dlstMainCategories.DataSource = Articles.GetHelpCategorys();
            dlstMainCategories.DataBind();
        }

    }
}
