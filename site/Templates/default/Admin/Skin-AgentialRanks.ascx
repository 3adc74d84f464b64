<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="agentialranks">
  <h2><asp:Literal ID="lblAgentRankTitle" runat="server" Text="代理商等级" /></h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:CustomGridView ID="grdAgentialRanks" runat="server" AutoGenerateColumns="false" DataKeyNames="RankId" EmptyDataText="还没有代理商等级">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="等级名称" DataField="Name" />
      <asp:BoundField HeaderText="会员等级数" DataField="NumberOfMemberRanks" />
      <asp:TemplateField HeaderText="描述">
        <ItemTemplate><%# Eval("Description") %></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txtDescription" runat="server" Text='<%# Bind("Description") %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:HyperLinkField HeaderText="商品价格" Text="设置" DataNavigateUrlFields="RankId" DataNavigateUrlFormatString="/admin/product/SetProductAgentPrice.aspx?rankId={0}" />
      <asp:HyperLinkField HeaderText="选项价格" Text="设置" DataNavigateUrlFields="RankId" DataNavigateUrlFormatString="/admin/product/ProductLookupListAgentPrices.aspx?rankId={0}" />
      <asp:CommandField HeaderText="操作" ShowEditButton="true" EditText="编辑" UpdateText="保存" CancelText="取消" ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:Button ID="lkbtnDeleteCheck" runat="server" Text="删除选中" /></p>
  <h3>添加代理商等级</h3>
  <p>等级名称：<asp:TextBox ID="txtRankName" runat="server" /></p>
  <p>等级描述：<asp:TextBox ID="txtRankDesc" runat="server" /></p>
  <p>可设会员等级数：<asp:TextBox ID="txtNumberOfMemberRanks" runat="server" /></p>
  <p>价格：<Lanvoza:PriceTypeDropDownList ID="dropPriceType" runat="server" /> <Lanvoza:PriceOperationsDownList ID="dropPriceOperateions" runat="server" />
    <asp:TextBox ID="txtValue" runat="server" /></p>
  <p><asp:Button ID="btnSubmitAgentialRanks" runat="server" Text="添加" /></p>
</div>
