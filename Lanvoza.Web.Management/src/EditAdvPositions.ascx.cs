/*
 * Lets an administrator edit one advertisement position, chosen by the AdvPositionId query string
 * value. On the first request BindEditAdvPosition loads the stored position and fills the form. On
 * every request the update button and the display-type list are wired. The selected display type
 * decides two things: which table rows ShowRepeatColumns shows, and which fields
 * btnUpdateAdvPosition_Click copies into the AdvPositionInfo it sends to
 * StoreManager.UpdateAdvPosition. Both methods test the same type values, so a change to one must
 * be matched in the other.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.StoreManagement.Components;
using Lanvoza.StoreManagement;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheck((Lanvoza.SystemServices.Privilege.AdvertisementPosition))]
    [ParseChildren(true)]
    public class EditAdvPositions : AdminFramedTemplatedWebControl
    {
        private Label lblAdvPositionId;
        private DefaultButtonTextBox txtUpdateAdvPositionName;
        private AdvPositionTypeDropDownList dropShopType;
        private HtmlTableRow trRepeatColumns;
        private TextBox txtRepeatColumns;
        private HtmlTableRow trHightOrWidth;
        private TextBox txtHeight;
        private TextBox txtWidth;
        private HtmlTableRow trAdvHtml;
        private kindeditor.Net.KindeditorControl fcContent;
        private Button btnUpdateAdvPosition;
        private int advPositionId;


        protected override void AttachChildControls()
        {
            // Calling ToString on a missing key's null value throws NullReferenceException, and a
            // non-numeric value makes Convert.ToInt32 throw FormatException, so a bad URL fails
            // here before any control is touched.
            advPositionId = Convert.ToInt32(Page.Request.QueryString["AdvPositionId"].ToString());
            lblAdvPositionId = (Label)FindControl("lblAdvPositionId");
            txtUpdateAdvPositionName = (DefaultButtonTextBox)FindControl("txtUpdateAdvPositionName");
            dropShopType = (AdvPositionTypeDropDownList)FindControl("dropShopType");
            trRepeatColumns = (HtmlTableRow)FindControl("trRepeatColumns");
            txtRepeatColumns = (TextBox)FindControl("txtRepeatColumns");
            trHightOrWidth = (HtmlTableRow)FindControl("trHightOrWidth");
            txtHeight = (TextBox)FindControl("txtHeight");
            txtWidth = (TextBox)FindControl("txtWidth");
            trAdvHtml = (HtmlTableRow)FindControl("trAdvHtml");
            fcContent = (kindeditor.Net.KindeditorControl)FindControl("fcContent");

            btnUpdateAdvPosition = (Button)FindControl("btnUpdateAdvPosition");
            // Handlers are attached on every request, postbacks included, because event wiring is
            // not kept between requests; without it the Click and SelectedIndexChanged events
            // would not reach these methods.
            btnUpdateAdvPosition.Click += new EventHandler(btnUpdateAdvPosition_Click);
            dropShopType.SelectedIndexChanged += new EventHandler(dropShopType_SelectedIndexChanged);

            // Loading only on the first request keeps the values the user posted back; rebinding
            // on postback would overwrite their edits before the click handler reads them.
            if (!Page.IsPostBack)
            {
                BindEditAdvPosition();
            }
        }

        private void BindEditAdvPosition()
        {
            AdvPositionInfo advPositionInfo = StoreManager.GetAdvPositionById(advPositionId);
            // The type must be selected before ShowRepeatColumns runs, because that method reads
            // dropShopType.SelectedValue to choose which rows are visible.
            dropShopType.SelectedValue = advPositionInfo.ShowType;
            ShowRepeatColumns();
            // The name is stored HTML-encoded by the update handler, so it is decoded here for
            // editing and encoded again on save.
            this.txtUpdateAdvPositionName.Text = Lanvoza.SystemServices.Globals.HtmlDecode(advPositionInfo.AdvPositionName);
            this.txtRepeatColumns.Text = advPositionInfo.RepeatColumns.ToString();
            this.txtWidth.Text = advPositionInfo.Width.ToString();
            this.txtHeight.Text = advPositionInfo.Height.ToString();
            this.fcContent.Text = advPositionInfo.AdvHtml;
        }

        private void dropShopType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowRepeatColumns();
        }

        private void btnUpdateAdvPosition_Click(object sender, EventArgs e)
        {
            // A new object is built rather than the stored one being reloaded, so fields not set
            // for the chosen type keep a new AdvPositionInfo's defaults: an Html position sends no
            // size or columns, and other types send no AdvHtml.
            Lanvoza.StoreManagement.Components.AdvPositionInfo advPositionInfo = new AdvPositionInfo();
            advPositionInfo.AdvPositionId = advPositionId;
            advPositionInfo.AdvPositionName = Lanvoza.SystemServices.Globals.HtmlEncode(this.txtUpdateAdvPositionName.Text.Trim());
            advPositionInfo.ShowType = dropShopType.SelectedValue;

            if (advPositionInfo.ShowType == AdvPositionType.Html)
            {
                advPositionInfo.AdvHtml = fcContent.Text;
            }
            else
            {
                // An empty column box is saved as null, not 0. Non-empty text goes to
                // Globals.SafeInt untrimmed with 0 as the fallback value.
                if (String.IsNullOrEmpty(this.txtRepeatColumns.Text))
                {
                    advPositionInfo.RepeatColumns = null;
                }
                else
                {
                    advPositionInfo.RepeatColumns = Globals.SafeInt(this.txtRepeatColumns.Text, 0);
                }

                advPositionInfo.Width = Globals.SafeInt(txtWidth.Text.Trim(), 0);

                advPositionInfo.Height = Globals.SafeInt(txtHeight.Text.Trim(), 0);
            }
            // Any positive return counts as success; zero or less shows the error resource text.
            if (StoreManager.UpdateAdvPosition(advPositionInfo) > 0)
            {
                ShowMsg(((string)HttpContext.GetGlobalResourceObject("AdvPositions", "IDS_Message_UpdatAdvPosition_Success")), true);
            }
            else
            {
                ShowMsg(((string)HttpContext.GetGlobalResourceObject("AdvPositions", "IDS_Message_UpdateAdvPosition_Error")), false);
            }
        }

        /// <summary>
        /// Three cases. Html shows only the HTML editor row. Marquee shows both the size row and
        /// the column row. Any other type shows only the size row.
        /// </summary>
        private void ShowRepeatColumns()
        {
            if (dropShopType.SelectedValue == AdvPositionType.Html)
            {
                trAdvHtml.Visible = true;
                trHightOrWidth.Visible = false;
                trRepeatColumns.Visible = false;
            }
            else if (dropShopType.SelectedValue == AdvPositionType.Marquee)
            {
                trAdvHtml.Visible = false;
                trHightOrWidth.Visible = true;
                trRepeatColumns.Visible = true;
            }
            else
            {
                trAdvHtml.Visible = false;
                trHightOrWidth.Visible = true;
                trRepeatColumns.Visible = false;
            }
        }
    }
}
