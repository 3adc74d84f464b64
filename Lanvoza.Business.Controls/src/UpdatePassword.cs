/*
 * Member page for three separate credential forms: the login password, the trade password and the
 * security question with its answer. Each form has an OK button and a clear button.
 * AttachChildControls binds every skin control by ID, shows the old-question rows only when the
 * user has a question on record, and wires all six handlers. The clear handlers only empty their
 * own form's boxes. The OK handlers first refuse locked-out members and then call the matching
 * change method on the user. The trade-password form reloads the user and saves it with
 * UpdateUser. The login-password form reports through the inherited ShowMessage, and the other two
 * report through the overload that writes to their own status control.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
    using Lanvoza.SystemServices;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;

    [ParseChildren(true)]
    public class UpdatePassword : UserTemplatedWebControl
    {
        private Lanvoza.Web.Controls.IButton btnClear1;
        private Lanvoza.Web.Controls.IButton btnClear2;
        private Lanvoza.Web.Controls.IButton btnClear3;
        private Lanvoza.Web.Controls.IButton btnOK1;
        private Lanvoza.Web.Controls.IButton btnOK2;
        private Lanvoza.Web.Controls.IButton btnOK3;
        /// <summary>
        /// Result area for the trade-password form.
        /// </summary>
        private Lanvoza.Web.Controls.SmallStatusMessage StatusPasswordProtection;
        /// <summary>
        /// Result area for the security-question form.
        /// </summary>
        private Lanvoza.Web.Controls.SmallStatusMessage StatusTransactionPass;
        private Common_ChangePassword_Result txtAnswer;
        private Common_ChangePassword_ChoiceQuestion txtQuestion;
        private Common_ChangePassword_OldPassword txtOdlPassword;
        private Common_ChangePassword_OldQuestion litOldQuestion;
        private Common_ChangePassword_SwapOldPassword txtOldTransactionPassWord;
        private Common_ChangePassword_OldResult txtOdeAnswer;
        private Common_ChangePassword_SwapNewPassword txtNewTransactionPassWord;
        private Common_ChangePassword_NewPassword txtNewPassword;
        private Common_ChangePassword_SwapAffirmPassword txtNewTransactionPassWord2;
        private Common_ChangePassword_AffirmPassword txtNewPassword2;
        /// <summary>
        /// Both rows are hidden together when the user has no password question.
        /// </summary>
        private HtmlTableRow tblrOldAnswer;
        private HtmlTableRow tblrOldQuestion;

        /// <summary>
        /// Clears only the login-password form, leaving the other two forms' input untouched.
        /// </summary>
        private void btnClear1_Click(object sender, EventArgs e)
        {
            this.txtOdlPassword.Text = string.Empty;
            this.txtNewPassword.Text = string.Empty;
            this.txtNewPassword2.Text = string.Empty;
        }

        private void btnClear2_Click(object sender, EventArgs e)
        {
            this.txtOldTransactionPassWord.Text = string.Empty;
            this.txtNewTransactionPassWord.Text = string.Empty;
            this.txtNewTransactionPassWord2.Text = string.Empty;
        }

        private void btnClear3_Click(object sender, EventArgs e)
        {
            this.txtQuestion.Text = string.Empty;
            this.txtAnswer.Text = string.Empty;
        }

        /// <summary>
        /// A locked-out member gets no message here, unlike the other two OK handlers, which report
        /// the lockout.
        /// </summary>
        private void btnOK1_Click(object sender, EventArgs e)
        {
            Lanvoza.SystemServices.User user = HiContext.Current.User;
            if ((user.Member != null) && user.Member.IsLockedOut)
            {
                return;
            }
            // The old password is set on the user object and is also passed directly to
            // ChangePassword.
            user.Password = this.txtOdlPassword.Text;
            // The new password passed is the value from the confirmation box. The first
            // new-password box is not read in this method.
            bool changed = user.ChangePassword(this.txtOdlPassword.Text, this.txtNewPassword2.Text);
            if (changed)
            {
                this.ShowMessage((string) HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Edit_Member_Password_Success"), true);
            }
            else
            {
                this.ShowMessage((string) HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Edit_Member_Password_Error"), false);
            }
        }

        private void btnOK2_Click(object sender, EventArgs e)
        {
            // Works on a user loaded by ID rather than the context user, so that the changes saved
            // by UpdateUser below are made on this loaded copy.
            Lanvoza.SystemServices.User user = Lanvoza.SystemServices.Users.GetUser(HiContext.Current.User.UserId, false);
            if ((user.Member != null) && user.Member.IsLockedOut)
            {
                this.ShowMessage(this.StatusTransactionPass, (string) HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Edit_Member_tryPassword_LockedOut"), false);
            }
            else
            {
                user.TradePassword = this.txtOldTransactionPassWord.Text;
                // The new trade password comes from the first new box. The confirmation box is not
                // read in this method.
                if (user.ChangeTradePassword(this.txtOldTransactionPassWord.Text, this.txtNewTransactionPassWord.Text))
                {
                    // Changing the trade password also turns it on, and UpdateUser saves that
                    // flag.
                    user.EnableTradePassword = true;
                    Lanvoza.SystemServices.Users.UpdateUser(user);
                    this.ShowMessage(this.StatusTransactionPass, (string) HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Edit_Member_tryPassword_Success"), true);
                }
                else
                {
                    this.ShowMessage(this.StatusTransactionPass, (string) HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Edit_Member_tryPassword_Error"), false);
                }
            }
        }

        private void btnOK3_Click(object sender, EventArgs e)
        {
            Lanvoza.SystemServices.User user = HiContext.Current.User;
            if ((user.Member != null) && user.Member.IsLockedOut)
            {
                this.ShowMessage(this.StatusPasswordProtection, (string) HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Edit_Member_tryPassword_LockedOut"), false);
            }
            else if (user.ChangePasswordAnswer(this.txtOdeAnswer.Text, this.txtQuestion.Text, this.txtAnswer.Text))
            {
                this.ShowMessage(this.StatusPasswordProtection, (string) HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Edit_Member_PasswordAnswer_Success"), true);
            }
            else
            {
                this.ShowMessage(this.StatusPasswordProtection, (string) HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Edit_Member_PasswordAnswer_Error"), false);
            }
        }

        /// <summary>
        /// The handlers are attached after every control is bound, and the old-question text is set
        /// only when its row is shown.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.txtOdlPassword = (Common_ChangePassword_OldPassword) this.FindControl("txt_Common_ChangePassword_OldPassword");
            this.txtNewPassword = (Common_ChangePassword_NewPassword) this.FindControl("txt_Common_ChangePassword_NewPassword");
            this.txtNewPassword2 = (Common_ChangePassword_AffirmPassword) this.FindControl("txt_Common_ChangePassword_AffirmPassword");
            this.btnOK1 = ButtonManager.Create(this.FindControl("btn_Common_ChangePassword_OkButton1"));
            this.btnClear1 = ButtonManager.Create(this.FindControl("btn_Common_ChangePassword_ResetButton1"));
            this.txtOldTransactionPassWord = (Common_ChangePassword_SwapOldPassword) this.FindControl("txt_Common_ChangePassword_SwapOldPassword");
            this.txtNewTransactionPassWord = (Common_ChangePassword_SwapNewPassword) this.FindControl("txt_Common_ChangePassword_SwapNewPassword");
            this.txtNewTransactionPassWord2 = (Common_ChangePassword_SwapAffirmPassword) this.FindControl("txt_Common_ChangePassword_SwapAffirmPassword");
            this.btnOK2 = ButtonManager.Create(this.FindControl("btn_Common_ChangePassword_OkButton2"));
            this.btnClear2 = ButtonManager.Create(this.FindControl("btn_Common_ChangePassword_ResetButton2"));
            this.StatusTransactionPass = (Lanvoza.Web.Controls.SmallStatusMessage) this.FindControl("StatusTransactionPass");
            this.litOldQuestion = (Common_ChangePassword_OldQuestion) this.FindControl("txt_Common_ChangePassword_OldQuestion");
            this.txtOdeAnswer = (Common_ChangePassword_OldResult) this.FindControl("txt_Common_ChangePassword_OldResult");
            this.txtQuestion = (Common_ChangePassword_ChoiceQuestion) this.FindControl("txt_Common_ChangePassword_ChoiceQuestion");
            this.txtAnswer = (Common_ChangePassword_Result) this.FindControl("txt_Common_ChangePassword_Result");
            this.btnOK3 = ButtonManager.Create(this.FindControl("btn_Common_ChangePassword_OkButton3"));
            this.btnClear3 = ButtonManager.Create(this.FindControl("btn_Common_ChangePassword_ResetButton3"));
            this.StatusPasswordProtection = (Lanvoza.Web.Controls.SmallStatusMessage) this.FindControl("StatusPasswordProtection");
            this.tblrOldQuestion = (HtmlTableRow) this.FindControl("tblrOldQuestion");
            this.tblrOldAnswer = (HtmlTableRow) this.FindControl("tblrOldAnswer");
            PageTitle.AddSiteNameTitle((string) HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_PageTitle"), HiContext.Current.Context);
            // The chained assignment gives both rows the same visibility. For example, an empty or
            // null PasswordQuestion hides both rows and leaves the old-question label unset.
            this.tblrOldQuestion.Visible = this.tblrOldAnswer.Visible = !string.IsNullOrEmpty(HiContext.Current.User.PasswordQuestion);
            if (this.tblrOldQuestion.Visible)
            {
                this.litOldQuestion.Text = HiContext.Current.User.PasswordQuestion;
            }
            this.btnOK1.Click += new EventHandler(this.btnOK1_Click);
            this.btnOK2.Click += new EventHandler(this.btnOK2_Click);
            this.btnOK3.Click += new EventHandler(this.btnOK3_Click);
            this.btnClear1.Click += new EventHandler(this.btnClear1_Click);
            this.btnClear2.Click += new EventHandler(this.btnClear2_Click);
            this.btnClear3.Click += new EventHandler(this.btnClear3_Click);
        }

        /// <summary>
        /// A non-null SkinName replaces the default skin path before base.OnInit runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "User/Skin-UpdatePassword.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// When the target status control is null, for example because the skin has no control with
        /// that ID, the message is dropped without any error.
        /// </summary>
        protected virtual void ShowMessage(Lanvoza.Web.Controls.SmallStatusMessage state, string msg, bool success)
        {
            if (state != null)
            {
                state.Success = success;
                state.Text = msg;
                state.Visible = true;
            }
        }
    }
}
