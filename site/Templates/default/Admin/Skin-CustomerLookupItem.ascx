<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="customerlookupitem">
  <h2>选项值：<asp:Literal ID="lblCustomerLookupList" runat="server" /></h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:CustomGridView ID="grdCustomerLookupItem" runat="server" AutoGenerateColumns="false" DataKeyNames="CLLItemId" EmptyDataText="还没有选项值">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:TemplateField HeaderText="选项值"><ItemTemplate><%# Eval("ItemValue") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtEditItemValue" runat="server" Text='<%# Eval("ItemValue") %>' /></EditItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="图片"><ItemTemplate><asp:Label ID="lblImageUrl" runat="server" Text='<%# Eval("ImageUrl") %>' /></ItemTemplate><EditItemTemplate><asp:Label ID="lblImageUrl" runat="server" Text='<%# Eval("ImageUrl") %>' /> <asp:FileUpload ID="flImageUrl" runat="server" /></EditItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="重量"><ItemTemplate><%# Eval("Weight") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtEditWeight" runat="server" Text='<%# Eval("Weight") %>' /></EditItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="库存"><ItemTemplate><%# Eval("Stock") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtEditStock" runat="server" Text='<%# Eval("Stock") %>' /></EditItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="成本价"><ItemTemplate><%# Eval("CostPrice") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtEditCostPrice" runat="server" Text='<%# Eval("CostPrice") %>' /></EditItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="市场价"><ItemTemplate><%# Eval("MarketPrice") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtEditMarketPrice" runat="server" Text='<%# Eval("MarketPrice") %>' /></EditItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="一口价"><ItemTemplate><%# Eval("SalePrice") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtEditSalePrice" runat="server" Text='<%# Eval("SalePrice") %>' /></EditItemTemplate></asp:TemplateField>
      <asp:CommandField HeaderText="操作" ShowEditButton="true" EditText="编辑" UpdateText="保存" CancelText="取消" ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:LinkButton ID="lkbDeleteCheck" runat="server" Text="删除选中" /></p>
  <table>
    <tr><td>选项值：</td><td><asp:TextBox ID="txtItemValue" runat="server" /></td></tr>
    <tr><td>图片：</td><td><asp:FileUpload ID="fileUpload" runat="server" /></td></tr>
    <tr><td>重量：</td><td><asp:TextBox ID="txtWeight" runat="server" /></td></tr>
    <tr><td>库存：</td><td><asp:TextBox ID="txtStock" runat="server" /></td></tr>
    <tr><td>成本价：</td><td><asp:TextBox ID="txtCostPrice" runat="server" /></td></tr>
    <tr><td>市场价：</td><td><asp:TextBox ID="txtMarketPrice" runat="server" /></td></tr>
    <tr><td>一口价：</td><td><asp:TextBox ID="txtSalePrice" runat="server" /></td></tr>
  </table>
  <p><asp:Button ID="btnAddCustomerLookupItem" runat="server" Text="添加" /></p>
</div>
