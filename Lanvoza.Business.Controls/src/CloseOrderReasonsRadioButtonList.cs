/*
 * Offers a fixed set of seven order-closing reasons as radio buttons. Each shows localized text
 * from the global Resources file and carries a value from "1" to "7".
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
	public class CloseOrderReasonsRadioButtonList : RadioButtonList
    {
        #region Constructors
        public CloseOrderReasonsRadioButtonList()
        {
            // The items are filled in the constructor, so every instance has all seven before
            // markup or view state is applied. SelectedValue then returns "1" through "7", in the
            // same order as these lines.
            this.Items.Add(new ListItem((string)System.Web.HttpContext.GetGlobalResourceObject("Resources", "Utilty_CloseOrderReasonsRadioButtonList_Text1"), "1"));
            this.Items.Add(new ListItem((string)System.Web.HttpContext.GetGlobalResourceObject("Resources", "Utilty_CloseOrderReasonsRadioButtonList_Text2"), "2"));
            this.Items.Add(new ListItem((string)System.Web.HttpContext.GetGlobalResourceObject("Resources", "Utilty_CloseOrderReasonsRadioButtonList_Text3"), "3"));
            this.Items.Add(new ListItem((string)System.Web.HttpContext.GetGlobalResourceObject("Resources", "Utilty_CloseOrderReasonsRadioButtonList_Text4"), "4"));
            this.Items.Add(new ListItem((string)System.Web.HttpContext.GetGlobalResourceObject("Resources", "Utilty_CloseOrderReasonsRadioButtonList_Text5"), "5"));
            this.Items.Add(new ListItem((string)System.Web.HttpContext.GetGlobalResourceObject("Resources", "Utilty_CloseOrderReasonsRadioButtonList_Text6"), "6"));
            this.Items.Add(new ListItem((string)System.Web.HttpContext.GetGlobalResourceObject("Resources", "Utilty_CloseOrderReasonsRadioButtonList_Text7"), "7"));
        }
        #endregion
    }
}
