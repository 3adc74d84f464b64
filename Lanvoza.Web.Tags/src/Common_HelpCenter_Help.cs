/*
 * Lists help entries in a templated DataList named dtlistHelps but never fills it itself: the page
 * assigns DataSource and calls DataBind. OnInit falls back to a default skin, and
 * AttachChildControls applies the direction and column count to the list.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Common.BaseStationService.ServiceAuthorization;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
	/// <summary>
	/// 帮助列表显示控件
	/// </summary>
	public class Common_HelpCenter_Help : AscxTemplatedWebControl
	{
		public const string TagID = "list_Common_HelpCenter_Help";

		DataList dtlistHelps;

		private RepeatDirection repeatDirection;

		private int repeatColumns = 3;	// 缺省值3列表

		
		public Common_HelpCenter_Help()
		{
			// The ID is fixed to TagID, and the ID setter ignores assignments, so markup or code
			// cannot rename the control.
			base.ID = TagID;
		}

		public override string ID
		{
			get { return base.ID; }
			set { } 	// 不允许更新此属性
		}		

		protected override void OnInit(EventArgs e)
		{
			/// Control被创建时加载的模板,其必须继承自TemplatedWebControl  
			if (this.SkinName == null)
			{
				this.SkinName = "/ascx/tags/Common_HelpCenter/Skin-Common_HelpCenter_Help.ascx";
			}


			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			dtlistHelps = (DataList)FindControl("dtlistHelps");
			dtlistHelps.RepeatDirection = RepeatDirection;
			dtlistHelps.RepeatColumns = RepeatColumns;
		}

		[Browsable(false)]
		public object DataSource
		{
			get
			{				
				return dtlistHelps.DataSource;
			}
			set
			{				
				// Child controls are created first so that dtlistHelps exists to receive the
				// source.
				this.EnsureChildControls();
				dtlistHelps.DataSource = value;
			}
		}
		public override void DataBind()
		{
			this.EnsureChildControls();
			// Only the inner list is bound, and only when a source was assigned; otherwise
			// DataBind does nothing.
			if (dtlistHelps.DataSource != null)
			{
				dtlistHelps.DataBind();
			}
		}
		
		#region 属性

		/// <summary>
		/// 获取或设置列表显示方向
		/// </summary>
		public RepeatDirection RepeatDirection
		{
			get 
			{ 
				return repeatDirection; 
			}
			set 
			{ 
				repeatDirection = value; 
			}
		}

		/// <summary>
		/// 获取或设置显示几列
		/// </summary>
		public int RepeatColumns
		{
			get 
			{ 
				return repeatColumns; 
			}
			set 
			{ 
				repeatColumns = value; 
			}
		}
		
		#endregion
	}
}
