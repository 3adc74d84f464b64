/*
 * Two order-submission labels: a span that shows a payment name kept in view state under the id
 * SubmitOrder_PaymentName, and a PriceLabel subclass that passes its own pair of ids to the base
 * constructor.
 */
using System;
using System.Web;
using System.Web.UI;
using Lanvoza.Web.Controls;
using System.Web.UI.WebControls;
using Lanvoza.SalesManagement.Components;

namespace Lanvoza.Web.Tags
{
    public class PaymentNameLabel : WebControl
    {
        public PaymentNameLabel()
            : base(HtmlTextWriterTag.Span)
        {
        }

        #region Properties
        /// <summary>
        /// 获取或设置显示在标签中的文本
        /// </summary>
        public string Text
        {
            // Kept in ViewState under PaymentNameText, so the text survives postbacks; null until
            // set.
            get
            {
                if (ViewState["PaymentNameText"] == null)
                {
                    return null;
                }
                return (string)ViewState["PaymentNameText"];
            }
            set
            {
                ViewState["PaymentNameText"] = value;
            }
        }
        #endregion

        #region 管理Controls

        ///<summary>
        ///提供对控件包含的子内容的访问。
        ///</summary>
        ///
        /// <returns>
        ///ControlCollection 表示 <see cref="T:System.Web.UI.WebControls.WebControl"/> 的子控件集合。 默认值为空集合。
        ///</returns>
        public override ControlCollection Controls
        {
            get
            {
                this.EnsureChildControls();
                return base.Controls;
            }
        }

        /// <summary>
        /// The literal takes Text when child controls are first created, so it shows the value
        /// current at that moment.
        /// </summary>
        protected override void CreateChildControls()
        {
            Controls.Clear();
            Controls.Add(new LiteralControl(Text));
        }
        #endregion

        #region Rendering

        /// <summary>
        /// The base method is not called: only the optional class and an id that does not follow
        /// the server ID are written.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(this.CssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "SubmitOrder_PaymentName");
        }
        #endregion
    }
    
    public class PaymentPriceLabel : PriceLabel
    {
        public PaymentPriceLabel() : base("SubmitOrder_PaymentPriceLabel", "SubmitOrder_PaymentPriceLabel_v") { }
    }
}
