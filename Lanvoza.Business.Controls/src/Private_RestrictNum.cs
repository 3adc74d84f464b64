/*
 * Shows the current data item's QuantityLimit field as plain text during binding. Text is left as
 * it was when the value is null or DBNull.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using Lanvoza.SystemServices;


namespace Lanvoza.Business.Controls
{
    public class Private_RestrictNum : Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {
            object temp = DataBinder.Eval(this.Page.GetDataItem(), "QuantityLimit");

            if (temp != null && temp != DBNull.Value)
            {
                Text = temp.ToString();
            }

            base.OnDataBinding(e);
        }

    }
}
