/*
 * Creates a help article from the HelpView form. Empty content is rejected, and a request to show
 * the help in the footer is checked against the chosen category. The form resets only after
 * Articles.CreateHelp succeeds.
 */
namespace Lanvoza.Web.Management
{
	using Lanvoza.Comments.Components;
	using Lanvoza.SystemServices;
	using ASPNET.WebControls;
	using Lanvoza.Web.Controls;
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	[PrivilegeCheck(Privilege.AddHelp), ParseChildren(true)]
	public class AddHelp : AdminFramedTemplatedWebControl
	{
		private DropDownList dropHelpCategory;
		private HelpView addHelp;
		private YesNoRadioButtonList radioShowFooter;
		private IButton btnAddArticle;
		protected override void AttachChildControls()
		{
			this.addHelp = (HelpView)this.FindControl("addHelp");
			// Like the footer radio list, the category list is found inside the help view rather
			// than on this control.
			this.dropHelpCategory = (DropDownList)this.addHelp.FindControl("dropHelpCategory");
			this.btnAddArticle = ButtonManager.Create(this.FindControl("btnAddArticle"));
			this.radioShowFooter = (YesNoRadioButtonList)this.addHelp.FindControl("radioShowFooter");
			this.btnAddArticle.Click += new EventHandler(this.btnAddArticle_Click);
			if (!this.Page.IsPostBack && this.Page.Request.QueryString["categoryId"] != null)
			{
				this.dropHelpCategory.SelectedValue = this.Page.Request.QueryString["categoryId"];
			}
		}
		private void btnAddArticle_Click(object sender, EventArgs e)
		{

			HelpInfo help = this.addHelp.Item;

			if (string.IsNullOrEmpty(help.Content))
			{
				this.ShowMsg("帮助内容不能为空", false);
				return;
			}
			// Footer display is allowed only when the chosen category itself permits it; otherwise
			// the save is refused before anything is written.
			if (this.radioShowFooter.SelectedValue)
			{
				HelpCategoryInfo info = Articles.GetHelpCategory(help.CategoryId);
				if (!info.IsShowFooter)
				{
					this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddHelp", "IDS_ErrorMessage_AddArticle_ShowFooter"), false, true);
					return;
				}
			}
			if (Articles.CreateHelp(help))
			{
				this.addHelp.Reset();
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddHelp", "IDS_Message_AddArticle_Success"), true);
				return;
			}
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddHelp", "IDS_ErrorMessage_AddArticle_Error"), false);
		}
	}
}
