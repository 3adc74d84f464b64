/*
 * Renders a product's SKU choices as one drop-down per specification name, plus the hidden inputs
 * that browser script uses to track the selection. The page passes SKUs through BindSkus on each
 * request, because they are held in a plain field and not in view state. Render then builds the
 * child controls with BuildSelector and writes the div. After the div it emits hidden inputs for
 * the price, the chosen SKU, and a JSON object of CSS classes, warning text and the current
 * productId. When no SKUs are bound, nothing is written.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;

namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// SKUSelector类用于选择商品的sku
    /// </summary>
    public class SKUSelector : WebControl
    {
        #region Fields

        /// <summary>
        /// Set only through BindSkus and not saved in view state, so it is null on any request that
        /// does not bind it again.
        /// </summary>
        private SKUItemCollection Skus;
        /// <summary>
        /// The container and message class names start empty, not null; the Ok class falls back to
        /// the default class at render time.
        /// </summary>
        private string containerDefaultCssClass = "";
        private string containerWarnCssClass = "";
        private string containerOkCssClass = "";
        private string warnTextCssClass = "";
        private string msgCssClass = "";
        private string titleCssClass;
        private string titleStyle;
        private string contentTableCssClass;
        private string contentTableStyle;
        private string contentRowCssClass;
        private string contentRowStyle;
        private string contentNameCellCssClass;
        private string contentNameCellStyle;
        private string contentSelectCellCssClass;
        private string contentSelectCellStyle;

        /// <summary>
        /// Text of the first, empty-valued option in each drop-down.
        /// </summary>
        private string selectTitle = "请选择";
        private string title = "规格";
        /// <summary>
        /// Reaches the page only through the JSON data written in Render; it is not rendered as
        /// visible text.
        /// </summary>
        private string warnText = "请选择商品规格!";

        #endregion Fields

        #region Constructor

        public SKUSelector()
            : base(HtmlTextWriterTag.Div)
        {
        }

        #endregion Constructor

        #region Properties
        
        /// <summary>
        /// 获取或设置SKUSelector容器样式名称
        /// </summary>
        public string ContainerDefaultCssClass
        {
            get { return containerDefaultCssClass; }
            set { containerDefaultCssClass = value; }
        }

        /// <summary>
        /// 获取或设置SKU选择错误时，容器样式名称
        /// </summary>
        public string ContainerWarnCssClass
        {
            get { return containerWarnCssClass; }
            set { containerWarnCssClass = value; }
        }

        /// <summary>
        /// 获取或设置SKU选择正确时，容器样式名称
        /// 未设置时，使用ContainerDefaultCssClass容器样式名称
        /// </summary>
        public string ContainerOkCssClass
        {
            get { return containerOkCssClass; }
            set { containerOkCssClass = value; }
        }

        /// <summary>
        /// 获取或设置SKU错误提示内容样式名称
        /// </summary>
        public string WarnTextCssClass
        {
            get { return warnTextCssClass; }
            set { warnTextCssClass = value; }
        }

        /// <summary>
        /// 获取或设置SKU提示信息样式名称
        /// </summary>
        public string MsgCssClass
        {
            get { return msgCssClass; }
            set { msgCssClass = value; }
        }


        /// <summary>
        /// 获取或设置商品SKU选择器的标题样式名称
        /// </summary>
        public string TitleCssClass
        {
            get { return titleCssClass; }
            set { titleCssClass = value; }
        }

        /// <summary>
        /// 获取或设置商品SKU选择器的标题样式
        /// </summary>
        public string TitleStyle
        {
            get { return titleStyle; }
            set { titleStyle = value; }
        }

        /// <summary>
        /// 获取或设置商品SKU选择器的选择内容表格样式名称
        /// </summary>
        public string ContentTableCssClass
        {
            get { return contentTableCssClass; }
            set { contentTableCssClass = value; }
        }

        /// <summary>
        /// 获取或设置商品SKU选择器的选择内容表格样式
        /// </summary>
        public string ContentTableStyle
        {
            get { return contentTableStyle; }
            set { contentTableStyle = value; }
        }

        /// <summary>
        /// 获取或设置商品SKU选择器的选择内容表格行样式名称
        /// </summary>
        public string ContentRowCssClass
        {
            get { return contentRowCssClass; }
            set { contentRowCssClass = value; }
        }

        /// <summary>
        /// 获取或设置商品SKU选择器的选择内容表格行样式
        /// </summary>
        public string ContentRowStyle
        {
            get { return contentRowStyle; }
            set { contentRowStyle = value; }
        }

        /// <summary>
        /// 获取或设置商品SKU选择器的选择内容表格行中商品SKU名称列样式名称
        /// </summary>
        public string ContentNameCellCssClass
        {
            get { return contentNameCellCssClass; }
            set { contentNameCellCssClass = value; }
        }

        /// <summary>
        /// 获取或设置商品SKU选择器的选择内容表格行中商品SKU名称列样式
        /// </summary>
        public string ContentNameCellStyle
        {
            get { return contentNameCellStyle; }
            set { contentNameCellStyle = value; }
        }

        /// <summary>
        /// 获取或设置商品SKU选择器的选择内容表格行中商品SKU列样式名称
        /// </summary>
        public string ContentSelectCellCssClass
        {
            get { return contentSelectCellCssClass; }
            set { contentSelectCellCssClass = value; }
        }

        /// <summary>
        /// 获取或设置商品SKU选择器的选择内容表格行中商品SKU列样式
        /// </summary>
        public string ContentSelectCellStyle
        {
            get { return contentSelectCellStyle; }
            set { contentSelectCellStyle = value; }
        }

        /// <summary>
        /// 获取或设置商品SKU选择器的标题下拉菜单选择子
        /// </summary>
        public string SelectTitle
        {
            get { return selectTitle; }
            set { selectTitle = value; }
        }

        /// <summary>
        /// 获取或设置商品SKU选择器的标题
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// 获取或设置商品SKU选择错误提示文本
        /// </summary>
        public string WarnText
        {
            get { return warnText; }
            set { warnText = value; }
        }

        #endregion Properties

        #region Methodes

        /// <summary>
        /// 绑定SKUSelector使用的商品SKU，注意，绑定的不是商品
        /// </summary>
        /// <param name="_skus"></param>
        public void BindSkus(SKUItemCollection _skus)
        {
            Skus = _skus;
        }


        /// <summary>
        /// Builds the title div, then a table with one row per key of the first SKU's SkuValues.
        /// Each row pairs a name cell with a select that lists that key's distinct values in
        /// first-seen order, and a final row holds the message span. Skus must be non-empty, which
        /// Render checks before calling this.
        /// </summary>
        private void BuildSelector()
        {
            WebControl ContentTitle = new WebControl(HtmlTextWriterTag.Div);
            ContentTitle.Controls.Add(new LiteralControl(Title));
            if (!string.IsNullOrEmpty(TitleCssClass))
            {
                ContentTitle.Attributes.Add("class", TitleCssClass);
            }
            if (!string.IsNullOrEmpty(TitleStyle))
            {
                ContentTitle.Attributes.Add("style", TitleStyle);
            }
            this.Controls.Add(ContentTitle);

            WebControl ContentTable = new WebControl(HtmlTextWriterTag.Table);
            if (!string.IsNullOrEmpty(ContentTableCssClass))
            {
                ContentTable.Attributes.Add("class", ContentTableCssClass);
            }
            if (!string.IsNullOrEmpty(ContentTableStyle))
            {
                ContentTable.Attributes.Add("style", ContentTableStyle);
            }

            WebControl ContentRow;
            WebControl ContentCell;
            WebControl SelectCtrl;
            // Specification names come only from the first SKU; a key that appears only on later
            // SKUs gets no drop-down.
            string[] titles = Skus[0].SkuValues.AllKeys;

            ArrayList shownValues = new ArrayList();

            int i = 0;
            foreach (string skuKey in titles)
            {
                ContentRow = CreateRow();
                ContentRow.Controls.Add(CreateTitleCell(skuKey));

                SelectCtrl = new WebControl(HtmlTextWriterTag.Select);
                // Ids run productSkuSelector_0, _1 and so on in key order; the select has no name,
                // so its choice is not submitted with the form.
                SelectCtrl.Attributes.Add("id", "productSkuSelector_" + i);
                // The first option has an empty value and SelectTitle as its text, so each
                // drop-down starts on an unselected entry.
                SelectCtrl.Controls.Add(CreateOption("", SelectTitle));

                // Reused for each key and cleared, so duplicates are removed within one drop-down
                // only. Example: SKUs {Color=Red,Size=M}, {Color=Red,Size=L}, {Color=Blue,Size=M}
                // give Color options Red, Blue and Size options M, L after the prompt.
                shownValues.Clear();
                foreach (SKUItem sku in Skus)
                {
                    if (!shownValues.Contains(sku.SkuValues[skuKey]))
                    {
                        shownValues.Add(sku.SkuValues[skuKey]);
                        SelectCtrl.Controls.Add(CreateOption(sku.SkuValues[skuKey], sku.SkuValues[skuKey]));
                    }
                }

                ContentCell = CreateContentCell();
                ContentCell.Controls.Add(SelectCtrl);
                ContentRow.Controls.Add(ContentCell);
                ContentTable.Controls.Add(ContentRow);
                i++;
            }

            // Footer row: an empty first cell lines up with the name column, and the span
            // productSkuSelector_Msg sits under the drop-downs, rendered empty. This row is
            // created directly, so it gets no row class or style.
            ContentRow = new WebControl(HtmlTextWriterTag.Tr);
            WebControl FootMsgCell = new WebControl(HtmlTextWriterTag.Td);
            {
                WebControl FootMsg = new WebControl(HtmlTextWriterTag.Span);
                FootMsg.Attributes.Add("id", "productSkuSelector_Msg");
                FootMsgCell.Controls.Add(FootMsg);
                ContentRow.Controls.Add(new WebControl(HtmlTextWriterTag.Td));
                ContentRow.Controls.Add(FootMsgCell);
                ContentTable.Controls.Add(ContentRow);

                Controls.Add(ContentTable);
            }
        }

        private WebControl CreateRow()
        {
            WebControl R = new WebControl(HtmlTextWriterTag.Tr);
            if (!string.IsNullOrEmpty(ContentRowCssClass))
            {
                R.Attributes.Add("class", ContentRowCssClass);
            }
            if (!string.IsNullOrEmpty(ContentRowStyle))
            {
                R.Attributes.Add("style", ContentRowStyle);
            }

            return R;
        }

        /// <summary>
        /// Appends a colon to the name, so key Color renders as "Color:".
        /// </summary>
        private WebControl CreateTitleCell(string title)
        {
            WebControl C = new WebControl(HtmlTextWriterTag.Td);
            if (!string.IsNullOrEmpty(ContentNameCellCssClass))
            {
                C.Attributes.Add("class", ContentNameCellCssClass);
            }
            if (!string.IsNullOrEmpty(ContentNameCellStyle))
            {
                C.Attributes.Add("style", ContentNameCellStyle);
            }
            C.Controls.Add(new LiteralControl(title + ":"));
            return C;
        }

        private WebControl CreateContentCell()
        {
            WebControl C = new WebControl(HtmlTextWriterTag.Td);
            if (!string.IsNullOrEmpty(ContentSelectCellCssClass))
            {
                C.Attributes.Add("class", ContentSelectCellCssClass);
            }
            if (!string.IsNullOrEmpty(ContentSelectCellStyle))
            {
                C.Attributes.Add("style", ContentSelectCellStyle);
            }
            return C;
        }

        private WebControl CreateOption(string val, string text)
        {
            WebControl Opt = new WebControl(HtmlTextWriterTag.Option);
            Opt.Attributes.Add("value", val);
            Opt.Controls.Add(new LiteralControl(text));
            return Opt;
        }
        #endregion Methodes

        /// <summary>
        /// Writes the id productSkuSelector regardless of the server ID, and only the default
        /// class; the warn and ok classes reach the page through the JSON data. The base method is
        /// not called, so Style and other base attributes are not written.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "productSkuSelector");
            if (!string.IsNullOrEmpty(ContainerDefaultCssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, ContainerDefaultCssClass);
            }
        }

        /// <summary>
        /// Overrides Render itself, not just RenderContents, so a null or empty collection
        /// suppresses the div and all hidden inputs. Building here means the controls exist only
        /// for this render pass.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (Skus != null && Skus.Count > 0)
            {
                BuildSelector();
                // Writes the div with the attributes from AddAttributesToRender and the built
                // children; the hidden inputs that follow are siblings written outside the div.
                base.Render(writer);

                // productSkuSelector_Price starts at 0 and productSkuSelector_Sku starts empty;
                // both have names, so whatever script places in them posts back.
                writer.AddAttribute("id", "productSkuSelector_Price");
                writer.AddAttribute("name", "productSkuSelector_Price");
                writer.AddAttribute("value", "0");
                writer.AddAttribute("type", "hidden");
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();

                writer.AddAttribute("id", "productSkuSelector_Sku");
                writer.AddAttribute("name", "productSkuSelector_Sku");
                writer.AddAttribute("value", "");
                writer.AddAttribute("type", "hidden");
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();

                // Assigns the field itself, so the fallback stays on this instance after
                // rendering.
                if (string.IsNullOrEmpty(ContainerOkCssClass))
                {
                    ContainerOkCssClass = ContainerDefaultCssClass;
                }

                // JSON built by hand; each value goes through HttpUtility.JavaScriptStringEncode,
                // which escapes quotes and backslashes. A request without productId yields an
                // empty CurrentProductId, because the encoder returns an empty string for null.
                // Example:
                // {"ContainerWarnCssClass":"warn","ContainerOkCssClass":"box","WarnTextCssClass":"","MsgCssClass":"","WarnText":"...","CurrentProductId":"42"}.
                System.Text.StringBuilder js = new System.Text.StringBuilder();
                js.Append("{");
                js.AppendFormat("\"ContainerWarnCssClass\":\"{0}\",", HttpUtility.JavaScriptStringEncode(ContainerWarnCssClass));
                js.AppendFormat("\"ContainerOkCssClass\":\"{0}\",", HttpUtility.JavaScriptStringEncode(ContainerOkCssClass));
                js.AppendFormat("\"WarnTextCssClass\":\"{0}\",", HttpUtility.JavaScriptStringEncode(WarnTextCssClass));
                js.AppendFormat("\"MsgCssClass\":\"{0}\",", HttpUtility.JavaScriptStringEncode(MsgCssClass));
                js.AppendFormat("\"WarnText\":\"{0}\",", HttpUtility.JavaScriptStringEncode(WarnText));
                js.AppendFormat("\"CurrentProductId\":\"{0}\"", HttpUtility.JavaScriptStringEncode(Page.Request.QueryString["productId"])); 
                js.Append("}");

                writer.AddAttribute("id", "productSkuSelector_SkuSelectorData");
                writer.AddAttribute("name", "productSkuSelector_SkuSelectorData");
                writer.AddAttribute("value", js.ToString());
                writer.AddAttribute("type", "hidden");
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();
            }
        }

        /// <summary>
        /// Reading Controls runs CreateChildControls first, which clears the collection before
        /// BuildSelector appends to it.
        /// </summary>
        public override ControlCollection Controls
        {
            get
            {
                this.EnsureChildControls();
                return base.Controls;
            }
        }

        /// <summary>
        /// Creates nothing; BuildSelector adds the content during Render.
        /// </summary>
        protected override void CreateChildControls()
        {
            this.Controls.Clear();
        }
    }
}
