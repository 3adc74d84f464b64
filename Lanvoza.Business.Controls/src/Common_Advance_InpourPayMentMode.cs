/*
 * A RadioButtonList filled on DataBind from UserControlPanel.GetPayments. Any mode whose gateway
 * is "AdvanceAccount" is left out, and the first item is selected afterwards. Its ID is fixed.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Common;
    using System;
    using System.Globalization;
    using System.Web.UI.WebControls;

    public class Common_Advance_InpourPayMentMode : RadioButtonList
    {
        public const string TagID = "radio_Common_Advance_InpourPayMentMode";

        public Common_Advance_InpourPayMentMode()
        {
            base.ID = "radio_Common_Advance_InpourPayMentMode";
        }

        public override void DataBind()
        {
            foreach (PaymentModeInfo info in UserControlPanel.GetPayments())
            {
                // This is an exact, case-sensitive comparison on the gateway string.
                if (!info.Gateway.Equals("AdvanceAccount"))
                {
                    // A mode with a logo gets its ModeId as the item value, formatted with the
                    // invariant culture. A mode without a logo gets a ListItem whose value is its
                    // name.
                    if (!string.IsNullOrEmpty(info.Logo))
                    {
                        base.Items.Add(new ListItem(info.Name, info.ModeId.ToString(CultureInfo.InvariantCulture)));
                    }
                    else
                    {
                        base.Items.Add(new ListItem(info.Name));
                    }
                }
            }
            // The first listed mode is preselected.
            this.SelectedIndex = 0;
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
    }
}
