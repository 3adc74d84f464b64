/*
 * Radio list of gift types, General and VirtualGoods, whose texts come from the "Resources" global
 * resources. The first item starts selected. SelectedValue converts between the enum and each
 * item's integer value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using Lanvoza.Promotions.Components;

namespace Lanvoza.Web.Management
{
	/// <summary>
	/// 礼品类型单选框
	/// </summary>
	
	public class GiftTypeRadioButtonList : RadioButtonList
	{
		/// <summary>
		/// 构造函数 实例化礼品类型单选框
		/// </summary>
		public GiftTypeRadioButtonList()
		{
			base.Items.Clear();
			this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_GiftTypeRadioButtonList_GiftType_General"), ((int)GiftTypes.General).ToString(CultureInfo.InvariantCulture)));
			this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_GiftTypeRadioButtonList_GiftType_Digit"), ((int)GiftTypes.VirtualGoods).ToString(CultureInfo.InvariantCulture)));
			this.Items[0].Selected = true;
		}


		/// <summary>
		/// 返回选中的值
		/// </summary>
		public new GiftTypes SelectedValue
		{
			get
			{

				// Parses the selected item's integer value, so it needs a selection. The
				// constructor provides one by selecting General.
				return (GiftTypes)int.Parse(base.SelectedValue, CultureInfo.InvariantCulture);
			}
			set
			{
				// A type with no matching item gives index -1, which clears the selection.
				base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture)));
			}
		}


	}
}
