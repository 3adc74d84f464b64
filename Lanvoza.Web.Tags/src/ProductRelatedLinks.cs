/*
 * Related-links block whose markup comes entirely from its skin. AttachChildControls does nothing,
 * so nothing is bound in code.
 */
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System.Web.UI;

namespace Lanvoza.Web.Tags
{
    /// <summary>控件：ProductRelatedLinks</summary>
    public class ProductRelatedLinks : AscxTemplatedWebControl
    {
        #region 重写的方法

        /// <summary> OnInit </summary> 
        /// <param name="e">EventArgs</param> 
        protected override void OnInit(System.EventArgs e)
        {
            // Keeps a SkinName given by the page and falls back to the default skin otherwise. It
            // must run before base.OnInit.
            if (SkinName == null)
            {
                SkinName = "/ascx/tags/Skin-ProductRelatedLinks.ascx";
            }

            base.OnInit(e);
        }

        /// <summary> 附加子控件 </summary> 
        protected override void AttachChildControls()
        {

        }

        #endregion
    }
}
