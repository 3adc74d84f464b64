/*
 * Guides a user through password recovery in steps: first they enter a user name, then the site's
 * PasswordRecovery setting decides what happens. The site either emails a change-password UID,
 * emails a new password, or asks the account's security question. panelShow switches the visible
 * table rows and buttons between the "start" and "answerAndquestion" steps, and on "over" leaves
 * the secure connection for the success page. ibtnFind_Click looks the user up again from the user
 * name textbox, so that field's posted value carries over from the first step to the question
 * step. Failures show localized messages from the ForgotPassword global resources.
 */
using PasswordRecovery = Lanvoza.SystemServices.PasswordRecovery;
using System;
using System.Web;
using System.Web.UI;
using Lanvoza.SystemServices;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// ParseChildren(true) makes nested markup set properties of the control instead of being added
    /// as child controls.
    /// </summary>
    [ParseChildren(true)]
    public class ForgotPassword : SecureTemplatedWebControl
    {
        #region private fields
        private Common_FindPassword_UserName txtUserName;

        private IButton ibtnNext;

        private Common_FindPassword_Question litUserQuestion;

        private Common_FindPassword_Answer txtUserAnswer;

        private IButton ibtnFind;

        private IButton ibtnBack;

        private HtmlTableRow findUser;
        private HtmlTableRow findQuestion;
        /// <summary>
        /// Captured when the control instance is created; ibtnNext_Click reads the site's
        /// PasswordRecovery setting from it.
        /// </summary>
        HiContext hiContext = HiContext.Current;//调用 HiContext对象

        #endregion

        #region Web 窗体设计器生成的代码

        protected override void OnInit(EventArgs e)
        {
            // Uses the default forgot-password skin unless SkinName is set, and chooses the skin
            // before base.OnInit is called.
            if (SkinName == null)
            {
                ExternalSkinFileName = "Skin-ForgotPassword.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }
        #endregion

        #region Events

        protected override void AttachChildControls()
        {
            txtUserName = (Common_FindPassword_UserName)FindControl("txt_Common_FindPassword_UserName");

            ibtnNext = ButtonManager.Create(FindControl("btn_Common_FindPassword_NextButton"));

            litUserQuestion = (Common_FindPassword_Question)FindControl("txt_Common_FindPassword_Question");

            txtUserAnswer = (Common_FindPassword_Answer)FindControl("txt_Common_FindPassword_Answer");

            ibtnFind = ButtonManager.Create(FindControl("Common_FindPassword_FindButton"));

            ibtnBack = ButtonManager.Create(FindControl("btn_Common_FindPassword_BackButton"));

            findUser = (HtmlTableRow)FindControl("findUser");

            findQuestion = (HtmlTableRow)FindControl("findQuestion");

            // The page title comes from the IDS_PageTitle entry of the ForgotPassword resource
            // set.
            PageTitle.AddSiteNameTitle(((string)HttpContext.GetGlobalResourceObject("ForgotPassword", "IDS_PageTitle")), HiContext.Current.Context);

            ibtnNext.Click += new EventHandler(ibtnNext_Click);

            ibtnFind.Click += new EventHandler(ibtnFind_Click);

            ibtnBack.Click += new EventHandler(ibtnBack_Click);

            //初始化面板显示
            if (!Page.IsPostBack)
            {
                // Only the first request sets the start layout; on postbacks the step handlers
                // decide what is visible.
                panelShow("start");
            }
        }

        private void ibtnNext_Click(object sender, EventArgs e)
        {
            User user = Users.FindUserByUsername(txtUserName.Text);
            
            // A user with no email address gets the same IDS_ErrorMessage_NoExitUser message as an
            // unknown user name.
            if (user != null && !string.IsNullOrEmpty(user.Email))
            {
                // EmailUID mode sends a change-password UID; success goes to the success page,
                // failure shows the generic recovery error.
                if (hiContext.SiteSettings.PasswordRecovery == PasswordRecovery.EmailUID)
                {
                    if (user.SendChangePasswordUID())
                    {
                        panelShow("over");
                    }
                    else
                    {
                        ShowMessage((string)HttpContext.GetGlobalResourceObject("ForgotPassword", "IDS_ErrorMessage_FindPsw"),false);
                    }
                }
                else if (hiContext.SiteSettings.PasswordRecovery == PasswordRecovery.EmailNewPwd)
                {
                    
                    // EmailNewPwd mode resets the password without an argument and, on success,
                    // also goes to the success page.
                    if (user.ResetPassword())
                    {
                        panelShow("over");
                    }
                    else
                    {
                        ShowMessage((string)HttpContext.GetGlobalResourceObject("ForgotPassword", "IDS_ErrorMessage_FindPsw"), false);
                    }
                }
                else if (hiContext.SiteSettings.PasswordRecovery == PasswordRecovery.Queation)
                {
                    // Queation mode needs a stored question: it shows the question in the literal,
                    // if the skin has one, and switches to the answer step. Any other
                    // PasswordRecovery value does nothing.
                    if (!string.IsNullOrEmpty(user.PasswordQuestion))
                    {
                        if (litUserQuestion != null)
                            litUserQuestion.Text = user.PasswordQuestion.ToString();

                        panelShow("answerAndquestion");
                    }
                    else
                    {
                        ShowMessage((string)HttpContext.GetGlobalResourceObject("ForgotPassword", "IDS_ErrorMessage_NoQuestion"),false);
                    }
                }
            }
            else
            {
                ShowMessage((string)HttpContext.GetGlobalResourceObject("ForgotPassword", "IDS_ErrorMessage_NoExitUser"), false);
            }
           
        }


        private void ibtnFind_Click(object sender, EventArgs e)
        {
            CoreServiceDataProvider cdp = CoreServiceDataProvider.Instance();

            User user = Users.FindUserByUsername(txtUserName.Text);

            // An unknown user name returns quietly, with no message.
            if (user == null)
                return;

            // The answer is checked against the member's ProviderUserKey first, and only a correct
            // answer is passed on to ResetPassword.
            if (cdp.ValidateUserPasswordAnswer(user.Member.ProviderUserKey, txtUserAnswer.Text))
            {
                if (user.ResetPassword(txtUserAnswer.Text))
                {
                    panelShow("over");
                }
                else
                {
                    ShowMessage((string)HttpContext.GetGlobalResourceObject("ForgotPassword", "IDS_ErrorMessage_FindPsw"), false);
                }
            }
            else
            {
                ShowMessage((string)HttpContext.GetGlobalResourceObject("ForgotPassword", "IDS_ErrorMessage_Question"), false);
            }

        }

        private void ibtnBack_Click(object sender, EventArgs e)
        {
            // Going back restores the user-name layout and hides the question row.
            panelShow("start");
        }
        #endregion

        #region Private Methods
        private void panelShow(string type)
        {
            // Any type other than "start", "over" and "answerAndquestion" changes nothing.
            if (type == "start")
            {
                findQuestion.Visible = false;
                findUser.Visible = true;
                ibtnNext.Visible = true;
                ibtnFind.Visible = false;
                ibtnBack.Visible = false;
            }
            else if (type == "over")
            {
                // "over" changes no visibility; it navigates away through LeaveSecureConnection to
                // the ForgotPasswordSuccess URL.
                LeaveSecureConnection(Globals.GetSiteUrls().UrlData.FormatUrl("ForgotPasswordSuccess"));
            }
            else if (type == "answerAndquestion")
            {
                findQuestion.Visible = true;
                findUser.Visible = false;
                ibtnNext.Visible = false;
                ibtnBack.Visible = true;
                ibtnFind.Visible = true;
            }
        }
        #endregion
    }
}
