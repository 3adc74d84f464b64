/*
 * Edits a single announcement: a caller assigns an AfficheInfo through Item before the child
 * controls are attached, and on the first request its title, content and id are copied into the
 * form. Reading Item builds a fresh AfficheInfo from the form instead of returning the assigned
 * one, and Reset clears the three fields.
 */
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Comments.Components;
using Lanvoza.SystemServices;
using Lanvoza.Promotions.Components;
using kindeditor.Net;

namespace Lanvoza.Web.Management
{
    [ParseChildren(true)]
    public class AfficheView:AdminFramedTemplatedWebControl
    {
        private TextBox txtAfficheTitle;
        private KindeditorControl fcContent;
        private Label lblAfficheId;
        private AfficheInfo affiche;

        protected override void AttachChildControls()
        {
            this.txtAfficheTitle = (TextBox)this.FindControl("txtAfficheTitle");
            this.fcContent = (KindeditorControl)this.FindControl("fcContent");
            this.lblAfficheId = (Label)this.FindControl("lblAfficheId");
            if (!this.Page.IsPostBack && this.affiche != null)
            {
                // The title is stored HTML-encoded, so it is decoded for display, while the
                // content goes to the editor unchanged.
                this.txtAfficheTitle.Text = Globals.HtmlDecode(this.affiche.Title);
                this.fcContent.Text = this.affiche.Content;
                this.lblAfficheId.Text = this.affiche.AfficheId.ToString(CultureInfo.InvariantCulture);
            }
        }

        public AfficheInfo Item
        {
            get
            {
                string content = string.Empty;
                if (!string.IsNullOrEmpty(this.fcContent.Text))
                {
                    content = this.fcContent.Text;
                }
                // An empty or non-numeric id label gives AfficheId 0; AddedDate is taken at each
                // read and UserId is the current context's user, so reading Item twice gives two
                // timestamps.
                return new AfficheInfo
                {
                    AfficheId = Globals.SafeInt(this.lblAfficheId.Text, 0),
                    Title = Globals.HtmlEncode(this.txtAfficheTitle.Text.Trim()),
                    Content = content,
                    AddedDate = DateTime.Now,
                    UserId = HiContext.Current.User.UserId
                };
            }
            set
            {
                this.affiche = value;
            }
        }

        public void Reset()
        {
            this.txtAfficheTitle.Text = string.Empty;
            this.fcContent.Text = string.Empty;
            this.lblAfficheId.Text = string.Empty;
        }
    }
}
