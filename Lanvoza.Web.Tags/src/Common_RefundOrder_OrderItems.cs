/*
 * Templated control that loads an .ascx skin, finds a DataList named listOrderItems in it, and
 * passes its data source, binding, items and data keys straight through to that inner list.
 */
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System;
using System.ComponentModel;

namespace Lanvoza.Web.Tags
{
    public class Common_RefundOrder_OrderItems : AscxTemplatedWebControl
    {
        public Common_RefundOrder_OrderItems()
        {
            base.ID = TagID;
        }

        public const string TagID = "list_Common_RefundOrder_OrderItems";
		/// <summary>
		/// Filled by AttachChildControls; stays null if the skin has no control with this ID, and
		/// every member below that reads it then fails.
		/// </summary>
		DataList listOrderItems;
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

        protected override void OnInit(EventArgs e)
        {
            // A SkinName set in markup is kept; the default path is only used when none was given,
            // and it is set before base.OnInit runs.
            if ((this.SkinName == null))
            {
                this.SkinName = "/ascx/tags/Common_OrderManage/Skin-Common_RefundOrder_OrderItems.ascx";
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
        	// The skin must contain a DataList with ID listOrderItems, or the direct cast fails
        	// for any other control type.
        	listOrderItems = (DataList) FindControl("listOrderItems");
        }

		[Browsable(false)]
		public object DataSource
		{
			get { return listOrderItems.DataSource; }
			set
			{
				// Child controls must exist before the inner list can take the value, hence
				// EnsureChildControls first.
				EnsureChildControls();
				listOrderItems.DataSource = value;
			}
		}

		public override void DataBind()
		{
			EnsureChildControls();
			// DataSource reads back from the inner list, so this reassigns the value already given
			// through the setter before binding it.
			listOrderItems.DataSource = DataSource;
			listOrderItems.DataBind();
		}
		 public DataListItemCollection Items
		{
			// Reflects the inner list's rows, which are present only after DataBind or view-state
			// restore.
			get { return listOrderItems.Items; }
		}

		public DataKeyCollection DataKeys
		{
			get { return listOrderItems.DataKeys; }
		}
    }
}
