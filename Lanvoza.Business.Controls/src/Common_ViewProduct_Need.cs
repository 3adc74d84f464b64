/*
 * Shows a group-purchase status message, picked at render time from global resources: sold out,
 * closed, or how many remain. The quantity and closing time are kept in ViewState so they last
 * across postbacks. LeftQuantity must be set before Render runs, because its getter unboxes the
 * stored value directly.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class Common_ViewProduct_Need : Literal
    {
        public const string TagID = "lit_Common_ViewProduct_Need";
        public override string ID
        {
            get
            {
                return base.ID;
            }
            // Assignments are ignored, so the ID stays as the TagID set in the constructor even
            // when markup supplies another ID.
            set
            {
            }

        }

        public Common_ViewProduct_Need()
        {
            base.ID = TagID;
        }

        public int LeftQuantity
        {
            get { return (int)ViewState["LeftQuantity"]; }
            set { ViewState["LeftQuantity"] = value; }
        }

        public DateTime ClosingTime
        {
            // When nothing is stored, this returns the current time, which Render then compares as
            // not in the future, so the status shows as closed.
            get { return(ViewState["ClosingTime"] != null) ? (DateTime)ViewState["ClosingTime"] : DateTime.Now; }
            set { ViewState["ClosingTime"] = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The sold-out check runs first, so a zero quantity wins over a future closing time.
            // For example, LeftQuantity 3 with a closing time tomorrow falls through to the last
            // branch and formats 3 into Text2.
            if(LeftQuantity <= 0)
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_GroupPurchaseStatusLabel_Text1");
            }
            else if(DateTime.Compare(ClosingTime, DateTime.Now) <= 0)
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_GroupPurchaseStatusLabel_Text3");
            }
            else
            {
                this.Text = string.Format( (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_GroupPurchaseStatusLabel_Text2"), LeftQuantity);
            }
            base.Render(writer);
        }
    }
}
