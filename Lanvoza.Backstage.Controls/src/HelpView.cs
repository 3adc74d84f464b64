/*
 * Backstage edit form for one help article, used through its Item property: setting Item fills the
 * fields from a HelpInfo, and reading Item builds a new HelpInfo from the current field values.
 * The article id is carried between the two in the text of the lblEditHelp label. Changing the
 * category shows or hides the footer choice and sets it from that category's IsShowFooter flag.
 */
namespace Lanvoza.Backstage.Controls
{
    using FredCK.FCKeditorV2;
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using System;
    using System.Globalization;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class HelpView : AdminFramedTemplatedWebControl
    {
        private TextBox txtHelpTitle;
        private TextBox txtShortDesc;
        private FCKeditor fcContent;
        private HelpCategoryDropDownList dropHelpCategory;
        /// <summary>
        /// Holds the last HelpInfo assigned through Item; the getter builds its result from the
        /// fields instead.
        /// </summary>
        private HelpInfo help;
        private Label lblEditHelp;
        /// <summary>
        /// Container around the footer choice, hidden when the selected category's footer flag is
        /// off.
        /// </summary>
        private Control showFooter;
        private YesNoRadioButtonList radioShowFooter;

        private void dropHelpCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ShowFooterStatus();
        }

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "Admin/Shop/Skin-HelpView.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// Clears title, summary and editor content. The category, footer choice and the id in
        /// lblEditHelp are kept.
        /// </summary>
        public void Reset()
        {
            this.txtHelpTitle.Text = string.Empty;
            this.txtShortDesc.Text = string.Empty;
            this.fcContent.Value = string.Empty;
        }

        /// <summary>
        /// Does nothing when no category is selected, leaving visibility and the radio choice as
        /// they were.
        /// </summary>
        private void ShowFooterStatus()
        {
            if (this.dropHelpCategory.SelectedValue.HasValue)
            {
                HelpCategoryInfo helpCategory = ArticleManager.GetHelpCategory(this.dropHelpCategory.SelectedValue.Value);
                if (!helpCategory.IsShowFooter)
                {
                    this.showFooter.Visible = false;
                    this.radioShowFooter.SelectedValue = false;
                }
                else
                {
                    this.showFooter.Visible = true;
                    this.radioShowFooter.SelectedValue = true;
                }
            }
        }

        protected override void AttachChildControls()
        {
            this.txtHelpTitle = (TextBox)this.FindControl("txtHelpTitle");
            this.txtShortDesc = (TextBox)this.FindControl("txtShortDesc");
            this.fcContent = (FCKeditor)this.FindControl("fcContent");
            this.dropHelpCategory = (HelpCategoryDropDownList)this.FindControl("dropHelpCategory");
            this.lblEditHelp = (Label)this.FindControl("lblEditHelp");
            this.radioShowFooter = (YesNoRadioButtonList)this.FindControl("radioShowFooter");
            this.showFooter = this.FindControl("showFooter");
            this.dropHelpCategory.SelectedIndexChanged += new EventHandler(this.dropHelpCategory_SelectedIndexChanged);
            if (!base.Page.IsPostBack)
            {
                this.dropHelpCategory.DataBind();
            }
        }

        public HelpInfo Item
        {
            get
            {
                // With no category selected, the id is 0.
                int categoryId = 0;
                if (this.dropHelpCategory.SelectedValue.HasValue)
                {
                    categoryId = this.dropHelpCategory.SelectedValue.Value;
                }
                // Empty editor content gives null rather than an empty string. Non-empty content
                // is passed through StripScriptTags before use.
                string material = null;
                if (!string.IsNullOrEmpty(this.fcContent.Value))
                {
                    material = Globals.StripScriptTags(this.fcContent.Value);
                }
                // The id is parsed from lblEditHelp with 0 as the SafeInt default. Title and
                // description are HTML-encoded. Each read builds a new object stamped with the
                // current UTC time and the current user's id.
                return new HelpInfo(categoryId, Globals.SafeInt(this.lblEditHelp.Text, 0), Globals.HtmlEncode(this.txtHelpTitle.Text), Globals.HtmlEncode(this.txtShortDesc.Text), material, DateTime.UtcNow, HiContext.Current.User.UserId, this.radioShowFooter.SelectedValue);
            }
            set
            {
                this.help = value;
                if (this.help != null)
                {
                    // Title and description are decoded for editing, the reverse of the getter's
                    // encoding. Content goes to the editor as stored.
                    this.txtHelpTitle.Text = Globals.HtmlDecode(this.help.Title);
                    this.txtShortDesc.Text = Globals.HtmlDecode(this.help.Description);
                    this.fcContent.Value = this.help.Content;
                    this.lblEditHelp.Text = this.help.HelpId.ToString(CultureInfo.InvariantCulture);
                    this.dropHelpCategory.SelectedValue = this.help.CategoryId;
                    this.radioShowFooter.SelectedValue = this.help.IsShowFooter;
                }
            }
        }
    }
}
