/*
 * Edits the settings that connect the store to one external forum, chosen by the
 * IntegrationForumId query value. On the first request GetIntegrationDZSetting copies the stored
 * record into the form. On save, the click handler rebuilds the record from the form and derives a
 * connection string from it. It then hands the record to StoreManager.UpdateDiscuzForum together
 * with an on/off flag and a flag that asks for a connection test.
 */
namespace Lanvoza.Web.Management
{
    using Lanvoza.Plugins;
    using Lanvoza.StoreManagement.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true), PrivilegeCheck(Privilege.SiteConfig1)]
    public class IntegrationDZSetting : AdminFramedTemplatedWebControl
    {
        private Button btnIntegrationDZSetting;
        private int integrationForumId;
        private RadioButtonList rblIsOff;
        private TextBox txtCookieDomain;
        private TextBox txtDataSource;
        private TextBox txtForumName;
        private TextBox txtForumURL;
        private TextBox txtInitialCatalog;
        private TextBox txtPassword;
        private TextBox txtPasswordkey;
        private TextBox txtTableprefix;
        private TextBox txtUserID;

        protected override void AttachChildControls()
        {
            this.txtForumName = (TextBox) this.FindControl("txtForumName");
            this.txtForumURL = (TextBox) this.FindControl("txtForumURL");
            this.txtDataSource = (TextBox) this.FindControl("txtDataSource");
            this.txtInitialCatalog = (TextBox) this.FindControl("txtInitialCatalog");
            this.txtUserID = (TextBox) this.FindControl("txtUserID");
            this.txtPassword = (TextBox) this.FindControl("txtPassword");
            this.txtTableprefix = (TextBox) this.FindControl("txtTableprefix");
            this.rblIsOff = (RadioButtonList) this.FindControl("rblIsOff");
            this.txtPasswordkey = (TextBox) this.FindControl("txtPasswordkey");
            this.txtCookieDomain = (TextBox) this.FindControl("txtCookieDomain");
            this.btnIntegrationDZSetting = (Button) this.FindControl("btnIntegrationDZSetting");
            // The save button is optional in the template; the text boxes and radio list are not
            // checked for null and are assumed present.
            if (this.btnIntegrationDZSetting != null)
            {
                this.btnIntegrationDZSetting.Click += new EventHandler(this.btnIntegrationDZSetting_Click);
            }
            // Parsed on every request because the save handler needs it too; a missing query value
            // makes int.Parse throw ArgumentNullException, and non-numeric text throws
            // FormatException.
            this.integrationForumId = int.Parse(base.Page.Request.QueryString["IntegrationForumId"]);
            if (!base.Page.IsPostBack)
            {
                this.GetIntegrationDZSetting();
            }
        }

        private void btnIntegrationDZSetting_Click(object sender, EventArgs e)
        {
            DiscuzForumInfo discuzForum = new DiscuzForumInfo();
            discuzForum.ForumName = this.txtForumName.Text;
            discuzForum.ForumURL = this.txtForumURL.Text;
            discuzForum.DataSource = this.txtDataSource.Text;
            discuzForum.InitialCatalog = this.txtInitialCatalog.Text;
            discuzForum.UserID = this.txtUserID.Text;
            discuzForum.Password = this.txtPassword.Text;
            if (string.IsNullOrEmpty(discuzForum.Password))
            {
                // Loads the stored record again so the connection string and the test flag below
                // are built from the stored password rather than an empty one.
                discuzForum.Password = StoreManager.GetDiscuzForum(this.integrationForumId).Password;
            }
            discuzForum.Tableprefix = this.txtTableprefix.Text;
            // The password mode is always written as "0", whatever the stored record held.
            discuzForum.Passwordmode = "0";
            // Radio index 0 means the integration is turned off and also calls SetIsOffForum
            // before the update; index 1, or no selection (-1), stores IsOff as false.
            if (this.rblIsOff.SelectedIndex == 0)
            {
                StoreManager.SetIsOffForum(this.integrationForumId);
                discuzForum.IsOff = true;
            }
            else
            {
                discuzForum.IsOff = false;
            }
            discuzForum.Passwordkey = this.txtPasswordkey.Text;
            discuzForum.CookieDomain = this.txtCookieDomain.Text;
            // Built by plain concatenation of the form values, with pooling switched on; empty
            // fields produce empty key values, such as "User ID=;".
            discuzForum.Dbconnectstring = "Data Source=" + discuzForum.DataSource + ";Initial Catalog=" + discuzForum.InitialCatalog + ";User ID=" + discuzForum.UserID + ";Password=" + discuzForum.Password + ";Pooling=true";
            bool requireTest = false;
            if ((((!string.IsNullOrEmpty(discuzForum.DataSource) && !string.IsNullOrEmpty(discuzForum.InitialCatalog)) && !string.IsNullOrEmpty(discuzForum.UserID)) && !string.IsNullOrEmpty(discuzForum.Password)) && !string.IsNullOrEmpty(discuzForum.ForumURL))
            {
                requireTest = true;
            }
            // The result of this call alone decides which of the two fixed messages is shown.
            if (StoreManager.UpdateDiscuzForum(this.integrationForumId, discuzForum.IsOff, discuzForum, requireTest))
            {
                this.ShowMsg("成功设置DISCUZ!NT论坛整合信息", true);
            }
            else
            {
                this.ShowMsg("设置DISCUZ!NT论坛整合信息失败", false);
            }
        }

        private void GetIntegrationDZSetting()
        {
            DiscuzForumInfo discuzForum = StoreManager.GetDiscuzForum(this.integrationForumId);
            this.txtForumName.Text = discuzForum.ForumName;
            if (!string.IsNullOrEmpty(discuzForum.ForumURL))
            {
                this.txtForumURL.Text = discuzForum.ForumURL;
            }
            else
            {
                this.txtForumURL.Text = "http://";
            }
            this.txtDataSource.Text = discuzForum.DataSource;
            this.txtInitialCatalog.Text = discuzForum.InitialCatalog;
            this.txtUserID.Text = discuzForum.UserID;
            this.txtTableprefix.Text = discuzForum.Tableprefix;
            this.txtPasswordkey.Text = discuzForum.Passwordkey;
            this.txtCookieDomain.Text = discuzForum.CookieDomain;
            // The stored password is not sent to the page; leaving the field empty on save keeps
            // the stored password.
            if (discuzForum.IsOff)
            {
                this.rblIsOff.SelectedIndex = 0;
            }
            else
            {
                this.rblIsOff.SelectedIndex = 1;
            }
        }
    }
}
