namespace Lanvoza.Web.Controls
{
    using Lanvoza.SystemServices;
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// A control whose markup is a skin file of the current theme: an .html file parsed as a user
    /// control, an .ascx user control, or an inline SkinTemplate. After the skin is loaded the
    /// derived control finds its children in AttachChildControls.
    /// </summary>
    [PersistChildren(false), ParseChildren(true)]
    public abstract class TemplatedWebControl : WebControl, INamingContainer
    {
        private string skinName;
        private string externalSkinFileName;
        private ITemplate skinTemplate;

        protected abstract void AttachChildControls();

        /// <summary>
        /// The skin file the page names; the older controls copy it into ExternalSkinFileName.
        /// </summary>
        public virtual string SkinName
        {
            get
            {
                return this.skinName;
            }
            set
            {
                this.skinName = value;
                this.ChildControlsCreated = false;
            }
        }

        /// <summary>
        /// The skin file that is loaded; when unset, SkinName is loaded.
        /// </summary>
        public virtual string ExternalSkinFileName
        {
            get
            {
                if (string.IsNullOrEmpty(this.externalSkinFileName))
                {
                    return this.SkinName;
                }
                return this.externalSkinFileName;
            }
            set
            {
                this.externalSkinFileName = value;
                this.ChildControlsCreated = false;
            }
        }

        [PersistenceMode(PersistenceMode.InnerProperty), Browsable(false), DefaultValue(null)]
        public ITemplate SkinTemplate
        {
            get
            {
                return this.skinTemplate;
            }
            set
            {
                this.skinTemplate = value;
                this.ChildControlsCreated = false;
            }
        }

        /// <summary>
        /// The virtual path of the skin file: a name under the theme folder ("Skin-Bank.html",
        /// "User/Skin-X.html", "/ascx/tags/.../Skin-X.ascx") becomes themePath + "/" + name; a name
        /// already under the theme folder or starting with "~/" is kept.
        /// </summary>
        public static string ResolveSkinPath(string themePath, string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            if (fileName.StartsWith("~/"))
            {
                return fileName;
            }
            if (!string.IsNullOrEmpty(themePath) && fileName.StartsWith(themePath + "/", StringComparison.OrdinalIgnoreCase))
            {
                return fileName;
            }
            if (fileName.StartsWith("/"))
            {
                return themePath + fileName;
            }
            return themePath + "/" + fileName;
        }

        protected virtual string SkinPath
        {
            get
            {
                return ResolveSkinPath(Globals.GetSkinPath(), this.ExternalSkinFileName);
            }
        }

        /// <summary>
        /// Reading Controls builds the children first, so callers always see the loaded skin.
        /// </summary>
        public override ControlCollection Controls
        {
            get
            {
                this.EnsureChildControls();
                return base.Controls;
            }
        }

        public override void DataBind()
        {
            this.EnsureChildControls();
        }

        /// <summary>
        /// Before the control is in a page's tree, the page that runs the request: the page a
        /// Server.Transfer went on to (CurrentHandler), not the one first asked for (Handler).
        /// </summary>
        public override Page Page
        {
            get
            {
                if (base.Page == null)
                {
                    base.Page = HttpContext.Current.CurrentHandler as Page;
                }
                return base.Page;
            }
            set
            {
                base.Page = value;
            }
        }

        public override Control FindControl(string id)
        {
            Control control = base.FindControl(id);
            // A loaded skin is a single child with ID "_", so lookups fall through into it. The lookup goes by the
            // path "_$id": Mono's FindControl(id) on the skin climbs back to its naming container (this control)
            // when the id is not there, and would loop.
            if ((control == null) && (this.Controls.Count == 1) && (this.Controls[0].ID != null))
            {
                control = base.FindControl(this.Controls[0].ID + this.IdSeparator + id);
            }
            return control;
        }

        /// <summary>
        /// Shows the message in the skin's "Status" control; does nothing if the skin has none.
        /// </summary>
        protected virtual void ShowMessage(string msg, bool success)
        {
            Control status = this.FindControl("Status");
            if (status is SmallStatusMessage)
            {
                SmallStatusMessage small = (SmallStatusMessage) status;
                small.Success = success;
                small.Text = msg;
                small.Visible = true;
            }
            else if (status is StatusMessage)
            {
                StatusMessage message = (StatusMessage) status;
                message.Success = success;
                message.Text = msg;
                message.Visible = true;
            }
        }

        public override void RenderBeginTag(HtmlTextWriter writer)
        {
        }

        public override void RenderEndTag(HtmlTextWriter writer)
        {
        }

        /// <summary>
        /// The text of an .html skin made into user-control source: server-code delimiters are
        /// removed, theme-relative /images/, /script/ and /style/ urls point into the theme folder,
        /// and the tag prefixes of the site's control assemblies are registered.
        /// </summary>
        public static string PrepareHtmlSkin(string html, string themePath, string applicationPath)
        {
            if (string.IsNullOrEmpty(html))
            {
                return null;
            }
            string markup = html.Replace("<%", "").Replace("%>", "");
            markup = markup.Replace("/images/", themePath + "/images/");
            markup = markup.Replace("/script/", themePath + "/script/");
            markup = markup.Replace("/style/", themePath + "/style/");
            markup = markup.Replace("/utility/", applicationPath + "/utility/");
            string header = "<%@ Control Language=\"C#\" %>" + Environment.NewLine;
            header = header + "<%@ Register TagPrefix=\"Lanvoza\" Namespace=\"Lanvoza.Web.Components\" Assembly=\"Lanvoza.Web.Components\" %>" + Environment.NewLine;
            header = header + "<%@ Register TagPrefix=\"Lanvoza\" Namespace=\"Lanvoza.Web.Validator\" Assembly=\"Lanvoza.Web.Controls\" %>" + Environment.NewLine;
            header = header + "<%@ Register TagPrefix=\"Lanvoza\" Namespace=\"Lanvoza.Web.Controls\" Assembly=\"Lanvoza.Web.Controls\" %>" + Environment.NewLine;
            header = header + "<%@ Register TagPrefix=\"Lanvoza\" Namespace=\"Lanvoza.Web.Tags\" Assembly=\"Lanvoza.Web.Tags\" %>" + Environment.NewLine;
            header = header + "<%@ Register TagPrefix=\"UI\" Namespace=\"ASPNET.WebControls\" Assembly=\"ASPNET.WebControls\" %>" + Environment.NewLine;
            return header + markup;
        }

        protected virtual bool LoadTextBasedControl()
        {
            string path = this.SkinPath;
            if (string.IsNullOrEmpty(path) || !path.EndsWith(".html", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            string file = this.Page.Request.MapPath(path);
            if (!File.Exists(file))
            {
                return false;
            }
            // Mono's Page.ParseControl can't compile a control (CS1576), so the prepared source is kept beside the
            // skin as an .ascx, written again when the skin is newer, and loaded from there.
            string ascx = file + ".ascx";
            if (!File.Exists(ascx) || File.GetLastWriteTimeUtc(ascx) < File.GetLastWriteTimeUtc(file))
            {
                string source = PrepareHtmlSkin(File.ReadAllText(file, Encoding.UTF8), Globals.GetSkinPath(), Globals.ApplicationPath);
                if (string.IsNullOrEmpty(source))
                {
                    return false;
                }
                File.WriteAllText(ascx, source, Encoding.UTF8);
            }
            Control control = this.Page.LoadControl(path + ".ascx");
            control.ID = "_";
            this.Controls.Add(control);
            return true;
        }

        protected virtual bool LoadSkinTemplate()
        {
            if (this.SkinTemplate != null)
            {
                this.SkinTemplate.InstantiateIn(this);
                return true;
            }
            return false;
        }

        protected virtual bool LoadThemedControl()
        {
            string path = this.SkinPath;
            if (string.IsNullOrEmpty(path) || (this.Page == null) || !path.EndsWith(".ascx", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            if (!File.Exists(this.Page.Request.MapPath(path)))
            {
                return false;
            }
            Control control = this.Page.LoadControl(path);
            control.ID = "_";
            this.Controls.Add(control);
            return true;
        }

        /// <summary>
        /// The inline template wins, then the .html skin, then the .ascx skin; with none of them
        /// SkinNotFoundException is thrown and AttachChildControls does not run.
        /// </summary>
        protected override void CreateChildControls()
        {
            this.Controls.Clear();
            bool loaded = this.LoadSkinTemplate();
            if (!loaded)
            {
                loaded = this.LoadTextBasedControl();
            }
            if (!loaded)
            {
                loaded = this.LoadThemedControl();
            }
            if (!loaded)
            {
                throw new SkinNotFoundException(this.SkinPath);
            }
            this.AttachChildControls();
        }
    }
}
