/*
 * A template-driven control whose only behaviour here is choosing the default
 * Skin-Common_OrderSearch skin when no SkinName was set; its child controls get no wiring in this
 * class.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Web.Controls;
    using System;

    public class Common_OrderSearch : AscxTemplatedWebControl
    {
        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.SkinName = "/ascx/tags/Default/Skin-Common_OrderSearch.ascx";
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
        }
    }
}
