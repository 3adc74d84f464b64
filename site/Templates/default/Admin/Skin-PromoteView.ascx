<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Kind" Namespace="kindeditor.Net" Assembly="kindeditor.Net" %>
<div class="promoteview">
  <p>活动名称：<asp:TextBox ID="txtPromoteSalesName" runat="server" /></p>
  <p>开始日期：<Lanvoza:WebCalendar ID="calendarStart" runat="server" /> 结束日期：<Lanvoza:WebCalendar ID="calendarEnd" runat="server" /></p>
  <p>活动描述：<Kind:KindeditorControl ID="fckDescription" runat="server" /></p>
</div>
