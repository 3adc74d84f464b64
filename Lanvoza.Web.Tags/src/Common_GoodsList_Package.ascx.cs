/*
 * Wraps the skin's Repeater named rptListItems, which shows package products supplied from outside
 * through DataSource. The constructor fixes the ID to TagID, and the ID setter discards changes.
 * DataBind creates child controls first and binds only when a data source has been assigned.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
	public class Common_GoodsList_Package : AscxTemplatedWebControl
	{
		public const string TagID = "list_Common_GoodsList_Package";
		private RepeatDirection repeatDirection;
		private int repeatRows = 3;
		private Repeater rptListItems;
		private int? maxNum;


		public Common_GoodsList_Package()
		{
			base.ID = TagID;
		}

		public override string ID
		{
			get { return base.ID; }
			// Assignments are dropped, so the control keeps the TagID given in the constructor.
			set { }
		}

		public RepeatDirection RepeatDirection
		{
			get { return repeatDirection; }
			set { repeatDirection = value; }
		}

		public int RepeatColumns
		{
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
			if (SkinName == null)
			{
				SkinName = "/ascx/tags/Common_GoodsList/Skin-Common_GoodsList_Package.ascx";
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			rptListItems = (Repeater)FindControl("rptListItems");
		}
		[Browsable(false)]
		public object DataSource
		{
			get { return rptListItems.DataSource; }
			set
			{
				EnsureChildControls();
				rptListItems.DataSource = value;
			}
		}

		public override void DataBind()
		{
			this.EnsureChildControls();

			// With no DataSource assigned, the Repeater is left unbound and renders no items.
			if (rptListItems.DataSource != null)
			{
				rptListItems.DataBind();
			}
		}
	}
}
