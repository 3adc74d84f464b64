/*
 * Literal that shows the bound item's ClosingTime using the site's DateFormat and TimeFormat
 * joined by a space, for example "yyyy-MM-dd" and "HH:mm" give "yyyy-MM-dd HH:mm". A null value or
 * DateTime.MinValue leaves Text unchanged.
 */
using System;
using System.Globalization;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
	/// <summary>
	/// 私有模板标签，用于ProductList，表示商品下架时间
	/// </summary>
	public class Private_OverTime : Literal
	{
		protected override void OnDataBinding(System.EventArgs e)
		{
			object closingTime = System.Web.UI.DataBinder.Eval(Page.GetDataItem(), "ClosingTime");
			if (closingTime != null && Convert.ToDateTime((DateTime)closingTime, CultureInfo.InvariantCulture) != DateTime.MinValue)
			{
				Text = ((DateTime)closingTime).ToString(HiContext.Current.SiteSettings.DateFormat + " " + HiContext.Current.SiteSettings.TimeFormat);
			}

			base.OnDataBinding(e);
		}

	}
}
