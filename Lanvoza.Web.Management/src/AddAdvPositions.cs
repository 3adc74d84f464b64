/*
 * Admin page control for creating an ad position. It shows either an HTML editor row or size and
 * column rows, depending on the chosen display type. On submit it builds an AdvPositionInfo from
 * only the inputs that type uses and passes it to StoreManager.AddAdvPosition. ShowRepeatColumns
 * alone decides which rows are visible, and it runs on first load and on every type change.
 */
namespace Lanvoza.Web.Management
{
	using Lanvoza.StoreManagement.Components;
	using Lanvoza.SystemServices;
	using Lanvoza.Web.Controls;
	using System;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	[PrivilegeCheck(Privilege.AddAdvPositions), ParseChildren(true)]
	public class AddAdvPositions : AdminFramedTemplatedWebControl
	{
		private DefaultButtonTextBox txtUpdateAdvPositionName;
		private AdvPositionTypeDropDownList dropShopType;
		private HtmlTableRow trRepeatColumns;
		private TextBox txtRepeatColumns;
		private HtmlTableRow trHightOrWidth;
		private TextBox txtHeight;
		private TextBox txtWidth;
		private HtmlTableRow trAdvHtml;
		private kindeditor.Net.KindeditorControl fcContent;
		private Button btnAddAdvPosition;
		/// <summary>
		/// Both event handlers rely on the fields resolved here, so a control id missing from the
		/// template leaves a field null and throws when the event is subscribed or the field is
		/// used.
		/// </summary>
		protected override void AttachChildControls()
		{
			this.txtUpdateAdvPositionName = (DefaultButtonTextBox)this.FindControl("txtUpdateAdvPositionName");
			this.dropShopType = (AdvPositionTypeDropDownList)this.FindControl("dropShopType");
			this.trRepeatColumns = (HtmlTableRow)this.FindControl("trRepeatColumns");
			this.txtRepeatColumns = (TextBox)this.FindControl("txtRepeatColumns");
			this.trHightOrWidth = (HtmlTableRow)this.FindControl("trHightOrWidth");
			this.txtHeight = (TextBox)this.FindControl("txtHeight");
			this.txtWidth = (TextBox)this.FindControl("txtWidth");
			this.trAdvHtml = (HtmlTableRow)this.FindControl("trAdvHtml");
			this.fcContent = (kindeditor.Net.KindeditorControl)this.FindControl("fcContent");
			this.btnAddAdvPosition = (Button)this.FindControl("btnAddAdvPosition");
			this.btnAddAdvPosition.Click += new EventHandler(this.btnAddAdvPosition_Click);
			this.dropShopType.SelectedIndexChanged += new EventHandler(this.dropShopType_SelectedIndexChanged);
			// Setting Html as the default only on the first request lets the type chosen before a
			// postback survive; without this guard every postback would reset the type and hide
			// the size rows.
			if (!this.Page.IsPostBack)
			{
				this.dropShopType.SelectedValue = AdvPositionType.Html;
				this.ShowRepeatColumns();
			}
		}
		private void dropShopType_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.ShowRepeatColumns();
		}
		private void btnAddAdvPosition_Click(object sender, EventArgs e)
		{
			AdvPositionInfo info = new AdvPositionInfo();
			// The name is HTML-encoded before it is stored, while the HTML content below is kept
			// as entered because it is meant to be markup.
			info.AdvPositionName = Globals.HtmlEncode(this.txtUpdateAdvPositionName.Text.Trim());
			info.ShowType = this.dropShopType.SelectedValue;
			if (info.ShowType == AdvPositionType.Html)
			{
				info.AdvHtml = this.fcContent.Text;
			}
			else
			{
				// An empty box stores null rather than 0, so "no column count" stays distinct from
				// an explicit value; through SafeInt, "4" gives 4 and "abc" gives 0.
				if (string.IsNullOrEmpty(this.txtRepeatColumns.Text))
				{
					info.RepeatColumns = null;
				}
				else
				{
					info.RepeatColumns = new int?(Globals.SafeInt(this.txtRepeatColumns.Text, 0));
				}
				info.Width = Globals.SafeInt(this.txtWidth.Text.Trim(), 0);
				info.Height = Globals.SafeInt(this.txtHeight.Text.Trim(), 0);
			}
			// Any positive return counts as success; zero or less shows the failure message.
			if (StoreManager.AddAdvPosition(info) > 0)
			{
				this.ShowMsg("成功的添加了广告位", true);
				return;
			}
			this.ShowMsg("添加广告位失败", false);
		}
		/// <summary>
		/// Html shows only the editor row, Tile shows the size and column rows, and any other type
		/// shows only the size row.
		/// </summary>
		private void ShowRepeatColumns()
		{
			if (this.dropShopType.SelectedValue == AdvPositionType.Html)
			{
				this.trAdvHtml.Visible = true;
				this.trHightOrWidth.Visible = false;
				this.trRepeatColumns.Visible = false;
				return;
			}
			if (this.dropShopType.SelectedValue == AdvPositionType.Tile)
			{
				this.trAdvHtml.Visible = false;
				this.trHightOrWidth.Visible = true;
				this.trRepeatColumns.Visible = true;
				return;
			}
			this.trAdvHtml.Visible = false;
			this.trHightOrWidth.Visible = true;
			this.trRepeatColumns.Visible = false;
		}
	}
}
