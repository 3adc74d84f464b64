/*
 * Admin page control that lists and edits the values of one attribute, chosen by the attributeId
 * query value. The values are shown in a GridView with single-row edit, update, cancel and delete,
 * plus bulk deletion of checked rows and adding a value from a text box. Every change goes through
 * ProductCatalogManager and, on success, is followed by BindData, which reloads the list using the
 * query value, so the grid shows the stored values rather than local edits.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
	/// <summary>
	/// 标签值维护控件
	/// </summary>
	[ParseChildren(true)]
	public class AttributeValues : AdminFramedTemplatedWebControl
	{
		protected override void OnInit(EventArgs e)
		{

			if (base.SkinName == null)
			{
				this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-AttributeValue.ascx";
			}
			else
			{
				this.ExternalSkinFileName = base.SkinName;
			}
			base.OnInit(e);
		}

		private GridView grdAttributeValue;
		private IButton btnAdd;
		private TextBox txtName;
		private IButton lkbDelectCheck;
		private Literal lblAttribute;

        /// <summary>
        /// 绑定子控件
        /// </summary>
        protected override void AttachChildControls()
		{
			this.grdAttributeValue = (GridView)this.FindControl("grdAttributeValue");
			this. txtName = (TextBox)this.FindControl("txtName");
			this. btnAdd = ButtonManager.Create(this.FindControl("btnAdd"));
			this. lkbDelectCheck = ButtonManager.Create(this.FindControl("lkbDelectCheck"));
			this. lblAttribute = (Literal)this.FindControl("lblAttribute");
			this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
			this.lkbDelectCheck.Click += new EventHandler(this.lkbDelectCheck_Click);

            // Grid events are wired on every request because the GridView raises them while the
            // postback is processed.
            this.grdAttributeValue.RowEditing += new GridViewEditEventHandler(this.grdAttributeValue_RowEditing);
            this.grdAttributeValue.RowDeleting += new GridViewDeleteEventHandler(this.grdAttributeValue_RowDeleting);
            this.grdAttributeValue.RowCancelingEdit += new GridViewCancelEditEventHandler(this.grdAttributeValue_RowCancelingEdit);
            this.grdAttributeValue.RowUpdating += new GridViewUpdateEventHandler(this.grdAttributeValue_RowUpdating);
			
            // GetAttributeId throws ResourceNotFoundException for a missing or non-positive
            // attributeId, so an invalid address fails here on the first request.
            if (!Page.IsPostBack)
			{
				lblAttribute.Text = string.Format((string)HttpContext.GetGlobalResourceObject("AttributeValue", "IDS_FromField_lblCurrentAttribute"), ProductCatalogManager.GetAttributeName(GetAttributeId));
				BindData();
			}
			// Registered on every request, besides the call inside BindData, so the client
			// checkbox events are present even on postbacks that do not rebind the grid.
			CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
		}

		#region 事件

        /// <summary>
        /// 删除选定值
        /// </summary>
        private void lkbDelectCheck_Click(object sender, EventArgs e)
        {
            CheckBox cb;
            int iCount = 0;

            // Each checked row is deleted by its DataKeys value; a failed delete is not reported
            // on its own, and iCount counts only successful ones.
            foreach (GridViewRow di in this.grdAttributeValue.Rows)
            {
                cb = (CheckBox)di.FindControl("checkboxCol");

                if (cb.Checked)
                {
                    if (ProductCatalogManager.DeleteAttributeLookupListItem(Convert.ToInt32(this.grdAttributeValue.DataKeys[di.RowIndex].Value, CultureInfo.InvariantCulture)))
                    {
                        ++iCount;
                    }
                }
            }

            // When nothing succeeded, including when no box was checked, the no-selection message
            // is shown and the grid is not rebound.
            if (iCount > 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("AttributeValue", "IDS_Message_Delete_Success"), true);
                BindData();
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AttributeValue", "IDS_ErrorMessage_Delete_No_Check"), false, true);
            }

        }

        /// <summary>
        /// 修改属性
        /// </summary>
        private void grdAttributeValue_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            AttributeListItemInfo item = new AttributeListItemInfo();
            // The direct (int) cast requires the grid's data key to hold an int, while the bulk
            // delete goes through Convert.ToInt32.
            item.ListItemId = (int)grdAttributeValue.DataKeys[e.RowIndex].Value;
            string displayName = ((TextBox)grdAttributeValue.Rows[e.RowIndex].FindControl("txtDisplayName")).Text.Trim();

            // The 1–25 limit applies before encoding, so the stored text can be longer. For
            // example, "a&b" (3 characters) is saved as "a&amp;b" (7).
            if (string.IsNullOrEmpty(displayName) || displayName.Length > 25)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AttributeValue", "IDS_ErrorMessage_DisplaName_Legth"), false);
                return;
            }

            item.DisplayName = Globals.HtmlEncode(displayName);

            ExtendAttributeActionStatus status = ProductCatalogManager.UpdateAttributeLookupListItem(item);

            // Only Success leaves edit mode; any other status keeps the row in edit mode and shows
            // the unknown-error message.
            switch (status)
            {
                case ExtendAttributeActionStatus.Success:
                    this.grdAttributeValue.EditIndex = -1;
                    this.BindData();
                    break;

                case ExtendAttributeActionStatus.UnknowError:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AttributeValue", "IDS_ErrorMessage_UnKownError"), false);
                    break;

                default:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AttributeValue", "IDS_ErrorMessage_UnKownError"), false);
                    break;
            }
        }

        /// <summary>
        /// 取消编辑
        /// </summary>
        private void grdAttributeValue_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // Setting EditIndex to -1 leaves edit mode; the grid must be rebound for the change to
            // appear.
            grdAttributeValue.EditIndex = -1;
            BindData();
        }

        /// <summary>
        /// 删除属性
        /// </summary>
        private void grdAttributeValue_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            int listItemId = (int)grdAttributeValue.DataKeys[e.RowIndex].Value;
            if (ProductCatalogManager.DeleteAttributeLookupListItem(listItemId))
            {
                BindData();
                ShowMsg((string)HttpContext.GetGlobalResourceObject("AttributeValue", "IDS_Message_Delete_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AttributeValue", "IDS_ErrorMessage_UnKownError"), false);
            }

        }
        /// <summary>
        ///  修改资料
        /// </summary>
        private void grdAttributeValue_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // e.NewEditIndex is the clicked row; rebinding renders it with its edit template,
            // where txtDisplayName is read on update.
            grdAttributeValue.EditIndex = e.NewEditIndex;
            BindData();
        }

        /// <summary>
        /// 新建描述
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            AttributeListItemInfo attributeValue = new AttributeListItemInfo();
            // The new value is only trimmed and HTML-encoded here; whether an empty or long name
            // is accepted is left to AddAttributeLookupListItem and its status.
            attributeValue.DisplayName = Globals.HtmlEncode(txtName.Text.Trim());
            // Reading GetAttributeId throws when the query value is not a positive number, so no
            // item is added without a valid attribute id.
            attributeValue.AttributeId = GetAttributeId;

            ExtendAttributeActionStatus status = ProductCatalogManager.AddAttributeLookupListItem(attributeValue);

            switch (status)
            {
                case ExtendAttributeActionStatus.Success:
                    // The text box is cleared only on success so a rejected entry can be edited
                    // and sent again.
                    txtName.Text = string.Empty;
                    this.BindData();
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AttributeValue", "IDS_Message_Create_Success"), true);
                    break;

                case ExtendAttributeActionStatus.UnknowError:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AttributeValue", "IDS_ErrorMessage_UnKownError"), false);
                    break;

                default:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AttributeValue", "IDS_ErrorMessage_UnKownError"), false);
                    break;
            }
        }

        #endregion

		/// <summary>
		/// Example: attributeId=12 returns 12, while a missing value, "abc" or "0" all parse to 0
		/// and throw.
		/// </summary>
		private int GetAttributeId
		{
			get
			{
				int result = Globals.SafeInt(Page.Request.QueryString["attributeId"], 0);
				if (result > 0)
				{
					return result;
				}
				throw new ResourceNotFoundException();
			}
		}

		private void BindData()
		{
            // BindData parses attributeId on its own and binds an empty grid for a non-positive
            // value instead of throwing as GetAttributeId does.
            int attributeId = Globals.SafeInt(Page.Request.QueryString["attributeId"], 0);

            if (attributeId > 0)
            {
                grdAttributeValue.DataSource = ProductCatalogManager.GetAttributeLookupListItems(attributeId);
                grdAttributeValue.DataBind();
                CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
            }
            else
            {
                grdAttributeValue.DataSource = null;
                grdAttributeValue.DataBind();
            }

		}
	}

}
