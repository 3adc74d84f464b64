/*
 * Looks up a category repeater in an external skin, defaulting to the CategoryList skin under
 * Tags, and exposes a category id read from the query string.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
	public  class CategoryList : TemplatedWebControl
	{
		private Repeater rptCategorys;
		protected override void OnInit(System.EventArgs e)
		{
			if (base.SkinName == null)
			{
				this.ExternalSkinFileName = "Tags/Skin-CategoryList.ascx";
			}
			else
			{
				this.ExternalSkinFileName = base.SkinName;
			}

			base.OnInit(e);
		}
		protected override void AttachChildControls()
		{
			this.rptCategorys = (Repeater)this.FindControl("rptCategorys");
			if (!this.Page.IsPostBack)
				this.BindList();
		}

		private void BindList()
		{
		}

		public int? CategoryId
		{
			get
			{
				// SafeInt is given -1 as its fallback, and only positive results are returned, so
				// a categoryId of 0 or -3 gives null.
				int intParam = Globals.SafeInt(this.Page.Request.QueryString["categoryId"], -1);
				if (intParam > 0)
				{
					return new int?(intParam);
				}
				return null;

			}
		}
	}
}
