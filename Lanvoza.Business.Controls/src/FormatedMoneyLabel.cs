/*
 * Shows a money amount as formatted text and keeps the amount in view state, so it survives
 * postbacks. At render time a set amount is scaled by CurrencyManager and then formatted; when
 * there is no amount and no text, the HTML-encoded placeholder is shown instead.
 */
using System;
using System.Resources;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lanvoza.SystemServices;
namespace Lanvoza.Business.Controls
{
	/// <summary>
	/// 价格格式化
	/// </summary>
    public class FormatedMoneyLabel : Literal
    {
        private string nullToDisplay = "-";
		#region 属性
        public object Money
        {
            get
            {
                if (ViewState["Money"] == null)
                {
                    return null;
                }
                else
                {
                    return ViewState["Money"];
                }
            }
            set
            {
                // DBNull is stored as null, so the getter and Render see a single empty state.
                if (value == null || value == DBNull.Value)
                {
                    ViewState["Money"] = null;
                }
                else
                {
                    ViewState["Money"] = value;
                }
            }
        }
        public string NullToDisplay
        {
            get
            {
                return this.nullToDisplay;
            }
            set
            {
                this.nullToDisplay = value;
            }
        }
        #endregion

        #region 事件
        protected override void Render(HtmlTextWriter writer)
        {
            if (this.Money != null && this.Money != DBNull.Value)
            {
                // This is an unboxing cast, so Money must hold a decimal; a boxed int, for
                // example, throws InvalidCastException.
                this.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney((decimal)this.Money));
            }
            if (string.IsNullOrEmpty(this.Text))
            {
                // When Money is null, text set elsewhere is kept; the placeholder is used only
                // when Text is empty.
                this.Text = Globals.HtmlEncode(this.NullToDisplay);
            }
            base.Render(writer);
        }
        #endregion
    }
}
