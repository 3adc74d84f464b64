/*
 * Sets no data source itself: when the child controls are attached, it finds the skin's repeater
 * and hidden field. It writes the server's time of day, in milliseconds, into the hidden field and
 * copies the repeat layout onto the repeater. The constructor fixes the ID to TagID.
 */
using System;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
	/// <summary>
	/// Group-purchase goods list. The skin holds the repeater rptListItems and a HiddenField serverTimes
	/// that the count-down script reads.
	/// </summary>
	public class Common_GoodsList_Group : AscxTemplatedWebControl
	{
		public const string TagID = "list_Common_GoodsList_Group";

		private HiddenField serverTimes;
		private CustomRepeater rptListItems;
		private RepeatDirection repeatDirection;
		private int repeatColumns = 3;

		public Common_GoodsList_Group()
		{
			base.ID = TagID;
		}

		public override string ID
		{
			get { return base.ID; }
			// Assignments are discarded, so an id given in markup cannot replace the TagID set by
			// the constructor.
			set { }
		}

		public RepeatDirection RepeatDirection
		{
			get { return repeatDirection; }
			set { repeatDirection = value; }
		}

		public int RepeatColumns
		{
			get { return repeatColumns; }
			set { repeatColumns = value; }
		}

		protected override void OnInit(EventArgs e)
		{
			if (SkinName == null)
			{
				SkinName = "/ascx/tags/Common_GoodsList/Skin-Common_GoodsList_Group.ascx";
			}

			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			// The skin must hold both controls, or the assignments below throw.
			rptListItems = (CustomRepeater)FindControl("rptListItems");
			serverTimes = (HiddenField)FindControl("serverTimes");

			// Milliseconds since the server's local midnight, to whole seconds.
			TimeSpan span = new TimeSpan(DateTime.Now.Ticks);
			serverTimes.Value = (span.Hours * 3600 * 1000 + span.Minutes * 60 * 1000 + span.Seconds * 1000).ToString();

			rptListItems.RepeatDirection = RepeatDirection;
			rptListItems.RepeatColumns = RepeatColumns;
		}
	}
}
