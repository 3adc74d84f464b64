/*
 * Shows the current data item's QuantityLimit as text; a null or DBNull value leaves Text as it
 * was, for example as set in markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Common.BaseStationService.ServiceAuthorization;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
	public class Private_RestrictNum : Literal
	{
		#region 呈现
		protected override void OnDataBinding(EventArgs e)
		{
			object quantity = DataBinder.Eval(Page.GetDataItem(), "QuantityLimit");

			if (quantity != null && quantity != DBNull.Value)
			{
				Text = quantity.ToString();
			}

			base.OnDataBinding(e);
		}
		#endregion
	}
}
