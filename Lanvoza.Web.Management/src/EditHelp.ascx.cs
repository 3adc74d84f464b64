/*
 * Edits one help entry, chosen by the helpId query string value. On the first request the stored
 * entry is loaded into the HelpView. On save the entry must have content. If it is marked to show
 * in the footer, its category must also allow footer display before Articles.UpdateHelp is called.
 */
using System;
using System.Web;
using System.Web.UI;
using Lanvoza.Comments.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.StoreManagement;
using ASPNET.WebControls;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// 后台管理平台_编辑帮助页的用户控件类
    /// </summary>
    [ParseChildren(true)]
    [PrivilegeCheck(Privilege.ModifyHelp)]
    public class EditHelp : AdminFramedTemplatedWebControl
    {
        private HelpView editHelp;
        IButton btnEditHelp;
        YesNoRadioButtonList radioShowFooter;

        private int helpId;
        protected override void AttachChildControls()
        {
            // A missing or non-numeric helpId is passed to SafeInt with 0 as the fallback value.
            this.helpId = Globals.SafeInt(this.Page.Request.QueryString["helpId"], 0);

            this.editHelp = (HelpView)this.FindControl("editHelp");
            // The footer radio list sits inside the view's template, so it is found through
            // editHelp.
            radioShowFooter = (YesNoRadioButtonList)editHelp.FindControl("radioShowFooter");

            btnEditHelp = ButtonManager.Create(FindControl("btnEditHelp"));
            btnEditHelp.Click += new EventHandler(btnEditHelp_Click);

            if (!Page.IsPostBack)
            {
                Comments.Components.HelpInfo help = Comments.Components.Articles.GetHelp(helpId);
                this.editHelp.Item = help;
            }
        }

        private void btnEditHelp_Click(object sender, EventArgs e)
        {
            HelpInfo help = editHelp.Item;

            // An empty body stops the save with a fixed message.
            if (string.IsNullOrEmpty(help.Content))
            {
                this.ShowMsg("帮助内容不能为空", false);
                return;
            }
            help.HelpId = helpId;

            // The footer choice is checked against the category the entry belongs to, looked up by
            // its CategoryId. When the category's IsShowFooter is false the save is refused. When
            // the list is set to no, no category check is made.
            if (radioShowFooter.SelectedValue)
            {
                HelpCategoryInfo category = Articles.GetHelpCategory(help.CategoryId);
                if(!category.IsShowFooter)
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("EditHelp", "IDS_ErrorMessage_AddArticle_ShowFooter"), false,true);
                    return;
                }
            }

            // The update result selects the success or the error resource text.
            if (Comments.Components.Articles.UpdateHelp(help))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditHelp", "IDS_Message_EditArticle_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditHelp", "IDS_ErrorMessage_EditArticle_Error"), false);
            }
        }
    }
}
