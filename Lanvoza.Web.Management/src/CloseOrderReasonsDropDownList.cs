/*
 * Drop-down of reasons for closing an order, with texts from the "Resources" global resources and
 * fixed string values. An optional leading item with value "NULL" is inserted lazily when
 * AllowNull or NullToDisplay is set. nullItemCreated records that Items[0] is that item.
 */
using System.Web;
using System.Web.UI.WebControls;
using Lanvoza.SalesManagement.Components;

namespace Lanvoza.Web.Management
{
	/// <summary>
	/// 代表一个关闭订单原因的下拉列表。
	/// </summary>
	public class CloseOrderReasonsDropDownList : DropDownList
	{
        /// <summary>
        /// 初始化类<see cref="CloseOrderReasonsDropDownList"/>的新实例。
        /// </summary>
		public CloseOrderReasonsDropDownList()
		{
			// No null item is added here. If neither AllowNull nor NullToDisplay is ever set, the
			// list holds only the reasons, even though AllowNull reads true.
			this.Items.Clear();
			this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_CloseOrder_NoContactBuyer"), "NoContactBuyer"));
			this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_CloseOrder_BuyerNotBuer"), "BuyerNotBuer"));
			this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_CloseOrder_BuyerGigeMeMoney"), "BuyerGigeMeMoney"));
			this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_CloseOrder_BuyerToMeMoney"), "BuyerToMeMoney"));
			this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_CloseOrder_BuyerHavGoods"), "BuyerHavGoods"));
			this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_CloseOrder_HasTrade"), "HasTrade"));
			this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_CloseOrder_NoGoods"), "NoGoods"));
		}

		#region 属性

		private bool allowNull = true;
		/// <summary>
		/// 获取或设置一个值，该值指示控件是否允许空。
		/// </summary>
		public bool AllowNull
		{
			get { return this.allowNull; }
			set
			{
				this.allowNull = value;
				// Inserts the null item the first time AllowNull is true. Setting it to false
				// leaves an item that already exists in place.
				if (this.allowNull && !this.nullItemCreated)
					this.CreateNullItem();
			}
		}

		private string nullToDisplay = "";
		/// <summary>
		/// 获取或设置空值显示的文本
		/// </summary>
		public string NullToDisplay
		{
			get { return this.nullToDisplay; }
			set
			{
				this.nullToDisplay = value;
				// Because AllowNull starts true, the first assignment inserts the null item. Later
				// assignments only rename Items[0].
				if (!this.nullItemCreated && this.AllowNull)
					this.CreateNullItem();
				else if (this.nullItemCreated)
					this.Items[0].Text = this.nullToDisplay;
			}
		}

		/// <summary>
		/// True once Items[0] is the null item, which keeps it from being inserted twice.
		/// </summary>
		private bool nullItemCreated = false;

		private void CreateNullItem()
		{
			if (this.AllowNull)
			{
				// The "NULL" value lets callers tell "no reason chosen" apart from a real reason.
				this.Items.Insert(0, new ListItem(this.NullToDisplay, "NULL"));
				this.nullItemCreated = true;
			}
		}

		#endregion
	}
}
