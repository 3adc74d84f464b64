<%@ Control Language="C#" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="mondifyshippingmode">
  <h1>修改配送方式</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <asp:GridView ID="grdShippingMode" runat="server" AutoGenerateColumns="false" DataKeyNames="ModeId" ShowHeader="false">
    <Columns>
      <asp:TemplateField>
        <ItemTemplate><Hi:GroupRadioButton ID="radioButton" runat="server" GroupName="shippingMode" Text='<%# Eval("Name") %>' /></ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <p><asp:Button ID="btnEditMode" runat="server" Text="修改" Visible="false" /> <asp:Button ID="btnReturn" runat="server" Text="返回" /></p>
</div>
