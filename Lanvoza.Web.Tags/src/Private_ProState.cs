/*
 * Shows a sale-status label for a timed product. OnDataBinding copies ClosingTime, StartTime and
 * Quantity from the current data item into view state. Render compares them with the local clock
 * to choose one of several resource strings as Text. Render therefore depends on binding, or on
 * the properties, having set both times first.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Security.Principal;
using System.Security;
using Lanvoza.Commodities.Components;

namespace Lanvoza.Web.Tags
{    
	public class Private_ProState : Literal
	{
		public System.Nullable<int> Quantity
		{
			get
			{
				if (this.ViewState["Quantity"] == null)
				{
					return null;
				}
				else
				{
					return (int)this.ViewState["Quantity"];
				}
			}
			set
			{
				this.ViewState["Quantity"] = value;
			}
		}

		public System.DateTime ClosingTime
		{
			get
			{
				// Unboxing a missing entry throws, so this getter, like StartTime's, must not be
				// read before a value is stored.
				return (System.DateTime)this.ViewState["ClosingTime"];
			}
			set
			{
				this.ViewState["ClosingTime"] = value;
			}
		}

		public System.DateTime StartTime
		{
			get
			{
				return (System.DateTime)this.ViewState["StartTime"];
			}
			set
			{
				this.ViewState["StartTime"] = value;
			}
		}

		#region Render
		protected override void OnDataBinding(EventArgs e)
		{         
			DataBinder.Eval(Page.GetDataItem(), "ShortDescription");
			ClosingTime = (System.DateTime)DataBinder.Eval(Page.GetDataItem(), "ClosingTime");
			StartTime = (System.DateTime)DataBinder.Eval(Page.GetDataItem(), "StartTime");
			// The cast to a nullable int lets a null Quantity pass through as null, which never
			// equals 1 in Render.
			Quantity = (System.Nullable<int>)DataBinder.Eval(Page.GetDataItem(), "Quantity");
			
			
			base.OnDataBinding(e);
		}

		/// <summary>
		/// 呈现PROTAG.
		/// </summary>
		/// <param name="writer">HTML文本编写器.</param>
		protected override void Render(HtmlTextWriter writer)
		{					
			DateTime end = ClosingTime;
			DateTime now = System.DateTime.Now;

			TimeSpan tsEnd = new TimeSpan(end.Ticks);	// 截止时间
			TimeSpan tsCurrentTime = new TimeSpan(now.Ticks);	// 当前时间

			TimeSpan tsStarTime = new TimeSpan(StartTime.Ticks);// 开始时间

			TimeSpan tsDiff = tsEnd.Subtract(tsCurrentTime); // 截止时间与当前时间差
			TimeSpan tsDiff1 = tsCurrentTime.Subtract(tsStarTime);// 当前时间与开始时间差
			
			// 仍在售
			if (tsDiff.Ticks > 0)
			{
                // Text5 is the default while on sale, and each check below overwrites it, so the
                // last match wins: limited quantity beats just started, which beats closing soon.
                // Example: started 2 hours ago, closing in 3 hours and Quantity 5 gives Text2;
                // with Quantity 1 it gives Text3.
                this.Text = (string)System.Web.HttpContext.GetGlobalResourceObject("Resources", "Utilty_RemailTimeStatusLabel_Text5");//在售

				//在售商品截止倒计时
				if (tsDiff.TotalHours <= 4)
				{
					this.Text = (string)System.Web.HttpContext.GetGlobalResourceObject("Resources", "Utilty_RemailTimeStatusLabel_Text1");//即将售罄
				}

				// Applies only when the start time has already passed, by 4 hours or less.
				if (tsDiff1.Ticks >= 0 && tsDiff1.TotalHours <= 4)
				{
					this.Text = (string)System.Web.HttpContext.GetGlobalResourceObject("Resources", "Utilty_RemailTimeStatusLabel_Text2");//热卖
				}

				if (Quantity == 1)
				{
                    Text = (string)System.Web.HttpContext.GetGlobalResourceObject("Resources", "Utilty_RemailTimeStatusLabel_Text3");//限量
				}
			}
			else
			{            
				// Reached when the closing time is now or already past.
				this.Text = (string)System.Web.HttpContext.GetGlobalResourceObject("Resources", "Utilty_RemailTimeStatusLabel_Text4");//下架
			}

			base.Render(writer);
		}
		#endregion
	}
}
