using Lanvoza.SystemServices;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// Shows a data item's SKU attributes as name:value pairs, e.g. "Color,Size" with "Red,XL"
    /// gives "Color:Red, Size:XL".
    /// </summary>
    public class Common_BatchBuy_SKUList : Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {
            string str = DataBinder.Eval(Page.GetDataItem(), "AttributeNames").ToString();
            string str2 = DataBinder.Eval(Page.GetDataItem(),"AttributeValues").ToString();
            string creditValue = string.Empty;

            // Text stays empty when either field is empty.
            if (!string.IsNullOrEmpty(str) && !string.IsNullOrEmpty(str2))
            {
                string[] strArray = str.Split(new char[] { ',' });
                string[] strArray2 = str2.Split(new char[] { ',' });
                // Names and values pair by position, so the value list needs at least as many
                // entries as the name list.
                for (int i = 0; i < strArray.Length; i++)
                {
                    if (string.IsNullOrEmpty(creditValue))
                    {
                        creditValue = strArray[i] + ":" + strArray2[i];
                    }
                    else
                    {
                        creditValue = creditValue + ", " + strArray[i] + ":" + strArray2[i];
                    }
                }
            }
            
            this.Text = creditValue;
            base.OnDataBinding(e);
        }
    }
}
