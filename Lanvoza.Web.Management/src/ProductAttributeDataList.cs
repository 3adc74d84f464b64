/*
 * Builds an input form for a category's attributes: one name label per attribute, paired with
 * either a drop-down of its value options or a free text box, depending on whether option rows
 * exist for it. The IDs of the created controls go into view state arrays, which AttributeValues
 * uses to read entries back and RenderChildren uses to lay out a two-column table. Setting
 * CategoryId rebuilds the children at once, so it must come before AttributeValues, whose setter
 * preselects options or fills text boxes. A category of 0 or less, or no attribute data, yields a
 * single literal showing EmptyToDisplay instead.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Globalization;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// The permission attributes demand minimal ASP.NET hosting trust from callers and from
    /// subclasses; ToolboxData gives the markup the designer inserts for this control.
    /// </summary>
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal), AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal), ToolboxData("<{0}:ProductAttributeDataList runat=\"server\"> </{0}:ProductAttributeDataList>")]
    public class ProductAttributeDataList : CompositeControl
    {
        #region 常量数据定义

        /// <summary>
        /// Each format takes an attribute id, e.g. 12 gives "lblAttributeName_12". The
        /// AttributeValues getter parses ids back using the drop-down and text box prefixes written
        /// out literally there, so those formats and prefixes must change together.
        /// </summary>
        private const string ATTRIBUTE_NAMEFORMAT = "lblAttributeName_{0}";
        private const string ATTRIBUTE_HELPFORMAT = "lblAttributeHelp_{0}";
        private const string ATTRIBUTE_DROPFORMAT = "dropAttributeValues_{0}";
        private const string ATTRIBUTE_TEXTFORMAT = "txtAttributeValue_{0}";

        /// <summary>
        /// 类型为空显示为空的类型
        /// </summary>
        private const string EMPTYCONTROLID = "litEmpty";

        #endregion

        #region 变量数据定义

        /// <summary>
        /// This is a plain field rather than view state; it turns true only while
        /// CreateChildControls builds rows in the current request.
        /// </summary>
        private bool hasValue = false;
        /// <summary>
        /// Scratch references to the last created name and input controls, reused on each pass of
        /// the row loop.
        /// </summary>
        private Control ctrlAttributeName = null;
        private Control ctrlAttribute = null;

        #endregion

        #region 属性定义

        /// <summary>
        /// 三级分类Id
        /// </summary>
        public int CategoryId
        {
            get
            {
                // An unset value reads as 0, which CreateChildControls treats as having no
                // category.
                if (ViewState["CategoryId"] == null)
                { return 0; }
                return (int)ViewState["CategoryId"];
            }
            set
            {
                ViewState["CategoryId"] = value;
                // RecreateChildControls rebuilds the children right away for the new category,
                // discarding the previous inputs along with anything selected or typed in them.
                RecreateChildControls();
            }
        }


        /// <summary>
        /// 相对于前一个块的像素点，
        /// </summary>
        public int Padding
        {
            get
            {
                if (ViewState["Padding"] == null)
                { return 0; }
                return (int)ViewState["Padding"];
            }
            set
            {
                // Negative values are stored as 0, e.g. -5 becomes 0 while 8 stays 8;
                // RenderChildren writes this as the padding-top in pixels of every cell.
                ViewState["Padding"] = value > 0 ? value : 0;
            }
        }

        /// <summary>
        /// 没有选择时
        /// </summary>
        public string NullToDisplay
        {
            get
            {
                // Used as the text of the empty-valued first option of every drop-down.
                if (ViewState["NullToDisplay"] == null)
                { return ""; }
                return (string)ViewState["NullToDisplay"];
            }
            set
            {
                ViewState["NullToDisplay"] = value;
            }
        }

        /// <summary>
        /// 将目标分类显示为空的情况
        /// </summary>
        public string EmptyToDisplay
        {
            get
            {
                // Defaults to "-" and is shown in place of the attribute table when there is no
                // category or no data.
                if (ViewState["EmptyToDisplay"] == null)
                { return "-"; }
                return (string)ViewState["EmptyToDisplay"];
            }
            set
            {
                ViewState["EmptyToDisplay"] = value;
            }
        }

        /// <summary>
        /// 字段名CssClass
        /// </summary>
        public string AttributeNameCssClass
        {
            get
            {
                // Stored under the key "FieldNameCssClass"; a null or empty value leaves the name
                // labels without a CSS class.
                if (ViewState["FieldNameCssClass"] == null)
                {
                    return null;
                }
                return (string)ViewState["FieldNameCssClass"];
            }
            set
            {
                ViewState["FieldNameCssClass"] = value;
            }

        }

        /// <summary>
        /// 帮助属性的CssClass
        /// </summary>
        public string AttributeHelpCssClass
        {
            get
            {
                if (ViewState["AttributeHelpCssClass"] == null)
                {
                    return null;
                }
                return (string)ViewState["AttributeHelpCssClass"];
            }
            set
            {
                ViewState["AttributeHelpCssClass"] = value;
            }
        }

        /// <summary>
        /// 属性的CssClass
        /// </summary>
        public string AttributeCssClass
        {
            get
            {
                // Applied to both the drop-downs and the text boxes.
                if (ViewState["AttributeCssClass"] == null)
                {
                    return null;
                }
                return (string)ViewState["AttributeCssClass"];
            }
            set
            {
                ViewState["AttributeCssClass"] = value;
            }
        }




        /// <summary>
        /// 三级分类属性值
        /// </summary>
        public Dictionary<int,string>AttributeValues
        {
            get
            {
                // Each call builds a fresh dictionary of attribute id to entered text; before any
                // controls are built, it is empty.
                Dictionary<int, string> valueList = new Dictionary<int, string>();
                if (AttributeControls != null)
                {
                    string attributeValue = null;
                    int? attributeID;
                    foreach (string attributeControl in AttributeControls)
                    {
                        // The ID prefix tells the control type and the rest is the id, e.g.
                        // "dropAttributeValues_12" reads the drop-down for attribute 12.
                        if (attributeControl.StartsWith("dropAttributeValues_"))
                        {
                            attributeID = new Nullable<int>(int.Parse(attributeControl.Replace("dropAttributeValues_", ""), CultureInfo.InvariantCulture));
                            // The selected option's display text is taken, not its ListItemId
                            // value; with nothing chosen, this is the first option, whose text is
                            // NullToDisplay.
                            attributeValue = ((DropDownList)FindControl(attributeControl)).SelectedItem.Text;
                        }
                        else if (attributeControl.StartsWith("txtAttributeValue_"))
                        {
                            attributeID = new Nullable<int>(int.Parse(attributeControl.Replace("txtAttributeValue_", ""), CultureInfo.InvariantCulture));
                            // Surrounding spaces are trimmed, so a box holding only spaces counts
                            // as empty.
                            attributeValue = ((TextBox)FindControl(attributeControl)).Text.Trim();
                        }
                        else
                        {
                            attributeID = null;
                            attributeValue = null;
                        }
                        // Empty entries are left out. A drop-down still on its first option is
                        // left out only when NullToDisplay is empty; otherwise that text is
                        // returned like any choice.
                        if (attributeID != null && !string.IsNullOrEmpty(attributeValue) && attributeValue.Length > 0)
                        {
                            valueList.Add(attributeID.Value, attributeValue);
                        }
                    }
                }
                return valueList;
            }
            set
            {
                // Nothing is applied when the dictionary is null or empty or no category is set,
                // so CategoryId has to be assigned first.
                if (value == null || value.Count == 0 || CategoryId <= 0)
                { return; }
                // Builds the children if they do not exist yet, so the lookups below can find
                // them.
                this.EnsureChildControls();
                foreach (int key in value.Keys)
                {
                    DropDownList dropAttributeValues = (DropDownList)FindControl(string.Format(CultureInfo.InvariantCulture, ATTRIBUTE_DROPFORMAT, key));
                    // Options are matched by display text, the same form the getter returns, so a
                    // dictionary read from AttributeValues can be assigned back.
                    if (dropAttributeValues != null && dropAttributeValues.Items.FindByText(value[key]) != null)
                    {
                        // ClearSelection comes first because a DropDownList with more than one
                        // selected item throws when it renders.
                        dropAttributeValues.ClearSelection();
                        dropAttributeValues.Items.FindByText(value[key]).Selected = true;
                    }
                    else
                    {
                        // Reached when the attribute has no drop-down or no option with that text.
                        // A drop-down attribute has no text box, so an unmatched text is ignored,
                        // as is a key with neither control.
                        TextBox txtAttributeValue = (TextBox)FindControl(string.Format(CultureInfo.InvariantCulture, ATTRIBUTE_TEXTFORMAT, key));
                        if (txtAttributeValue != null)
                        {
                            txtAttributeValue.Text = value[key];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 属性名称控件的ID
        /// </summary>
        private string[] AttributeNameControls
        {
            // Holds the label IDs in the same order as AttributeControls, so index k in both
            // arrays belongs to the same attribute.
            get
            {
                if (ViewState["AttributeNameControls"] == null)
                {
                    return null;
                }
                return (string[])ViewState["AttributeNameControls"];
            }
            set
            {
                ViewState["AttributeNameControls"] = value;
            }
        }

        /// <summary>
        /// 属性控件的ID
        /// </summary>
        private string[] AttributeControls
        {
            // Kept in view state so that, after a postback, AttributeValues and RenderChildren
            // still know which child controls exist.
            get
            {
                if (ViewState["AttributeControls"] == null)
                {
                    return null;
                }
                return (string[])ViewState["AttributeControls"];
            }
            set
            {
                ViewState["AttributeControls"] = value;
            }
        }

        /// <summary>
        /// 是否具有属性
        /// </summary>
        public bool HasValue
        {
            get
            {
                return hasValue;
            }
            set
            {
                hasValue = value;
            }
        }
        /// <summary>
        /// 帮助控件的ID
        /// </summary>
        private string[] AttributeHelpControls
        {
            get
            {
                if (ViewState["AttributeHelpControls"] == null)
                {
                    return null;
                }
                return (string[])ViewState["AttributeHelpControls"];
            }
            set
            {
                ViewState["AttributeHelpControls"] = value;
            }
        }

        #endregion

        #region 方法定义

        protected override void CreateChildControls()
        {
            // Clearing first lets RecreateChildControls rebuild without keeping controls from an
            // earlier category.
            this.Controls.Clear();
            if (CategoryId <= 0)
            {
                LiteralControl ltl = new LiteralControl(EmptyToDisplay);
                // The placeholder gets the fixed ID litEmpty, which RenderChildren looks for so it
                // can render the placeholder alone.
                ltl.ID = EMPTYCONTROLID;
                this.Controls.Add(ltl);
                return;
            }
            DataSet ds = new DataSet();

            // A first table with at least one attribute row is needed; otherwise the same
            // placeholder is shown as for a missing category.
            if (ds.Tables == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                LiteralControl ltl = new LiteralControl(EmptyToDisplay);
                ltl.ID = EMPTYCONTROLID;
                this.Controls.Add(ltl);
                return;
            }
            // Both arrays are sized to the attribute count and filled in step through i, so each
            // index pairs one label with its input.
            AttributeControls = new string[ds.Tables[0].Rows.Count];
            AttributeNameControls = new string[ds.Tables[0].Rows.Count];
            int i = 0;
            DataRow[] rows;
            // Select with no filter returns every row of the table as an array.
            rows = ds.Tables[0].Select();

            if (rows.Length > 0) //判断是否为空，从而决定控件是否显示
            {
                HasValue = true;
            }

            foreach (DataRow row in rows)
            {
                // Each attribute row must carry a string Name and an int AttributeId, or the casts
                // fail.
                ctrlAttributeName = CreateAttributeName((string)row["Name"], (int)row["AttributeId"]);
                AttributeNameControls[i] = ctrlAttributeName.ID;
                this.Controls.Add(ctrlAttributeName);
                // Option rows for this attribute come from the second table, filtered by id, e.g.
                // "AttributeId =12"; that table must exist.
                DataRow[] valueRows = ds.Tables[1].Select("AttributeId =" +(int)row["AttributeId"]);
                // An attribute with option rows gets a drop-down; one without gets a free text
                // box.
                if (valueRows.Length > 0)
                {
                    ctrlAttribute = CreateDropDownListValue(valueRows,(int)row["AttributeId"]);
                }
                else
                {
                    ctrlAttribute = CreateTextBox((int)row["AttributeId"]);
                }
                AttributeControls[i]= ctrlAttribute.ID;
                this.Controls.Add(ctrlAttribute);
                i++;
            }

            ds.Dispose();
        }

        /// <summary>
        /// 创建属性名标签
        /// </summary>
        /// <param name="name">字段名</param>
        /// <param name="id">字段ID</param>
        /// <returns>字段的名称</returns>
        private Label CreateAttributeName(string name, int id)
        {
            Label lblAttributeName = new Label();

            // A colon is appended, e.g. "Color" is shown as "Color:".
            lblAttributeName.Text = name + ":";
            lblAttributeName.ID = string.Format(CultureInfo.InvariantCulture, ATTRIBUTE_NAMEFORMAT, id);
            if (!string.IsNullOrEmpty(AttributeNameCssClass))
            {
                lblAttributeName.CssClass = AttributeNameCssClass;
            }
            return lblAttributeName;
        }

        /// <summary>
        /// 创建帮助说明标签
        /// </summary>
        /// <param name="help">帮助说明</param>
        /// <param name="id">字段ID</param>
        /// <returns>字段的帮助说明</returns>
        private Label CreateAttributeHelp(string help, int id)
        {
            Label lblAttributeHelp = new Label();
            lblAttributeHelp.Text = help;
            lblAttributeHelp.ID = string.Format(CultureInfo.InvariantCulture, ATTRIBUTE_HELPFORMAT, id);
            if (!string.IsNullOrEmpty(AttributeHelpCssClass))
            {
                lblAttributeHelp.CssClass = AttributeHelpCssClass;
            }
            return lblAttributeHelp;
        }

        /// <summary>
        /// 产生选项
        /// </summary>
        /// <param name="dataItemRow">选项数据的行</param>
        /// <param name="id"></param>
        /// <returns></returns>
        private DropDownList CreateDropDownListValue(DataRow[]dataItemRow ,int id)
        {
            DropDownList dropAttributeValues = new DropDownList();
            dropAttributeValues.ID = string.Format(CultureInfo.InvariantCulture, ATTRIBUTE_DROPFORMAT, id);
            if (!string.IsNullOrEmpty(AttributeCssClass))
            {
                dropAttributeValues.CssClass = AttributeCssClass;
            }
            
            // The empty-valued first option is selected by default and stands for no choice.
            dropAttributeValues.Items.Add(new ListItem(NullToDisplay, string.Empty));
            foreach (DataRow row in dataItemRow)
            {
                // Option text is the HTML-decoded DisplayName and the value is the ListItemId;
                // AttributeValues reads and matches on that decoded text.
                dropAttributeValues.Items.Add(new ListItem(Globals.HtmlDecode((string)row["DisplayName"]), ((int)row["ListItemId"]).ToString()));
            }
            return dropAttributeValues;     
        }

        /// <summary>
        /// 创建自定义文本框
        /// </summary>
        /// <param name="id">文本框ID</param>
        /// <returns></returns>
        private TextBox CreateTextBox(int id)
        {
            TextBox txtAttributeValue = new TextBox();
            txtAttributeValue.ID = string.Format(CultureInfo.InvariantCulture, ATTRIBUTE_TEXTFORMAT, id);
            if (!string.IsNullOrEmpty(AttributeCssClass))
            {
                txtAttributeValue.CssClass = AttributeCssClass;
            }
            return txtAttributeValue;
        }

        /// <summary>
        /// 呈现各控件
        /// </summary>
        /// <param name="writer"></param>
        protected override void Render(HtmlTextWriter writer)
        {
            // Only the children are written, so no outer element from WebControl.Render surrounds
            // them and the control's own style attributes are not emitted.
            RenderChildren(writer);
        }

        /// <summary>
        /// /重写属性控件中的显示。
        /// </summary>
        /// <param name="writer"></param>
        protected override void RenderChildren(HtmlTextWriter writer)
        {
            if (this.HasControls())
            {
                // When the placeholder exists it is the only child, so it is rendered alone and
                // the table is skipped.
                if (this.FindControl(EMPTYCONTROLID) != null)
                {
                    this.FindControl(EMPTYCONTROLID).RenderControl(writer);
                    return;
                }
                // Each attribute gets one table row, e.g. with Padding 4 each cell gets
                // padding-top:4px; the name cell does not wrap.
                if (AttributeControls.Length > 0)
                {
                    writer.WriteLine("<table border=\"0\" cellpadding=\"0px\" cellspacing=\"3px\">");
                    for (int i = 0; i < AttributeControls.Length; i++)
                    {
                        writer.WriteLine("<tr><td style=\"padding-top:{0}px;white-space:nowrap;\">", Padding);
                        // Labels and inputs are found by the IDs at the same index, so the two
                        // arrays must stay aligned.
                        this.FindControl(AttributeNameControls[i]).RenderControl(writer);
                        writer.WriteLine("</td><td style=\"padding-top:{0}px\">", Padding);
                        this.FindControl(AttributeControls[i]).RenderControl(writer);
                        writer.WriteLine("</td></tr>");
                    }
                    writer.WriteLine("</table>");
                }
            }
            return;
        }

        #endregion


    }
}
