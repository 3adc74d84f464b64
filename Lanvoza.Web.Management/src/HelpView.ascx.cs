/*
 * An admin form for editing one help article, covering title, short description, rich-text
 * content, SEO meta fields, category and footer visibility. Item is the form's data contract:
 * setting it fills the controls from a HelpInfo, and reading it builds a new HelpInfo from
 * whatever is currently in the controls. Changing the category reloads that category and applies
 * its footer flag to the footer section and radio button.
 */
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using kindeditor.Net;
using ASPNET.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.Comments.Components;

namespace Lanvoza.Web.Management
{
    [ParseChildren(true)]
    public class HelpView : AdminFramedTemplatedWebControl
    {
        private TextBox txtHelpTitle;
        private TextBox txtDescription;
        private TextBox txtMetaKeywords;
        private TextBox txtShortDesc;
        private KindeditorControl fcContent;
        private HelpCategoryDropDownList dropHelpCategory;
        private HelpInfo help;
        private Label lblEditHelp;

        private System.Web.UI.Control showFooter;
        private ASPNET.WebControls.YesNoRadioButtonList radioShowFooter;

        protected override void AttachChildControls()
        {
            this.txtHelpTitle = (TextBox)this.FindControl("txtHelpTitle");
            this.txtDescription = (TextBox)this.FindControl("txtDescription");
            this.txtMetaKeywords = (TextBox)this.FindControl("txtMetaKeywords");
            this.txtShortDesc = (TextBox)this.FindControl("txtShortDesc");
            this.fcContent = (KindeditorControl)this.FindControl("fcContent");
            this.dropHelpCategory = (HelpCategoryDropDownList)this.FindControl("dropHelpCategory");
            this.lblEditHelp = (Label)this.FindControl("lblEditHelp");
            this.radioShowFooter=(YesNoRadioButtonList)this.FindControl("radioShowFooter");
            this.showFooter =this.FindControl("showFooter");

            this.dropHelpCategory.SelectedIndexChanged += new EventHandler(this.dropHelpCategory_SelectedIndexChanged);

            if (!this.Page.IsPostBack)
            {
                this.dropHelpCategory.DataBind();
            }
        }

        /// <summary>
        /// When a category is selected, the footer section and radio button follow that category's
        /// IsShowFooter. For example, a category with false hides the section and selects "no".
        /// With no selection, nothing changes.
        /// </summary>
        private void ShowFooterStatus()
        {
            if (this.dropHelpCategory.SelectedValue.HasValue)
            {
                HelpCategoryInfo hArticleCategory = Lanvoza.Comments.Components.Articles.GetHelpCategory(this.dropHelpCategory.SelectedValue.Value);
                if (!hArticleCategory.IsShowFooter)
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

        private void dropHelpCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ShowFooterStatus();
        }

        /// <summary>
        /// Each read creates a new object. AddedDate is set to the current time, CategoryId is 0
        /// when no category is chosen, and Content is empty when the editor is empty. Title and
        /// description are HTML-encoded, but the meta fields are stored as typed. The getter does
        /// not set HelpId.
        /// </summary>
        public HelpInfo Item
        {
            get
            {
                int categoryId = 0;

                if (this.dropHelpCategory.SelectedValue.HasValue)
                {
                    categoryId = this.dropHelpCategory.SelectedValue.Value;
                }
                string content=string.Empty;
                if (!string.IsNullOrEmpty(this.fcContent.Text))
                {
                    content = this.fcContent.Text;    
                }
                return new HelpInfo
                {
                    AddedDate = DateTime.Now,
                    CategoryId = categoryId,
                    Title = Lanvoza.SystemServices.Globals.HtmlEncode(this.txtHelpTitle.Text),
                    Description = Lanvoza.SystemServices.Globals.HtmlEncode(this.txtShortDesc.Text),
                    Content = content,
                    UserId = Lanvoza.SystemServices.HiContext.Current.User.UserId,
                    IsShowFooter = this.radioShowFooter.SelectedValue,
                    Meta_Description = txtDescription.Text,
                    Meta_Keywords =txtMetaKeywords.Text
                };
            }
            // A null value is stored but leaves the controls untouched. Otherwise title and
            // description are HTML-decoded to undo the encoding the getter applies, and the help
            // ID is shown in lblEditHelp.
            set
            {
                this.help = value;

                if (this.help != null)
                {
                    this.txtHelpTitle.Text =  Lanvoza.SystemServices.Globals.HtmlDecode(this.help.Title);
                    this.txtShortDesc.Text =  Lanvoza.SystemServices.Globals.HtmlDecode(this.help.Description);
                   this.fcContent.Text=this.help.Content;
                    this.lblEditHelp.Text = help.HelpId.ToString(CultureInfo.InvariantCulture);
                    this.dropHelpCategory.SelectedValue = this.help.CategoryId;
                    this.radioShowFooter.SelectedValue = this.help.IsShowFooter;
                    this.txtDescription.Text = this.help.Meta_Description;
                    this.txtMetaKeywords.Text = this.help.Meta_Keywords;
                }
            }
        }

        /// <summary>
        /// Clears the text fields and editor content only. The category drop-down and footer radio
        /// button keep their current values.
        /// </summary>
        public void Reset()
        {
            this.txtHelpTitle.Text = string.Empty;
            this.txtShortDesc.Text = string.Empty;
            this.fcContent.Text= string.Empty;
            this.txtDescription.Text = string.Empty;
            this.txtMetaKeywords .Text= string.Empty;
        }
    }
}
