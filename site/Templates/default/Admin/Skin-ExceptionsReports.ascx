<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="exceptionsreports">
  <h2>异常报告</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:Repeater ID="rptExceptionList" runat="server">
    <HeaderTemplate><ul></HeaderTemplate>
    <ItemTemplate>
      <li><asp:CheckBox ID="checkboxCol" runat="server" /> <asp:Label ID="lblExceptionId" runat="server" Text='<%# Eval("ExceptionID") %>' Visible="false" />
        <%# Eval("DateCreated", "{0:yyyy-MM-dd HH:mm}") %> <%# Eval("HttpPathAndQuery") %> <%# Eval("LoggedException") %>
        <asp:LinkButton ID="lkbDelete" runat="server" CommandName="Delete" CommandArgument='<%# Container.ItemIndex %>' Text="删除" /></li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
  </asp:Repeater>
  <p><asp:LinkButton ID="lkbtnDeleteCheck" runat="server" Text="删除选中" /> 第 <Lanvoza:CurrentPage ID="currentPage" runat="server" /> 页</p>
  <UI:Pager ID="pager" runat="server" />
</div>
