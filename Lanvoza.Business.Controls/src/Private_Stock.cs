/*
 * A Literal that shows the Stock field of the current data item as text. A null or DBNull value
 * leaves Text as it was.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.API;
using Lanvoza.Common; 

namespace Lanvoza.Business.Controls
{
    public class Private_Stock : Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {
            // Page.GetDataItem requires this control to be bound inside a data-bound template.
            Object s = DataBinder.Eval(this.Page.GetDataItem(), "Stock");
            if (s != null && s != System.DBNull.Value)
                this.Text = s.ToString();

            base.OnDataBinding(e);
        }
    }
}
