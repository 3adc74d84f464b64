/*
 * Hosts a search box skin whose category drop-down is data-bound on every request.
 * AttachChildControls finds the drop-down and wraps the search button control through
 * ButtonManager.Create; no click handler is attached in this class.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Commodities.Components;
    using Lanvoza.Web.Controls;
    using System;
    using System.Web.UI.WebControls;

    [System.Web.UI.ParseChildren(true)]
    public class Common_Search : AscxTemplatedWebControl
    {
        private DropDownList dropProductCategories;
        private IButton ibtnSearch;

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.SkinName = "/ascx/tags/Common_Search/Skin-Common_Search.ascx";
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dropProductCategories = (DropDownList) this.FindControl("drop_Private_Search_Class");
            this.ibtnSearch = ButtonManager.Create(base.FindControl("btn_Private_Search_Button"));
            if (this.dropProductCategories != null)
            {
                // No DataSource is set here, so DataBind evaluates only the binding expressions
                // declared on the drop-down in the skin; the call is skipped when the skin has no
                // drop-down.
                this.dropProductCategories.DataBind();
            }
        }
    }
}
