/*
 * Renders a span that runs client-side AddToCart(productId) when clicked, taking the product id
 * and stock from the current data item during data binding. The span is written only when the
 * bound stock is above zero.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;

namespace Lanvoza.Web.Tags
{
    /// <summary> 列表购物按钮(含数据库信息) </summary> 
    [ToolboxData("<{0}:ListBuyButton runat=\"server\"></{0}:ListBuyButton>"),
    ParseChildren(false)]
    public class ListBuyButton : WebControl
    {
        /// <summary>
        /// Both values are plain fields, not ViewState, so after a postback with no rebinding stock
        /// is back to 0 and the button is not rendered.
        /// </summary>
        private int productId;

        private int stock = 0;

        /// <summary> 列表购物按钮 </summary> 
        public ListBuyButton()
            : base(HtmlTextWriterTag.Span)
        { }
        

        /// <summary> 获取商品信息 </summary> 
        protected override void OnDataBinding(EventArgs e)
        {
            base.OnDataBinding(e);
            // Page.GetDataItem returns the item of the enclosing data-bound template, so this
            // control only works inside a bound row that has ProductId and Stock fields.
            productId = (int)DataBinder.Eval(Page.GetDataItem(), "ProductId");
            object boundStock = DataBinder.Eval(Page.GetDataItem(), "Stock");
            // A null or DBNull stock leaves the previous value, 0 at first, which hides the
            // button.
            if (boundStock != null && boundStock != DBNull.Value) stock = (int)boundStock;
        }
        
        /// <summary> 添加文本框属性到输出流 </summary> 
        /// <param name="writer">输出流书写器</param> 
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            if (!string.IsNullOrEmpty(CssClass)) writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClass);
            // Invariant culture keeps the id as plain digits in the script, for example
            // AddToCart(42);.
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, string.Format("AddToCart({0});",productId.ToString(CultureInfo.InvariantCulture)));
            writer.AddAttribute(HtmlTextWriterAttribute.Style,"cursor:pointer;");
        }


        /// <summary> 输出 </summary> 
        /// <param name="writer">输出流书写器</param> 
        protected override void Render(HtmlTextWriter writer)
        {
            if (stock > 0) base.Render(writer);
        }
    }
}
