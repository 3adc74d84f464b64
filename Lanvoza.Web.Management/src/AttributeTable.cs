/*
 * Renders a table of product attributes, one row per attribute not in View mode, each row holding
 * a hidden attribute id and a dropdown or text box for the value. Render also writes the bound
 * attributes and their allowed values into two hidden fields, ID_Attributes and ID_Values. On
 * postback LoadState rebuilds the attribute list from those fields without a rebind, then reads
 * the chosen values from the numbered ID_id_n / ID_value_n fields. LoadState runs at most once per
 * request unless SetAttributeValues has already supplied the values. A callback handler rebinds
 * attributes by type id, and a startup script gives the client a function that fires the enclosing
 * CallBack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text;
using System.Globalization;
using Lanvoza.Commodities.Components;

namespace Lanvoza.Web.Management
{
	/// <summary>
	/// 显示属性表格的控件
	/// </summary>
	public class AttributeTable : WebControl
	{
		/// <summary>
		/// Chosen values, filled by LoadState from the form or by SetAttributeValues, and cleared
		/// after the table is rendered.
		/// </summary>
		private IList<AttributeValueInfo> attributeValues = new List<AttributeValueInfo>();
		private IList<AttributeInfo> attributes = new List<AttributeInfo>();

		/// <summary>
		/// With ID "attr" and index 2 these give "attr_id_2" and "attr_value_2"; LoadState and
		/// RebuildTable must use the same indices.
		/// </summary>
		private const string idFormat = "{0}_id_{1}";
		private const string valueFormat = "{0}_value_{1}";
		
		private Table attributeTable;

		private string nullToDisplay = "";
		private string titleCellStyle;
		private string titleCellCssClass;
		private string valueCellStyle;
		private string valueCellCssClass;
		
		private string tableStyle;

		/// <summary>
		/// Once true, LoadState returns at once and never touches the form again.
		/// </summary>
		private bool stateLoaded;

		#region 属性

		/// <summary>
		/// 获取或设置空值显示的文本
		/// </summary>
		public string NullToDisplay
		{
			get { return nullToDisplay; }
			set { nullToDisplay = value; }
		}

		public string TitleCellStyle
		{
			get { return titleCellStyle; }
			set { titleCellStyle = value; }
		}
		public string TitleCellCssClass
		{
			get { return titleCellCssClass; }
			set { titleCellCssClass = value; }
		}
		public string ValueCellStyle
		{
			get { return valueCellStyle; }
			set { valueCellStyle = value; }
		}
		public string ValueCellCssClass
		{
			get { return valueCellCssClass; }
			set { valueCellCssClass = value; }
		}
		public string TableStyle
		{
			get { return tableStyle; }
			set { tableStyle = value; }
		}

		/// <summary>
		/// 返回属性值集合
		/// </summary>
		public System.Collections.Generic.IList<AttributeValueInfo> GetAttributeValues()
		{
			// Loads from the posted form first, so callers get the submitted values even before
			// child controls exist.
			LoadState();
			return attributeValues;
		}

		/// <summary>
		/// 设置属性值集合
		/// </summary>
		public void SetAttributeValues(System.Collections.Generic.IList<AttributeValueInfo> _attributeValues)
		{
			// Setting the flag stops LoadState from clearing this list or replacing it with form
			// data.
			attributeValues = _attributeValues;
			stateLoaded = true;
		}

		/// <summary>
		/// 绑定属性数据
		/// </summary>
		/// <param name="_attributes"></param>
		public void BindAttributes(System.Collections.Generic.IList<AttributeInfo> _attributes)
		{
			attributes = _attributes;
		}

		#endregion

		#region 父类成员重写

		/// <summary>
		/// 获取此控件的内部控件集合
		/// </summary>
		public override System.Web.UI.ControlCollection Controls
		{
			get
			{
				// Makes CreateChildControls, and so LoadState, run before any child is reached.
				this.EnsureChildControls();
				return base.Controls;
			}
		}

		/// <summary>
		/// 创建内嵌控件
		/// </summary>
		protected override void CreateChildControls()
		{
			this.Controls.Clear();
			// State must be loaded first, because it may replace the bound attributes with the
			// ones posted back.
			LoadState();

			attributeTable = new Table();
			if (!string.IsNullOrEmpty(this.TableStyle))
			{
				attributeTable.Attributes.Add("style", this.TableStyle);
			}
			if (!string.IsNullOrEmpty(this.CssClass))
			{
				attributeTable.CssClass = this.CssClass;
			}
			attributeTable.CellPadding = 0;
			attributeTable.CellSpacing = 0;
			
			// The table starts empty; RebuildTable adds its rows during Render.
			this.Controls.Add(attributeTable);
		}

		/// <summary>
		/// 从传入的表单数据中加载相关值
		/// </summary>
		private void LoadState()
		{
			if (stateLoaded)
				return;
			// Clears in place, so a list passed in earlier is emptied too.
			attributeValues.Clear();
			int i = 0;
			// Each '^' entry is "id,urlencoded name,mode", e.g. "3,Color,1^5,Size,2", as written
			// by Render; it replaces any bound list.
			if (!string.IsNullOrEmpty(Context.Request.Form[this.ID + "_Attributes"]))
			{
				attributes = new List<AttributeInfo>();
				string[] AttributesTemp = Context.Request.Form[this.ID + "_Attributes"].Split('^');//数组中每个连起来的字符串为属性ID,属性名称,属性可用值使用方式
				string[] valueTemp;
				if (!string.IsNullOrEmpty(Context.Request.Form[this.ID + "_Values"]))
				{
					valueTemp = Context.Request.Form[this.ID + "_Values"].Split('^');
				}
				else
				{
					// Array of nulls of the same length, so valueTemp[i] stays in range and each
					// attribute gets no allowed values.
					valueTemp = new string[AttributesTemp.Length];
				}
				for (i = 0; i < AttributesTemp.Length; i++)
				{
					string[] s = AttributesTemp[i].Split(',');
					AttributeInfo att = new AttributeInfo();
					att.AttributeId = int.Parse(s[0]);
					att.AttributeName = HttpUtility.UrlDecode(s[1]);
					att.UsageMode = (AttributeUseageMode)int.Parse(s[2]);
					// An empty segment means the attribute had no allowed values when it was
					// rendered.
					if (!string.IsNullOrEmpty(valueTemp[i]) && valueTemp[i].Length > 0)
					{
						string[] t = valueTemp[i].Split(',');
						AttributeValueInfo v;
						foreach (string temp in t)
						{
							v = new Lanvoza.Commodities.Components.AttributeValueInfo();
							v.AttributeId = att.AttributeId;
							v.ValueStr = HttpUtility.UrlDecode(temp);
							att.AttributeValues.Add(v);
						}
					}
					attributes.Add(att);
				}
			}

			// Reads numbered fields from 0 upward and stops at the first missing or empty id, so
			// the indices must have no gaps.
			i = 0;
			string id = string.Format(idFormat, this.ID, i);
			while (!string.IsNullOrEmpty(Context.Request.Form[id]))
			{
				AttributeValueInfo value = new AttributeValueInfo();
				value.AttributeId = int.Parse(Context.Request.Form[id]);
				// Null if no value field was posted for this index, as with the disabled text box.
				value.ValueStr = Context.Request.Form[string.Format(valueFormat, this.ID, i)];

				attributeValues.Add(value);
				i++;
				id = string.Format(idFormat, this.ID, i);
			}
			stateLoaded = true;
			
		}

		/// <summary>
		/// 重新构建呈现表格
		/// </summary>
		private void RebuildTable()
		{
			TableRow r;
			TableCell c;
			WebControl ctl;
			// j counts only rendered rows, which keeps the numbering gapless for LoadState.
			int j = 0;
			foreach (var attribute in attributes)
			{
				// View attributes get no row but are still written to the hidden fields in Render.
				if (attribute.UsageMode == AttributeUseageMode.View)
					continue;
				r = new TableRow();

				//属性名称
				c = new TableCell();
				if (!string.IsNullOrEmpty(TitleCellCssClass))
				{
					c.CssClass = TitleCellCssClass;
				}
				if (!string.IsNullOrEmpty(TitleCellStyle))
				{
					c.Attributes.Add("style", TitleCellStyle);
				}
				c.Controls.Add(new LiteralControl(HttpUtility.HtmlEncode(attribute.AttributeName) + "：" ) );
				// The hidden id under ID_id_j lets LoadState pair it with the value posted as
				// ID_value_j.
				ctl = new WebControl(HtmlTextWriterTag.Input);
				ctl.Attributes.Add("type", "hidden");
				ctl.Attributes.Add("id", string.Format(idFormat, this.ID, j));
				ctl.Attributes.Add("name", string.Format(idFormat, this.ID, j));
				ctl.Attributes.Add("value", attribute.AttributeId.ToString(CultureInfo.InvariantCulture));
				c.Controls.Add(ctl);
				r.Cells.Add(c);

				//属性值
				c = new TableCell();
				if (!string.IsNullOrEmpty(ValueCellCssClass))
				{
					c.CssClass = ValueCellCssClass;
				}
				if (!string.IsNullOrEmpty(ValueCellStyle))
				{
					c.Attributes.Add("style", ValueCellStyle);
				}
				c.Controls.Add(CreateValueControls(attribute, j));
				r.Cells.Add(c);
				attributeTable.Rows.Add(r);
				j++;
			}

		}

		/// <summary>
		/// 根据属性类型创建属性值控件
		/// </summary>
		private WebControl CreateValueControls(Lanvoza.Commodities.Components.AttributeInfo attribute, int index)
		{
			// Only MultiValue gets an editable control; other modes get a disabled box with no
			// name, so nothing is posted for them.
			if (attribute.UsageMode == AttributeUseageMode.MultiValue)
			{
				#region 属性类型
				if (attribute.AttributeValues.Count > 0)
				{
					WebControl ctl = CreateDropDownList(attribute.AttributeValues, index);
					// Only the first stored value with a matching AttributeId is used, and it
					// selects the first option whose value equals it exactly.
					foreach (var v in attributeValues)
					{
						if (v.AttributeId == attribute.AttributeId)
						{
							foreach (WebControl val in ctl.Controls)
							{
								if (val.Attributes["value"] == v.ValueStr)
								{
									val.Attributes.Add("selected", "selected");
									break;
								}
							}
							break;
						}

					}
					return ctl;
				}
				else
				{
					// No allowed values, so a free text box is filled with the first matching
					// stored value.
					WebControl ctl = new WebControl(HtmlTextWriterTag.Input);
					ctl.Attributes.Add("type", "text");
					ctl.Attributes.Add("id", string.Format(valueFormat, this.ID, index));
					ctl.Attributes.Add("name", string.Format(valueFormat, this.ID, index));
					foreach (var v in attributeValues)
					{
						if (v.AttributeId == attribute.AttributeId)
						{
							ctl.Attributes.Add("value", v.ValueStr);
							break;
						}

					}
					return ctl;
				} 
				#endregion
			}
			else
			{
				return new TextBox { Enabled = false };
			}

		}

		/// <summary>
		/// 创建下拉列表框
		/// </summary>
		private WebControl CreateDropDownList(IList<AttributeValueInfo> valueList, int index)
		{
			WebControl ctl = new WebControl(HtmlTextWriterTag.Select);
			ctl.Attributes.Add("id", string.Format(valueFormat, this.ID, index));
			ctl.Attributes.Add("name", string.Format(valueFormat, this.ID, index));
			// The leading option uses NullToDisplay as both value and text, so picking it posts
			// that text (empty by default).
			WebControl dc = new WebControl(HtmlTextWriterTag.Option);
			dc.Attributes.Add("value", this.NullToDisplay);
			dc.Controls.Add(new LiteralControl(this.NullToDisplay));
			ctl.Controls.Add(dc);
			foreach (var v in valueList)
			{
				dc = new WebControl(HtmlTextWriterTag.Option );
				dc.Attributes.Add("value", v.ValueStr);
				dc.Controls.Add(new LiteralControl(HttpUtility.HtmlEncode(v.ValueStr)));
				ctl.Controls.Add(dc);
			}
			return ctl;
		}

		protected override void Render(System.Web.UI.HtmlTextWriter writer)
		{
			//创建表格
			if (this.attributes != null && this.attributes.Count > 0)
			{
				// Rows are built here, after any callback rebind, and the chosen values are
				// cleared once they are shown.
				RebuildTable();
				attributeTable.RenderControl(writer);
				attributeValues.Clear();
			}

			// For attribute 3 "Color" with values Red and Blue this gives "3,Color,mode^" and
			// "Red,Blue^" before the trailing '^' is trimmed.
			StringBuilder attrNames = new StringBuilder();
			StringBuilder attrValues = new StringBuilder();
			//属性名称和每个可用值经 UrlEncode 写入，其中的 ',' 和 '^' 不会打乱分隔（LoadState 中解码）
			foreach (var a in attributes)
			{
				attrNames.AppendFormat("{0},{1},{2}^", a.AttributeId.ToString(CultureInfo.InvariantCulture), HttpUtility.UrlEncode(a.AttributeName), (int)a.UsageMode);
				attrValues.AppendFormat("{0}^", string.Join(",", a.AttributeValues.Select(v => HttpUtility.UrlEncode(v.ValueStr)).ToArray()));
			}
			// The last '^' is dropped so that splitting yields exactly one entry per attribute.
			if (attrNames.Length > 0)
			{
				attrNames.Remove(attrNames.Length - 1, 1);
				writer.AddAttribute("id", this.ID + "_Attributes");
				writer.AddAttribute("name", this.ID + "_Attributes");
				writer.AddAttribute("value", attrNames.ToString());
				writer.AddAttribute("type", "hidden");
				writer.RenderBeginTag(HtmlTextWriterTag.Input);
				writer.RenderEndTag();
			}

			// There is one segment per attribute, empty if it has no values, so positions line up
			// with ID_Attributes when LoadState reads them back.
			if (attrValues.Length > 0)
			{
				attrValues.Remove(attrValues.Length - 1, 1);
				writer.AddAttribute("id", this.ID + "_Values");
				writer.AddAttribute("name", this.ID + "_Values");
				writer.AddAttribute("value", attrValues.ToString());
				writer.AddAttribute("type", "hidden");
				writer.RenderBeginTag(HtmlTextWriterTag.Input);
				writer.RenderEndTag();
			}
			// Registered even when no attributes are bound, so the client can still trigger a
			// rebind.
			RegisterScript();
		}

		/// <summary>
		/// 激活callback其回调，重设控件绑定数据源并更改控件呈现状态
		/// </summary>
		public void CallBackTrigger(ASPNET.WebControls.CallBack callback, ASPNET.WebControls.CallBackEventArgs e)
		{
			// An empty parameter binds no attributes; any other parameter is parsed as a product
			// type id, and int.Parse throws on non-numeric text.
			if (string.IsNullOrEmpty(e.Parameter))
			{
				BindAttributes(new System.Collections.Generic.List<AttributeInfo>());
			}
			else
			{
				int typeId = int.Parse(e.Parameter);               
				BindAttributes(Lanvoza.Commodities.Components.ProductTypes.GetAttributes(typeId));
			}
			// Dropping old selections means the new attribute set renders with nothing
			// preselected.
			attributeValues.Clear();
		}

		/// <summary>
		/// 注册必须的js脚本
		/// </summary>
		private void RegisterScript()
		{
			// The key contains the control ID, so the script is added once per control on each
			// page.
			if (!this.Page.ClientScript.IsStartupScriptRegistered(this.Page.GetType(), this.ID + "AttributesScripts"))
			{
				// With ID "attr" inside CallBack "cb" this gives "function attr_Reset(typeId) {
				// cb.callback(typeId); }".
				string script = "function " + this.ID + "_Reset(typeId) { " +
					this.GetCallBackID() + ".callback(typeId); }" + Environment.NewLine;
				this.Page.ClientScript.RegisterStartupScript(this.Page.GetType(), this.ID + "AttributesScripts", script, true);
			}
		}

		/// <summary>
		/// 获取当前控件的客户端可读文档对象的ID
		/// </summary>
		private string GetCallBackID()
		{
			// Walks up the parents and returns the server ID of the nearest CallBack, or an empty
			// string if there is none.
			Control p = this;
			while (p.Parent != null)
			{
				p = p.Parent;
				if (p is ASPNET.WebControls.CallBack)
					return p.ID;
			}
			return string.Empty;
		}

		#endregion

	}
}
