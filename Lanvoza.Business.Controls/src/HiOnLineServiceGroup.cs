/*
 * Renders the store's online customer service contacts as HTML, either as an inline strip or as a
 * floating side panel. CreateChildControls loads the effective service items into a field. Render
 * later reads that field and, depending on the Type property, passes it to ShowStatic or
 * ShowFloat. Both builders walk the items, emit markup only for the QQ, Taobao and Msn item types,
 * and write the finished string in one call. Image paths come from SkinFile, which resolves under
 * the current skin folder. Nothing is written when the list is null or empty, or when Type matches
 * neither layout.
 */
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Common;

namespace Lanvoza.Business.Controls
{
	/// <summary>
	/// 在线客服组控件。此控件负责读取并显示商城在线客服的内容。如果没有启用在线客服，那么此控件不输出任何HTML代码；
	/// 如果启用了在线客服，那么此控件负责根据用户的所选方式的皮肤输出客服列表。
	/// </summary>
	public class HiOnLineServiceGroup : WebControl
	{
		/// <summary>
		/// Filled in CreateChildControls and read in Render. If child controls were never created
		/// it stays null, and Render then writes nothing.
		/// </summary>
		IList<OnlineServiceInfo> onlineServiceItem;

		protected override void CreateChildControls()
		{
			// Loaded when child controls are created, which is why Render must come after this
			// step to have anything to show.
			onlineServiceItem = Sales.GetEffectiveOnlineServiceItemList();
			if (onlineServiceItem != null && onlineServiceItem.Count > 0)
			{
				// All output is built as a string in Render, so existing child controls are
				// dropped when there are items to show.
				this.Controls.Clear();
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			// Output needs both a non-empty Type and at least one item; otherwise the control
			// writes no HTML at all.
			if (!string.IsNullOrEmpty(this.Type) && onlineServiceItem != null && onlineServiceItem.Count > 0)
			{
				// The match is case-sensitive. Only the exact values Float and Static select a
				// layout, and any other value writes nothing.
				if (this.Type == "Float")
				{
					ShowFloat(onlineServiceItem, writer);
				}
				else if (this.Type == "Static")
				{
					this.ShowStatic(onlineServiceItem, writer);
				}
			}
		}

		private void ShowStatic(IList<OnlineServiceInfo> onlineServiceItemList, HtmlTextWriter writer)
		{
			StringBuilder sb = new StringBuilder();

			// The whole fragment goes into one StringBuilder, bracketed by begin and end HTML
			// comments, and is written once at the end.
			sb.AppendLine(@"<!------------------------------  在线客服Begin ----------------------------------> ");
			sb.AppendLine("<div>");

			// Items whose type is not QQ, Taobao or Msn are skipped and add no markup.
			foreach (OnlineServiceInfo sInfo in onlineServiceItemList)
			{
				if (sInfo.ServiceType == OnlineServiceItemType.QQ)
				{
					// Each item becomes a span holding a status image and a chat link, both keyed
					// by the HTML-decoded account. The onload handler caps the image width at 23
					// pixels.
					sb.AppendFormat("<span><img border=\"0\" src=\"http://wpa.qq.com/pa?p=4:{0}:4\" onload='javascript:if(this.width>23)this.width=23'/>", Globals.HtmlDecode(sInfo.ServiceAccount));
					sb.AppendFormat(@"<a href=""http://wpa.qq.com/msgrd?V=1&Uin={0}&Menu=yes"" target=""_blank"">&nbsp;{1}</a>&nbsp;&nbsp;</span>", Globals.HtmlDecode(sInfo.ServiceAccount), Globals.HtmlDecode(sInfo.ServiceName));
				}
				else if (sInfo.ServiceType == OnlineServiceItemType.Taobao)
				{
					sb.AppendFormat(@"<span><img border=""0"" src=""http://amos1.taobao.com/online.ww?v=2&uid={0}&s=2"" alt="""" onload='javascript:if(this.width>23)this.width=23' /></td>", Globals.HtmlDecode(sInfo.ServiceAccount));
					sb.AppendFormat(@"<a target=""_blank"" href=""http://amos1.taobao.com/msg.ww?v=2&uid={0}&s=2"" >&nbsp;{1}</a>&nbsp;&nbsp;</span>",Globals.HtmlDecode(sInfo.ServiceAccount), Globals.HtmlDecode(sInfo.ServiceName));
				}
				else if (sInfo.ServiceType == OnlineServiceItemType.Msn)
				{
					// The Msn image src is assembled over several appends: first the account, then
					// the online, offline and unknown status images from the skin folder.
					sb.AppendLine("<span>");
					sb.AppendFormat(@"<img src=""http://osi.hshh.org:8088/msn/{0}/", Globals.HtmlDecode(sInfo.ServiceAccount));
					sb.Append(@"onurl=" + this.SkinFile + @"MsnOnline.jpg/");
					sb.Append(@"offurl=" + this.SkinFile + @"MsnOffline.jpg/");
					sb.Append(@"unknownurl=" + this.SkinFile + @"MsnOffline.jpg""");
					// If the image fails to load, onerror swaps in the skin's online image. It
					// clears itself first so that a second failure cannot fire it again.
					sb.Append(@"border=""0"" onerror=""this.onerror=null;this.src='" + this.SkinFile + @"MsnOnline.jpg';"" />");
					sb.AppendFormat(@"<a href=""msnim:chat?contact={0}"" target=""_blank"">&nbsp;{1}</a>", Globals.HtmlDecode(sInfo.ServiceAccount), Globals.HtmlDecode(sInfo.ServiceName));
					sb.AppendLine("&nbsp;&nbsp;</span>");
				}
			}
			sb.AppendLine("</div>");
			sb.AppendLine(@"<!-----------------------------  在线客服End ----------------------------------> ");

			writer.Write(sb.ToString());
		}

		private void ShowFloat(IList<OnlineServiceInfo> onlineServiceItemList, HtmlTextWriter writer)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine(@"<!------------------------------  在线客服Begin ----------------------------------> ");
			// This script defines move, position and makeStatic, and it must come before the
			// inline script near the end that calls makeStatic. The document.all and
			// document.layers branches target two different browser object models.
			sb.Append(@"<script language=""JavaScript1.2""> function move(x, y) { if (document.all) {objectOnlineService.style.pixelLeft += x;objectOnlineService.style.pixelTop  += y;} ");
			sb.Append(@"else if (document.layers) { document.objectOnlineService.left += x; document.objectOnlineService.top  += y; }}; function position() { ");
			sb.Append(@"document.objectOnlineService.left += -200; document.objectOnlineService.top  += 0; document.objectOnlineService.visibility = ""show"" }; function makeStatic() { ");
			// makeStatic pins the panel to the current scroll offset and then reschedules itself
			// with a zero timeout, so the panel follows the page as it scrolls.
			sb.Append(@"if (document.all) {objectOnlineService.style.pixelTop=document.body.scrollTop?document.body.scrollTop:document.documentElement.scrollTop+100} else {eval('document.objectOnlineService.top=eval(window.pageYOffset+20)');} ");
			sb.Append(@"setTimeout(""makeStatic()"",0);}</script>");

			// Under document.layers the panel is a layer that hovering moves 580 pixels right, and
			// leaving moves it back.
			sb.Append(@"<layer onMouseOver=""move(580,0)"" onMouseOut=""move(-580, 0)"" top=""20"" visibility=""hide left=""0""> ");
			// Under document.all the panel is an absolutely positioned div starting at Left
			// -125px, so it sits mostly off-screen until it is hovered.
			sb.Append(@"<script language=""JavaScript1.2""> if (document.all) document.write('<DIV ID=""objectOnlineService"" style=""Position : Absolute ;Left : -125px ;Top : 20px ;Width : 0px ;Z-Index : 20"">') ");
			// Hovering the table slides the panel right by 120 pixels, and leaving slides it back
			// by the same amount.
			sb.Append(@"</script> <table onMouseOver=""move(120,0)"" onMouseOut=""move(-120, 0)"" cellspacing=""1"" cellpadding=""2"" border=""0""> ");
			// The 119-pixel frame matches its three columns below: 11 for the left border, 95 for
			// the content and 13 for the right border.
			sb.Append(@"<tr> <td> <style type=""text/css"">BODY {MARGIN: 0px}</style> <table id=""__01"" width=""119"" border=""0"" cellpadding=""0"" cellspacing=""0""> ");
			sb.AppendLine("<!-- 顶部图片 -->");
			sb.AppendLine(@"<tr> <td colspan=""3""><img src=""" + this.SkinFile + @"top.gif"" width=""119"" height=""24"" alt=""""></td> </tr> ");
			sb.AppendLine("<!-- 客服显示专区 -->");
			sb.Append(@"<tr> <td width=""11"" background=""" + this.SkinFile + @"bg_left.gif"">&nbsp;</td> <td width=""95"" bgcolor=""#FFFFFF""> ");
			sb.AppendLine(@"<table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""0""> ");

			// Each supported item adds one row with a right-aligned status image cell and a
			// left-aligned link cell.
			foreach (OnlineServiceInfo sInfo in onlineServiceItemList)
			{
				//如果是qq
				if (sInfo.ServiceType == OnlineServiceItemType.QQ)
				{
					sb.AppendLine(@"<tr>");
					sb.AppendFormat(@"<td align=""right""><img border=""0"" src=""http://wpa.qq.com/pa?p=4:{0}:4"" onload='javascript:if(this.width>23)this.width=23'/></td>", Globals.HtmlDecode(sInfo.ServiceAccount));
					sb.AppendFormat(@"<td align=""left"" style=""font-size:12px;""><a href=""http://wpa.qq.com/msgrd?V=1&Uin={0}&Menu=yes"" target=""_blank"">&nbsp;{1}</a></td>", Globals.HtmlDecode(sInfo.ServiceAccount), Globals.HtmlDecode(sInfo.ServiceName));
					sb.AppendLine(@"</tr>");
				}
				//如果是阿里旺旺
				else if (sInfo.ServiceType == OnlineServiceItemType.Taobao)
				{
					sb.AppendLine(@"<tr>");
					sb.AppendFormat(@"<td align=""right""><img border=""0"" src=""http://amos1.taobao.com/online.ww?v=2&uid={0}&s=2"" alt="""" onload='javascript:if(this.width>23)this.width=23' /></td>", Globals.HtmlDecode(sInfo.ServiceAccount));
					sb.AppendFormat(@"<td align=""left"" style=""font-size:12px;""><a target=""_blank"" href=""http://amos1.taobao.com/msg.ww?v=2&uid={0}&s=2"" >&nbsp;{1}</a></td>", Globals.HtmlDecode(sInfo.ServiceAccount), Globals.HtmlDecode(sInfo.ServiceName));
					sb.AppendLine(@"</tr>");
				}
				//如果是msn
				else if (sInfo.ServiceType == OnlineServiceItemType.Msn)
				{
					sb.AppendLine(@"<tr>");
					sb.Append(@"<td align=""right"" >");
					// The Msn image uses the same construction and onerror fallback as in
					// ShowStatic, placed here in the image cell.
					sb.AppendFormat(@"<img src=""http://osi.hshh.org:8088/msn/{0}/", Globals.HtmlDecode(sInfo.ServiceAccount));
					sb.Append(@"onurl=" + this.SkinFile + @"MsnOnline.jpg/");
					sb.Append(@"offurl=" + this.SkinFile + @"MsnOffline.jpg/");
					sb.Append(@"unknownurl=" + this.SkinFile + @"MsnOffline.jpg""");
					sb.Append(@"border=""0"" onerror=""this.onerror=null;this.src='" + this.SkinFile + @"MsnOnline.jpg';"" />");
					sb.AppendLine("</td>");
					sb.AppendFormat(@"<td align=""left"" style=""font-size:12px;""><a href=""msnim:chat?contact={0}"" target=""_blank"">&nbsp;{1}</a></td>", Globals.HtmlDecode(sInfo.ServiceAccount), Globals.HtmlDecode(sInfo.ServiceName));
					sb.AppendLine(@"</tr>");
				}
			}

			sb.AppendLine(@"</table> </td> <td width=""13"" background=""" + this.SkinFile + @"bg_right.gif"">&nbsp;</td> </tr> ");
			sb.AppendLine("<!-- 底部图片 -->");
			sb.AppendLine(@"<tr> <td colspan=""3""><img src=""" + this.SkinFile + @"buttom.gif"" width=""119"" height=""39"" alt=""""></td> </tr> </table> </td> ");

			sb.AppendLine("<!-- 初始化显示内容 -->");
			// The skin's zxkf.jpg image sits in a cell beside the frame, spanning up to 100 rows.
			sb.AppendLine(@"<td valign=""top"" align=""middle"" rowspan=""100""> <img src=""" + this.SkinFile + @"zxkf.jpg""> </td> </tr> <script language=""JavaScript1.2""> ");
			sb.AppendLine("<!--");
			// makeStatic starts only when one of the two object models exists. Under
			// document.layers, position runs on page load to shift the layer 200 pixels left and
			// make it visible.
			sb.Append(@" if (document.all||document.layers) makeStatic(); if (document.layers) { window.onload=position; } ");
			sb.AppendLine(@"var sitems=new Array(); var sitemlinks=new Array(); function hl(n) { n.className='hl'} function n(h) { h.className='n'} ");
			sb.AppendLine(" -->");
			// The closing div is written by script under the same document.all test that opened
			// it, so the opening and closing tags stay paired.
			sb.AppendLine(@"</script> </table> <script language=""JavaScript1.2""> if (document.all) document.write('</DIV>') </script> </layer> ");
			sb.AppendLine(@"<!-----------------------------  在线客服End ----------------------------------> ");

			writer.Write(sb.ToString());
		}




		/// <summary>
		/// Returns the current skin path plus an optional subfolder, ending in a slash in both
		/// branches so file names can be appended directly. For example, a value of blue gives the
		/// skin path followed by /blue/.
		/// </summary>
		public string SkinFile
		{
			get
			{
				//判断是否为定义的号，没有定义返回当前皮肤下的目录
				//否者返回当前皮肤下的定义的目录
				if (this.ViewState["SkinFile"] == null)
				{
					return Globals.GetSkinPath() + "/";
				}
				return Globals.GetSkinPath() + "/" + this.ViewState["SkinFile"].ToString() + "/";
			}
			set
			{
				// Assigning null removes the subfolder, so the getter falls back to the skin root.
				if (value == null)
				{
					this.ViewState["SkinFile"] = null;
					return;
				}
				this.ViewState["SkinFile"] = value;
			}
		}

		/// <summary>
		/// Stored in view state so it survives postbacks. Render compares it against Float and
		/// Static.
		/// </summary>
		public string Type
		{
			get
			{
				if (this.ViewState["Type"] == null)
				{
					return null;
				}
				return (string)this.ViewState["Type"];
			}
			set
			{
				if (value == null)
				{
					this.ViewState["Type"] = null;
					return;
				}
				this.ViewState["Type"] = value;
			}
		}
	}
}
