/*
 * Renders an editable list of the attributes defined for one product category: each attribute gets
 * a name label and then either a drop-down of its predefined values or a free-text box. Setting
 * CategoryId rebuilds the children. CreateChildControls loads the attribute set, builds the
 * controls and stores their IDs in view-state arrays. AttributeValues uses those arrays to find
 * the controls again on postback, and RenderChildren uses them to lay the controls out in a
 * two-column table in the same order. When there is no category or no attribute rows, a single
 * literal showing EmptyToDisplay is built instead. The AttributeValues setter only fills controls
 * that already exist for the current CategoryId, so the category has to be set first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// 显示指定类型商品的属性的控件
    /// </summary>
    [AspNetHostingPermission(System.Security.Permissions.SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal), AspNetHostingPermission(System.Security.Permissions.SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal), ToolboxData("<{0}:ProductAttributeDataList runat=\"server\"> </{0}:ProductAttributeDataList>")]
    public class ProductAttributeDataList : CompositeControl
    {
        /// <summary>
        /// ID patterns for the generated children, each filled with the attribute id. The
        /// AttributeValues getter parses the id back out using the literal drop-down and text-box
        /// prefixes, so those prefixes must stay in step with these formats.
        /// </summary>
        private const string ATTRIBUTE_NAMEFORMAT = "lblAttributeName_{0}";
        private const string ATTRIBUTE_HELPFORMAT = "lblAttributeHelp_{0}";
        private const string ATTRIBUTE_DROPFORMAT = "dropAttributeValues_{0}";
        private const string ATTRIBUTE_TEXTFORMAT = "txtAttributeValue_{0}";
        /// <summary>
        /// ID of the placeholder literal; RenderChildren looks for it before anything else and, if
        /// found, renders only that.
        /// </summary>
        private const string EMPTYCONTROLID = "litEmpty";

        /// <summary>
        /// Scratch references for the name and value control being built in the current
        /// CreateChildControls iteration.
        /// </summary>
        Control ctrlAttributeName;
        Control ctrlAttribute;
        #region CategoryId
        /// <summary>
        /// 获取设置要使用的商品类型
        /// </summary>
        public int CategoryId
        {
            // Returns 0 when never set, and CreateChildControls treats 0 or less as "no category".
            get
            {
                //Load from view state, this value persisted across post backs
                if (ViewState["CategoryId"] == null)
                {
                    return 0;
                }
                else
                {
                    return (int)ViewState["CategoryId"];
                }
            }
            set
            {
                ViewState["CategoryId"] = value;
                // Rebuilding at once makes later FindControl calls, such as those in the
                // AttributeValues setter, see the controls for the new category.
                RecreateChildControls();
            }
        }
        #endregion

        #region Padding
        /// <summary>
        /// 设置或获取 内部控件之间的最小距离
        /// </summary>
        public int Padding
        {
            get
            {
                if (ViewState["Padding"] == null)
                {
                    return 0;
                }
                else
                {
                    return (int)ViewState["Padding"];
                }
            }
            set
            {
                // Negative values are stored as 0; the value becomes the padding-top, in pixels,
                // of every table cell written by RenderChildren.
                ViewState["Padding"] = value > 0 ? value : 0;
            }
        }
        #endregion

        #region NullToDisplay
        /// <summary>
        /// 获取或设置一个空属性取值($)时用什么字符串来显示
        /// </summary>
        public string NullToDisplay
        {
            get
            {
                if (ViewState["NullToDisplay"] == null)
                {
                    // Text of the blank first item added to every attribute drop-down; empty by
                    // default.
                    return "";
                }
                else
                {
                    return (string)ViewState["NullToDisplay"];
                }
            }
            set
            {
                ViewState["NullToDisplay"] = value;
            }
        }
        #endregion

        #region EmptyToDisplay
        /// <summary>
        /// 获取或设置一个空属性取值($)时用什么字符串来显示
        /// </summary>
        public string EmptyToDisplay
        {
            get
            {
                if (ViewState["EmptyToDisplay"] == null)
                {
                    // Defaults to "-", the text shown when there is no category or the category
                    // has no attributes.
                    return "-";
                }
                else
                {
                    return (string)ViewState["EmptyToDisplay"];
                }
            }
            set
            {
                ViewState["EmptyToDisplay"] = value;
            }
        }
        #endregion

        #region AttributeNameCssClass
        /// <summary>
        /// 获取或是指定字段名(Label)的CssClass
        /// </summary>
        public string AttributeNameCssClass
        {
            get
            {
                // The view-state key is "FieldNameCssClass", not the property name; the getter and
                // setter must use the same key.
                if (ViewState["FieldNameCssClass"] == null)
                {
                    return null;
                }
                else
                {
                    return (string)ViewState["FieldNameCssClass"];
                }
            }
            set
            {
                ViewState["FieldNameCssClass"] = value;
            }
        }
        #endregion

        #region AttributeHelpCssClass
        /// <summary>
        /// 获取或是指定字段帮助内容(Label)的CssClass
        /// </summary>
        public string AttributeHelpCssClass
        {
            get
            {
                if (ViewState["AttributeHelpCssClass"] == null)
                {
                    return null;
                }
                else
                {
                    return (string)ViewState["AttributeHelpCssClass"];
                }
            }
            set
            {
                ViewState["AttributeHelpCssClass"] = value;
            }
        }
        #endregion

        #region AttributeCssClass
        /// <summary>
        /// 获取或是指定字段(DropDownList/TextBox)的CssClass
        /// </summary>
        public string AttributeCssClass
        {
            get
            {
                if (ViewState["AttributeCssClass"] == null)
                {
                    return null;
                }
                else
                {
                    return (string)ViewState["AttributeCssClass"];
                }
            }
            set
            {
                ViewState["AttributeCssClass"] = value;
            }
        }
        #endregion


        #region AttributeValues
        /// <summary>
        /// 获取或设置属性的取值
        /// </summary>
        public Dictionary<int, string> AttributeValues
        {
            get
            {
                // Builds a new id-to-value map on every read from the controls' current state, so
                // it reflects posted data once the children exist.
                Dictionary<int, string> attributes = new Dictionary<int, string>();

                if (AttributeControls != null)
                {
                    int? attributeid = null;
                    string attributevalue = null;

                    // Example: for "dropAttributeValues_12" the id is 12 and the value is the
                    // selected item's display text (not its ListItemId); for "txtAttributeValue_7"
                    // the id is 7 and the value is the trimmed box text.
                    foreach (string controlid in AttributeControls)
                    {
                        if (controlid.StartsWith("dropAttributeValues_"))
                        {
                            attributeid = (int.Parse(controlid.Replace("dropAttributeValues_", ""), CultureInfo.InvariantCulture));
                            // Because the item text is used, choosing the blank first item yields
                            // NullToDisplay; with the default empty text the check below drops it,
                            // but a non-empty NullToDisplay would be returned as the value.
                            attributevalue = ((DropDownList)FindControl(controlid)).SelectedItem.Text;
                        }
                        else if (controlid.StartsWith("txtAttributeValue_"))
                        {
                            attributeid = (int.Parse(controlid.Replace("txtAttributeValue_", ""), CultureInfo.InvariantCulture));
                            attributevalue = ((TextBox)FindControl(controlid)).Text.Trim();
                        }
                        else
                        {
                            attributeid = null;
                            attributevalue = null;
                        }

                        // Attributes with an empty value are left out of the map; Add throws if
                        // the same attribute id appears twice in AttributeControls.
                        if (attributeid.HasValue && !string.IsNullOrEmpty(attributevalue) && attributevalue.Length > 0)
                        {
                            attributes.Add(attributeid.Value, attributevalue);
                        }
                    }
                }

                return attributes;
            }
            set
            {
                // Nothing is applied when there are no values or no category, because no value
                // controls would exist then.
                if (value == null || value.Count == 0 || CategoryId <= 0)
                {
                    return;
                }

                // Builds the children if they are not built yet, so FindControl below can reach
                // them.
                EnsureChildControls();

                DropDownList ddlTemp;
                TextBox txtTemp;

                foreach (int attributeId in value.Keys)
                {
                    ddlTemp = (DropDownList)FindControl(string.Format(CultureInfo.InvariantCulture, ATTRIBUTE_DROPFORMAT, attributeId));

                    // Matches by display text, as the getter reads it. If no drop-down item has
                    // that text, it tries a text box with the same id, and if neither exists the
                    // value is ignored.
                    if (ddlTemp != null && ddlTemp.Items.FindByText(value[attributeId]) != null)
                    {
                        ddlTemp.ClearSelection();
                        ddlTemp.Items.FindByText(value[attributeId]).Selected = true;
                    }
                    else
                    {
                        txtTemp = (TextBox)FindControl(string.Format(CultureInfo.InvariantCulture, ATTRIBUTE_TEXTFORMAT, attributeId));

                        if (txtTemp != null)
                        {
                            txtTemp.Text = value[attributeId];
                        }
                    }
                }
            }
        }
        #endregion

        #region AttributeNameControls
        /// <summary>
        /// 获取或设置控件内属性值的列表
        /// </summary>
        private string[] AttributeNameControls
        {
            // Paired with AttributeControls: index i in both arrays belongs to the same attribute
            // row, and RenderChildren relies on that to put each name next to its value control.
            get
            {
                if (ViewState["AttributeNameControls"] == null)
                {
                    return null;
                }
                else
                {
                    return (string[])ViewState["AttributeNameControls"];
                }
            }
            set
            {
                ViewState["AttributeNameControls"] = value;
            }

        }
        #endregion

        #region AttributeControls
        /// <summary>
        /// 获取或设置控件内属性值的列表
        /// </summary>
        private string[] AttributeControls
        {
            // IDs of the value controls in row order, kept in view state so the AttributeValues
            // getter can still find them after a postback.
            get
            {
                if (ViewState["AttributeControls"] == null)
                {
                    return null;
                }
                else
                {
                    return (string[])ViewState["AttributeControls"];
                }
            }
            set
            {
                ViewState["AttributeControls"] = value;
            }

        }
        #endregion

        #region HasValue
        /// <summary>
        /// Plain field, not view state; CreateChildControls sets it to true when the category has
        /// attribute rows and never sets it back.
        /// </summary>
        bool hasValue = false;

        public bool HasValue
        {
            get { return hasValue; }
            set { hasValue = value; }
        }
        #endregion

        #region AttributeHelpControls
        /// <summary>
        /// 获取或设置控件内属性帮助详细的列表
        /// </summary>
        private string[] AttributeHelpControls
        {
            get
            {
                if (ViewState["AttributeHelpControls"] == null)
                {
                    return null;
                }
                else
                {
                    return (string[])ViewState["AttributeHelpControls"];
                }
            }
            set
            {
                ViewState["AttributeHelpControls"] = value;
            }

        }
        #endregion

        #region CreateChildControls
        protected override void CreateChildControls()
        {
            // Clearing first lets this run again after a CategoryId change without duplicating
            // children.
            Controls.Clear();

            if (CategoryId <= 0)
            {
                LiteralControl emptyInfo = new LiteralControl(EmptyToDisplay);
                emptyInfo.ID = EMPTYCONTROLID;
                Controls.Add(emptyInfo);
                return;
            }

            // Tables[0] is read as one row per attribute (Name, AttributeId), and Tables[1] as the
            // predefined values (AttributeId, DisplayName, ListItemId).
            DataSet ds = ProductCatalogManager.GetAttributeSet(CategoryId);

            // An attribute set with no rows gets the same placeholder as a missing category.
            if (ds.Tables == null || ds.Tables[0].Rows.Count == 0)
            {
                LiteralControl emptyInfo = new LiteralControl(EmptyToDisplay);
                emptyInfo.ID = EMPTYCONTROLID;
                Controls.Add(emptyInfo);
                return;
            }

            // Both arrays are sized to the attribute row count and filled by controlOrder in row
            // order.
            AttributeControls = new string[ds.Tables[0].Rows.Count];
            AttributeNameControls = new string[ds.Tables[0].Rows.Count];

            int controlOrder = 0;

            DataRow[] rows = ds.Tables[0].Select();
            if (rows.Length > 0)
            {
                this.HasValue = true;
            }
            foreach (DataRow dr in rows)
            {
                //添加属性名控件
                ctrlAttributeName = CreateAttributeName((string)dr["Name"], (int)dr["AttributeId"]);
                AttributeNameControls[controlOrder] = ctrlAttributeName.ID;
                Controls.Add(ctrlAttributeName);

                //添加属性值控件
                DataRow[] valueRows = ds.Tables[1].Select("AttributeId =" + (int)dr["AttributeId"]);

                // Attributes that have rows in Tables[1] get a drop-down, others a text box. For
                // example, attribute 5 with three value rows yields dropAttributeValues_5 with
                // four items, counting the blank one.
                if (valueRows.Length > 0)
                {
                    ctrlAttribute = CreateDropDownListValue(valueRows, (int)dr["AttributeId"]);
                }
                else
                {
                    ctrlAttribute = CreateTextBox((int)dr["AttributeId"]);
                }

                AttributeControls[controlOrder] = ctrlAttribute.ID;
                Controls.Add(ctrlAttribute);

                ++controlOrder;
            }

            // The DataSet is no longer needed once its data has been copied into the child
            // controls.
            ds.Dispose();

        }
        #endregion

        #region CreateAttributeName
        /// <summary>
        /// Label showing the attribute name plus ":", with ID lblAttributeName_{id} and the name
        /// CSS class when one is set.
        /// </summary>
        private Label CreateAttributeName(string name, int id)
        {
            Label label = new Label();
            label.Text = name + ":";
            label.ID = string.Format(CultureInfo.InvariantCulture, ATTRIBUTE_NAMEFORMAT, id);

            if (!string.IsNullOrEmpty(AttributeNameCssClass))
            {
                label.CssClass = AttributeNameCssClass;
            }

            return label;
        }
        #endregion


        #region CreateAttributeHelp
        /// <summary>
        /// Builds a help label with ID lblAttributeHelp_{id}, styled with AttributeHelpCssClass
        /// when that is set.
        /// </summary>
        private Label CreateAttributeHelp(string help, int id)
        {
            Label label = new Label();
            label.Text = help;
            label.ID = string.Format(CultureInfo.InvariantCulture, ATTRIBUTE_HELPFORMAT, id);

            if (!string.IsNullOrEmpty(AttributeHelpCssClass))
            {
                label.CssClass = AttributeHelpCssClass;
            }

            return label;
        }
        #endregion

        #region CreateDropDownListValue
        private DropDownList CreateDropDownListValue(DataRow[] dataItemRow, int id)
        {
            DropDownList dropValue = new DropDownList();

            dropValue.ID = string.Format(CultureInfo.InvariantCulture, ATTRIBUTE_DROPFORMAT, id);

            if (!string.IsNullOrEmpty(AttributeCssClass))
            {
                dropValue.CssClass = AttributeCssClass;
            }

            // The blank first item has an empty value, so a new drop-down starts with no attribute
            // value chosen.
            dropValue.Items.Add(new ListItem(NullToDisplay, string.Empty));

            foreach (DataRow row in dataItemRow)
            {
                // The item value is the ListItemId, but both AttributeValues accessors work with
                // the item text.
                dropValue.Items.Add(new ListItem((string)row["DisplayName"], ((int)row["ListItemId"]).ToString()));
            }

            return dropValue;
        }
        #endregion

        #region CreateTextBox
        private TextBox CreateTextBox(int id)
        {
            TextBox textValue = new TextBox();

            textValue.ID = string.Format(CultureInfo.InvariantCulture, ATTRIBUTE_TEXTFORMAT, id);

            if (!string.IsNullOrEmpty(AttributeCssClass))
            {
                textValue.CssClass = AttributeCssClass;
            }
            
            return textValue;
        }
        #endregion

        #region Render
        /// <summary>
        /// Skips the outer tag that CompositeControl would normally write, so only the children's
        /// markup is output.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            RenderChildren(writer);
        }
        //rendering children explictly allows us to add structure and use html elements of our choosing.
        protected override void RenderChildren(HtmlTextWriter writer)
        {
            if (HasControls())
            {
                //controlid为EMPTYCONTROLID时表示就显示一个字符串
                if (FindControl(EMPTYCONTROLID) != null)
                {
                    // Placeholder case: only the literal is rendered, with no table.
                    FindControl(EMPTYCONTROLID).RenderControl(writer);
                    return;
                }

                // AttributeControls comes from view state and is filled by CreateChildControls in
                // the same order as AttributeNameControls.
                if (AttributeControls.Length > 0)
                {
                    writer.WriteLine("<table border=\"0\" cellpadding=\"0px\" cellspacing=\"3px\">");
                    for (int i = 0; i < AttributeControls.Length; ++i)
                    {
                        // nowrap keeps each attribute name on one line; Padding spaces the rows
                        // vertically.
                        writer.WriteLine("<tr><td style=\"padding-top:{0}px;white-space:nowrap;\">", Padding);
                        FindControl(AttributeNameControls[i]).RenderControl(writer);
                        writer.WriteLine("</td><td style=\"padding-top:{0}px\">", Padding);
                        FindControl(AttributeControls[i]).RenderControl(writer);
                        writer.WriteLine("</td></tr>");
                    }
                    writer.WriteLine("</table>");
                }
            }
        }
        #endregion
    }
}
