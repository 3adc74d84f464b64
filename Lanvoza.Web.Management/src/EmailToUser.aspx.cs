/*
 * Admin page that sends one email to members chosen either by search text or by rank. The two
 * radio buttons post back when changed and toggle which input is enabled. The send handler builds
 * a UserQuery from whichever mode is checked and passes it, together with the subject and the
 * editor content, to StoreManager.EmailToUser, whose returned count appears in the success
 * message. Sending is refused at once when email is disabled in the site settings.
 */
using System.Web;
using System.Web.UI.WebControls;
using Lanvoza.Customers.Components;
using Lanvoza.Plugins;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using kindeditor.Net;
using Lanvoza.StoreManagement.Components;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.EmailToUser)]
    public class EmailToUser : AdminFramedTemplatedWebControl
    {
        private RadioButton radSendMore;

        private RadioButton radSendOne;
        private TextBox txtSearchText;
        private DropDownList dropUserRank;
        private IButton btnSendButton;
        private TextBox txtSubject;
        private KindeditorControl fcEmailContent;

        protected override void AttachChildControls()
        {
            radSendMore = (RadioButton)FindControl("radSendMore");
            radSendOne = (RadioButton)FindControl("radSendOne");
            txtSearchText = (TextBox)FindControl("txtSearchText");
            dropUserRank = (DropDownList)FindControl("dropUserRank");
            btnSendButton = ButtonManager.Create(FindControl("btnSendButton"));
            txtSubject = (TextBox)FindControl("txtSubject");
            fcEmailContent = (KindeditorControl)FindControl("fcEmailContent");
            // AutoPostBack makes a change of mode reach the server right away, so the enabled
            // state of the rank list and the search box follows the choice.
            radSendMore.AutoPostBack = true;
            radSendOne.AutoPostBack = true;
            radSendMore.CheckedChanged += radSendMore_CheckedChanged;
            radSendOne.CheckedChanged += radSendOne_CheckedChanged;
            btnSendButton.Click += btnSendButton_Click;
            if (!Page.IsPostBack)
            {
                BindUserRank();
            }
        }

        /// <summary>
        /// Fills one list with member ranks followed by agent ranks, after a first entry valued 0.
        /// It is called only on the first load, so postbacks do not add the items a second time.
        /// </summary>
        private void BindUserRank()
        {
            var memberRanks = MemberManager.GetMemberRanks();
            var agentRanks = AgentManager.GetAgentialRanks();
            dropUserRank.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("MemberSearch", "IDS_MemberRankDropDownList_NullText"), "0"));
            foreach (var userRankInfo in memberRanks)
            {
                dropUserRank.Items.Add(new ListItem(userRankInfo.Name, userRankInfo.RankId.ToString()));
            }
            foreach (var rankInfo in agentRanks)
            {
                dropUserRank.Items.Add(new ListItem(rankInfo.Name, rankInfo.RankId.ToString()));
            }
        }

        private void radSendMore_CheckedChanged(object sender, System.EventArgs e)
        {
            dropUserRank.Enabled = true;
            txtSearchText.Enabled = false;
        }

        private void radSendOne_CheckedChanged(object sender, System.EventArgs e)
        {
            dropUserRank.Enabled = false;
            txtSearchText.Enabled = true;
        }

        /// <summary>
        /// Neither radio button has to be checked, and with none checked the query is sent just as
        /// constructed. In rank mode the value goes through SafeInt, so the leading entry sends a
        /// rank of 0.
        /// </summary>
        private void btnSendButton_Click(object sender, System.EventArgs e)
        {
            
            
                if ( !HiContext.Current.SiteSettings.EmailEnabled)
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("EmailToUser", "IDS_MessageError_AdminEmail"),false);
                    return;
                }
                var query = new UserQuery();
                if (radSendOne.Checked)
                {
                    if (string.IsNullOrEmpty(txtSearchText.Text))
                    {
                        ShowMsg((string)HttpContext.GetGlobalResourceObject("EmailToUser", "IDS_Memssage_Error"), false);
                        return;
                    }
                    query.SearchText = txtSearchText.Text;
                }
                if (radSendMore.Checked && !string.IsNullOrEmpty(dropUserRank.SelectedValue))
                {
                    query.UserRank = Globals.SafeInt(dropUserRank.SelectedValue, 0);
                }
                var successNum = StoreManager.EmailToUser(query, txtSubject.Text, fcEmailContent.Text);
                // A count of 0 or less shows the same error message as an empty search text.
                if (successNum > 0)
                {
                    ShowMsg(string.Format((string)HttpContext.GetGlobalResourceObject("EmailToUser", "IDS_Message_Success"), successNum), true);
                }
                else
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("EmailToUser", "IDS_Memssage_Error"), false);
                }
           

        }
    }
}
