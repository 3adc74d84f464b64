<%@ Control Language="C#" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="../User/Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="balancefreezedetails">
  <h1>会员冻结资金明细</h1>
  <p>用户：<asp:Literal ID="litUser" runat="server" /></p>
  <p>从 <Hi:Calendar ID="calendarStart" runat="server" /> 到 <Hi:Calendar ID="calendarEnd" runat="server" /> <asp:Button ID="btnSearch" runat="server" Text="查询" /></p>
  <table>
    <tr><th>时间</th><th>金额</th><th>备注</th></tr>
    <asp:Repeater ID="rptListItems" runat="server">
      <ItemTemplate>
        <tr><td><%# Eval("FreezeTime") %></td><td><%# Eval("Amount", "{0:F2}") %></td><td><%# Eval("Remark") %></td></tr>
      </ItemTemplate>
    </asp:Repeater>
  </table>
  <Hi:CurrentPage ID="currentPage" runat="server" />
  <UI:Pager ID="pager" runat="server" />
</div>
