<%@ Control Language="C#" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="../User/Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="takepercentagerecords">
  <h1>提成记录</h1>
  <p>从 <Hi:Calendar ID="calendarStart" runat="server" /> 到 <Hi:Calendar ID="calendarEnd" runat="server" /> <asp:Button ID="btnAgentTakePercentageRecords" runat="server" Text="查询" /></p>
  <table>
    <tr><th>时间</th><th>订单号</th><th>会员</th><th>提成</th></tr>
    <asp:Repeater ID="rptListItems" runat="server">
      <ItemTemplate>
        <tr><td><%# Eval("DeductDate") %></td><td><%# Eval("OrderId") %></td><td><%# Eval("KidUserName") %></td><td><%# Eval("DeductValues", "{0:F2}") %></td></tr>
      </ItemTemplate>
    </asp:Repeater>
  </table>
  <Hi:CurrentPage ID="currentPage" runat="server" />
  <UI:Pager ID="pager" runat="server" />
</div>
