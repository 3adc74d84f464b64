<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<asp:Repeater ID="rptOptions" runat="server">
  <ItemTemplate>
    <h4><asp:Label ID="lblCLLId" runat="server" Text='<%# Eval("CLListId") %>' Visible="false" /><%# Eval("Name") %></h4>
    <asp:GridView ID="grdOptionItems" runat="server" AutoGenerateColumns="false" DataKeyNames="CLLItemId">
      <Columns>
        <asp:TemplateField HeaderText="选择"><ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate></asp:TemplateField>
        <asp:BoundField HeaderText="选项值" DataField="ItemValue" />
        <asp:TemplateField HeaderText="默认"><ItemTemplate><Lanvoza:GroupRadioButton ID="radIsDefault" runat="server" GroupName="IsDefault" /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField HeaderText="价格"><ItemTemplate><asp:TextBox ID="txtSalePrice" runat="server" /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField HeaderText="参与折扣"><ItemTemplate><asp:CheckBox ID="chkParticipateInDiscount" runat="server" /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField HeaderText="说明"><ItemTemplate><asp:TextBox ID="txtDescription" runat="server" /></ItemTemplate></asp:TemplateField>
      </Columns>
    </asp:GridView>
  </ItemTemplate>
</asp:Repeater>
