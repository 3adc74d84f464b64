/*
 * Wraps a skinned grid as a reusable list tag: during initialisation a default skin path is chosen
 * if none was set, and once child controls are attached the skin's grid is found and its row-bound
 * events are relayed to CustomRowDataBound subscribers. Callers set DataSource and then call
 * DataBind, both of which build child controls first.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
	public class Common_PromoteCenter_PromoteList : AscxTemplatedWebControl
	{
		public Common_PromoteCenter_PromoteList()
		{
			base.ID = TagID;
		}

		public const string TagID = "list_Common_PromoteCenter_PromoteList";
		CustomGridView grdPromoteSales;
		public override string ID
		{
			get
			{
				return base.ID;
			}
			// Assignments are discarded, so the control keeps TagID from the constructor.
			set
			{

			}
		}

		#region OnInit

		protected override void OnInit(EventArgs e)
		{
			// A skin path chosen beforehand is kept; the default is filled in before base.OnInit
			// runs.
			if ((this.SkinName == null))
			{
				this.SkinName = "/ascx/tags/Common_PromoteCenter/Skin-Common_PromoteCenter_PromoteList.ascx";
			}
			base.OnInit(e);
		}

		#endregion
		protected override void AttachChildControls()
		{
            grdPromoteSales = (CustomGridView)FindControl("grdPromoteSales");
            // The skin must contain a CustomGridView named grdPromoteSales; its row events are
            // forwarded to CustomRowDataBound.
            grdPromoteSales.RowDataBound += new GridViewRowEventHandler(grdPromoteSales_RowDataBound);
		}

        void grdPromoteSales_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Raised only when a handler is attached.
            RowDataBoundEventHandler handler = CustomRowDataBound;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

		[Browsable(false)]
		public object DataSource
		{
			get { return grdPromoteSales.DataSource; }
			set
			{
				// Building child controls first makes sure grdPromoteSales has been found before
				// it is assigned.
				EnsureChildControls();
				grdPromoteSales.DataSource = value;
			}
		}

		public override void DataBind()
		{
			EnsureChildControls();
			// With no data source set, the grid is left unbound.
			if (grdPromoteSales.DataSource != null)
			{
				grdPromoteSales.DataBind();
			}
		}


        public delegate void RowDataBoundEventHandler(object sender, GridViewRowEventArgs e);
        public event RowDataBoundEventHandler CustomRowDataBound;
		 
	}
}
