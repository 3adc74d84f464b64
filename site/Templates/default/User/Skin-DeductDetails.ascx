<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="deductdetails">
  <h1>提成明细</h1>
  <p>从 <Hi:Calendar ID="calendarStart" runat="server" /> 到 <Hi:Calendar ID="calendarEnd" runat="server" /> <asp:Button ID="btnQueryDeductDetails" runat="server" Text="查询" /></p>
  <asp:Repeater ID="rptListItems" runat="server">
    <ItemTemplate>
      <p class="deduct"><%# Eval("DeductDate") %> 会员：<%# Eval("KidUserName") %> 订单：<%# Eval("OrderId") %> 提成：<%# Eval("DeductValues", "{0:F2}") %></p>
    </ItemTemplate>
  </asp:Repeater>
  <Hi:CurrentPage ID="currentPage" runat="server" />
  <UI:Pager ID="pager" runat="server" />
</div>
