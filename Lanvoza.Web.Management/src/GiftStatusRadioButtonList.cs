/*
 * Horizontal radio list with the string values "True" and "False", exposed as a bool through
 * SelectedValue. The texts come from the "GiftSearch" global resources.
 */
using System;
using System.Web.UI.WebControls;
using Lanvoza.Promotions.Components;
using System.Web;


namespace Lanvoza.Web.Management
{
	/// <summary>
	/// 礼品状态单选框
	/// </summary>
	public class GiftStatusRadioButtonList : RadioButtonList
	{
		public GiftStatusRadioButtonList()
		{
			this.Items.Clear();
			this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("GiftSearch","IDS_radlIsGetForManage_All"),"True"));
			this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("GiftSearch","IDS_radlIsGetForManage_Enable"),"False"));
			this.RepeatDirection=RepeatDirection.Horizontal;
			// Selects the "True" item, which is the first one.
			this.SelectedValue = true;
		}


		public new bool  SelectedValue
		{
			// bool.Parse throws when nothing is selected, because the base value is then empty.
			get { return  bool.Parse(base.SelectedValue);}
			set { base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(value?"True":"False")); }
		}

	}
}
