/*
 * Shows and edits the signed-in user's profile in a skinned templated control, split into three
 * forms that each post back through their own button. On first load AttachChildControls finds the
 * skin's child controls and wires the buttons. For a user who is neither anonymous nor a manager,
 * it then fills the fields through BindData and GetManagerAvater. The first button saves name,
 * email, region, gender and birth date, and the second saves time zone and date format. The avatar
 * button stores an uploaded image and the avatar on/off choice. Each save reloads the user by the
 * current context's user id, so no user id travels through the page.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
    using Lanvoza.SystemServices;
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class AgentProfile : AgentTemplatedWebControl
    {
        private Lanvoza.Web.Controls.SmallStatusMessage Statuses;
        private Common_Userinfo_Name txtRealName;
        private Common_Userinfo_Email txtEmail;
        private Common_Userinfo_Location dropRegionsSelect;
        private Common_Userinfo_Sex gender;
        private Common_Userinfo_Birthday calendDate;
        private IButton btnOK1;
        private Common_Userinfo_TimeZone timezoneList;
        private Common_Userinfo_DateTime dateFormatDate;
        private Common_Userinfo_Coin currencyList;
        private Common_Userinfo_MyImage userAvatar;
        private Common_Userinfo_IsImage radlISopenAvaters;
        private FileUpload uploadedAvatar;
        private IButton btnAvatersUpDate;
        private IButton btnOK2;

        /// <summary>
        /// Puts the text into the given status control, stores the success flag on it and makes it
        /// visible. When the control is null, for example when the skin has no Statuses control,
        /// nothing is shown and no error is raised. The method is virtual, so a subclass can show
        /// messages another way.
        /// </summary>
        protected virtual void ShowMsgs(Lanvoza.Web.Controls.SmallStatusMessage state, string msg, bool success)
        {
            if (state != null)
            {
                state.Success = success;
                state.Text = msg;
                state.Visible = true;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // The skin path has to be set before base.OnInit runs. A SkinName given on the control
            // replaces the default user profile skin.
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "User/Skin-UserProfile.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // Each cast takes the control with the id the skin defines. A control the skin lacks
            // gives null here.
            this.txtRealName = (Common_Userinfo_Name)this.FindControl("txt_Common_Userinfo_Name");
            this.txtEmail = (Common_Userinfo_Email)this.FindControl("txt_Common_Userinfo_Email");
            this.dropRegionsSelect = (Common_Userinfo_Location)this.FindControl("drop_Common_Userinfo_Location");
            this.gender = (Common_Userinfo_Sex)this.FindControl("radio_Common_Userinfo_Sex");
            this.calendDate = (Common_Userinfo_Birthday)this.FindControl("calendar_Common_Userinfo_Birthday");
            this.btnOK1 = ButtonManager.Create(this.FindControl("btn_Common_Userinfo_AffirmButton"));
            this.Statuses = (Lanvoza.Web.Controls.SmallStatusMessage)this.FindControl("Statuses");
            this.timezoneList = (Common_Userinfo_TimeZone)this.FindControl("drop_Common_Userinfo_TimeZone");
            this.dateFormatDate = (Common_Userinfo_DateTime)this.FindControl("drop_Common_Userinfo_DateTime");
            this.currencyList = (Common_Userinfo_Coin)this.FindControl("drop_Common_Userinfo_Coin");
            this.userAvatar = (Common_Userinfo_MyImage)this.FindControl("img_Common_Userinfo_MyImage");
            this.radlISopenAvaters = (Common_Userinfo_IsImage)this.FindControl("radio_Common_Userinfo_IsImage");
            this.uploadedAvatar = (FileUpload)this.FindControl("uploadedAvatar");
            this.btnAvatersUpDate = ButtonManager.Create(this.FindControl("btn_Common_Userinfo_AvatarButton"));
            this.btnOK2 = ButtonManager.Create(this.FindControl("btn_Common_Userinfo_ProfileButton"));
            // Handlers are attached on every request, postbacks included, so the clicked button's
            // event can be raised.
            this.btnOK1.Click += new EventHandler(this.btnOK1_Click);
            this.btnAvatersUpDate.Click += new EventHandler(this.btnAvatersUpDate_Click);
            this.btnOK2.Click += new EventHandler(this.btnOK2_Click);
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("UserProfile", "IDS_PageTitle"), HiContext.Current.Context);
            // Fields are filled only on the first request. On a postback they keep the values the
            // user posted, and the save handlers read those values.
            if (!base.Page.IsPostBack)
            {
                User user = Users.GetUser(HiContext.Current.User.UserId, false);
                // Anonymous and manager accounts get an empty form.
                if ((user != null) && (!user.IsAnonymous && !user.IsManager))
                {
                    this.BindData(user);
                    this.GetManagerAvater(user);
                }
            }
        }

        private void btnOK1_Click(object sender, EventArgs e)
        {
            // The profile is fetched again in writeable form for the current user. Only the fields
            // of this first form are changed before the update.
            User userWithWriteableProfile = Users.GetUserWithWriteableProfile(HiContext.Current.User.UserId, null);
            userWithWriteableProfile.RealName = this.txtRealName.Text;
            userWithWriteableProfile.Email = this.txtEmail.Text;
            int? regionId = this.dropRegionsSelect.SelectedRegionId;
            // When no region is picked, 0 is stored instead of null.
            if (!regionId.HasValue)
            {
                userWithWriteableProfile.RegionId = 0;
            }
            else
            {
                userWithWriteableProfile.RegionId = new int?(this.dropRegionsSelect.SelectedRegionId.Value);
            }
            // The gender selection is cast to int for storage, and BindData casts it back to
            // Gender.
            userWithWriteableProfile.Profile.Gender = (int)this.gender.SelectedValue;
            userWithWriteableProfile.Profile.BirthDate = this.calendDate.SelectedDate;
            // UpdateUser's true or false picks the success or error text. This form reports
            // through ShowMessage, not through the Statuses control.
            if (Users.UpdateUser(userWithWriteableProfile))
            {
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("UserProfile", "IDS_Edit_Profile_Success"), true);
            }
            else
            {
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("UserProfile", "IDS_Edit_Profile_Error"), false);
            }
        }

        private void btnAvatersUpDate_Click(object sender, EventArgs e)
        {
            User user = Users.GetUser(HiContext.Current.User.UserId, false);
            // The on/off choice is set before the try block, but only the UpdateUser call inside
            // it saves the choice. A failed upload therefore leaves the choice unsaved.
            user.EnableAvatar = this.radlISopenAvaters.SelectedValue;
            try
            {
                this.UpDateManagerAvater(user.UserId);
                // The t value is the local time's minutes and seconds. An upload at 10:07:42
                // appends t=0742, so the stored avatar URL differs from the one stored before.
                user.AvatarUrl = "users/avatar.aspx?userid=" + user.UserId.ToString(CultureInfo.InvariantCulture) + "&t=" + DateTime.Now.ToString("mmss");
                Users.UpdateUser(user);
                // Redrawing after the save shows the new image at once. It hides the image when
                // the avatar is switched off or not approved.
                this.GetManagerAvater(user);
                this.ShowMsgs(this.Statuses, (string)HttpContext.GetGlobalResourceObject("UserProfile", "IDS_Edit_Avatar_Success"), true);
            }
            catch
            {
                this.ShowMsgs(this.Statuses, (string)HttpContext.GetGlobalResourceObject("UserProfile", "IDS_Edit_Avatar_Error"), false);
            }
        }

        /// <summary>
        /// Hands the posted file's input stream and the user id to ResourcesHelper. The method is
        /// virtual, so a subclass can store the image another way.
        /// </summary>
        protected virtual void UpDateManagerAvater(int userId)
        {
            ResourcesHelper.UpdateAvatar(userId, this.uploadedAvatar.PostedFile.InputStream);
        }

        private void btnOK2_Click(object sender, EventArgs e)
        {
            // Only time zone and date format change here. The rest of the profile is written back
            // as it was loaded.
            User userWithWriteableProfile = Users.GetUserWithWriteableProfile(HiContext.Current.User.UserId, null);
            userWithWriteableProfile.Profile.Timezone = this.timezoneList.SelectedValue;
            userWithWriteableProfile.Profile.DateFormat = this.dateFormatDate.SelectedValue;
            if (Users.UpdateUser(userWithWriteableProfile))
            {
                this.ShowMsgs(this.Statuses, (string)HttpContext.GetGlobalResourceObject("UserProfile", "IDS_Edit_ProfileSet_Success"), true);
            }
            else
            {
                this.ShowMsgs(this.Statuses, (string)HttpContext.GetGlobalResourceObject("UserProfile", "IDS_Edit_ProfileSet_Error"), false);
            }
        }

        private void BindData(User user)
        {
            this.txtRealName.Text = user.RealName;
            this.txtEmail.Text = user.Email;
            this.gender.SelectedValue = (Gender)user.Profile.Gender;
            DateTime? birthDate = user.Profile.BirthDate;
            DateTime minValue = DateTime.MinValue;
            // The birth date is shown only when one is stored and it is later than
            // DateTime.MinValue. A stored minimum date leaves the calendar unset.
            if ((birthDate.HasValue ? (birthDate.GetValueOrDefault() > minValue) : false))
            {
                this.calendDate.SelectedDate = user.Profile.BirthDate;
            }
            this.dropRegionsSelect.SelectedRegionId = user.RegionId;
            this.timezoneList.SelectedValue = user.Profile.Timezone;
            // If the stored format is not one of the list's items, the list keeps its own default
            // selection.
            if (this.dateFormatDate.Items.FindByValue(user.Profile.DateFormat) != null)
            {
                this.dateFormatDate.SelectedValue = user.Profile.DateFormat;
            }
        }

        protected void GetManagerAvater(User user)
        {
            // The image is shown only when the user has an avatar, has it switched on and has it
            // approved. In any other case the image is hidden.
            if (user.HasAvatar && user.EnableAvatar && user.IsAvatarApproved)
            {
                this.userAvatar.User = user;
                this.userAvatar.Visible = true;
            }
            else
            {
                this.userAvatar.Visible = false;
            }
            // The on/off choice is refreshed from the user each time, after an upload as well.
            this.radlISopenAvaters.SelectedValue = user.EnableAvatar;
        }
    }
}
