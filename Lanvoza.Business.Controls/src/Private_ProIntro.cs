/*
 * Shows the data item's ShortDescription as text during binding. A null or DBNull value leaves
 * whatever Text was set before.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using Lanvoza.SystemServices;


namespace Lanvoza.Business.Controls
{
    public class Private_ProIntro : Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {
            object temp = DataBinder.Eval(this.Page.GetDataItem(), "ShortDescription");

            if (temp != null && temp != DBNull.Value)
            {
                Text = temp.ToString();                
            }

            base.OnDataBinding(e);
        }

    }
}
