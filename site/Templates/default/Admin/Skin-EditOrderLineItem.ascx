<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="editorderlineitem">
  <h2>代客下单：修改订单商品</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:CustomGridView ID="grdProducts" runat="server" AutoGenerateColumns="false" DataKeyNames="ItemId">
    <Columns>
      <asp:BoundField HeaderText="商品名称" DataField="ItemDescription" />
      <asp:BoundField HeaderText="商家编码" DataField="SKU" />
      <asp:BoundField HeaderText="单价" DataField="ItemAdjustedPrice" DataFormatString="{0:F2}" />
      <asp:TemplateField HeaderText="数量">
        <ItemTemplate><asp:TextBox ID="txtQuantity" runat="server" Text='<%# Eval("Quantity") %>' /></ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <asp:LinkButton ID="lkbtnUpdate" runat="server" CommandName="UpdateLine" Text="修改数量" />
          <asp:LinkButton ID="lkbtnRemove" runat="server" CommandName="Remove" Text="删除" />
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:Literal ID="litDiscountName" runat="server" /> <asp:Literal ID="litDiscountValue" runat="server" /> 合计：<asp:Literal ID="lblTotalMoney" runat="server" /></p>
  <p><asp:Button ID="btnCreateOrder" runat="server" Text="下一步" /></p>
</div>
