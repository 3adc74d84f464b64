/*
 * Wraps a skinned DataList named dlstPts and passes DataSource and DataBind through to it: the
 * caller sets DataSource, then calls DataBind. The ID is fixed to TagID.
 */
using System.ComponentModel;
using Lanvoza.Web.Controls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	/// <summary>
	/// …Ë÷√¡È—‘¿‡º∞∆‰◊”Ó
	/// </summary>
	public class Common_Comment_AllList : AscxTemplatedWebControl
	{
		public const string TagID = "list_Common_Comment_AllList";
		
		public Common_Comment_AllList():base()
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
		private DataList dlstPts;

        protected override void OnInit(System.EventArgs e)
        {
            // Only a null SkinName gets the default path, so a path set in markup is kept.
            if (SkinName == null)
			{
				SkinName = "/ascx/tags/Common_Comment/Skin-Common_Comment_AllList.ascx";
			}
            base.OnInit(e);
        }
		protected override void AttachChildControls()
		{
			dlstPts = (DataList)FindControl("dlstPts");
		}
		[Browsable(false)]
		public object DataSource
		{
			get
			{
				// Does not call EnsureChildControls, so it relies on the child controls already
				// existing.
				return dlstPts.DataSource;
			}
			set
			{
				EnsureChildControls();
				dlstPts.DataSource = value;
			}
		}
		
		public override void DataBind()
		{
			EnsureChildControls();
			// With no source nothing is bound, and base.DataBind is not called, so only the inner
			// list binds.
			if (dlstPts.DataSource != null)
			{
				dlstPts.DataBind();
			}
		}
	}
}
