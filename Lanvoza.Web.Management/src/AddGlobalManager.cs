/*
 * Creates a new administrator account. After page and form validation it creates the user and maps
 * the outcome to a CreateUserStatus. On success the user is added to both administrator roles and
 * logged in to each integrated forum flagged IsOff and IsUsing. One switch turns every listed
 * status into a resource message, so exceptions from creation also end in a message.
 */
namespace Lanvoza.Web.Management
{
	using Lanvoza.API.Integration;
	using Lanvoza.SystemServices;
	using Lanvoza.Web.Controls;
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Web;
	using System.Web.UI;
	[AdministerCheck(true)]
	public class AddGlobalManager : AdminFramedTemplatedWebControl
	{
		private AddUserControl userControl;
		private IButton btnCreate;
		protected override void AttachChildControls()
		{
			this.userControl = (AddUserControl)this.FindControl("userControl");
			this.btnCreate = ButtonManager.Create(this.FindControl("btnCreate"));
			this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
		}
		private void btnCreate_Click(object sender, EventArgs e)
		{
			if (!this.Page.IsValid)
			{
				return;
			}
			string mess = string.Empty;
			if (!this.userControl.ValidatUser(out mess))
			{
				this.ShowMsg(mess, false);
				return;
			}
			// Starts as UnknownFailure, so if creation sets no other status the generic error is
			// reported.
			CreateUserStatus userStatus = CreateUserStatus.UnknownFailure;
			User user = new User();
			user = this.userControl.User;
			// The name "anonymous" is refused in any letter case by reporting it as a duplicate,
			// without calling Users.Create.
			if (string.Compare(user.Username.ToLower(CultureInfo.InvariantCulture), "anonymous", false, CultureInfo.InvariantCulture) == 0)
			{
				userStatus = CreateUserStatus.DuplicateUsername;
			}
			else
			{
				try
				{
					userStatus = Users.Create(user, false, true);
				}
				catch (CreateUserException ex)
				{
					userStatus = ex.CreateUserStatus;
				}
				catch (Exception exa)
				{
					userStatus = MemberRoleProfileProvider.Instance().Members.GetCreateUserStatus(exa);
				}
			}
			switch (userStatus)
			{
				case CreateUserStatus.Success:
					{
						Lanvoza.SystemServices.Roles.AddUserToRole(user.Username, "SystemAdministrator");
						Lanvoza.SystemServices.Roles.AddUserToRole(user.Username, "Manager");
						// The form is cleared only after the roles are granted, and user still
						// holds the submitted name and password that the forum logins below need.
						this.userControl.ClearValue();
						IList<Lanvoza.StoreManagement.Components.IntegrationForumInfo> forums = Lanvoza.StoreManagement.Components.StoreManager.GetIntegrationForum();

						foreach (Lanvoza.StoreManagement.Components.IntegrationForumInfo forum in forums)
						{
							if (forum.IsOff && forum.IsUsing)
							{
								IntegrateProvider.Instance(Lanvoza.SystemServices.HiContext.Current.Config.IntegratedApplications[forum.ApplicationName], forum.IntegrationForumXML).AdminLogin(user.Username, user.Password, "index.aspx");
							}
						}
						this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddGlobalManager", "IDS_Message_Create_Success"), true);
						break;
					}
				case CreateUserStatus.DisallowedUsername:
					this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddGlobalManager", "IDS_ErrorMessage_DisallowedUsername"), false);
					break;
				case CreateUserStatus.DuplicateUsername:
					this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddGlobalManager", "IDS_ErrorMessage_DuplicateUsername"), false);
					break;
				case CreateUserStatus.DuplicateEmail:
					this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddGlobalManager", "IDS_ErrorMessage_DuplicateEmailAddress"), false);
					break;
				case CreateUserStatus.InvalidEmail:
					this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddGlobalManager", "IDS_ErrorMessage_InValidEmail"), false);
					break;
				case CreateUserStatus.InvalidPassword:
					this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddGlobalManager", "IDS_ErrorMessage_InValidPassWord"), false);
					break;
				case CreateUserStatus.UnknownFailure:
					this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddGlobalManager", "IDS_ErrorMessage_UnKownError"), false);
					break;
				default:
					break;
			}
		}
	}
}
