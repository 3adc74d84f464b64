/*
 * Backs an edit form for an announcement with a title and rich-text content. The page sets Item
 * before the child controls are attached, and on first load the stored title, content and id are
 * copied into the form. Reading Item builds a new AfficheInfo from the form's current values, and
 * Reset clears the form.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using FredCK.FCKeditorV2;
using Lanvoza.Web.Controls;
using Lanvoza.Common;
using System.Web;
using System.Globalization;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    public class AfficheView : AdminFramedTemplatedWebControl
    {
        TextBox txtAfficheTitle;
        FCKeditor fcContent;
        Label lblAfficheId;
        AfficheInfo affiche;

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Shop/Skin-AfficheView.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.txtAfficheTitle = (TextBox)FindControl("txtAfficheTitle");
            this.fcContent = (FCKeditor)FindControl("fcContent");

            this.lblAfficheId = (Label)FindControl("lblAfficheId");

            if (!Page.IsPostBack)
            {
                // Stays empty when no affiche was supplied, so the form starts blank for a new
                // entry.
                if (null != affiche)
                {
                    txtAfficheTitle.Text = Globals.HtmlDecode(affiche.Title);
                    fcContent.Value = affiche.Content;
                    lblAfficheId.Text = affiche.AfficheId.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        public AfficheInfo Item
        {
            // An empty id label gives id 0. Script tags are stripped from the content and the
            // title is HTML-encoded. The timestamp is the current UTC time, and the user is
            // whoever is signed in when the getter runs.
            get
			{
				string content = string.Empty;
				if (!string.IsNullOrEmpty(this.fcContent.Value))
				{
					content = Globals.StripScriptTags(this.fcContent.Value);
				}
                return new AfficheInfo(Globals.SafeInt(lblAfficheId.Text, 0), Globals.HtmlEncode(txtAfficheTitle.Text.Trim()), content, DateTime.UtcNow, HiContext.Current.User.UserId);
            }
            set { affiche = value; }
        }

        public void Reset()
        {
            txtAfficheTitle.Text = string.Empty;
            fcContent.Value = string.Empty;
            lblAfficheId.Text = string.Empty;
        }
    }
}
