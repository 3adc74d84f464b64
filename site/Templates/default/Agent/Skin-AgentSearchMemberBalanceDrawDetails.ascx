<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="../User/Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="balancedrawrequest">
  <h1>会员提现申请记录</h1>
  <p>用户：<asp:Literal ID="litUser" runat="server" /></p>
  <p>从 <Hi:Calendar ID="calendarStart" runat="server" /> 到 <Hi:Calendar ID="calendarEnd" runat="server" />
    状态：<Lanvoza:Common_Advance_RequestMoneySelect runat="server" /> <asp:Button ID="btnSearch" runat="server" Text="查询" /></p>
  <table>
    <tr><th>申请时间</th><th>金额</th><th>状态</th><th>备注</th></tr>
    <asp:Repeater ID="rptListItems" runat="server">
      <ItemTemplate>
        <tr><td><%# Eval("RequestTime") %></td><td><%# Eval("Amount", "{0:F2}") %></td><td><%# HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_Text" + Eval("RequestStatus")) ?? HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_TextOther") %></td><td><%# Eval("Remark") %></td></tr>
      </ItemTemplate>
    </asp:Repeater>
  </table>
  <Hi:CurrentPage ID="currentPage" runat="server" />
  <UI:Pager ID="pager" runat="server" />
</div>
