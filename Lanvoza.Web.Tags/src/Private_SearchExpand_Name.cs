/*
 * While data binding, copies the Name field of the current data item into Text; a null or DBNull
 * Name leaves Text unchanged.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;


namespace Lanvoza.Web.Tags
{
    public class Private_SearchExpand_Name : Literal
    {
        
        protected override void OnDataBinding(EventArgs e)
        {
            object name = DataBinder.Eval(this.Page.GetDataItem(), "Name");
            if ((name != null) && (name != DBNull.Value))
            {
                this.Text = name.ToString();
            }
            base.OnDataBinding(e);
        }
    }
}
