// Stand-in for AJAX Control Toolkit's ModalPopupExtender (AjaxControlToolkit.ModalPopupExtender): shows the popup
// control over a page-covering background when the target control is clicked, or after a postback that called Show().
namespace AjaxControlToolkit
{
    using System;
    using System.Text;
    using System.Web;
    using System.Web.UI;

    [NonVisualControl]
    public class ModalPopupExtender : Control
    {
        /// <summary>
        /// The popup is centred once each time it opens; the toolkit's extender by default also
        /// recentres it when the window is resized or scrolled.
        /// </summary>
        private const string PopupScript =
            "function AjaxControlToolkit_modalPopup(popupId, targetId, okId, cancelId, backgroundCssClass, show) {\n" +
            "    var popup = document.getElementById(popupId);\n" +
            "    if (!popup) { return; }\n" +
            "    var background = document.createElement('div');\n" +
            "    if (backgroundCssClass) { background.className = backgroundCssClass; }\n" +
            "    background.style.position = 'fixed'; background.style.left = '0'; background.style.top = '0';\n" +
            "    background.style.width = '100%'; background.style.height = '100%'; background.style.zIndex = '10000';\n" +
            "    popup.parentNode.insertBefore(background, popup);\n" +
            "    popup.style.position = 'fixed'; popup.style.zIndex = '10001';\n" +
            "    function open() {\n" +
            "        background.style.display = 'block'; popup.style.display = 'block'; popup.style.visibility = 'visible';\n" +
            "        popup.style.left = Math.max(0, (document.documentElement.clientWidth - popup.offsetWidth) / 2) + 'px';\n" +
            "        popup.style.top = Math.max(0, (document.documentElement.clientHeight - popup.offsetHeight) / 2) + 'px';\n" +
            "        return false;\n" +
            "    }\n" +
            "    function close() { background.style.display = 'none'; popup.style.display = 'none'; return false; }\n" +
            "    function hook(id, handler) { var element = id ? document.getElementById(id) : null; if (element) { element.onclick = handler; } }\n" +
            "    hook(targetId, open); hook(okId, close); hook(cancelId, close);\n" +
            "    if (show) { open(); } else { close(); }\n" +
            "}\n";

        private bool showOnRender;

        public string TargetControlID
        {
            get { return (string)this.ViewState["TargetControlID"] ?? string.Empty; }
            set { this.ViewState["TargetControlID"] = value; }
        }

        public string PopupControlID
        {
            get { return (string)this.ViewState["PopupControlID"] ?? string.Empty; }
            set { this.ViewState["PopupControlID"] = value; }
        }

        public string OkControlID
        {
            get { return (string)this.ViewState["OkControlID"] ?? string.Empty; }
            set { this.ViewState["OkControlID"] = value; }
        }

        public string CancelControlID
        {
            get { return (string)this.ViewState["CancelControlID"] ?? string.Empty; }
            set { this.ViewState["CancelControlID"] = value; }
        }

        public string BackgroundCssClass
        {
            get { return (string)this.ViewState["BackgroundCssClass"] ?? string.Empty; }
            set { this.ViewState["BackgroundCssClass"] = value; }
        }

        /// <summary>
        /// Shows the popup when the page this request renders is loaded.
        /// </summary>
        public void Show()
        {
            this.showOnRender = true;
        }

        public void Hide()
        {
            this.showOnRender = false;
        }

        /// <summary>
        /// Works with no ScriptManager on the page, unlike the toolkit's extender, which throws
        /// during prerender when the page has none.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (this.Page == null || !this.Visible)
            {
                return;
            }
            Control popup = this.FindNear(this.PopupControlID, "PopupControlID");
            if (!popup.Visible)
            {
                return;
            }
            StringBuilder call = new StringBuilder("AjaxControlToolkit_modalPopup(");
            call.Append(Quote(popup.ClientID)).Append(", ");
            call.Append(this.ClientIdOf(this.TargetControlID, "TargetControlID")).Append(", ");
            call.Append(this.ClientIdOf(this.OkControlID, "OkControlID")).Append(", ");
            call.Append(this.ClientIdOf(this.CancelControlID, "CancelControlID")).Append(", ");
            call.Append(Quote(this.BackgroundCssClass)).Append(", ");
            call.Append(this.showOnRender ? "true" : "false").Append(");");
            this.Page.ClientScript.RegisterClientScriptBlock(typeof(ModalPopupExtender), "ModalPopup", PopupScript, true);
            this.Page.ClientScript.RegisterStartupScript(typeof(ModalPopupExtender), this.UniqueID, call.ToString(), true);
        }

        private string ClientIdOf(string id, string propertyName)
        {
            if (string.IsNullOrEmpty(id))
            {
                return "null";
            }
            return Quote(this.FindNear(id, propertyName).ClientID);
        }

        /// <summary>
        /// Looks the ID up in this control's naming container, then in each one above it.
        /// </summary>
        private Control FindNear(string id, string propertyName)
        {
            if (!string.IsNullOrEmpty(id))
            {
                for (Control container = this.NamingContainer; container != null; container = container.NamingContainer)
                {
                    Control found = container.FindControl(id);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            throw new InvalidOperationException("ModalPopupExtender '" + this.ID + "': the control named by " + propertyName + " ('" + id + "') was not found.");
        }

        private static string Quote(string text)
        {
            return "'" + HttpUtility.JavaScriptStringEncode(text ?? string.Empty) + "'";
        }
    }
}
