/*
 * Drop-down list of fixed reasons for closing an order, each with a code-like string value and
 * resource text. A "NULL"-valued placeholder is inserted at the top the first time AllowNull is
 * set to true or NullToDisplay is assigned, and a flag keeps it from being inserted twice.
 */
namespace Lanvoza.Backstage.Controls
{
    using System.Web;
    using System.Web.UI.WebControls;

    public class CloseOrderReasonsDropDownList : DropDownList
    {
        private bool allowNull = true;
        /// <summary>
        /// Records whether the placeholder already sits at index 0, so a second setter call
        /// relabels it instead of inserting another.
        /// </summary>
        private bool nullItemCreated;
        private string nullToDisplay = "";

        public CloseOrderReasonsDropDownList()
        {
            base.Items.Clear();
            base.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_CloseOrder_NoContactBuyer"), "NoContactBuyer"));
            base.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_CloseOrder_BuyerNotBuer"), "BuyerNotBuer"));
            base.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_CloseOrder_BuyerGigeMeMoney"), "BuyerGigeMeMoney"));
            base.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_CloseOrder_BuyerToMeMoney"), "BuyerToMeMoney"));
            base.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_CloseOrder_BuyerHavGoods"), "BuyerHavGoods"));
            base.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_CloseOrder_HasTrade"), "HasTrade"));
            base.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_CloseOrder_NoGoods"), "NoGoods"));
        }

        private void CreateNullItem()
        {
            if (this.AllowNull)
            {
                // Insert at index 0 puts the placeholder ahead of the seven reasons. Its value is
                // the literal string "NULL", not an empty string.
                base.Items.Insert(0, new ListItem(this.NullToDisplay, "NULL"));
                this.nullItemCreated = true;
            }
        }

        public bool AllowNull
        {
            get
            {
                return this.allowNull;
            }
            set
            {
                this.allowNull = value;
                // Setting AllowNull to true adds the placeholder only if it is not already
                // present. Setting it to false leaves the list as it is.
                if (this.allowNull && !this.nullItemCreated)
                {
                    this.CreateNullItem();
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
                // Assigning NullToDisplay creates the placeholder when it is allowed and missing,
                // using the new text.
                if (!this.nullItemCreated && this.AllowNull)
                {
                    this.CreateNullItem();
                }
                else if (this.nullItemCreated)
                {
                    // Once the placeholder exists it is item 0, so only its text is updated here.
                    base.Items[0].Text = this.nullToDisplay;
                }
            }
        }
    }
}
