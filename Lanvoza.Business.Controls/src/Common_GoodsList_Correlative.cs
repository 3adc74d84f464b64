/*
 * Lists products related to the product named by the productId query value, in a DataList loaded
 * from an external skin. On the first request, AttachChildControls applies the layout and calls
 * BindList. BindList first asks for the related list. When that list's second table has no rows,
 * it asks for the automatic list instead. Nothing is bound when productId is missing or both
 * lookups come back empty.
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

namespace Lanvoza.Business.Controls
{
	public class Common_GoodsList_Correlative : TemplatedWebControl
	{
		private DataList dtlistRelatedTypes;

		private RepeatDirection repeatDirection;

        public RepeatDirection RepeatDirection
        {
            get { return repeatDirection; }
            set { repeatDirection = value; }
        }

		private int repeatColumns = 1;

		public int RepeatColumns
		{
			get { return repeatColumns; }
			set { repeatColumns = value; }
		}

		/// <summary>
		/// Stored in view state as a string. It is passed to Globals.SafeInt with a default of 0
		/// when the lists are requested.
		/// </summary>
		public string MaxNum
		{
			get
			{
				if (this.ViewState["MaxNum"] == null)
					return null;
				else
					return this.ViewState["MaxNum"].ToString();
			}
			set
			{
				if (value == null)
					this.ViewState["MaxNum"] = null;
				else
					this.ViewState["MaxNum"] = value;
			}
		}


		protected override void OnInit(EventArgs e)
		{
			if (null == this.SkinName)
			{
				this.ExternalSkinFileName = "Tags/Common_GoodsList/Skin-Common_GoodsList_Correlative.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			dtlistRelatedTypes = (DataList)FindControl("dtlistRelatedTypes");

			// The layout is applied on every request, before the postback check.
			dtlistRelatedTypes.RepeatDirection = this.RepeatDirection;
			dtlistRelatedTypes.RepeatColumns = this.RepeatColumns;

			if (!Page.IsPostBack)
			{
				BindList();
			}
		}

		public void BindList()
		{

			if (Page.Request.QueryString["productId"] != null)
			{
				System.Data.DataSet relatedProducts = BrowseWizard.GetRelatedProductList(Globals.SafeInt(Page.Request.QueryString["productId"], 0), Globals.SafeInt(this.MaxNum, 0));
				// The second table decides whether this list is used, while the first table is the
				// one that gets bound. The same pattern repeats for the automatic list below.
				if (relatedProducts.Tables[1] != null && relatedProducts.Tables[1].Rows.Count > 0)
				{
					dtlistRelatedTypes.DataSource = relatedProducts.Tables[0];
					dtlistRelatedTypes.DataBind();
				}

				else
				{
					System.Data.DataSet autoRelatedProducts = BrowseWizard.GetRelatedAutoProductList(Globals.SafeInt(Page.Request.QueryString["productId"], 0), Globals.SafeInt(this.MaxNum, 0));
					if (autoRelatedProducts.Tables[1] != null && autoRelatedProducts.Tables[1].Rows.Count > 0)
					{
						dtlistRelatedTypes.DataSource = autoRelatedProducts.Tables[0];
						dtlistRelatedTypes.DataBind();
					}
				}
			}
		}
	}
}
