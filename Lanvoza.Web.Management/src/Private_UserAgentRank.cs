/*
 * A literal that shows the name of the agent rank whose id is in the bound item's AgentRank field,
 * or "-" when AgentManager.GetAgentialRank returns null.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Customers.Components;

namespace Lanvoza.Web.Management
{    
    public class Private_UserAgentRank : Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {
            object xtvalule = DataBinder.Eval(Page.GetDataItem(), "AgentRank");
            // The field is turned into text and parsed, so it must hold a value whose text is an
            // integer, or int.Parse throws.
            UserRankInfo uType = AgentManager.GetAgentialRank(int.Parse(xtvalule.ToString()));
            if (uType != null)
            {
                Text = uType.Name;
            }
            else
            {
                Text = "-";
            }
            base.OnDataBinding(e);
        }
    }
}
