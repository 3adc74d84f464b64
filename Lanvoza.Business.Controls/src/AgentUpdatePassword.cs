/*
 * Handles three separate forms on one page: the login password, the trade password, and the
 * password question and answer. AttachChildControls finds each form's fields, buttons and status
 * controls, and shows the old-question rows only when the current user has a password question. It
 * then wires an OK and a Clear handler for each form. Each OK handler stops when the member is
 * locked out, otherwise calls the user's change method and reports the result. The trade-password
 * and question forms report through their own status controls, while the login-password form uses
 * the inherited two-argument ShowMessage; the Clear handlers only empty text fields.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;

namespace Lanvoza.Business.Controls
{
    [ParseChildren(true)]
    public class AgentUpdatePassword : AgentTemplatedWebControl
    {
        private SmallStatusMessage StatusTransactionPass;
        private SmallStatusMessage StatusPasswordProtection;
        private Common_ChangePassword_OldPassword txtOdlPassword;
        private Common_ChangePassword_NewPassword txtNewPassword;
        private Common_ChangePassword_AffirmPassword txtNewPassword2;
        private IButton btnOK1;
        private IButton btnClear1;
        private Common_ChangePassword_SwapOldPassword txtOldTransactionPassWord;
        private Common_ChangePassword_SwapNewPassword txtNewTransactionPassWord;
        private Common_ChangePassword_SwapAffirmPassword txtNewTransactionPassWord2;
        private IButton btnOK2;
        private IButton btnClear2;
        private Common_ChangePassword_OldQuestion litOldQuestion;
        private Common_ChangePassword_OldResult txtOdeAnswer;
        private Common_ChangePassword_ChoiceQuestion txtQuestion;
        private Common_ChangePassword_Result txtAnswer;
        private IButton btnOK3;
        private IButton btnClear3;
        private HtmlTableRow tblrOldQuestion;
        private HtmlTableRow tblrOldAnswer;

        /// <summary>
        /// Shows a message in one specific status control. A null control, such as one the skin
        /// leaves out so that FindControl returned null, makes the call do nothing.
        /// </summary>
        protected virtual void ShowMessage(SmallStatusMessage state, string msg, bool success)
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
            if (this.SkinName == null)
            {
                // Defaults to a skin under the User folder rather than the Agent folder; a set
                // SkinName replaces it.
                this.ExternalSkinFileName = "User/Skin-UpdatePassword.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.txtOdlPassword = (Common_ChangePassword_OldPassword)this.FindControl("txt_Common_ChangePassword_OldPassword");
            this.txtNewPassword = (Common_ChangePassword_NewPassword)this.FindControl("txt_Common_ChangePassword_NewPassword");
            this.txtNewPassword2 = (Common_ChangePassword_AffirmPassword)this.FindControl("txt_Common_ChangePassword_AffirmPassword");

            this.btnOK1 = ButtonManager.Create(this.FindControl("btn_Common_ChangePassword_OkButton1"));
            this.btnClear1 = ButtonManager.Create(this.FindControl("btn_Common_ChangePassword_ResetButton1"));
            this.txtOldTransactionPassWord = (Common_ChangePassword_SwapOldPassword)this.FindControl("txt_Common_ChangePassword_SwapOldPassword");
            this.txtNewTransactionPassWord = (Common_ChangePassword_SwapNewPassword)this.FindControl("txt_Common_ChangePassword_SwapNewPassword");

            this.txtNewTransactionPassWord2 = (Common_ChangePassword_SwapAffirmPassword)this.FindControl("txt_Common_ChangePassword_SwapAffirmPassword");
            this.btnOK2 = ButtonManager.Create(this.FindControl("btn_Common_ChangePassword_OkButton2"));
            this.btnClear2 = ButtonManager.Create(this.FindControl("btn_Common_ChangePassword_ResetButton2"));
            this.StatusTransactionPass = (SmallStatusMessage)this.FindControl("StatusTransactionPass");

            this.litOldQuestion = (Common_ChangePassword_OldQuestion)this.FindControl("txt_Common_ChangePassword_OldQuestion");
            this.txtOdeAnswer = (Common_ChangePassword_OldResult)this.FindControl("txt_Common_ChangePassword_OldResult");
            this.txtQuestion = (Common_ChangePassword_ChoiceQuestion)this.FindControl("txt_Common_ChangePassword_ChoiceQuestion");
            this.txtAnswer = (Common_ChangePassword_Result)this.FindControl("txt_Common_ChangePassword_Result");
            this.btnOK3 = ButtonManager.Create(this.FindControl("btn_Common_ChangePassword_OkButton3"));
            this.btnClear3 = ButtonManager.Create(this.FindControl("btn_Common_ChangePassword_ResetButton3"));
            this.StatusPasswordProtection = (SmallStatusMessage)this.FindControl("StatusPasswordProtection");

            this.tblrOldQuestion = (HtmlTableRow)this.FindControl("tblrOldQuestion");
            this.tblrOldAnswer = (HtmlTableRow)this.FindControl("tblrOldAnswer");
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_PageTitle"), HiContext.Current.Context);
            // The old question row and old answer row share one visibility flag. They show only
            // when the user has a non-empty PasswordQuestion, and that same flag decides whether
            // the question text is filled in.
            this.tblrOldQuestion.Visible = this.tblrOldAnswer.Visible = !string.IsNullOrEmpty(HiContext.Current.User.PasswordQuestion);

            if (tblrOldQuestion.Visible)
            {
                this.litOldQuestion.Text = HiContext.Current.User.PasswordQuestion;
            }

            // All six handlers are wired on every request so that postback clicks are dispatched
            // to them.
            this.btnOK1.Click += new EventHandler(btnOK1_Click);
            this.btnOK2.Click += new EventHandler(btnOK2_Click);
            this.btnOK3.Click += new EventHandler(btnOK3_Click);
            this.btnClear1.Click += new EventHandler(btnClear1_Click);
            this.btnClear2.Click += new EventHandler(btnClear2_Click);
            this.btnClear3.Click += new EventHandler(btnClear3_Click);

        }

        private void btnOK1_Click(object sender, EventArgs e)
        {
            // Works on the user from the current context. A locked-out member leaves the method
            // before any change is made, and no message is shown.
            User user = HiContext.Current.User;        
            if (user.Member != null && user.Member.IsLockedOut)
            {
                return;
            }
            // The entered old password is set on the user before ChangePassword is called with it
            // and with the value of the confirmation field.
            user.Password = txtOdlPassword.Text;
            bool changed = user.ChangePassword(txtOdlPassword.Text,txtNewPassword2.Text);
            if (changed)
            {
                ShowMessage((string)HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Edit_Member_Password_Success"), true);
            }
            else
            {
                ShowMessage((string)HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Edit_Member_Password_Error"), false);
            }
        }

        private void btnOK2_Click(object sender, EventArgs e)
        {
            // Reads the user by id through Users.GetUser instead of taking the context object, and
            // this same instance is later passed to UpdateUser.
            User user = Users.GetUser(HiContext.Current.User.UserId, false);
            if (user.Member != null && user.Member.IsLockedOut)
            {
                ShowMessage(StatusTransactionPass, (string)HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Edit_Member_tryPassword_LockedOut"), false);
                return;
            }
            user.TradePassword = txtOldTransactionPassWord.Text;
            // Only a successful trade-password change turns on EnableTradePassword and saves the
            // user through UpdateUser. On failure nothing is saved and the error message is shown.
            if (user.ChangeTradePassword(txtOldTransactionPassWord.Text, txtNewTransactionPassWord.Text))
            {
                user.EnableTradePassword = true;
                Users.UpdateUser(user);
                ShowMessage(StatusTransactionPass, (string)HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Edit_Member_tryPassword_Success"), true);
            }
            else
            {
                ShowMessage(StatusTransactionPass, (string)HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Edit_Member_tryPassword_Error"), false);
            }
        }

        private void btnOK3_Click(object sender, EventArgs e)
        {
            // Like the login-password form, this works on the context user. Here, though, a
            // locked-out member gets the locked-out message in the question form's status control.
            User user = HiContext.Current.User;  
            if (user.Member != null && user.Member.IsLockedOut)
            {
                ShowMessage(StatusPasswordProtection, (string)HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Edit_Member_tryPassword_LockedOut"), false);
                return;
            }
            // ChangePasswordAnswer receives the old answer, the new question and the new answer.
            // When the user has no old question, the old-answer row is hidden and its text is
            // passed as it stands.
            if (user.ChangePasswordAnswer(this.txtOdeAnswer.Text, this.txtQuestion.Text, this.txtAnswer.Text))
            {                
                ShowMessage(StatusPasswordProtection, (string)HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Edit_Member_PasswordAnswer_Success"), true);
            }
            else
            {
                ShowMessage(StatusPasswordProtection, (string)HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Edit_Member_PasswordAnswer_Error"), false);
            }
        }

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
            // Only the new question and the new answer are emptied; the old answer field keeps its
            // text.
            this.txtQuestion.Text = string.Empty;
            this.txtAnswer.Text = string.Empty;
        }
    }
}
