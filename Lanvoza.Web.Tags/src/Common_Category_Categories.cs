/*
 * Wraps a skinned DataList named dlstCategories and passes DataSource and DataBind through to it:
 * the caller sets DataSource, then calls DataBind. The ID is fixed to TagID.
 */
using System.ComponentModel;
using Lanvoza.Web.Controls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	/// <summary>
	/// …Ë÷√±Í«©¿‡º∞∆‰◊”˛
	/// </summary>
	public class Common_Category_Categories : AscxTemplatedWebControl
	{
		public const string TagID = "list_Common_Category_Categories";
		
		public Common_Category_Categories():base()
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
		private DataList dlstCategories;
		
		protected override void OnInit(System.EventArgs e)
		{
			if (SkinName == null)
			{
				SkinName = "/ascx/tags/Common_Category/Skin-Common_Category_Categories.ascx";
			}
			base.OnInit(e);
		}
		protected override void AttachChildControls()
		{
			dlstCategories = (DataList)FindControl("dlstCategories");
		}
		[Browsable(false)]
		public object DataSource
		{
			get
			{
				// This getter does not call EnsureChildControls, so it relies on the child
				// controls already existing.
				return dlstCategories.DataSource;
			}
			set
			{
				// Creates the child controls first so the value has a list to land on.
				EnsureChildControls();
				dlstCategories.DataSource = value;
			}
		}
		
		public override void DataBind()
		{
			EnsureChildControls();
			// With no source nothing is bound, and base.DataBind is not called, so only the inner
			// list binds.
			if (dlstCategories.DataSource != null)
			{
				dlstCategories.DataBind();
			}
		}
	}
}
