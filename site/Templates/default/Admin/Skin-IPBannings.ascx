<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="ipbannings">
  <h2>IP 禁止</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:Repeater ID="rptIPList" runat="server">
    <HeaderTemplate><ul></HeaderTemplate>
    <ItemTemplate>
      <li><asp:CheckBox ID="checkboxCol" runat="server" /> <asp:Label ID="lblIPAddress" runat="server" /> <asp:LinkButton ID="lbtnDelete" runat="server" Text="删除" /></li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
  </asp:Repeater>
  <p><asp:Button ID="lkbtnDeleteCheck" runat="server" Text="删除选中" /></p>
  <p>IP 地址：<asp:TextBox ID="txtIPAddress" runat="server" /> 至 <asp:TextBox ID="txtIPEnd" runat="server" /> <asp:Button ID="btnAddIPAddress" runat="server" Text="添加" /></p>
</div>
