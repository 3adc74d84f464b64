/*
 * Creates a notice from the AfficheView editor. The click handler rejects empty content and saves
 * through Notices.CreateAffiche. It clears the form only on success, so a failed save keeps the
 * admin's input.
 */
namespace Lanvoza.Web.Management
{
	using Lanvoza.Comments.Components;
	using Lanvoza.SystemServices;
	using Lanvoza.Web.Controls;
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	[PrivilegeCheck(Privilege.AddAffiche), ParseChildren(true)]
	public class AddAffiche : AdminFramedTemplatedWebControl
	{
		private AfficheView addAffiche;
		private IButton btnAddAffiche;
		protected override void AttachChildControls()
		{
			this.addAffiche = (AfficheView)this.FindControl("addAffiche");
			this.btnAddAffiche = ButtonManager.Create(this.FindControl("btnAddAffiche"));
			this.btnAddAffiche.Click += new EventHandler(this.btnAddAffiche_Click);
		}
		private void btnAddAffiche_Click(object sender, EventArgs e)
		{
			AfficheInfo affiche = this.addAffiche.Item;
			// Only the content is checked here; a null or empty body stops before any save is
			// attempted.
			if (string.IsNullOrEmpty(affiche.Content))
			{
				this.ShowMsg("公告内容不能为空", false);
				return;
			}
			if (Notices.CreateAffiche(affiche))
			{
				this.addAffiche.Reset();
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddAffiche", "IDS_Message_AddAffiche_Success"), true);
				return;
			}
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddAffiche", "IDS_ErrorMessage_AddAffiche_Error"), false);
		}
	}
}
