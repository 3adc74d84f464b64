<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="cancelcardorder">
  <h1>取消订单</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <p><asp:Literal ID="litOrderItem" runat="server" /></p>
  <Lanvoza:Common_OrderManage_OrderItems runat="server">
    <SkinTemplate>
      <asp:DataList ID="dlstOrderItems" runat="server">
        <ItemTemplate><p><%# Eval("ItemDescription") %> × <%# Eval("Quantity") %></p></ItemTemplate>
      </asp:DataList>
    </SkinTemplate>
  </Lanvoza:Common_OrderManage_OrderItems>
  <p>支付方式：<asp:Label ID="lblPaymentType" runat="server" /></p>
  <p>取消原因：<Lanvoza:CloseOrderReasonsRadioButtonList ID="radioCloseRoderReasons" runat="server" /></p>
  <p>其他原因：<asp:TextBox ID="txtCancelReasons" runat="server" /></p>
  <p><asp:Button ID="btnCloseOrder" runat="server" Text="取消订单" /></p>
</div>
