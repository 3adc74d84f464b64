/*
 * Server controls for recharge and balance-withdrawal pages: buttons, a payment-mode radio list, a
 * withdrawal status drop-down, date pickers, a withdrawal record list and literals for user name
 * and balance. Each control pins its ID to a constant TagID in the constructor and overrides ID
 * with an empty setter, so markup cannot rename it; several button variants share one TagID.
 * Buttons fill in a resource caption at render time only when no Text was given. The payment-mode
 * list fills itself when DataBind is called. The record list binds only after a DataSource is set.
 * The status drop-down builds its items in its constructor.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Customers.Components;
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
	/// <summary>
	/// Plain button for confirming a recharge; it shares its TagID with the image-link and
	/// link-button variants below, so any of the three answers to the same ID.
	/// </summary>
	public class Common_Advance_InpourConfirmButton : Button
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "btn_Common_Advance_InpourConfirmButton";

		public Common_Advance_InpourConfirmButton()
		{
			base.ID = TagID;
		}

		/// <summary>
		/// The setter discards every value, so the ID fixed in the constructor survives any ID
		/// attribute in markup or later assignment; every other control here follows the same
		/// pattern.
		/// </summary>
		public override string ID
		{
			get { return base.ID; }
			set { }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			// The caption is resolved at render time, so Text set in markup or code before
			// rendering takes precedence over the RechargeConfirm resource.
			if (String.IsNullOrEmpty(this.Text))
			{
				this.Text = (string)HttpContext.GetGlobalResourceObject("RechargeConfirm", "IDS_Button_RechargeConfirm");
			}

			base.Render(writer);
		}
	}

	/// <summary>
	/// 充值确认按钮
	/// </summary>
	public class Common_Advance_InpourConfirmImageLinkButton : ImageLinkButton
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "btn_Common_Advance_InpourConfirmButton";

		public Common_Advance_InpourConfirmImageLinkButton()
		{
			base.ID = TagID;
		}

		public override string ID
		{
			get { return base.ID; }
			set { }
		}

		/// <summary>
		/// Same caption fallback as the plain button, applied to the ImageLinkButton's Text.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			if (String.IsNullOrEmpty(this.Text))
			{
				this.Text = (string)HttpContext.GetGlobalResourceObject("RechargeConfirm", "IDS_Button_RechargeConfirm");
			}
			base.Render(writer);
		}
	}

	public class Common_Advance_InpourConfirmLinkButton : LinkButton
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "btn_Common_Advance_InpourConfirmButton";

		public Common_Advance_InpourConfirmLinkButton()
		{
			base.ID = TagID;
		}

		public override string ID
		{
			get { return base.ID; }
			set { }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (String.IsNullOrEmpty(this.Text))
			{
				this.Text = (string)HttpContext.GetGlobalResourceObject("RechargeConfirm", "IDS_Button_RechargeConfirm");
			}

			base.Render(writer);
		}
	}

	/// <summary>
	/// 提交充值按钮
	/// </summary>
	public class Common_Advance_InpourImageLinkButton : ImageLinkButton
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "btn_Common_Advance_InpourButton";

		/// <summary>
		/// Submits a recharge request; shares its TagID with the link-button variant after it and
		/// falls back to the RechargeRequest resource caption.
		/// </summary>
		public Common_Advance_InpourImageLinkButton()
		{
			base.ID = TagID;
		}

		public override string ID
		{
			get { return base.ID; }
			set { }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (String.IsNullOrEmpty(this.Text))
			{
				this.Text = (string)HttpContext.GetGlobalResourceObject("RechargeRequest", "IDS_Button_InpourRequest");
			}
			base.Render(writer);
		}
	}

	public class Common_Advance_InpourLinkButton : LinkButton
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "btn_Common_Advance_InpourButton";

		public Common_Advance_InpourLinkButton()
		{
			base.ID = TagID;
		}

		public override string ID
		{
			get { return base.ID; }
			set { }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (String.IsNullOrEmpty(this.Text))
			{
				this.Text = (string)HttpContext.GetGlobalResourceObject("RechargeRequest", "IDS_Button_InpourRequest");
			}

			base.Render(writer);
		}
	}

	/// <summary>
	/// 充值支付方式
	/// </summary>
	public class Common_Advance_InpourPayMentMode : RadioButtonList
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "radio_Common_Advance_InpourPayMentMode";

		public override string ID
		{
			get { return base.ID; }
			set { }
		}

		public Common_Advance_InpourPayMentMode()
		{
			base.ID = TagID;
		}

		/// <summary>
		/// Appends one radio item per payment mode usable for recharge, using the mode id in
		/// invariant text as the value, then checks the first item. Items are added without
		/// clearing the list, so each call adds the modes again.
		/// </summary>
		public override void DataBind()
		{
			System.Collections.Generic.IList<PaymentModeInfo> modes = Sales.GetPaymentModes(null);
			foreach (PaymentModeInfo modeInfo in modes)
			{
				// Gateway names are compared in lower case, so a gateway of "COD" becomes "cod"
				// and is excluded like the lower-case spelling.
				string gateway = modeInfo.Gateway.ToLower();
				// Modes on the advanceaccount, bank or cod gateways are left out, and so is any
				// mode whose AllowRecharge flag is false.
				if (!gateway.Equals("advanceaccount") &&
					!gateway.Equals("bank") &&
					!gateway.Equals("cod") &&
					modeInfo.AllowRecharge)
				{
					// The binding is detected through a non-empty cookie named Token_ followed by
					// the current user's id; without that cookie this mode is not offered.
					if (gateway.Equals("alipayshortcut"))//如果是支付宝快捷支付，则必须先绑定支付宝
					{
						HttpCookie tokenCookie = HiContext.Current.Context.Request.Cookies["Token_" + HiContext.Current.User.UserId.ToString()];
						if (tokenCookie != null && !string.IsNullOrEmpty(tokenCookie.Value))
						{
							this.Items.Add(new ListItem(modeInfo.Name, modeInfo.ModeId.ToString(CultureInfo.InvariantCulture)));
						}
					}
					else
					{
						this.Items.Add(new ListItem(modeInfo.Name, modeInfo.ModeId.ToString(CultureInfo.InvariantCulture)));
					}
				}
			}
			// Checks the first offered mode by default.
			this.SelectedIndex = 0;
		}

	}

	/// <summary>
	/// 在线充值支付方式小图标
	/// </summary>
	public class Common_Advance_InpourPayMentModeIamge : Image
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "img_Common_Advance_InpourPayMentModeIamge";

		public override string ID
		{
			get { return base.ID; }
			set { }
		}

		public Common_Advance_InpourPayMentModeIamge()
		{
			base.ID = TagID;
		}
	}

	/// <summary>
	/// 在线充值支付方式名称
	/// </summary>
	public class Common_Advance_InpourPayMentModeName : Literal
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "img_Common_Advance_InpourPayMentModeName";

		public override string ID
		{
			get { return base.ID; }
			set { }
		}

		public Common_Advance_InpourPayMentModeName()
		{
			base.ID = TagID;
		}
	}

	/// <summary>
	/// 在线充值用户名
	/// </summary>
	public class Common_Advance_InpourUserName : Literal
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "lit_Common_Advance_InpourUserName";

		public override string ID
		{
			get { return base.ID; }
			set { }
		}

		public Common_Advance_InpourUserName()
		{
			base.ID = TagID;
		}
	}

	/// <summary>
	/// 预付款提现按钮
	/// </summary>
	public class Common_Advance_RequestMoneyButton : Button
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "btn_Common_Advance_RequestMoneyButton";

		/// <summary>
		/// Withdrawal request button; shares its TagID with the image-link and link variants below
		/// and falls back to the MyBalanceDrawRequest caption.
		/// </summary>
		public Common_Advance_RequestMoneyButton()
		{
			base.ID = TagID;
		}

		public override string ID
		{
			get { return base.ID; }
			set { }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (String.IsNullOrEmpty(this.Text))
			{
				this.Text = (string)HttpContext.GetGlobalResourceObject("MyBalanceDrawRequest", "IDS_Button_QueryBalanceDrawRequest_OK");
			}

			base.Render(writer);
		}
	}

	/// <summary>
	/// 预付款提现按钮小图片
	/// </summary>
	public class Common_Advance_RequestMoneyImageLinkButton : ImageLinkButton
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "btn_Common_Advance_RequestMoneyButton";

		public Common_Advance_RequestMoneyImageLinkButton()
		{
			base.ID = TagID;
		}

		public override string ID
		{
			get { return base.ID; }
			set { }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (String.IsNullOrEmpty(this.Text))
			{
				this.Text = (string)HttpContext.GetGlobalResourceObject("MyBalanceDrawRequest", "IDS_Button_QueryBalanceDrawRequest_OK");
			}
			base.Render(writer);
		}
	}

	public class Common_Advance_RequestMoneyLinkButton : LinkButton
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "btn_Common_Advance_RequestMoneyButton";

		public Common_Advance_RequestMoneyLinkButton()
		{
			base.ID = TagID;
		}

		public override string ID
		{
			get { return base.ID; }
			set { }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (String.IsNullOrEmpty(this.Text))
			{
				this.Text = (string)HttpContext.GetGlobalResourceObject("MyBalanceDrawRequest", "IDS_Button_QueryBalanceDrawRequest_OK");
			}
			base.Render(writer);
		}
	}

	/// <summary>
	/// 预付款提现记录列表
	/// </summary>
	public class Common_Advance_RequestMoneyList : AscxTemplatedWebControl
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "list_Common_Advance_RequestMoneyList";

		/// <summary>
		/// Repeater taken from the skin in AttachChildControls; it stays null until child controls
		/// are created.
		/// </summary>
		private Repeater rptListItems;

		public Common_Advance_RequestMoneyList()
		{
			base.ID = TagID;
		}

		public override string ID
		{
			get { return base.ID; }
			set { }
		}

		protected override void OnInit(EventArgs e)
		{
			// A SkinName given in markup is kept; the built-in skin path applies only when none
			// was set, and it is in place before base.OnInit runs.
			if (this.SkinName == null)
				this.SkinName = "/ascx/tags/Common_Advance/Skin-Common_Advance_RequestMoneyList.ascx";

			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			// The skin must contain a Repeater with ID rptListItems; a control of another type
			// under that ID makes the cast throw.
			this.rptListItems = (Repeater)this.FindControl("rptListItems");
		}

		[Browsable(false)]
		public object DataSource
		{
			get { return rptListItems.DataSource; }
			set
			{
				// Creates child controls first so rptListItems exists when the source is stored.
				this.EnsureChildControls();
				rptListItems.DataSource = value;
			}
		}

		public override void DataBind()
		{
			this.EnsureChildControls();
			// Binding is skipped while no DataSource has been assigned, leaving the repeater's
			// current items.
			if (rptListItems.DataSource != null)
				rptListItems.DataBind();
		}
	}

	/// <summary>
	/// 预付款提现状态
	/// </summary>
	public class Common_Advance_RequestMoneySelect : DropDownList
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "drop_Common_Advance_RequestMoneySelect";

		public Common_Advance_RequestMoneySelect()
		{
			base.ID = TagID;
			// This runs in the constructor, before markup sets any property, so the blank item is
			// added here; setting AllowNull or NullToDisplay later removes or relabels it.
			this.Items.Clear();

			// The allowNull initializer has already run, so this is true here and the blank item
			// is added with nullToDisplay, which is still null at this point.
			if (this.AllowNull)
				this.Items.Add(new ListItem(this.NullToDisplay, String.Empty));

			// The three status items take both text and value from the Resources global resource
			// class; their values must be integer text for SelectedValue to parse them.
			this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_Text1"), (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_1")));
			this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_Text2"), (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_2")));
			this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_Text3"), (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_3")));

		}

		/// <summary>
		/// Starts true so the constructor adds the blank item; AllowNull keeps this flag and the
		/// blank item in step.
		/// </summary>
		private bool allowNull = true;

		public override string ID
		{
			get { return base.ID; }
			set { }
		}

		public bool AllowNull
		{
			get { return this.allowNull; }
			set
			{
				// Acts only when the flag changes: turning it off removes the item valued with the
				// empty string, turning it on puts a blank item labelled NullToDisplay back at
				// index 0; assigning the current value leaves Items untouched.
				if (this.allowNull && !value) this.Items.Remove(this.Items.FindByValue(String.Empty));
				else if (!this.allowNull && value) this.Items.Insert(0, new ListItem(this.nullToDisplay, String.Empty));
				this.allowNull = value;
			}
		}

		/// <summary>
		/// Hides the base string SelectedValue behind the status enum; an empty selection, from the
		/// blank item or from nothing selected, maps to BalanceDrawRequestStatus.All.
		/// </summary>
		public BalanceDrawRequestStatus SelectedValue
		{
			get
			{
				if (String.IsNullOrEmpty(base.SelectedValue))
					return BalanceDrawRequestStatus.All;

				// Any other value is parsed as an invariant integer and cast to the enum; a
				// non-integer value throws FormatException.
				return (BalanceDrawRequestStatus)int.Parse(base.SelectedValue, CultureInfo.InvariantCulture);
			}
			set
			{
				// Finds the item whose value is the status's integer text; when none matches,
				// IndexOf returns -1 and the selection is cleared.
				this.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture)));
			}
		}

		private string nullToDisplay;

		public string NullToDisplay
		{
			get { return this.nullToDisplay; }
			set
			{
				this.nullToDisplay = value;
				// Relabels the existing blank item only while AllowNull is on; with it off, the
				// text is just stored until AllowNull re-inserts the blank item.
				ListItem blank = this.allowNull ? this.Items.FindByValue(String.Empty) : null;
				if (blank != null) blank.Text = value;
			}
		}
	}

	/// <summary>
	/// 提现结束时间
	/// </summary>
	public class Common_Advance_RequestMoneyTimeEnd : WebCalendar
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "lit_Common_Advance_RequestMoneyTimeEnd";

		public Common_Advance_RequestMoneyTimeEnd()
		{
			base.ID = TagID;
		}

		public override string ID
		{
			get { return base.ID; }
			set { }
		}

	}

	/// <summary>
	/// 提现开始时间
	/// </summary>
	public class Common_Advance_RequestMoneyTimeStart : WebCalendar
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "lit_Common_Advance_RequestMoneyTimeStart";

		public Common_Advance_RequestMoneyTimeStart()
		{
			base.ID = TagID;
		}

		public override string ID
		{
			get { return base.ID; }
			set { }
		}
	}

	/// <summary>
	/// 可用余额
	/// </summary>
	public class Common_Advance_UsableBalance : Literal
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "lit_Common_Advance_UsableBalance";

		public Common_Advance_UsableBalance()
		{
			base.ID = TagID;
		}


		public override string ID
		{
			get { return base.ID; }
			set { }
		}

		[Browsable(false)]
		public decimal Balance
		{
			// Stored in view state; it must be set before it is read or rendered, because a
			// missing entry cannot be unboxed to decimal.
			get { return (decimal)this.ViewState["Balance"]; }
			set { this.ViewState["Balance"] = value; }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			// Text is always replaced by the money-formatted Balance, so Text set elsewhere never
			// shows.
			this.Text = Sales.FormatMoney(this.Balance);
			base.Render(writer);
		}
	}
}
