/*
 * Base class for admin controls that belong inside the admin frameset. On construction it
 * registers a script, once per page under the key "admin-frame". When the window has no parent
 * frames, the script navigates to the "admin" URL with the current or supplied page URL encoded
 * into it, so the page reopens inside the frameset.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Validator;
    using System.Globalization;
    using System.Web.UI;

    public abstract class AdminFramedTemplatedWebControl : AdminTemplatedWebControl
    {
        protected virtual void RegisterFrameScript()
        {
            this.RegisterFrameScript(HiContext.Current.RawUrl);
        }

        /// <summary>
        /// The target address formats the "admin" site URL with mainUrl passed through
        /// Server.UrlEncode. The registration check stops a second framed control on the same page
        /// from adding the block again.
        /// </summary>
        protected virtual void RegisterFrameScript(string mainUrl)
        {
            string key = "admin-frame";
            string script = string.Format(CultureInfo.InvariantCulture, "<script>if(window.parent.frames.length == 0) window.location.href=\"{0}\";</script>", new object[] { Globals.GetSiteUrls().UrlData.FormatUrl("admin", new object[] { base.Page.Server.UrlEncode(mainUrl) }) });
            ClientScriptManager clientScript = base.Page.ClientScript;
            if (!clientScript.IsClientScriptBlockRegistered(key))
            {
                clientScript.RegisterClientScriptBlock(base.GetType(), key, script);
            }
        }

        /// <summary>
        /// Subclasses using this constructor frame the current raw URL from HiContext. The other
        /// constructor lets a subclass name a different page to open in the frame.
        /// </summary>
        protected AdminFramedTemplatedWebControl()
        {
            this.RegisterFrameScript();
        }

        protected AdminFramedTemplatedWebControl(string mainUrl)
        {
            this.RegisterFrameScript(mainUrl);
        }
    }
}
