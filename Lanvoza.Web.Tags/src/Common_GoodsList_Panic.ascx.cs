/*
 * Builds a templated list control from a skin file, finds its DataList and a hidden field, writes
 * the server's time of day into the hidden field, and copies layout settings onto the list.
 * Callers assign DataSource, which builds the child controls first, then call DataBind, which
 * binds the list only when a source has been given. The control's ID is fixed to TagID, because
 * assignments to it are ignored.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
	/// <summary>
	/// 列表标签：Common_GoodsList_Panic
	/// </summary>
	public class Common_GoodsList_Panic : AscxTemplatedWebControl
	{
		public const string TagID = "list_Common_GoodsList_Panic";

		private HiddenField serverTimes;
		private DataList rptListItems;
		private RepeatDirection repeatDirection;
		private int repeatRows = 3;
		private int? maxNum;


		public Common_GoodsList_Panic()
		{
			base.ID = TagID;
		}

		public override string ID
		{
			get { return base.ID; }
			set { }
		}

		public RepeatDirection RepeatDirection
		{
			get { return repeatDirection; }
			set { repeatDirection = value; }
		}

		public int RepeatColumns
		{
			// Backed by repeatRows, so the default is three columns.
			get { return repeatRows; }
			set { repeatRows = value; }
		}

		public int? MaxNum
		{
			get { return maxNum; }
			set { maxNum = value; }
		}

		protected override void OnInit(EventArgs e)
		{
			// A skin name set by the caller before init is kept.
			if (SkinName == null)
			{
				// This skin sits directly under /ascx/tags, not in the Common_GoodsList folder.
				SkinName = "/ascx/tags/Skin-Common_GoodsList_Panic.ascx";
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			rptListItems = (DataList)FindControl("rptListItems");
			serverTimes = (HiddenField)FindControl("serverTimes");
			// Gives milliseconds since local midnight, whole seconds only. For example, 14:05:09
			// gives 14*3600000 + 5*60000 + 9000 = 50709000. The largest value, 86399000, fits in
			// an int.
			var now = new TimeSpan(System.DateTime.Now.Ticks);
			var millisecondsSinceMidnight = now.Hours * 3600 * 1000 + now.Minutes * 60 * 1000 + now.Seconds * 1000;
			serverTimes.Value = millisecondsSinceMidnight.ToString();
			// RepeatDirection defaults to the enum's first value, Horizontal.
			rptListItems.RepeatDirection = RepeatDirection;
			rptListItems.RepeatColumns = RepeatColumns;
		}
		[Browsable(false)]
		public object DataSource
		{
			get { return rptListItems.DataSource; }
			set
			{
				// This makes sure rptListItems has been found before the assignment, since the
				// field is null until child controls are attached.
				EnsureChildControls();
				rptListItems.DataSource = value;
			}
		}

		public override void DataBind()
		{
			this.EnsureChildControls();

			// While no data source has been assigned, binding is skipped.
			if (rptListItems.DataSource != null)
			{
				rptListItems.DataBind();
			}
		}
	}
}
