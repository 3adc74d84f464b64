/*
 * Wraps a DataList taken from a skin and relays its item commands through this control's own
 * ItemCommand event. Data source, items and keys pass straight through to that list. Child
 * controls must be attached before these members are used, which DataSource and DataBind ensure by
 * calling EnsureChildControls first.
 */
using System;
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web;
namespace Lanvoza.Web.Tags
{
	public class Common_Consignee_ConsigneeList : AscxTemplatedWebControl
	{

		public const string TagID = "list_Common_Consignee_ConsigneeList";

		public Common_Consignee_ConsigneeList()
		{
			base.ID = TagID;
		}

		/// <summary>
		/// The setter discards any value, so markup or code cannot rename the control and it keeps
		/// TagID.
		/// </summary>
		public override string ID
		{
			get
			{
				return base.ID;
			}
			set
			{
			}
		}

		public delegate void CommandEventHandler(object sender, DataListCommandEventArgs e);

		public event Common_Consignee_ConsigneeList.CommandEventHandler ItemCommand;

		DataList dtlstRegionsSelect;

		protected override void OnInit(EventArgs e)
		{
			if (this.SkinName == null)
				this.SkinName = "/ascx/tags/Common_Consignee/Skin-Common_Consignee_ConsigneeList.ascx";

			base.OnInit(e);
		}

		/// <summary>
		/// The skin must contain a DataList with the ID dtlstRegionsSelect; otherwise the cast
		/// yields null and the subscription on the next line throws.
		/// </summary>
		protected override void AttachChildControls()
		{
			this.dtlstRegionsSelect = (DataList)this.FindControl("dtlstRegionsSelect");
			this.dtlstRegionsSelect.ItemCommand += new DataListCommandEventHandler(dtlstRegionsSelect_ItemCommand);
		}

		void dtlstRegionsSelect_ItemCommand(object source, DataListCommandEventArgs e)
		{
			if (ItemCommand != null)
				ItemCommand(source, e);
		}

		public DataListItemCollection Items
		{
			get { return dtlstRegionsSelect.Items; }
		}

		public DataKeyCollection DataKeys
		{
			get { return dtlstRegionsSelect.DataKeys; }
		}

		[Browsable(false)]
		public object DataSource
		{
			get
			{
				return this.dtlstRegionsSelect.DataSource;
			}
			set
			{
				this.EnsureChildControls();

				this.dtlstRegionsSelect.DataSource = value;
			}
		}

		public override void DataBind()
		{
			this.EnsureChildControls();

			this.dtlstRegionsSelect.DataSource = DataSource;
			this.dtlstRegionsSelect.DataBind();
		}

	}
}
