/*
 * A literal that shows the name of the member rank whose id is in the bound item's UserRank field,
 * or "-" when MemberManager.GetMemberRank returns null.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Customers.Components;

namespace Lanvoza.Web.Management
{    
    public class Private_UserMemberRank : Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {
            object xtvalule = DataBinder.Eval(Page.GetDataItem(), "UserRank");
            // The field is turned into text and parsed, so it must hold a value whose text is an
            // integer, or int.Parse throws.
            UserRankInfo uType = MemberManager.GetMemberRank(int.Parse(xtvalule.ToString()));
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
