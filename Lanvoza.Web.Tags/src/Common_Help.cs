/*
 * Lists help categories in a DataList from an .ascx skin, styled with the Style1 CSS class.
 * AttachChildControls applies the class on every request and binds on the first request.
 * BindHelpCategories takes help entries from agent settings for agent requests and from Articles
 * otherwise.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Agents.Components;
    using Lanvoza.Comments.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class Common_Help : AscxTemplatedWebControl
    {
        private string style1;
        private DataList dlstHelpCategories;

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
            if (base.SkinName == null)
            {
                base.SkinName = "/ascx/tags/Default/Skin-Common_Help.ascx";
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dlstHelpCategories = (DataList) this.FindControl("dlstHelpCategories");
            // Style1 is set on ItemStyle before the postback check, so it also applies on
            // postbacks.
            this.dlstHelpCategories.ItemStyle.CssClass = this.Style1;
            if (!base.Page.IsPostBack)
            {
                this.BindHelpCategories();
            }
        }

        private void BindHelpCategories()
        {
            if (HiContext.Current.IsAgentRequest)
            {
                this.dlstHelpCategories.DataSource = AgentSettingManage.GetHelps();
            }
            else
            {
                this.dlstHelpCategories.DataSource = Articles.GetHelps();
            }
            // DataBind runs after either branch, whatever the source returned.
            this.dlstHelpCategories.DataBind();
        }
    }
}
