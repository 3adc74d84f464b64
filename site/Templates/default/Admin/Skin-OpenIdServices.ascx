<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="openidservices">
  <h2>信任登录</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <h3>已配置的信任登录</h3>
  <asp:Panel ID="pnlConfigedNote" runat="server">还没有配置信任登录。</asp:Panel>
  <asp:Panel ID="pnlConfigedList" runat="server">
    <asp:GridView ID="grdConfigedItems" runat="server" AutoGenerateColumns="false" DataKeyNames="FullName">
      <Columns>
        <asp:BoundField HeaderText="名称" DataField="DisplayName" />
        <asp:BoundField HeaderText="说明" DataField="ShortDescription" />
        <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:LinkButton ID="lkbDelete" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateField>
      </Columns>
    </asp:GridView>
  </asp:Panel>
  <h3>可以配置的信任登录</h3>
  <asp:Panel ID="pnlEmptyNote" runat="server">没有可以配置的信任登录。</asp:Panel>
  <asp:Panel ID="pnlEmptyList" runat="server">
    <asp:GridView ID="grdEmptyList" runat="server" AutoGenerateColumns="false" DataKeyNames="FullName">
      <Columns>
        <asp:BoundField HeaderText="名称" DataField="DisplayName" />
        <asp:BoundField HeaderText="说明" DataField="ShortDescription" />
      </Columns>
    </asp:GridView>
  </asp:Panel>
</div>
