<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="grouppurchaseaddress">
  <h1>团购订单：收货信息</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <p>常用地址：<Lanvoza:ShipppingAddressRadioButtonList ID="radlAddress" runat="server" AutoPostBack="true" /></p>
  <p>收货人：<asp:TextBox ID="txtShipTo" runat="server" /></p>
  <p>所在地区：<Hi:RegionsSelectWithDropDownList ID="dropRegions" runat="server" /></p>
  <p>详细地址：<asp:TextBox ID="txtAddress" runat="server" /></p>
  <p>邮政编码：<asp:TextBox ID="txtZipcode" runat="server" /></p>
  <p>电子邮件：<asp:TextBox ID="txtEmailAddress" runat="server" /></p>
  <p>手机号码：<asp:TextBox ID="txtCellPhone" runat="server" /></p>
  <p>电话号码：<asp:TextBox ID="txtTelPhone" runat="server" /></p>
  <asp:Panel ID="IsShipping" runat="server">
    <p>配送方式：</p>
    <Lanvoza:Common_ShoppingCart_ShippingModeTable runat="server">
      <SkinTemplate>
        <asp:GridView ID="grdShippingMode" runat="server" AutoGenerateColumns="false" DataKeyNames="ModeId" EmptyDataText="没有配送方式">
          <Columns>
            <asp:TemplateField><ItemTemplate><Hi:GroupRadioButton ID="radioButton" runat="server" GroupName="shippingMode" /></ItemTemplate></asp:TemplateField>
            <asp:BoundField HeaderText="配送方式" DataField="Name" />
          </Columns>
        </asp:GridView>
      </SkinTemplate>
    </Lanvoza:Common_ShoppingCart_ShippingModeTable>
  </asp:Panel>
  <p>支付方式：<asp:Literal ID="litPayMent" runat="server" /></p>
  <p><asp:Button ID="btnProStep" runat="server" Text="上一步" /> <asp:Button ID="btnNextStep" runat="server" Text="下一步" /></p>
</div>
