<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="cardonline">
  <h1>我的点卡</h1>
  <Lanvoza:Common_MyCard_CardList runat="server">
    <SkinTemplate>
      <asp:GridView ID="grdCardProduct" runat="server" AutoGenerateColumns="false" DataKeyNames="ItemId" EmptyDataText="没有点卡">
        <Columns>
          <asp:BoundField HeaderText="订单号" DataField="OrderId" />
          <asp:BoundField HeaderText="商品" DataField="ItemDescription" />
          <asp:BoundField HeaderText="数量" DataField="Quantity" />
          <asp:CommandField ShowDeleteButton="true" DeleteText="查看卡号" />
        </Columns>
      </asp:GridView>
    </SkinTemplate>
  </Lanvoza:Common_MyCard_CardList>
  <Hi:CurrentPage ID="currentPage" runat="server" />
  <UI:Pager ID="pager" runat="server" />
  <Lanvoza:Common_MyCard_ExtCard runat="server">
    <SkinTemplate>
      <asp:DataList ID="grdCardRecords" runat="server">
        <ItemTemplate><p class="card">卡号：<%# Eval("Numero") %> 密码：<%# Eval("Password") %> 有效期：<%# Eval("DueTime", "{0:yyyy-MM-dd}") %></p></ItemTemplate>
      </asp:DataList>
    </SkinTemplate>
  </Lanvoza:Common_MyCard_ExtCard>
</div>
