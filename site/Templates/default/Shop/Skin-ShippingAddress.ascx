<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="shippingaddress">
  <h1>填写收货信息</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:Common_ShoppingCart_ConsigneeList runat="server" AutoPostBack="true" />
  <p>收货人：<Lanvoza:Common_ShoppingCart_ConsigneeName runat="server" /></p>
  <p>所在地区：<Hi:RegionsSelectWithDropDownList ID="dropRegions" runat="server" /></p>
  <p>详细地址：<Lanvoza:Common_ShoppingCart_ConsigneeAddress runat="server" /></p>
  <p>邮政编码：<Lanvoza:Common_ShoppingCart_ConsigneePostCode runat="server" /></p>
  <p>电子邮件：<Lanvoza:Common_ShoppingCart_ConsigneeEmail runat="server" /></p>
  <p>电话号码：<Lanvoza:Common_ShoppingCart_ConsigneeTel runat="server" /></p>
  <p>手机号码：<Lanvoza:Common_ShoppingCart_ConsigneeHandSet runat="server" /></p>
  <h2>配送方式</h2>
  <Lanvoza:Common_ShoppingCart_ShippingModeTable runat="server">
    <SkinTemplate>
      <asp:GridView ID="grdShippingMode" runat="server" AutoGenerateColumns="false" DataKeyNames="ModeId" ShowHeader="false">
        <Columns>
          <asp:TemplateField>
            <ItemTemplate><Hi:GroupRadioButton ID="radioButton" runat="server" GroupName="shippingMode" Text='<%# Eval("Name") %>' /></ItemTemplate>
          </asp:TemplateField>
        </Columns>
      </asp:GridView>
    </SkinTemplate>
  </Lanvoza:Common_ShoppingCart_ShippingModeTable>
  <h2>支付方式</h2>
  <Lanvoza:Common_ShoppingCart_PaymentTable runat="server">
    <SkinTemplate>
      <asp:GridView ID="grdPayment" runat="server" AutoGenerateColumns="false" DataKeyNames="Gateway" ShowHeader="false">
        <Columns>
          <asp:TemplateField>
            <ItemTemplate><Hi:GroupRadioButton ID="radButton" runat="server" GroupName="payment" Text='<%# Eval("Name") %>' /></ItemTemplate>
          </asp:TemplateField>
        </Columns>
      </asp:GridView>
    </SkinTemplate>
  </Lanvoza:Common_ShoppingCart_PaymentTable>
  <Hi:Common_OrderOptions ID="list_Common_OrderOptions" runat="server" />
  <p><asp:Button ID="btnProStep" runat="server" Text="上一步" /> <asp:Button ID="btnNextStep" runat="server" Text="下一步" /></p>
</div>
