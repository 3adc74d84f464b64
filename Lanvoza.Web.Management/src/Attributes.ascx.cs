/*
 * Manages product attributes on one screen, which needs the AttributeManage privilege. It has a
 * paged grid filtered by product type, plus a form for adding or editing an attribute. The grid's
 * EditIndex carries the mode: -1 means the form creates a new attribute, and a row index means the
 * form saves over that row's attribute. Each change (add, update, delete, reorder, search or page
 * change) ends by calling BindAttributes, which re-queries using the search type, pager and page
 * size. The Item property turns the form back into an AttributeInfo, using EditIndex for the id.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;


namespace Lanvoza.Web.Management
{
    [ParseChildren(true)]
    [Lanvoza.SystemServices.PrivilegeCheckAttribute(Privilege.AttributeManage)]
    public class Attributes : AdminFramedTemplatedWebControl
    {
        private ProductTypeDownList dropProductTypeSeach;
        private Lanvoza.Web.Controls.PageSizeDropDownList dropPageSize;
        private IButton btnSearchButton;
        private IButton lkbDelectCheck;
        private CustomGridView grdAttribute;
        private ASPNET.WebControls.Pager pager;

        private Literal litAddAttrbute;
        private HtmlTableRow trValues;
        private Label lblValuesHelp;
        private TextBox txtName;
        private ProductTypeDownList dropProductType;
        private AttributeUseageModeRadioButtonList radAttributeUseageMode;
        private TextBox txtValues;
        private IButton btnCreate;
        private IButton btnCancel;
        /// <summary>
        /// Taken from the TypeId query-string value, with 0 when it is missing or not a number. It
        /// is used only to preselect the type on the first load.
        /// </summary>
        private int typeId;

        protected override void AttachChildControls()
        {
            typeId = Lanvoza.SystemServices.Globals.SafeInt(this.Page.Request.QueryString["TypeId"], 0);
            this.dropProductTypeSeach = (ProductTypeDownList)this.FindControl("dropProductTypeSeach");
            this.dropPageSize = (PageSizeDropDownList)this.FindControl("dropPageSize");
            this.btnSearchButton = ButtonManager.Create(this.FindControl("btnSearchButton"));
            this.lkbDelectCheck = ButtonManager.Create(this.FindControl("lkbDelectCheck"));
            this.grdAttribute = (CustomGridView)this.FindControl("grdAttribute");
            this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");

            this.litAddAttrbute = (Literal)this.FindControl("litAddAttrbute");

            this.trValues = (HtmlTableRow)this.FindControl("trValues");
            this.lblValuesHelp = (Label)this.FindControl("lblValuesHelp");

            this.txtName = (TextBox)this.FindControl("txtName");

            this.dropProductType = (ProductTypeDownList)this.FindControl("dropProductType");

            this.radAttributeUseageMode = (AttributeUseageModeRadioButtonList)this.FindControl("radAttributeUseageMode");

            this.txtValues = (TextBox)this.FindControl("txtValues");
            this.btnCreate = ButtonManager.Create(this.FindControl("btnCreate"));
            this.btnCancel = ButtonManager.Create(this.FindControl("btnCancel"));

            // Both type lists are bound before the first-load block below assigns their selected
            // values.
            dropProductTypeSeach.DataBind();
            dropProductType.DataBind();

            // Changing the usage mode posts back right away, so ShowControls can show or hide the
            // values row.
            this.radAttributeUseageMode.AutoPostBack = true;
            this.radAttributeUseageMode.SelectedIndexChanged += new EventHandler(radAttributeUseageMode_SelectedIndexChanged);
            this.grdAttribute.RowDataBound += new GridViewRowEventHandler(this.grdAttribute_RowDataBound);

            this.grdAttribute.RowCommand += new GridViewCommandEventHandler(this.grdAttribute_RowCommand);
            this.grdAttribute.RowEditing += new GridViewEditEventHandler(this.grdAttribute_RowEditing);
            this.grdAttribute.RowDeleting += new GridViewDeleteEventHandler(this.grdAttribute_RowDeleting);

            this.btnSearchButton.Click += new EventHandler(this.btnSearchButton_Click);
            this.lkbDelectCheck.Click += new EventHandler(this.lkbDelectCheck_Click);

            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);

            if (!this.Page.IsPostBack)
            {
                if (typeId > 0)
                {
                    // The chained assignment preselects the same type in both the search filter
                    // and the form.
                    this.dropProductType.SelectedValue = this.dropProductTypeSeach.SelectedValue = typeId;
                }
                BindAttributes();
            }
        }

        void pager_IndexChanged(object sender, EventArgs e)
        {
            BindAttributes();
        }

        private void btnSearchButton_Click(object sender, EventArgs e)
        {
            // A new search goes back to the first page, so a page index from an earlier, larger
            // result is not reused.
            pager.PageIndex = 0;
            BindAttributes();
        }

        void radAttributeUseageMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowControls();
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            // A row in edit mode means the form holds an existing attribute. Item picks up that
            // row's key as AttributeId, so this call updates instead of adding.
            if (this.grdAttribute.EditIndex >= 0)
            {
                Lanvoza.Commodities.Components.ProductTypes.UpdateAttribute(this.Item);
                this.btnCreate.Text = HttpContext.GetGlobalResourceObject("Attributes", "IDS_Button_Create") as string;
                // EditIndex is cleared before rebinding, so the grid and later Item calls go back
                // to create mode.
                grdAttribute.EditIndex = -1;
                ClearControlValue();
                BindAttributes();
            }
            else
            {
                if (Lanvoza.Commodities.Components.ProductTypes.AddAttribute(this.Item))
                {
                    ShowMsg(HttpContext.GetGlobalResourceObject("Attributes", "IDS_Message_Create_Success") as string, true);
                    ClearControlValue();
                    BindAttributes();
                }
                else
                {
                    ShowMsg(HttpContext.GetGlobalResourceObject("Attributes", "IDS_ErrorMessage_UnKonwError") as string, false);
                }
            }
            // The form heading goes back to the add title after both paths, even when the add
            // fails.
            this.litAddAttrbute.Text = HttpContext.GetGlobalResourceObject("Attributes", "IDS_FromField_lblAddAttribute") as string;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.litAddAttrbute.Text = HttpContext.GetGlobalResourceObject("Attributes", "IDS_FromField_lblAddAttribute") as string;
            this.btnCreate.Text = HttpContext.GetGlobalResourceObject("Attributes", "IDS_Button_Create") as string;
            this.grdAttribute.EditIndex = -1;
            ClearControlValue();
            BindAttributes();
        }

        /// <summary>
        /// The usage-mode label arrives holding the enum name and is replaced with its localized
        /// text. Any value other than Choose or SearchSelect gets the Write text.
        /// </summary>
        private void grdAttribute_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Label lblUsageMode = (Label)e.Row.FindControl("lblUsageMode");
                if (lblUsageMode.Text == AttributeUseageMode.Choose.ToString())
                {
                    lblUsageMode.Text = HttpContext.GetGlobalResourceObject("Resources", "IDS_AttributeUseageModeRadioButtonList_Choose") as string;
                }
                else if (lblUsageMode.Text == AttributeUseageMode.SearchSelect.ToString())
                {
                    lblUsageMode.Text = HttpContext.GetGlobalResourceObject("Resources", "IDS_AttributeUseageModeRadioButtonList_Query") as string;
                }
                else
                {
                    lblUsageMode.Text = HttpContext.GetGlobalResourceObject("Resources", "IDS_AttributeUseageModeRadioButtonList_Write") as string;
                }
            }
        }

        private void grdAttribute_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // 根据RowCommand事件的CommandSource求得被单击的行
            GridViewRow currentRow = (GridViewRow)((Control)e.CommandSource).NamingContainer;

            // 根据被单击的行的RowIndex求得该行的RowIndex数据键值
            int selectIndex = currentRow.RowIndex;
            // The key comes from DataKeys at the row's index within the current page. A Rise or
            // Fall therefore only swaps with a neighbour that is on the same page.
            int selectedKeyId = (int)grdAttribute.DataKeys[selectIndex].Value;

            int exchangeId = 0;
            // Fall swaps with the next row and Rise with the previous one. On the last or first
            // row of the page, exchangeId stays 0 and nothing is swapped. Other command names also
            // leave it at 0.
            if (e.CommandName == "Fall")
            {

                if (selectIndex < grdAttribute.Rows.Count - 1)
                {
                    exchangeId = (int)grdAttribute.DataKeys[selectIndex + 1].Value;
                }
            }
            else if (e.CommandName == "Rise")
            {

                if (selectIndex > 0)
                {
                    exchangeId = (int)grdAttribute.DataKeys[selectIndex - 1].Value;
                }
            }
            // 0 is used as "no neighbour found". Any other value leads to a sequence swap and a
            // rebind.
            if (exchangeId > 0)
            {
                Lanvoza.Commodities.Components.ProductTypes.SwapAttributeSequence(selectedKeyId, exchangeId);
                BindAttributes();
            }
        }

        private void grdAttribute_RowEditing(object source, GridViewEditEventArgs e)
        {
            this.litAddAttrbute.Text = HttpContext.GetGlobalResourceObject("Attributes", "IDS_FromField_lblEditAttribute") as string;
            // EditIndex is set before anything else reads it. The Item property relies on it later
            // to find the key of the attribute being saved.
            this.grdAttribute.EditIndex = e.NewEditIndex;
            AttributeInfo attribute = Lanvoza.Commodities.Components.ProductTypes.GetAttribute((int)this.grdAttribute.DataKeys[e.NewEditIndex].Value);
            // Names are stored HTML-encoded by Item and decoded here, so the text box shows the
            // plain text the user typed.
            this.txtName.Text = HttpUtility.HtmlDecode(attribute.AttributeName);
            this.dropProductType.SelectedValue = attribute.TypeId;
            this.radAttributeUseageMode.SelectedValue = attribute.UsageMode;
            // Values are stored comma-separated but edited one per line. Item splits on line
            // breaks again when saving.
            this.txtValues.Text = attribute.ValuesString.Replace(",", "\r\n");
            this.btnCreate.Text = HttpContext.GetGlobalResourceObject("Attributes", "IDS_Button_Save") as string;
            BindAttributes();
            // Called after the usage mode is set from the attribute, so the values row matches the
            // mode being edited.
            ShowControls();
        }

        private void grdAttribute_RowDeleting(object source, GridViewDeleteEventArgs e)
        {
            int attributeId = (int)grdAttribute.DataKeys[e.RowIndex].Value;
            if (Lanvoza.Commodities.Components.ProductTypes.DeleteAttribute(attributeId))
            {
                ShowMsg(HttpContext.GetGlobalResourceObject("Attributes", "IDS_Message_Delete_Success") as string, true);
                BindAttributes();
            }
            else
            {
                ShowMsg(HttpContext.GetGlobalResourceObject("Attributes", "IDS_ErrorMessage_UnKnowError") as string, false);
            }
        }

        void lkbDelectCheck_Click(object sender, EventArgs e)
        {
            // Counts only deletions that report success. Rows whose checkbox is cleared are
            // skipped.
            int deletedCount = 0;
            foreach (GridViewRow row in grdAttribute.Rows)
            {
                CheckBox checkbox = (CheckBox)row.FindControl("checkboxCol");
                if (checkbox.Checked)
                {
                    if (Lanvoza.Commodities.Components.ProductTypes.DeleteAttribute((int)grdAttribute.DataKeys[row.RowIndex].Value))
                        deletedCount++;
                }

            }
            // The no-selection message appears whenever nothing was deleted. That includes the
            // case where rows were checked but every delete failed.
            if (deletedCount > 0)
            {
                BindAttributes();
                ShowMsg(HttpContext.GetGlobalResourceObject("Attributes", "IDS_Message_Delete_Success_Number") as string, true);

            }
            else
            {
                ShowMsg(HttpContext.GetGlobalResourceObject("Attributes", "IDS_ErrorMessage_No_Check") as string, false, true);
            }
        }

        private void BindAttributes()
        {
            AttributeQuery query = new AttributeQuery();
            query.TypeId = this.dropProductTypeSeach.SelectedValue;
            query.PageIndex = pager.PageIndex;
            // The page size chosen in the list is pushed into the pager as well as into the query,
            // so the pager's page count uses the same size.
            query.PageSize = pager.PageSize = this.dropPageSize.SelectedValue;
            // Sorting by display sequence keeps the grid order in line with the Rise and Fall
            // swaps.
            query.SortBy = "DisplaySequence";

            Lanvoza.SystemServices.DbQueryResult result = Lanvoza.Commodities.Components.ProductTypes.GetAttributes(query);
            this.grdAttribute.DataSource = result.Data;
            this.grdAttribute.DataBind();
            // TotalRecords is the full count from the query result, not the number of rows on this
            // page, so the pager can work out how many pages there are.
            pager.TotalRecords = result.TotalRecords;
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        private void ClearControlValue()
        {
            // Only the name and values are cleared. The type and usage mode stay selected for the
            // next attribute.
            this.txtName.Text = string.Empty;
            this.txtValues.Text = string.Empty;
            this.ShowControls();
        }

        private void ShowControls()
        {
            // Both SearchSelect and Choose take a list of values, with different help text for
            // each. Any other mode hides the values row.
            if (this.radAttributeUseageMode.SelectedValue == AttributeUseageMode.SearchSelect)
            {
                this.trValues.Visible = true;
                this.lblValuesHelp.Text = HttpContext.GetGlobalResourceObject("Attributes", "IDS_FromField_lblValueHelp") as string;
            }
            else if (this.radAttributeUseageMode.SelectedValue == AttributeUseageMode.Choose)
            {
                this.trValues.Visible = true;
                this.lblValuesHelp.Text = HttpContext.GetGlobalResourceObject("Attributes", "IDS_FromField_lblValueHelp2") as string;
            }
            else
            {
                this.trValues.Visible = false;
            }
        }

        /// <summary>
        /// A new AttributeInfo is built from the current form state on each read. It is not cached
        /// between reads.
        /// </summary>
        private AttributeInfo Item
        {
            get
            {
                AttributeInfo attribute = new AttributeInfo();

                IList<AttributeValueInfo> valueList = new List<AttributeValueInfo>();
                if (!string.IsNullOrEmpty(this.txtValues.Text.Trim()))
                {
                    // Line breaks are normalised to a single separator and then split. For
                    // example, "Red\r\nBlue+\r\n\r\nGreen" becomes "Red", "Blue+", "" and "Green".
                    // The empty entry is skipped and "Blue+" is saved as "Blue". An asterisk typed
                    // in a value also splits it.
                    string strValues = this.txtValues.Text.Trim().Replace("\r\n", "\n");
                    string[] strArry = strValues.Replace("\n", "*").Split('*');
                    for (int i = 0; i < strArry.Length; i++)
                    {
                        // Entries longer than 100 characters are dropped. The length is checked
                        // before "+" is removed.
                        if (!string.IsNullOrEmpty(strArry[i]) && strArry[i].Length <= 100)
                        {
                            string value = strArry[i].Replace("+", "");
                            // An entry made only of "+" characters becomes empty once they are
                            // stripped, so it is skipped.
                            if (!string.IsNullOrEmpty(value))
                            {
                                AttributeValueInfo valueItem = new AttributeValueInfo();
                                valueItem.ValueStr = value;
                                valueList.Add(valueItem);
                            }
                        }
                    }
                }

                // The AttributeId is set only in edit mode. In create mode it keeps its default,
                // and that is how btnCreate_Click tells a new attribute from an update.
                if (grdAttribute.EditIndex >= 0)
                {
                    attribute.AttributeId = (int)grdAttribute.DataKeys[grdAttribute.EditIndex].Value;

                }
                attribute.AttributeName = Globals.HtmlEncode(this.txtName.Text.Trim());
                attribute.AttributeValues = valueList;
                // With no type selected, TypeId keeps its default value.
                if (this.dropProductType.SelectedValue != null)
                {
                    attribute.TypeId = this.dropProductType.SelectedValue.Value;
                }

                attribute.UsageMode = this.radAttributeUseageMode.SelectedValue;

                return attribute;
            }
        }
    }
}
