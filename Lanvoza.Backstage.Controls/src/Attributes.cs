/*
 * Admin page control that manages the attributes attached to one category, chosen by the
 * CategoryId query value. On the first request it redirects to the top-category list when the id
 * is missing or the category is not found; otherwise it shows the category name and binds the
 * attributes to a DataList. The DataList supports edit, cancel, update, delete and an AllowSearch
 * command, checked items can be deleted in bulk, and the Create button builds an AttributeInfo
 * from the form through the Item property. Successful changes are followed by BindData, which
 * reloads the list for the same CategoryId.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.Common;

namespace Lanvoza.Backstage.Controls
{
	/// <summary>
	/// 标签管理界面
	/// </summary>
	[ParseChildren(true)]
	public class Attributes : AdminFramedTemplatedWebControl
	{
		protected override void OnInit(EventArgs e)
		{

			if (base.SkinName == null)
			{
				this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-Attributes.ascx";
			}
			else
			{
				this.ExternalSkinFileName = base.SkinName;
			}
			base.OnInit(e);
		}

		private IButton lkbDelectCheck;
		private IButton btnCreate;
		private Literal lblProductTemplet;
		private TextBox txtName;
		private TextBox txtValues;
		private YesNoRadioButtonList radlAllowSearch;
		private DataList dlstAttribute;

        protected override void AttachChildControls()
		{
			this.lkbDelectCheck = ButtonManager.Create(this.FindControl("lkbDelectCheck"));
			this. btnCreate = ButtonManager.Create(this.FindControl("btnCreate"));
			this. lblProductTemplet = (Literal)this.FindControl("lblProductTemplet");
			this. txtName = (TextBox)this.FindControl("txtName");
			this. txtValues = (TextBox)this.FindControl("txtValues");
			this. radlAllowSearch = (YesNoRadioButtonList)this.FindControl("radlAllowSearch");
			this. dlstAttribute = (DataList)this.FindControl("dlstAttribute");
			
            this.lkbDelectCheck.Click += new EventHandler(this.lkbDelectCheck_Click);
			this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
			// DataList command handlers are attached on every request because the commands are
			// raised while the postback is processed.
			this.dlstAttribute.EditCommand += new DataListCommandEventHandler(this.dlstAttribute_EditCommand);
			this.dlstAttribute.CancelCommand += new DataListCommandEventHandler(this.dlstAttribute_CancelCommand);
			this.dlstAttribute.UpdateCommand += new DataListCommandEventHandler(this.dlstAttribute_UpdateCommand);
			this.dlstAttribute.DeleteCommand += new DataListCommandEventHandler(this.dlstAttribute_DeleteCommand);
			this.dlstAttribute.ItemCommand += new DataListCommandEventHandler(this.dlstAttribute_ItemCommand);

			if (!Page.IsPostBack)
			{
				if (!string.IsNullOrEmpty(Page.Request.QueryString["CategoryId"]))
				{
					CategoryInfo category = ProductCatalog.GetCategory(Globals.SafeInt(Page.Request.QueryString["CategoryId"], 0));
					if (category == null)
					{
						// Response.Redirect(url) ends the response, so the category.Name line
						// below is not reached for a category that was not found.
						HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_TopCategories"));
					}
					lblProductTemplet.Text = string.Format((string)HttpContext.GetGlobalResourceObject("Attributes", "IDS_FromField_lblProductTemplate"), category.Name);
					this.BindData();
				}
				else
				{
					HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_TopCategories"));
				}

			}
			CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
		}

		#region  事件

		/// <summary>
        /// 新建商品文本名称
		/// </summary>
		private void btnCreate_Click(object sender, EventArgs e)
		{

			// Item is built fresh from the form here; only Success clears the form, so after a
			// duplicate name or an error the entered text stays for correction, and a status other
			// than the three handled shows nothing.
			ExtendAttributeActionStatus status = ProductCatalogManager.AddAttribute(this.Item);
			if (status == ExtendAttributeActionStatus.Success)
			{

				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Attributes", "IDS_Message_Create_Success"), true);
				this.BindData();
				this.ClearControlValue();
			}
			else if (status == ExtendAttributeActionStatus.DisplayNameDuplicate)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Attributes", "IDS_ErrorMessage_DuplicateAttributeDisplayName"), false);
			}
			else if (status == ExtendAttributeActionStatus.UnknowError)
			{
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Attributes", "IDS_ErrorMessage_UnKonwError"), false);
			}

		}

        /// <summary>
        /// 修改商品文本名称
        /// </summary>
		private void dlstAttribute_UpdateCommand(object source, DataListCommandEventArgs e)
		{
			AttributeInfo attributeinfo = new AttributeInfo();
			// The attribute id comes from the item's CommandArgument, not from DataKeys as in the
			// delete handlers.
			attributeinfo.AttributeId = Convert.ToInt32(e.CommandArgument);
			string strName = ((TextBox)e.Item.FindControl("txtName")).Text.Trim();
			// The name must be 1 to 25 characters after trimming; it is stored without the HTML
			// encoding that Item applies.
			if (string.IsNullOrEmpty(strName) || strName.Length > 25)
			{
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Attributes", "IDS_Message_Name_Description"), false);
				return;
			}
			attributeinfo.Name = strName;

			ExtendAttributeActionStatus status = ProductCatalogManager.UpdateAttribute(attributeinfo);
			// On success edit mode ends; on UnknowError the list is rebound but EditItemIndex is
			// kept, so the item stays in edit mode, and other statuses change nothing.
			switch (status)
			{
				case ExtendAttributeActionStatus.Success:
					this.dlstAttribute.EditItemIndex = -1;
					this.BindData();
					break;

                case ExtendAttributeActionStatus.UnknowError:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Attributes", "IDS_ErrorMessage_UnKonwError"), false);
                    this.BindData();
					return;
			}
		}

		/// <summary>
		/// 取消编辑
		/// </summary>
		private void dlstAttribute_CancelCommand(object source, DataListCommandEventArgs e)
		{
			this.dlstAttribute.EditItemIndex = -1;
			this.BindData();
		}

		// 编辑
		private void dlstAttribute_EditCommand(object source, DataListCommandEventArgs e)
		{
			// The clicked item's ItemIndex becomes the edit index; rebinding renders it with the
			// edit template that holds txtName.
			this.dlstAttribute.EditItemIndex = e.Item.ItemIndex;
			this.BindData();
		}

		/// <summary>
		/// 删除标签
		/// </summary>
		private void dlstAttribute_DeleteCommand(object source, DataListCommandEventArgs e)
		{
            // The (int) cast requires the DataList's key to hold an int.
            int attributeId = (int)this.dlstAttribute.DataKeys[e.Item.ItemIndex];

            if (ProductCatalogManager.DeleteAttribute(attributeId))
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Attributes", "IDS_Message_Delete_Success"), true);
				this.BindData();
			}
			else
			{
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Attributes", "IDS_ErrorMessage_UnKnowError"), true);
			}

		}
		/// <summary>
		/// 绑定代表
		/// </summary>
		private void dlstAttribute_ItemCommand(object source, DataListCommandEventArgs e)
		{
			switch (e.CommandName)
			{
				case "Sort":

					break;

				// CommandArgument carries the attribute id as text, and int.Parse throws on
				// anything non-numeric; SetAttributeAllowSearch takes only the id, and the list is
				// rebound to show the stored state.
				case "AllowSearch":
					ProductCatalogManager.SetAttributeAllowSearch(int.Parse(e.CommandArgument.ToString()));
					this.BindData();
					break;
			}
		}
		/// <summary>
		/// 删除选定的标签名称
		/// </summary>
		private void lkbDelectCheck_Click(object sender, EventArgs e)
		{

			CheckBox cb;
			int iCount = 0;

			// Each checked item is deleted on its own; failures are not reported one by one, and
			// if none succeeds, or none was checked, the no-selection message is shown.
			foreach (DataListItem di in this.dlstAttribute.Items)
			{
				cb = (CheckBox)di.FindControl("checkboxCol");

				if (cb.Checked)
				{
					if (ProductCatalogManager.DeleteAttribute(Convert.ToInt32(this.dlstAttribute.DataKeys[di.ItemIndex], CultureInfo.InvariantCulture)))
					{
						++iCount;
					}
				}
			}
			if (iCount > 0)
			{
				this.BindData();
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Attributes", "IDS_Message_Delete_Success_Number"), true);
			}
			else
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Attributes", "IDS_ErrorMessage_No_Check"), false, true);
			}


		}



		#endregion


		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindData()
		{
			int cateagoryid = Globals.SafeInt(Page.Request.QueryString["CategoryId"], 0);

			if (cateagoryid > 0)
			{
				this.dlstAttribute.DataSource = ProductCatalogManager.GetAttributeSet(cateagoryid);
				this.dlstAttribute.DataBind();
			}
			else
			{
				this.dlstAttribute.DataSource = null;
				this.dlstAttribute.DataBind();
			}
			CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
		}

		/// <summary>
		/// 清除所有文本框的内容
		/// </summary>
		private void ClearControlValue()
		{
			this.txtName.Text = string.Empty;
			this.txtValues.Text = string.Empty;
		}


		//属性
		private AttributeInfo Item
		{
			get
			{
				AttributeInfo attri = new AttributeInfo();
				IList<AttributeListItemInfo> list = new List<AttributeListItemInfo>();
				IList<string> listName = new List<string>();

				if (!string.IsNullOrEmpty(this.txtValues.Text.Trim()))
				{
					// Line endings are normalised so CRLF and LF both split, and the outer Trim
					// drops leading and trailing blank lines; Red, CRLF, Blue gives two values,
					// while Red, LF, LF, Blue gives three with an empty middle one.
					string strtxt = this.txtValues.Text.Trim().Replace("\r\n", "\n");
					string[] strName = strtxt.Replace("\n", "*").Split('*');

					for (int i = 0; i < strName.Length; i++)
					{
						// The same text goes into Values and into the DisplayName of a new
						// AttributeListItemInfo, so the two lists match index for index.
						listName.Add(strName[i]);
						AttributeListItemInfo detailList = new AttributeListItemInfo();
						detailList.DisplayName = strName[i];
						list.Add(detailList);
					}
				}
				// The name is HTML-encoded, while the value lines above are passed as typed.
				attri.Name = Globals.HtmlEncode(txtName.Text.Trim());
				attri.AllowSearch = radlAllowSearch.SelectedValue;
				attri.Values = listName;
				attri.AttributeListItem = list;
				// CategoryId falls back to 0 when missing, although the first request already
				// redirected away in that case.
				attri.CategoryId = Globals.SafeInt(Page.Request.QueryString["CategoryId"], 0);
				return attri;
			}
		}
	}
}
