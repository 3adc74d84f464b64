<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="suppliers">
  <h2>供货商管理</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:GridView ID="grdSuppliers" runat="server" AutoGenerateColumns="false" DataKeyNames="SupplierId" EmptyDataText="还没有供货商">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="供货商名称" DataField="Name" HtmlEncode="false" />
      <asp:BoundField HeaderText="联系人" DataField="Contact" HtmlEncode="false" />
      <asp:BoundField HeaderText="电话" DataField="TelPhone" HtmlEncode="false" />
      <asp:BoundField HeaderText="手机" DataField="CellPhone" HtmlEncode="false" />
      <asp:BoundField HeaderText="地址" DataField="Address" HtmlEncode="false" />
      <asp:CommandField HeaderText="操作" ShowEditButton="true" EditText="编辑" ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </asp:GridView>
  <p><asp:Button ID="lkbtnDeleteCheck" runat="server" Text="删除选中" /></p>
  <UI:Pager ID="pager" runat="server" />
  <h3><asp:Literal ID="lblSupplierTitle" runat="server" /></h3>
  <table>
    <tr><td>供货商名称：</td><td><asp:TextBox ID="txtSupplierName" runat="server" /></td></tr>
    <tr><td>联系人：</td><td><asp:TextBox ID="txtContace" runat="server" /></td></tr>
    <tr><td>电话：</td><td><asp:TextBox ID="txtTellPhone" runat="server" /></td></tr>
    <tr><td>手机：</td><td><asp:TextBox ID="txtCellPhone" runat="server" /></td></tr>
    <tr><td>地址：</td><td><asp:TextBox ID="txtaddress" runat="server" /></td></tr>
    <tr><td>备注：</td><td><asp:TextBox ID="txtRemark" runat="server" TextMode="MultiLine" /></td></tr>
  </table>
  <p><asp:Button ID="btnSubmitSuppliers" runat="server" Text="保存" /> <asp:Button ID="btnCancel" runat="server" Text="取消" /></p>
</div>
