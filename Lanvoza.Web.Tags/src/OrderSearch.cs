/*
 * Sidebar search block whose markup comes entirely from its skin; no child controls are wired up
 * in code.
 */
using System;
using System.Web.UI;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    /// <summary> 侧栏搜索显示 </summary> 
    public class OrderSearch : AscxTemplatedWebControl
    {
        #region 重写的方法

        /// <summary> OnInit </summary> 
        /// <param name="e">EventArgs</param> 
        protected override void OnInit(EventArgs e)
        {
            // A SkinName set on the page or tag is kept, and the default skin is used only when
            // none was given. This must happen before base.OnInit.
            if (SkinName == null)
            {
                SkinName = "/ascx/tags/Skin-OrderSearch.ascx";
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
