/*
 * Wraps a repeater that is loaded from an external skin, passing layout settings and data through
 * to it. OnInit chooses the skin file. AttachChildControls finds the repeater named
 * rptBrandProducts and copies RepeatDirection and RepeatColumns onto it. DataSource and DataBind
 * forward to that repeater after making sure the child controls exist.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.Common;
using System.ComponentModel;


namespace Lanvoza.Business.Controls
{
	public class Common_GoodsList_Brand : TemplatedWebControl
	{
		private CustomRepeater rptBrandProducts;
		private RepeatDirection repeatDirection = RepeatDirection.Vertical;
		private int repeatColumns = 1;
		/// <summary>
		/// Read from the current site settings once for each instance, when the control is
		/// constructed.
		/// </summary>
		private int pageSize = HiContext.Current.SiteSettings.PageSize;

		public const string TagID = "list_Common_GoodsList_Brand";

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

		public int PageSize
		{
			get { return pageSize; }
			set { pageSize = value; }
		}

		public Common_GoodsList_Brand()
		{
			base.ID = TagID;
		}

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
			// A null SkinName falls back to the default skin path. Any other value, even an empty
			// one, is used as the path.
			if (null == this.SkinName)
			{
				this.ExternalSkinFileName = "Tags/Common_GoodsList/Skin-Common_GoodsList_Brand.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			// The cast assumes the skin holds a CustomRepeater under this ID.
			rptBrandProducts = (CustomRepeater)FindControl("rptBrandProducts");
			rptBrandProducts.RepeatDirection = this.RepeatDirection;
			rptBrandProducts.RepeatColumns = this.RepeatColumns;
		}

		[Browsable(false)]
		public object DataSource
		{
			get
			{
				return rptBrandProducts.DataSource;
			}
			set
			{
				// Creating the child controls first ensures the repeater has been found before the
				// value is stored on it.
				this.EnsureChildControls();
				rptBrandProducts.DataSource = value;
			}
		}

		public override void DataBind()
		{
			this.EnsureChildControls();

			rptBrandProducts.DataSource = this.DataSource;
			rptBrandProducts.DataBind();
		}
	}
}
