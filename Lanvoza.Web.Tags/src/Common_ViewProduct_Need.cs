/*
 * Literal whose text is chosen at render from a remaining quantity and a closing time, using three
 * resource strings. A quantity of zero or less wins over the time check; otherwise a passed
 * closing time gives the ended text, and a future one gives a text formatted with the quantity.
 */
namespace Lanvoza.Web.Tags
{

    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_ViewProduct_Need : Literal
    {
        public Common_ViewProduct_Need()
        {
            base.ID = "lit_Common_ViewProduct_Need";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (this.LeftQuantity <= 0)
            {
                this.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "Utilty_GroupPurchaseStatusLabel_Text1");
            }
            else if (DateTime.Compare(this.ClosingTime, DateTime.Now) <= 0)
            {
                this.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "Utilty_GroupPurchaseStatusLabel_Text3");
            }
            else
            {
                // Example: LeftQuantity 3 with ClosingTime tomorrow formats the resource text with
                // 3 as its first argument.
                this.Text = string.Format((string) HttpContext.GetGlobalResourceObject("Resources", "Utilty_GroupPurchaseStatusLabel_Text2"), this.LeftQuantity);
            }
            base.Render(writer);
        }

        public DateTime ClosingTime
        {
            get
            {
                if (this.ViewState["ClosingTime"] != null)
                {
                    return (DateTime) this.ViewState["ClosingTime"];
                }
                // An unset closing time reads as the current time, which the render comparison
                // treats as already passed.
                return DateTime.Now;
            }
            set
            {
                this.ViewState["ClosingTime"] = value;
            }
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        public int LeftQuantity
        {
            get
            {
                // Must be set before render, because the cast of a missing entry throws.
                return (int) this.ViewState["LeftQuantity"];
            }
            set
            {
                this.ViewState["LeftQuantity"] = value;
            }
        }

        public const string TagID = "lit_Common_ViewProduct_Need";
    }
}
