<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="cardorderpayment">
  <h1>选择支付方式</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <asp:Panel ID="pnlOptions" runat="server" Visible="false">
    <Lanvoza:Common_ShoppingCart_ConsigneeList runat="server" />
    <Hi:RegionsSelectWithDropDownList ID="dropRegions" runat="server" />
  </asp:Panel>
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
  <p><asp:Button ID="btnProStep" runat="server" Text="上一步" /> <asp:Button ID="btnNextStep" runat="server" Text="下一步" /></p>
</div>
