/*
 * Literal used inside a data-bound template that builds readable SKU text from the current item's
 * comma-separated AttributeNames and AttributeValues fields, then runs the base data-binding.
 */
using Lanvoza.SystemServices;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_BatchBuy_SKUList : Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {
            string attributeNames = DataBinder.Eval(Page.GetDataItem(), "AttributeNames").ToString();
            string attributeValues = DataBinder.Eval(Page.GetDataItem(),"AttributeValues").ToString();
            string skuText = string.Empty;

            // If either field is empty, the text stays empty. Otherwise names and values are
            // paired by position, so "Color,Size" with "Red,XL" gives "Color:Red, Size:XL".
            if (!string.IsNullOrEmpty(attributeNames) && !string.IsNullOrEmpty(attributeValues))
            {
                string[] names = attributeNames.Split(new char[] { ',' });
                string[] values = attributeValues.Split(new char[] { ',' });
                for (int i = 0; i < names.Length; i++)
                {
                    if (string.IsNullOrEmpty(skuText))
                    {
                        skuText = names[i] + ":" + values[i];
                    }
                    else
                    {
                        skuText = skuText + ", " + names[i] + ":" + values[i];
                    }
                }
            }
            
            this.Text = skuText;
            base.OnDataBinding(e);
        }
    }
}
