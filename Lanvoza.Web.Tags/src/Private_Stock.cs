/*
 * Writes the current data item's Stock value as the literal's text using ToString; a null or
 * DBNull value leaves Text unchanged.
 */
using System;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.Common.BaseStationService.ServiceAuthorization;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
	/// <summary>
	/// Private_Stock 控件
	/// </summary>
	public class Private_Stock : Literal
	{
		#region 呈现
		protected override void OnDataBinding(EventArgs e)
		{
			object stock = DataBinder.Eval(Page.GetDataItem(), "Stock");

			if (stock != null && stock != DBNull.Value)
			{
				Text = stock.ToString();
			}

			base.OnDataBinding(e);
		}
		#endregion
	}
}
