/*
 * A radio list offering two calculation modes, fixed rate and percentage, whose item values are
 * the CalculateModeTypes numbers as invariant strings; SelectedValue hides the base string
 * property and converts to and from int.
 */
using System;
using System.Web.UI.WebControls;
using System.Web;
using System.Globalization;
using Lanvoza.SalesManagement.Components;

namespace Lanvoza.Web.Management
{
	/// <summary>
	/// 计算方式单选框
	/// </summary>
	public class CalculateModeRadioButtonList : RadioButtonList
	{
        /// <summary>
        /// 初始化类<see cref="CalculateModeRadioButtonList"/>的新实例。
        /// </summary>
		public CalculateModeRadioButtonList()
		{

			this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources","Utilty_CalculateMode_Fixedrate"), ((int)CalculateModeTypes.Fixedrate).ToString(CultureInfo.InvariantCulture)));
			this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources","Utilty_CalculateMode_Percentage"), ((int)CalculateModeTypes.Percentage).ToString(CultureInfo.InvariantCulture)));
		}

		public new int SelectedValue
		{
			// With nothing selected the getter reads as Fixedrate rather than failing.
			get { return string.IsNullOrEmpty(base.SelectedValue) ? (int)CalculateModeTypes.Fixedrate : int.Parse(base.SelectedValue, CultureInfo.InvariantCulture); }
			// A value with no matching item makes FindByValue return null, so IndexOf gives -1 and
			// the selection is cleared.
			set { base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(value.ToString(CultureInfo.InvariantCulture))); }
		}
	}
}
