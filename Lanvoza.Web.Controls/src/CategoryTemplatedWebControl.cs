/*
 * An abstract base for controls whose child markup comes from a skin. CreateChildControls tries
 * three sources in order: an .html skin file that is read, rewritten and parsed; an inline
 * SkinTemplate; or a user control loaded from the skin path. If none loads, it throws
 * SkinNotFoundException, and otherwise it calls the subclass's AttachChildControls. The skin path
 * comes from the theme of the main category named by the CategoryId query value, falling back to
 * the site skin path. Parsed and loaded skins sit under one wrapper child with ID "_", and
 * FindControl searches inside that wrapper. The control's own begin and end tags are suppressed.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.Common.BaseStationService.ServiceAuthorization;
    using Lanvoza.Commodities.Components;
    using Lanvoza.SystemServices;
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [PersistChildren(false), ParseChildren(true)]
    public abstract class CategoryTemplatedWebControl : WebControl, INamingContainer
    {
        private SmallStatusMessage smallStatus;
        private string skinName;
        private ITemplate _skinTemplate;

        protected abstract void AttachChildControls();

        /// <summary>
        /// Reading Controls forces child creation first, so callers never see the collection before
        /// the skin is loaded.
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
            // Only ensures the children exist; base data binding is not invoked here.
            this.EnsureChildControls();
        }

        protected virtual void ShowMessage(string msg, bool success)
        {
            // Looks for a child with ID "Status"; if the skin has none, the message is dropped
            // without error.
            this.smallStatus = (SmallStatusMessage) this.FindControl("Status");
            if (this.smallStatus != null)
            {
                this.smallStatus.Success = success;
                this.smallStatus.Text = msg;
                this.smallStatus.Visible = true;
            }
        }

        private string SkinPath
        {
            get
            {
                // A missing or non-numeric CategoryId becomes 0 through SafeInt; a themed category
                // puts the skin under its theme folder, using the field value.
                CategoryInfo mainCategory = ProductCatalog.GetMainCategory(Globals.SafeInt(base.Page.Request.QueryString["CategoryId"], 0));
                if ((mainCategory != null) && !string.IsNullOrEmpty(mainCategory.Theme))
                {
                    return ("/Themes/" + mainCategory.Theme + "/zh-cn/" + this.skinName);
                }
                // With a skin path S, "a.html" and "/a.html" both become S + "/a.html", while a
                // name already starting with S is returned unchanged.
                if (this.SkinName.StartsWith(Globals.GetSkinPath()))
                {
                    return this.SkinName;
                }
                if (this.SkinName.StartsWith("/"))
                {
                    return (Globals.GetSkinPath() + this.SkinName);
                }
                return (Globals.GetSkinPath() + "/" + this.SkinName);
            }
        }

        public string SkinName
        {
            get
            {
                return this.skinName;
            }
            set
            {
                // Stored lower-cased with the invariant culture, so the prefix and extension
                // checks compare against a lower-case name; assigning null throws.
                this.skinName = value.ToLower(CultureInfo.InvariantCulture);
            }
        }

        private bool SkinFileExists
        {
            get
            {
                // Only checks that a name is set; the file itself is not looked up on disk.
                return !string.IsNullOrEmpty(this.SkinName);
            }
        }

        [PersistenceMode(PersistenceMode.InnerProperty), Browsable(false), DefaultValue(null)]
        public ITemplate SkinTemplate
        {
            get
            {
                return this._skinTemplate;
            }
            set
            {
                this._skinTemplate = value;
                // Clearing the flag makes the next EnsureChildControls rebuild the children with
                // the new template.
                this.ChildControlsCreated = false;
            }
        }

        /// <summary>
        /// Left empty so no wrapping element is emitted around the skin content.
        /// </summary>
        public override void RenderBeginTag(HtmlTextWriter writer)
        {
        }

        public override void RenderEndTag(HtmlTextWriter writer)
        {
        }

        protected virtual string ControlText()
        {
            // Only .html skins are handled as text; other names are left for LoadThemedControl.
            if (this.SkinFileExists && this.SkinPath.ToLower(CultureInfo.InvariantCulture).EndsWith(".html"))
            {
                string str = File.ReadAllText(this.Page.Request.MapPath(this.SkinPath), Encoding.UTF8);
                // Removes the server code delimiters from the file text before it is prefixed with
                // the directives below and parsed.
                str = str.Replace("<%", "").Replace("%>", "");
                string skinPath = Globals.GetSkinPath();
                // Plain substring replacement, so any occurrence of these folder fragments in the
                // text is rewritten, not just those in attributes.
                str = str.Replace("/images/", skinPath + "/images/");
                str = str.Replace("/script/", skinPath + "/script/");
                str = str.Replace("/style/", skinPath + "/style/");
                str = str.Replace("/utility/", Globals.ApplicationPath + "/utility/");
                // An empty result returns null, which sends CreateChildControls on to the next
                // loader.
                if (string.IsNullOrEmpty(str))
                {
                    return null;
                }
                // The directive header registers tag prefixes so the parsed skin can declare the
                // library's server controls.
                string str3 = "<%@ Control Language=\"C#\" %>" + Environment.NewLine;
                str3 = str3 + "<%@ Register TagPrefix=\"Lanvoza\" Namespace=\"Lanvoza.Web.Components\" Assembly=\"Lanvoza.Web.Components\" %>" + Environment.NewLine;
                str3 = str3 + "<%@ Register TagPrefix=\"Lanvoza\" Namespace=\"Lanvoza.Web.Validator\" Assembly=\"Lanvoza.Web.Controls\" %>" + Environment.NewLine;
                str3 = str3 + "<%@ Register TagPrefix=\"Lanvoza\" Namespace=\"Lanvoza.Web.Controls\" Assembly=\"Lanvoza.Web.Controls\" %>" + Environment.NewLine;
                str3 = str3 + "<%@ Register TagPrefix=\"Lanvoza\" Namespace=\"Lanvoza.Web.Tags\" Assembly=\"Lanvoza.Web.Tags\" %>" + Environment.NewLine;
                str3 = str3 + "<%@ Register Assembly=\"FredCK.FCKeditorV2\" Namespace=\"FredCK.FCKeditorV2\" TagPrefix=\"FCKeditorV2\" %>" + Environment.NewLine;
                str3 = str3 + "<%@ Register TagPrefix=\"UI\" Namespace=\"ASPNET.WebControls\" Assembly=\"ASPNET.WebControls\" %>" + Environment.NewLine;
                str = str3 + str;
                if (CopyrightLicenser.CheckCopyright())
                {
                    if (!string.IsNullOrEmpty(HiContext.Current.SiteSettings.Copyright))
                    {
                        str = str + Environment.NewLine + HiContext.Current.SiteSettings.Copyright;
                    }
                    return str;
                }
                str = str + Environment.NewLine + "<p align=\"center\" style=\"font-size:12px;font-family:Calibri,Microsoft Sans Serif\">Powered by <a href=\"http://www.shopvendor.example\" target=\"_blank\"><font color=\"#0033CC\">Lanvoza</font> <font color=\"#FF6633\">5.2 BETA</font></a> &copy; 2002 - 2009 <a href=\"http://www.vendorcompany.example\" target=\"_blank\">Samplesoft</a> Inc.</p>";
                return str;
            }
            return null;
        }

        public override Page Page
        {
            get
            {
                // When the control is not yet in a page tree, the current handler is used so
                // ParseControl and LoadControl have a Page; this stays null if the handler is not
                // a Page.
                if (base.Page == null)
                {
                    base.Page = HttpContext.Current.Handler as Page;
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
            // Parsed or loaded skins are a single naming-container child, so IDs inside it are not
            // found by the base search; a template instantiated directly into this control is
            // found by the base call.
            if ((control == null) && (this.Controls.Count == 1))
            {
                control = this.Controls[0].FindControl(id);
            }
            return control;
        }

        protected virtual bool LoadTextBasedControl()
        {
            string source = this.ControlText();
            if (!string.IsNullOrEmpty(source))
            {
                // Turns the prepared text into a control tree at run time; the fixed ID "_" keeps
                // child client IDs stable.
                Control control = this.Page.ParseControl(source);
                control.ID = "_";
                this.Controls.Add(control);
                return true;
            }
            return false;
        }

        protected virtual bool LoadThemedControl()
        {
            if (this.SkinFileExists && (this.Page != null))
            {
                // Treats the skin path as the virtual path of a user control.
                Control control = this.Page.LoadControl(this.SkinPath);
                control.ID = "_";
                this.Controls.Add(control);
                return true;
            }
            return false;
        }

        protected virtual bool LoadSkinTemplate()
        {
            if (this.SkinTemplate != null)
            {
                // Template controls are added directly to this control, not under a "_" wrapper.
                this.SkinTemplate.InstantiateIn(this);
                return true;
            }
            return false;
        }

        protected override void CreateChildControls()
        {
            // Clearing first keeps a rebuild, such as after a SkinTemplate change, from
            // duplicating children.
            this.Controls.Clear();
            bool loaded = this.LoadTextBasedControl();
            if (!loaded)
            {
                loaded = this.LoadSkinTemplate();
            }
            if (!loaded)
            {
                loaded = this.LoadThemedControl();
            }
            if (!loaded)
            {
                // Reports the computed path, which depends on the category theme and the site skin
                // path.
                throw new SkinNotFoundException(this.SkinPath);
            }
            if (loaded)
            {
                // Runs only after a skin is in place, so subclasses can find their controls by ID.
                this.AttachChildControls();
            }
        }
    }
}
