/*
 * Renders a product name as a link built from the current data item's ProductId and ProductName.
 * OnDataBinding builds the whole anchor as HTML in Text, using the full encoded name as the
 * tooltip and a possibly shortened name as the link text. It picks the detail URL by product kind.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Common.BaseStationService.ServiceAuthorization;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
	public class Private_ProName : Literal
	{		
		/// <summary>
		/// Null means the name is not shortened.
		/// </summary>
		private System.Nullable<int> length;
		private string textDot = "...";		
		private bool isGroupBuyProduct;
        private bool isCountDownProduct;

		#region 属性
		public System.Nullable<int> Length
		{
			get
			{
				return length;
			}
			set
			{
				length = value;
			}
		}

		public string TextDot
		{
			get
			{
				return textDot;
			}
			set
			{
				textDot = value;
			}
		}
		#endregion		

		#region 呈现
		protected override void OnDataBinding(EventArgs e)
		{
			// Both fields are read with direct casts, so the data item must supply ProductId as an
			// int and ProductName as a string.
			int productID = (int)DataBinder.Eval(Page.GetDataItem(), "ProductId");
			string productName = (string)DataBinder.Eval(Page.GetDataItem(), "ProductName");

			// The untruncated, encoded name is kept for the title attribute, so the tooltip shows
			// the full name even when the link text is cut.
			string oldName = HttpUtility.HtmlEncode(productName);

			// The cut counts characters of the raw name and encodes only the kept part, so an
			// entity such as "&amp;" is never split; TextDot is appended unencoded. Example:
			// Length 5 on "Blue Widget" gives "Blue " plus "...".
			if (length.HasValue && productName.Length > length.Value)
			{
				productName = HttpUtility.HtmlEncode(productName.Substring(0, length.Value)) + TextDot;
			}
			else
			{
				productName = HttpUtility.HtmlEncode(productName);
			}

			string strUrl;
            // Group-buy wins when both flags are set; with neither flag, the regular product
            // detail URL is used.
            if (IsGroupBuyProduct)
            {
                strUrl = Globals.GetSiteUrls().UrlData.FormatUrl("groupBuyProductDetails", productID);
            }
            else if (IsCountDownProduct)
            {
                strUrl = Globals.GetSiteUrls().UrlData.FormatUrl("countDownProductDetails", productID);
            }
            else
            {
                strUrl = Globals.GetSiteUrls().UrlData.FormatUrl("productDetails", productID);
            }
            this.Text = string.Format("<a href=\"{0}\" target=\"_blank\" title=\"{1}\">{2}</a>", strUrl, oldName, productName);

			base.OnDataBinding(e);
		}

        //拼团商品
        public bool IsGroupBuyProduct
        {
            get
            {
                return isGroupBuyProduct;
            }
            set
            {
                isGroupBuyProduct = value;
            }
        }

        //限时购
        public bool IsCountDownProduct
        {
            get
            {
                return isCountDownProduct;
            }
            set
            {
                isCountDownProduct = value;
            }
        }
		#endregion
	}
}
