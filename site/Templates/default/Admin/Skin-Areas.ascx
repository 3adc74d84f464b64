<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="areas">
  <h2>配送区域</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:GridView ID="grdAreas" runat="server" AutoGenerateColumns="false" DataKeyNames="AreaId" EmptyDataText="还没有配送区域">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:TemplateField HeaderText="区域名称">
        <ItemTemplate><%# Eval("Name") %></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txtName" runat="server" Text='<%# Eval("Name") %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:CommandField HeaderText="操作" ShowEditButton="true" EditText="编辑" UpdateText="保存" CancelText="取消" ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </asp:GridView>
  <p><asp:Button ID="lkbDelectCheck" runat="server" Text="删除" /></p>
  <p>区域名称：<asp:TextBox ID="txtAddName" runat="server" /> <asp:Button ID="lkbCreate" runat="server" Text="添加" /></p>
</div>
