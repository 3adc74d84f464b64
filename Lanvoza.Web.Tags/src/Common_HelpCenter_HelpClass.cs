/*
 * Shows help categories in a templated DataList named dlstHelpCategories. OnInit falls back to a
 * default skin. AttachChildControls applies the layout, hooks the item handler and, on the first
 * request, binds the result of GetDataSource. GetDataSource reads categories from the agent
 * settings for agent requests and from Articles otherwise, then trims them to MostItems. The item
 * handler applies Style to the category-name controls in each row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Agents.Components;
using Lanvoza.Comments.Components;
using Lanvoza.SystemServices;
using Lanvoza.Common.BaseStationService.ServiceAuthorization;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
	/// <summary>
	/// 帮助分类显示控件
	/// </summary>
	public class Common_HelpCenter_HelpClass : AscxTemplatedWebControl
	{
		public const string TagID = "list_Common_HelpCenter_HelpClass";

		private DataList dlstHelpCategories;

		private RepeatDirection repeatDirection;

		private int repeatColumns = 1;	// 缺省值1列表
		
		private int mostItems;

		private string style;


		public Common_HelpCenter_HelpClass()
		{
			// As in the help list tag, the ID is pinned to TagID and the setter discards new
			// values.
			base.ID = TagID;
		}

		public override string ID
		{
			get { return base.ID; }
			set { }		// 不允许更新此属性
		}

		protected override void OnInit(EventArgs e)
		{
			/// Control被创建时加载的模板,其必须继承自TemplatedWebControl
			if (this.SkinName == null)
			{
				this.SkinName = "/ascx/tags/Common_HelpCenter/Skin-Common_HelpCenter_HelpClass.ascx";
			}


			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			dlstHelpCategories = (DataList)FindControl("dlstHelpCategories");
			dlstHelpCategories.RepeatDirection = RepeatDirection;
			dlstHelpCategories.RepeatColumns = RepeatColumns;

			dlstHelpCategories.ItemDataBound += new DataListItemEventHandler(dlstHelpCategories_ItemDataBound);

			if (!Page.IsPostBack)
			{
				dlstHelpCategories.DataSource = GetDataSource();
				dlstHelpCategories.DataBind();
			}
		}

		private IList<HelpCategoryInfo> GetDataSource()
		{
            IList<HelpCategoryInfo> helpCategorys = new List<HelpCategoryInfo>();
			if (HiContext.Current.IsAgentRequest)
            {
                helpCategorys=AgentSettingManage.GetHelpCategorys();
			}
			else
			{
                helpCategorys= Articles.GetHelpCategorys();
			}

			// Trimming happens only when MostItems is positive and below the count, so 0, the
			// default, keeps everything. Removing from the end keeps the remaining indexes valid:
			// with 5 categories and MostItems 3, indexes 4 and 3 are removed and 0 to 2 stay.
			if (MostItems > 0 && MostItems < helpCategorys.Count)
			{
                for (int i = helpCategorys.Count - 1; i >= MostItems; i--)
				{
                    helpCategorys.RemoveAt(i);
				}
			}

            return helpCategorys;
		}

		private void dlstHelpCategories_ItemDataBound(object sender, DataListItemEventArgs e)
		{
			if (!string.IsNullOrEmpty(Style))
			{
				// 为当前项中所有分类名称行命令设置样式
				foreach (Control childControl in e.Item.Controls)
				{
					// Only the item's direct children are checked, so a category-name control
					// nested inside another container keeps its own class.
					if (childControl is Private_HelpCenter_CategoryName)
					{
						((Private_HelpCenter_CategoryName)childControl).CssClass = this.Style;
					}
				}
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

		/// <summary>
		/// 获取或设置显示多少帮助分类
		/// </summary>
		public int MostItems
		{
			get
			{
				return mostItems;
			}
			set
			{
				mostItems = value;
			}
		}


		/// <summary>
		/// 获取或设置分类样式
		/// </summary>
		public string Style
		{
			get
			{
				return style;
			}
			set
			{
				style = value;
			}
		}
		#endregion
	}
}
