<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="mygrouppurchase">
  <h1>我的团购</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <asp:Label ID="lblSettingsName" runat="server" /><asp:HiddenField ID="serverTimes" runat="server" />
  <h2>进行中的团购</h2>
  <Lanvoza:Common_MyGroupBuy_GroupBuyList1 runat="server">
    <SkinTemplate>
      <asp:Repeater ID="rptListItems" runat="server">
        <ItemTemplate><p class="groupbuy"><%# Eval("ProductName") %> 数量：<%# Eval("Quantity") %> 定金：<%# Eval("Price", "{0:F2}") %> 结束时间：<%# Eval("ClosingTime") %></p></ItemTemplate>
      </asp:Repeater>
    </SkinTemplate>
  </Lanvoza:Common_MyGroupBuy_GroupBuyList1>
  <h2>成功的团购</h2>
  <Lanvoza:Common_MyGroupBuy_GroupBuyList2 runat="server">
    <SkinTemplate>
      <asp:Repeater ID="rptListItems" runat="server">
        <ItemTemplate><p class="groupbuy"><asp:CheckBox ID="checkBox" runat="server" /> <%# Eval("ProductName") %> 商品：<asp:Literal ID="litProductId" runat="server" Text='<%# Eval("ProductId") %>' /> 数量：<asp:Literal ID="litQuantity" runat="server" Text='<%# Eval("Quantity") %>' /> 定金：<%# Eval("Price", "{0:F2}") %></p></ItemTemplate>
      </asp:Repeater>
    </SkinTemplate>
  </Lanvoza:Common_MyGroupBuy_GroupBuyList2>
  <p><asp:Button ID="btnCreateOrder" runat="server" Text="生成订单" /></p>
  <h2>失败的团购</h2>
  <Lanvoza:Common_MyGroupBuy_GroupBuyList3 runat="server">
    <SkinTemplate>
      <asp:Repeater ID="rptListItems" runat="server">
        <ItemTemplate><p class="groupbuy"><%# Eval("ProductName") %> 数量：<%# Eval("Quantity") %> 定金：<%# Eval("Price", "{0:F2}") %></p></ItemTemplate>
      </asp:Repeater>
    </SkinTemplate>
  </Lanvoza:Common_MyGroupBuy_GroupBuyList3>
</div>
