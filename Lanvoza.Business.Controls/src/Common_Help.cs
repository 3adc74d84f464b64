/*
 * A templated control that binds the help categories from BrowseWizard.GetHelps into the skin's
 * dlstHelpCategories DataList on first load. The Style1 property is applied to the list's item CSS
 * class on every request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// ParseChildren(true) makes inner markup of the tag parse as property values rather than child
    /// controls.
    /// </summary>
    [ParseChildren(true)]
    public class Common_Help : Lanvoza.Web.Controls.TemplatedWebControl
    {
        private string style1;
        DataList dlstHelpCategories;
        public string Style1
        {
            get
            {
                return this.style1;
            }
            set
            {
                this.style1 = value;
            }
        }
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Default/Skin-Common_Help.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dlstHelpCategories = (DataList)this.FindControl("dlstHelpCategories");
            // Set before the postback check so the class is applied on every request, not only
            // when the list binds.
            this.dlstHelpCategories.ItemStyle.CssClass = this.Style1;
            if (!Page.IsPostBack)
            {
                BindHelpCategories();
            }
        }

        private void BindHelpCategories()
        {
            dlstHelpCategories.DataSource = BrowseWizard.GetHelps();
            dlstHelpCategories.DataBind();
        }
    }
}
