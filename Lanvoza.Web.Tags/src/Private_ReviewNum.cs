/*
 * Writes the current data item's TotalReview as the literal's text; when the value is null or
 * DBNull, Text keeps whatever it held before binding.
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
	public class Private_ReviewNum : Literal
	{
		#region 呈现
		protected override void OnDataBinding(EventArgs e)
		{
			object reviewNum = DataBinder.Eval(Page.GetDataItem(), "TotalReview");

			if (reviewNum != null && reviewNum != DBNull.Value)
			{
				Text = reviewNum.ToString();
			}


			base.OnDataBinding(e);
		}
		#endregion
	}
}
