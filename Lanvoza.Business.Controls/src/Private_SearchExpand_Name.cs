/*
 * Literal for data-bound templates that copies the current data item's Name field into Text,
 * leaving Text unchanged when that field is null or DBNull.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Private_SearchExpand_Name : Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {
            object name = DataBinder.Eval(Page.GetDataItem(), "Name");
            if (name != null && name != DBNull.Value)
            {
                Text = name.ToString();
            }
            base.OnDataBinding(e);
        }
    }
}
