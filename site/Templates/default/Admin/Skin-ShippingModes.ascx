<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="shippingmodes">
  <h2>配送方式</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:GridView ID="grdShippingModes" runat="server" AutoGenerateColumns="false" DataKeyNames="ModeId" EmptyDataText="还没有配送方式">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="配送方式" DataField="Name" />
      <asp:BoundField HeaderText="物流公司" DataField="ExpressCompanyName" />
      <asp:BoundField HeaderText="首重价格" DataField="Price" DataFormatString="{0:F2}" />
      <asp:HyperLinkField HeaderText="编辑" Text="编辑" DataNavigateUrlFields="ModeId" DataNavigateUrlFormatString="/admin/sales/EditShippingMode.aspx?modeId={0}" />
      <asp:TemplateField HeaderText="排序">
        <ItemTemplate>
          <asp:LinkButton ID="lkbRise" runat="server" CommandName="Rise" Text="上移" />
          <asp:LinkButton ID="lkbFall" runat="server" CommandName="Fall" Text="下移" />
        </ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate><asp:LinkButton ID="lkbDelete" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <p><asp:Button ID="lkbDelectCheck" runat="server" Text="删除" /></p>
</div>
