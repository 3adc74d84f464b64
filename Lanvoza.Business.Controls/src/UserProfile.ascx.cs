/*
 * Lets the signed-in user edit personal details, display settings and avatar through a skin
 * template. AttachChildControls finds the skin controls and wires three buttons. On first load it
 * fills the forms from the stored user, but only when that user is neither anonymous nor a
 * manager. Each button handler loads the user again, copies its part of the form onto it, saves
 * with UpdateUser and reports the outcome. The avatar handler also stores the uploaded image and
 * refreshes the avatar display through GetManagerAvater.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using System.Globalization;

namespace Lanvoza.Business.Controls
{
    [ParseChildren(true)]
    public class UserProfile : UserTemplatedWebControl
    {
        private SmallStatusMessage Statuses;

        private Common_Userinfo_Name txtRealName;
        private Common_Userinfo_Email txtEmail;
        private Common_Userinfo_Location dropRegionsSelect;
        private Common_Userinfo_Sex gender;
        private Common_Userinfo_Birthday calendDate;
        private IButton btnOK1;

        private Common_Userinfo_TimeZone timezoneList;
        private Common_Userinfo_DateTime dateFormatDate;
        private Common_Userinfo_MyImage userAvatar;
        private Common_Userinfo_IsImage radlISopenAvaters;
        private FileUpload uploadedAvatar;
        private IButton btnAvatersUpDate;
        private IButton btnOK2;
      

        /// <summary>
        /// Sets the success flag, text and visibility on the given status control. It does nothing
        /// when that control is null, so a skin without a "Statuses" control shows no message.
        /// </summary>
        protected virtual void ShowMsgs(SmallStatusMessage state, string msg, bool success)
        {
            if (state != null)
            {
                state.Success = success;
                state.Text = msg;
                state.Visible = true;
            }
        }

        /// <summary>
        /// SkinName overrides the default "User/Skin-UserProfile.ascx" path; the path is assigned
        /// before base.OnInit is called.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "User/Skin-UserProfile.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        #region AttachChildControls
        protected override void AttachChildControls()
        {
            txtRealName = (Common_Userinfo_Name)FindControl("txt_Common_Userinfo_Name");
            txtEmail = (Common_Userinfo_Email)FindControl("txt_Common_Userinfo_Email");
            dropRegionsSelect = (Common_Userinfo_Location)FindControl("drop_Common_Userinfo_Location");
            gender = (Common_Userinfo_Sex)FindControl("radio_Common_Userinfo_Sex");
            calendDate = (Common_Userinfo_Birthday)FindControl("calendar_Common_Userinfo_Birthday");
            btnOK1 = ButtonManager.Create(FindControl("btn_Common_Userinfo_AffirmButton"));
            this.Statuses = (SmallStatusMessage)FindControl("Statuses");
            timezoneList = (Common_Userinfo_TimeZone)FindControl("drop_Common_Userinfo_TimeZone");
            dateFormatDate = (Common_Userinfo_DateTime)FindControl("drop_Common_Userinfo_DateTime");
            userAvatar = (Common_Userinfo_MyImage)FindControl("img_Common_Userinfo_MyImage");
            radlISopenAvaters = (Common_Userinfo_IsImage)FindControl("radio_Common_Userinfo_IsImage");
            uploadedAvatar = (FileUpload)FindControl("uploadedAvatar");
            btnAvatersUpDate = ButtonManager.Create(FindControl("btn_Common_Userinfo_AvatarButton"));
            btnOK2 = ButtonManager.Create(FindControl("btn_Common_Userinfo_ProfileButton"));
            // Handlers are attached on every request so that clicks raised on post-back are
            // handled. Form values are loaded only on first load, so post-backs keep what the user
            // typed.
            this.btnOK1.Click += new EventHandler(this.btnOK1_Click);
            this.btnAvatersUpDate.Click += new EventHandler(this.btnAvatersUpDate_Click);
            this.btnOK2.Click += new EventHandler(this.btnOK2_Click);
            Lanvoza.Web.Controls.PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("UserProfile", "IDS_PageTitle"), HiContext.Current.Context);
            if (!Page.IsPostBack)
            {
                User user = Lanvoza.SystemServices.Users.GetUser(HiContext.Current.User.UserId, false);
                // A missing user, an anonymous account or a manager account gets empty forms and
                // no avatar display.
                if (user != null && !user.IsAnonymous && !user.IsManager)
                {
                    this.BindData(user);
                    this.GetManagerAvater(user);
                }               
            }
        }
        #endregion

        private void btnOK1_Click(object sender, EventArgs e)
        {
            // Only name, email, region, gender and birth date are copied here; time zone and date
            // format are saved by btnOK2_Click.
            User user = Lanvoza.SystemServices.Users.GetUserWithWriteableProfile(HiContext.Current.User.UserId, null);
            user.RealName = this.txtRealName.Text;
            user.Email = this.txtEmail.Text;
            // When no region is selected, region 0 is stored.
            if (!dropRegionsSelect.SelectedRegionId.HasValue)
            {
                user.RegionId = 0;
            }
            else
            {
                user.RegionId = dropRegionsSelect.SelectedRegionId.Value;
            }
            user.Profile.Gender = (int)gender.SelectedValue;
            user.Profile.BirthDate = calendDate.SelectedDate;
           
            if (Lanvoza.SystemServices.Users.UpdateUser(user))
            {
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("UserProfile", "IDS_Edit_Profile_Success"), true);
                
            }
            else
            {
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("UserProfile", "IDS_Edit_Profile_Error"), false);
            }
        }

        /// <summary>
        /// The avatar switch is taken from the radio choice. The upload, URL change, save and
        /// display refresh then run in one try block, and any exception there shows the error
        /// message instead of the success one.
        /// </summary>
        private void btnAvatersUpDate_Click(object sender, EventArgs e)
        {
            User user = Lanvoza.SystemServices.Users.GetUser(HiContext.Current.User.UserId, false);
            user.EnableAvatar = this.radlISopenAvaters.SelectedValue;
            try
            {
                this.UpDateManagerAvater(user.UserId);
                // The t parameter is the current minutes and seconds, so at 14:07:32 the URL ends
                // "&t=0732" and the stored URL text changes between updates.
                user.AvatarUrl = "users/avatar.aspx?userid=" + user.UserId.ToString(CultureInfo.InvariantCulture) + "&t=" + DateTime.Now.ToString("mmss");
                Lanvoza.SystemServices.Users.UpdateUser(user);
                this.GetManagerAvater(user);
                this.ShowMsgs(this.Statuses, (string)HttpContext.GetGlobalResourceObject("UserProfile", "IDS_Edit_Avatar_Success"), true);
            }
            catch
            {
                this.ShowMsgs(this.Statuses, (string)HttpContext.GetGlobalResourceObject("UserProfile", "IDS_Edit_Avatar_Error"), false);
            }
        }

        /// <summary>
        /// Overridable; this version passes the posted file's input stream and the user id to
        /// ResourcesHelper.UpdateAvatar.
        /// </summary>
        protected virtual void UpDateManagerAvater(int userId)
        {
            ResourcesHelper.UpdateAvatar(userId, this.uploadedAvatar.PostedFile.InputStream);
        }

        private void btnOK2_Click(object sender, EventArgs e)
        {
            // Only the time zone and date format are copied onto the freshly loaded user.
            User user = Lanvoza.SystemServices.Users.GetUserWithWriteableProfile(HiContext.Current.User.UserId, null);
            user.Profile.Timezone = this.timezoneList.SelectedValue;
            user.Profile.DateFormat = dateFormatDate.SelectedValue;
            if (Lanvoza.SystemServices.Users.UpdateUser(user))
            {
                this.ShowMsgs(this.Statuses, (string)HttpContext.GetGlobalResourceObject("UserProfile", "IDS_Edit_ProfileSet_Success"), true);
            }
            else
            {
                this.ShowMsgs(this.Statuses, (string)HttpContext.GetGlobalResourceObject("UserProfile", "IDS_Edit_ProfileSet_Error"), false);
            }
        }

        #region BindData
        void BindData(Lanvoza.SystemServices.User user)
        {
            this.txtRealName.Text = user.RealName;
            this.txtEmail.Text = user.Email;
            gender.SelectedValue = (Lanvoza.SystemServices.Gender)user.Profile.Gender;
            // Comparing a nullable with > gives false when it is null, so a missing birth date or
            // DateTime.MinValue leaves the calendar at its default.
            DateTime? birthDate = user.Profile.BirthDate;
            DateTime MinDate = DateTime.MinValue;

            if (birthDate > MinDate)
            {
                calendDate.SelectedDate = user.Profile.BirthDate;
            }
            dropRegionsSelect.SelectedRegionId = user.RegionId;
            timezoneList.SelectedValue = user.Profile.Timezone;
            // The stored date format is selected only if the list holds that value, so an unknown
            // format leaves the list's current selection in place.
            if (dateFormatDate.Items.FindByValue(user.Profile.DateFormat) != null)
            {
                dateFormatDate.SelectedValue = user.Profile.DateFormat;
            }
        }
        #endregion

        /// <summary>
        /// The avatar image shows only when the user has an avatar, has it enabled and has it
        /// approved. The radio list always mirrors EnableAvatar, whether or not the image is shown.
        /// </summary>
        protected void GetManagerAvater(Lanvoza.SystemServices.User user)
        {
            if (user.HasAvatar && user.EnableAvatar && user.IsAvatarApproved)
            {
                userAvatar.User = user;
                userAvatar.Visible = true;
            }
            else
            {
                userAvatar.Visible = false;
            }
            this.radlISopenAvaters.SelectedValue = user.EnableAvatar;

        }
    }
}
