/*
 * Handles the admin page for editing a shipping mode. On the first request it loads the mode named
 * by modeId into the view, and it shows a success message when the isUpdate flag is present. On
 * the update click, the edited mode takes its ModeId from the query string, must have at least one
 * payment, and is saved through Sales.UpdateShippMode. A successful save redirects back to this
 * page with isUpdate=true, and that request shows the message and reloads the saved data.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.SystemServices;
using Lanvoza.SalesManagement.Components;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.SaleModeEdit)]
    [ParseChildren(true)]
    public class EditShippingMode : AdminFramedTemplatedWebControl
    {
        #region 私有变量

        ShippingModesView shippingModeView;
        IButton btnUpDate;

        #endregion

        protected override void AttachChildControls()
        {
            shippingModeView = (ShippingModesView)FindControl("shippingModeView");
            btnUpDate = ButtonManager.Create(FindControl("btnUpDate"));

            if (!Page.IsPostBack)
            {
                // isUpdate=true is added only by the redirect in btnUpDate_Click, so this message
                // appears on the page load that follows a successful save.
                if (this.Page.Request.QueryString["isUpdate"] != null && this.Page.Request.QueryString["isUpdate"].ToString() == "true")
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditShippingMode", "IDS_Message_Update_Success"), true);
                }
                LoadData();
            }
            InitChildControls();
        }

        private void LoadData()
        {
            if (this.Page.Request.QueryString["modeId"] != null)
            {
                // 0 is the fallback value passed to SafeInt for the id.
                shippingModeView.ShippingMode = Sales.GetShippingMode(Globals.SafeInt(this.Page.Request.QueryString["modeId"], 0), true);
            }
        }

        private void InitChildControls()
        {
            if (btnUpDate != null)
            {
                btnUpDate.Click += new EventHandler(btnUpDate_Click);
            }
        }

        private void btnUpDate_Click(object sender, EventArgs e)
        {
            ShippingModeInfo modeInfo = shippingModeView.ShippingMode;

            if (this.Page.Request.QueryString["modeId"] != null)
            {
                // The id comes from the URL rather than from the view, so the update targets the
                // record the page was opened for.
                modeInfo.ModeId = int.Parse(this.Page.Request.QueryString["modeId"]);
            }

            // Same rule as on creation: a mode without any payment methods is never saved.
            if (modeInfo.ShippingPayments.Count == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ShippingModeView", "IDS_FromField_NoPayMemt"), false);
                return;
            }

            if (Sales.UpdateShippMode(modeInfo))
            {
                // Redirecting turns the result into a fresh GET, so LoadData shows the stored
                // values and a browser refresh does not resubmit the form.
                this.Page.Response.Redirect(string.Format("EditShippingMode.aspx?modeId={0}&isUpdate=true", modeInfo.ModeId));
            }
            else
            {
                // Every false result is reported with the creation page's duplicate-name resource
                // string.
                ShowMsg((string)HttpContext.GetGlobalResourceObject("CreateShippingMode", "IDS_ErrorMessage_DuplicateName"), false, true);
            }
        }
    }
}
