<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="countdownview">
  <p>抢购商品：<Lanvoza:GroupBuyProductDropDownList ID="dropGroupBuyProduct" runat="server" /></p>
  <p>结束时间：<Lanvoza:WebCalendar ID="calendarEnd" runat="server" /> <asp:DropDownList ID="dropHour" runat="server" />时</p>
  <p>抢购价格：<asp:TextBox ID="txtPrice" runat="server" /></p>
  <p>活动说明：<asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" /></p>
</div>
