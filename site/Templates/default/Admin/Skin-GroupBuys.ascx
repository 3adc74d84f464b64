<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="groupbuys">
  <h2>团购活动</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>商品名称：<asp:TextBox ID="txtSearchText" runat="server" /> <asp:Button ID="btnSearch" runat="server" Text="查询" /></p>
  <Lanvoza:CustomGridView ID="grdGroupBuys" runat="server" AutoGenerateColumns="false" DataKeyNames="GroupBuyId" EmptyDataText="没有团购活动">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
      <asp:BoundField HeaderText="团购价" DataField="Price" DataFormatString="{0:F2}" />
      <asp:BoundField HeaderText="满足数量" DataField="Count" />
      <asp:BoundField HeaderText="已订购" DataField="ProdcutQuantity" />
      <asp:BoundField HeaderText="结束时间" DataField="EndDate" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
      <asp:HyperLinkField HeaderText="编辑" Text="编辑" DataNavigateUrlFields="GroupBuyId" DataNavigateUrlFormatString="/admin/promotion/EditGroupBuy.aspx?GroupBuyId={0}" />
      <asp:TemplateField HeaderText="排序">
        <ItemTemplate>
          <asp:LinkButton ID="lkbRise" runat="server" CommandName="Rise" Text="上移" />
          <asp:LinkButton ID="lkbFall" runat="server" CommandName="Fall" Text="下移" />
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:Button ID="btnDelete" runat="server" Text="删除" /></p>
  <UI:Pager ID="pager" runat="server" />
</div>
