/*
 * Email-template page that looks up the grdEmailTemplets grid and, on the first request only,
 * calls GetEmailTemplets; on postback the grid keeps what its view state holds.
 */
using System.Web.UI;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// 后台管理平台_邮件模版管理页的用户控件类
    /// </summary>
    [ParseChildren(true)]
    [PrivilegeCheck(Privilege.EmailTemplate)]
    public class EmailTemplets : AdminFramedTemplatedWebControl
    {
        CustomGridView grdEmailTemplets;
        protected override void AttachChildControls()
        {
            grdEmailTemplets = (CustomGridView)FindControl("grdEmailTemplets");
            if (!Page.IsPostBack)
            {
                GetEmailTemplets();
            }
        }

        public void GetEmailTemplets()
        {
        }
    }
}
