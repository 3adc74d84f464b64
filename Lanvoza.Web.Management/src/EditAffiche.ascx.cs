/*
 * Edits one notice, chosen by the afficheId query string value. On the first request the stored
 * notice is loaded into the AfficheView. On save the view's current item is checked for content,
 * given the id from the URL and passed to Notices.UpdateAffiche, and the result picks a success or
 * error message.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Comments.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// 后台管理平台_编辑公告页的用户控件类
    /// </summary>
    [ParseChildren(true)]
    [PrivilegeCheck(Privilege.ModifyAffiche)]
    public class EditAffiche : AdminFramedTemplatedWebControl
    {
        private AfficheView editAffiche;
        IButton btnEditAffiche;
        int afficheId;

        protected override void AttachChildControls()
        {
            // A missing or non-numeric afficheId is passed to SafeInt with 0 as the fallback
            // value.
            afficheId = Globals.SafeInt(Page.Request.QueryString["afficheId"], 0);

            editAffiche =(AfficheView) FindControl("editAffiche");
            this.btnEditAffiche = ButtonManager.Create(FindControl("btnEditAffiche"));
            this.btnEditAffiche.Click += new EventHandler(btnEditAffiche_Click);

            // The view is filled only on the first request, so the values edited by the user
            // survive the postback that fires the save handler.
            if (!Page.IsPostBack)
            {
                AfficheInfo affiche = Notices.GetAffiche(afficheId);
                this.editAffiche.Item = affiche; 
            }
            
        }

        private void btnEditAffiche_Click(object sender, EventArgs e)
        {
            AfficheInfo affiche = editAffiche.Item;
            // An empty body stops the save with a fixed message before anything is written.
            if (string.IsNullOrEmpty(affiche.Content))
            {
                this.ShowMsg("公告内容不能为空", false);
                return;
            }

            // The id always comes from the URL, not from the view's item, so the record being
            // updated is the one named in the query string.
            affiche.AfficheId = this.afficheId;
            if (Comments.Components.Notices.UpdateAffiche(affiche))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAffiche", "IDS_Message_AddAffiche_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAffiche", "IDS_ErrorMessage_AddAffiche_Error"), false);
            }
        }
    }
}
