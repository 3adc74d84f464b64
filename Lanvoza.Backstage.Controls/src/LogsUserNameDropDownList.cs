/*
 * On DataBind, rebuilds the list from the operator names returned by EventLogs, using each name as
 * both the text and the value. When AllowNull is true, an item with an empty value is added first.
 */
using System.Web.UI.WebControls;
using System.Collections.Generic;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
	public class LogsUserNameDropDownList : DropDownList
	{
		private bool allowNull = true;
		private string nullToDisplay = "";

		public bool AllowNull
		{
			get { return allowNull; }
			set { allowNull = value; }
		}

		public string NullToDisplay
		{
			get { return nullToDisplay; }
			set { nullToDisplay = value; }
		}

		public override void DataBind()
		{
			this.Items.Clear();
			// The new empty list is replaced at once by the result on the next line.
			IList<string> dt = new List<string>();
			dt=EventLogs.GetOperationUseNames();
			if (AllowNull)
			{
				// The empty value keeps this choice apart from every real name.
				this.Items.Add(new ListItem(NullToDisplay, string.Empty));
			}
			foreach (string r in dt)
			{
				this.Items.Add(new ListItem(r, r));
			}
		}
	}
}
