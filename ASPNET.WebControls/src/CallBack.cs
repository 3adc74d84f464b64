using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNET.WebControls
{
    /// <summary>
    /// A region of the page that the client refreshes without a full postback. The client object,
    /// a global named after ID, posts the whole form plus the values given to callback(...); on
    /// the server the Callback event is raised and whatever its handlers write to e.Output
    /// replaces the region's content. An empty answer leaves the content as it was.
    /// </summary>
    [ParseChildren(true), PersistChildren(false)]
    [ToolboxData("<{0}:CallBack runat=server></{0}:CallBack>")]
    public class CallBack : ScriptControl
    {
        public delegate void CallbackEventHandler(object sender, CallBackEventArgs e);

        public event CallbackEventHandler Callback;

        private CallBackContent content;
        private CallBackClientEvents clientEvents;

        /// <summary>
        /// Controls shown in the region. They keep the naming scope of the control around the
        /// CallBack, so they are found by ID from there as well.
        /// </summary>
        [Browsable(false), PersistenceMode(PersistenceMode.InnerProperty)]
        public CallBackContent Content
        {
            get
            {
                if (this.content == null)
                {
                    this.content = new CallBackContent();
                    base.Controls.Add(this.content);
                }
                return this.content;
            }
        }

        [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CallBackClientEvents ClientEvents
        {
            get
            {
                if (this.clientEvents == null)
                {
                    this.clientEvents = new CallBackClientEvents();
                }
                return this.clientEvents;
            }
        }

        /// <summary>
        /// True while the current request is a callback sent by this control's client object.
        /// </summary>
        [Browsable(false)]
        public bool IsCallback
        {
            get { return string.Equals(CallBackRequest.GetCallBackUniqueID(this.Context), this.UniqueID, StringComparison.Ordinal); }
        }

        protected virtual void OnCallback(CallBackEventArgs e)
        {
            if (this.Callback != null)
            {
                this.Callback(this, e);
            }
        }

        /// <summary>
        /// The callback is answered here, while the form is rendering, so handlers run after every
        /// control has been attached and may render grids and other form-bound controls.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (this.IsCallback)
            {
                StringWriter stringWriter = new StringWriter(CultureInfo.InvariantCulture);
                HtmlTextWriter output = new HtmlTextWriter(stringWriter);
                this.OnCallback(new CallBackEventArgs(CallBackRequest.GetParameters(this.Context), output));
                output.Flush();

                HttpResponse response = this.Context.Response;
                response.Clear();
                response.ContentType = "text/html";
                response.Cache.SetCacheability(HttpCacheability.NoCache);
                response.Write(stringWriter.ToString());
                response.End();
                return;
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID);
            if (!string.IsNullOrEmpty(this.CssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);
            }
            if (this.ControlStyleCreated)
            {
                this.ControlStyle.AddAttributesToRender(writer, this);
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            this.RenderChildren(writer);
            writer.RenderEndTag();

            // The client object is a global named after the server ID, so scripts in the skin
            // (and SKUTable's) can call e.g. cbSkus.callback("Close").
            string script = "window['" + this.ID + "'] = new ASPNET_CallBack('" + this.ClientID + "', '" + this.UniqueID + "', "
                + Utils.ConvertClientEventsToJsObject(this.ClientEvents) + ");";
            this.Page.ClientScript.RegisterStartupScript(typeof(CallBack), this.UniqueID, script, true);
        }
    }

    /// <summary>
    /// Holds the controls of a CallBack. It is not a naming container, so the IDs inside stay in
    /// the scope of the control around the CallBack.
    /// </summary>
    [ToolboxItem(false)]
    public class CallBackContent : Control
    {
    }

    /// <summary>
    /// Reads the two fields the client object adds to the posted form: the UniqueID of the
    /// CallBack that sent it and the values given to callback(...), one field each, in order.
    /// </summary>
    internal static class CallBackRequest
    {
        internal const string CallBackIDField = "__ASPNETCALLBACKID";
        internal const string ParameterField = "__ASPNETCALLBACKPARAM";

        public static string GetCallBackUniqueID(HttpContext context)
        {
            if (context == null || context.Request.HttpMethod != "POST")
            {
                return null;
            }
            return context.Request.Form[CallBackIDField];
        }

        public static string[] GetParameters(HttpContext context)
        {
            if (GetCallBackUniqueID(context) == null)
            {
                return new string[0];
            }
            return context.Request.Form.GetValues(ParameterField) ?? new string[0];
        }

        /// <summary>
        /// The page a "Paging" callback asks for, when the current request is one sent by the
        /// given CallBack; otherwise null.
        /// </summary>
        public static int? GetRequestedPage(HttpContext context, CallBack callBack)
        {
            if (callBack == null || !callBack.IsCallback)
            {
                return null;
            }
            return GetRequestedPage(context);
        }

        /// <summary>
        /// The page of a "Paging" callback ("Paging", n) whichever CallBack sent it; otherwise null.
        /// </summary>
        public static int? GetRequestedPage(HttpContext context)
        {
            string[] parameters = GetParameters(context);
            int page;
            if (parameters.Length > 1 && parameters[0] == "Paging" && int.TryParse(parameters[1], out page))
            {
                return page;
            }
            return null;
        }

        /// <summary>
        /// The nearest CallBack around a control, or null.
        /// </summary>
        public static CallBack FindCallBack(Control control)
        {
            for (Control parent = control.Parent; parent != null; parent = parent.Parent)
            {
                if (parent is CallBack)
                {
                    return (CallBack)parent;
                }
            }
            return null;
        }

        /// <summary>
        /// A value this control wrote into a hidden field on its last rendering, as posted back
        /// with the form (or with a callback); null when there is none.
        /// </summary>
        public static string GetPostedField(Control control, string suffix)
        {
            HttpContext context = HttpContext.Current;
            if (context == null || context.Request.HttpMethod != "POST")
            {
                return null;
            }
            return context.Request.Form[control.UniqueID + "_" + suffix];
        }

        /// <summary>
        /// A number set in this request, else the one posted back in the control's hidden field,
        /// else byDefault.
        /// </summary>
        public static int GetPostedInt(Control control, string suffix, int? set, int byDefault)
        {
            int value;
            if (set.HasValue)
            {
                return set.Value;
            }
            return int.TryParse(GetPostedField(control, suffix), out value) ? value : byDefault;
        }

        public static void RenderHiddenField(HtmlTextWriter writer, Control control, string suffix, string value)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, control.ClientID + "_" + suffix);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, control.UniqueID + "_" + suffix);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, value);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }
    }
}
