using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNET.WebControls
{
    /// <summary>
    /// A WebControl whose client behaviour lives in a script embedded in this assembly under
    /// "ASPNET.WebControls.&lt;TypeName&gt;.js". The script of the nearest type (the control's own
    /// type, then its bases) that has one is written into the page once, before the control's own
    /// startup code runs.
    /// </summary>
    public abstract class ScriptControl : WebControl
    {
        protected ScriptControl() : base(HtmlTextWriterTag.Div)
        {
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            this.RegisterClientScript();
        }

        private void RegisterClientScript()
        {
            for (Type t = this.GetType(); t != null && t != typeof(ScriptControl); t = t.BaseType)
            {
                string resourceName = typeof(ScriptControl).Namespace + "." + t.Name + ".js";
                if (typeof(ScriptControl).Assembly.GetManifestResourceInfo(resourceName) == null)
                {
                    continue;
                }
                if (!this.Page.ClientScript.IsClientScriptBlockRegistered(typeof(ScriptControl), resourceName))
                {
                    this.Page.ClientScript.RegisterClientScriptBlock(typeof(ScriptControl), resourceName, Utils.GetResourceContent(resourceName), true);
                }
                return;
            }
        }
    }
}
