<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="cancelorder">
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
  <p>收货人：<asp:Label ID="lblShipTo" runat="server" /> 所在地区：<asp:Label ID="lblRegion" runat="server" /> 详细地址：<asp:Label ID="lblAddress" runat="server" /></p>
  <p>邮政编码：<asp:Label ID="lblZipcode" runat="server" /> 电话号码：<asp:Label ID="lblTellPhone" runat="server" /> 手机号码：<asp:Label ID="lblPhone" runat="server" /></p>
  <p>支付方式：<asp:Label ID="lblPaymentType" runat="server" /> 配送方式：<asp:Label ID="lblModeName" runat="server" /></p>
  <p>取消原因：<Lanvoza:CloseOrderReasonsRadioButtonList ID="radioCloseRoderReasons" runat="server" /></p>
  <p>其他原因：<asp:TextBox ID="txtCancelReasons" runat="server" /></p>
  <p><asp:Button ID="btnCloseOrder" runat="server" Text="取消订单" /></p>
</div>
