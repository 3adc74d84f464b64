/*
 * Lets an admin pick one user in a popup. A name search fills a grid ten rows per page, and OK
 * writes the chosen user's key into an element of the parent window and then closes the dialog.
 * The first load, each search and each page change all rebind through BindData.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    public class SelectUser : AdminTemplatedWebControl
    {
        private TextBox txtUserName;
        private IButton btnSearch;
        private GridView grdUser;
        private Pager pager;
        private CurrentPage currentPage;
        private IButton btnOk;

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-SelectUser.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.txtUserName = (TextBox)this.FindControl("txtUserName");
            this.btnSearch = ButtonManager.Create(this.FindControl("btnSearch"));
            this.grdUser = (GridView)this.FindControl("grdUser");
            this.pager = (Pager)this.FindControl("pager");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.btnOk = ButtonManager.Create(this.FindControl("btnOk"));
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            if (!Page.IsPostBack)
            {
                this.BindData();
            }
        }

        /// <summary>
        /// Only the first checked row counts, and with none checked the dialog stays open. The
        /// direct (int) cast requires the grid's data key to be a boxed int and throws otherwise,
        /// unlike a conversion.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            GroupRadioButton radioButton = null;
            foreach (GridViewRow rowP in this.grdUser.Rows)
            {
                radioButton = (GroupRadioButton)rowP.FindControl("radioButton");
                if (radioButton.Checked)
                {
                    int gid = (int)grdUser.DataKeys[rowP.RowIndex].Value;
                    // The target query value is JavaScript-string encoded so it cannot break out
                    // of the quoted id literal in the generated script.
                    this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "SelectUser", string.Format(System.Globalization.CultureInfo.InvariantCulture, "<script language=\"javascript\">window.parent.document.getElementById(\"{0}\").value=\"{1}\";</script>", new object[] { HttpUtility.JavaScriptStringEncode(this.Page.Request.QueryString["target"]), gid }));
                    Lanvoza.Web.Controls.Modal.ClosePage(this.Page);
                    break;
                }
            }
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindData();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Sets the pager index to -1 before rebinding, so a new search does not reuse the
            // previous page number.
            this.pager.PageIndex = -1;
            this.BindData();
        }

        private void BindData()
        {
            Pagination page = new Pagination();
            page.PageSize = 10;
            page.PageIndex = this.pager.PageIndex;
            // The search text is trimmed and HTML-encoded before it is passed to
            // MemberManager.GetUsers.
            string userName = Globals.HtmlEncode(this.txtUserName.Text.Trim());
            RecordSet<int, User> users = new RecordSet<int, User>();
            users = MemberManager.GetUsers(userName, page);
            this.grdUser.DataSource = users.Items;
            this.grdUser.DataBind();
            // TotalRecords is set on both the pager and the page indicator before
            // CalculateTotalPages is called, because that calculation uses it.
            pager.TotalRecords = currentPage.TotalRecords = users.TotalRecords;
            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;
        }
    }
}
