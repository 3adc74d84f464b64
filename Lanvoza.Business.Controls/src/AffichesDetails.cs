/*
 * Shows one notice chosen by the affichesId query-string value and fills its title, content and
 * date controls. It also offers links to the notices before and after it. OnInit picks the skin.
 * AttachChildControls finds the skin's controls, wires the two button handlers and, on first load
 * only, loads the notice and its two neighbours. Each neighbour's id is kept in ViewState under
 * "Front" or "Next". The click handlers run on a later postback, read that id back and redirect to
 * this same page for it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    [ParseChildren(true)]
    public class AffichesDetails : TemplatedWebControl
    {
        private Common_Affiche_Title litAffichesTitle;
        private Common_Affiche_Content litAffichesContent;
        private Common_Affiche_Time litAffichesAddedDate;

        private IButton btnFront;
        private IButton btnNext;
        private Label lblFront;
        private Label lblNext;
        protected override void OnInit(EventArgs e)
        {
            // Without a SkinName the control uses its own default skin file; a set SkinName
            // replaces that file entirely.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Skin-AffichesDetails.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.litAffichesAddedDate = (Common_Affiche_Time)this.FindControl("lit_Common_Affiche_Time");
            this.litAffichesContent = (Common_Affiche_Content)this.FindControl("lit_Common_Affiche_Content");
            this.litAffichesTitle = (Common_Affiche_Title)this.FindControl("lit_Common_Affiche_Title");

            // The skin may leave out the buttons and their labels, so each use below is guarded by
            // a null check. The three notice controls have no such check and are written to
            // directly once a notice is found.
            this.btnFront = ButtonManager.Create(this.FindControl("btnFront"));
            this.btnNext = ButtonManager.Create(this.FindControl("btnNext"));
            this.lblFront = (Label)this.FindControl("lblFront");
            this.lblNext = (Label)this.FindControl("lblNext");
            // Handlers are attached on every request, first load and postback alike, because
            // ASP.NET does not keep event wiring between requests; without this a click would not
            // reach btnFront_Click.
            if (this.btnFront != null)
            {
                this.btnFront.Click += new System.EventHandler(btnFront_Click);
            }

            if (this.btnNext != null)
            {
                this.btnNext.Click += new System.EventHandler(btnNext_Click);
            }

            // Postbacks reload nothing here; the navigation targets come from the ViewState
            // entries written during this first-load block.
            if (!this.Page.IsPostBack && this.Page.Request.QueryString["affichesId"] != null)
            {
                int affichesId = Globals.SafeInt(this.Page.Request.QueryString["affichesId"], 0);
                AfficheInfo affiches = Article.GetAffiche(affichesId);
                if (affiches != null)
                {
                    this.litAffichesTitle.Text = affiches.Title;
                    this.litAffichesContent.Text = affiches.Content;
                    this.litAffichesAddedDate.AddedDate = affiches.AddedDate;
                    AfficheInfo nextAffiches = Article.GetFrontAffiche(affichesId);
                    // A neighbour counts only when it is non-null and its AfficheId is above 0.
                    // For example, a returned record with id 0 hides the button and its label just
                    // as a missing record does.
                    if (this.btnFront != null && nextAffiches != null&&nextAffiches.AfficheId>0)
                    {
                        this.btnFront.Visible = true;
                        this.btnFront.Text = nextAffiches.Title;
                        if (lblFront != null)
                        {
                            this.lblFront.Visible = true;
                        }
                        // Stored as a string because the click handler casts this ViewState entry
                        // back to string before passing it to FormatUrl.
                        this.ViewState["Front"] = nextAffiches.AfficheId.ToString();
                    }
                    else
                    {
                        if (this.btnFront != null) this.btnFront.Visible = false;
                        if (lblFront != null)
                        {
                            this.lblFront.Visible = false;
                        }
                    }
                    AfficheInfo affiche = Article.GetNextAffiche(affichesId);
                    if (this.btnNext != null && affiche != null&&affiche.AfficheId>0)
                    {
                        this.btnNext.Visible = true;
                        this.btnNext.Text = affiche.Title;
                        if (lblNext != null)
                        {
                            this.lblNext.Visible = true;
                        }
                        this.ViewState["Next"] = affiche.AfficheId.ToString();
                    }
                    else
                    {
                        if (this.btnNext != null) this.btnNext.Visible = false;
                        if (lblNext != null)
                        {
                            this.lblNext.Visible = false;
                        }
                    }
                }
            }
            
        }

        void btnFront_Click(object sender, EventArgs e)
        {
            // Reads the id saved on first load. The button can only be clicked when it was made
            // visible, and the entry is written in that same case.
            Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("AffichesDetails", new object[] { (string)this.ViewState["Front"] }));
        }

        void btnNext_Click(object sender, EventArgs e)
        {
            Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("AffichesDetails", new object[] { (string)this.ViewState["Next"] }));
        }

    }
}
