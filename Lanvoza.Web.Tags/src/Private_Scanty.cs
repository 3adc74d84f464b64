/*
 * Displays the current data item's SaveMoney amount, cast to decimal and formatted through
 * Sales.ScaleMoney and then Sales.FormatMoney; a null or DBNull amount leaves the existing Text in
 * place.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lanvoza.SalesManagement.Components;
using Lanvoza.Common.BaseStationService.ServiceAuthorization;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
	public class Private_Scanty : Literal
	{		
		#region 呈现
		protected override void OnDataBinding(EventArgs e)
		{
			object saveMoney = DataBinder.Eval(Page.GetDataItem(), "SaveMoney");

			if (saveMoney != null && saveMoney != DBNull.Value)
			{
				Text = Sales.FormatMoney(Sales.ScaleMoney((decimal)saveMoney));
			}

			base.OnDataBinding(e);
		}
		#endregion
	}
}
