<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="promotesalegifts">
  <h2>促销活动的礼品</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p><asp:Literal ID="lblCurrentPromote" runat="server" /></p>
  <asp:GridView ID="grdPromoteSales" runat="server" AutoGenerateColumns="false" DataKeyNames="GiftId" EmptyDataText="还没有赠送的礼品">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="礼品名称" DataField="GiftName" />
      <asp:BoundField HeaderText="礼品价格" DataField="GiftPrice" DataFormatString="{0:F2}" />
      <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </asp:GridView>
  <p><asp:LinkButton ID="lbtnDeleteCheck" runat="server" Text="删除选中礼品" /></p>
  <h3>添加礼品</h3>
  <p>
    礼品类型：<Hi:GiftTypeDropDownList ID="dropGiftType" runat="server" />
    礼品名称：<asp:TextBox ID="txtSearchText" runat="server" />
    <asp:Button ID="btnSearch" runat="server" Text="查询" />
  </p>
  <Lanvoza:CustomGridView ID="grdGifts" runat="server" AutoGenerateColumns="false" DataKeyNames="GiftId" EmptyDataText="没有找到礼品">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="礼品名称" DataField="Name" />
      <asp:TemplateField HeaderText="一口价">
        <ItemTemplate><Hi:FormatedMoneyLabelForAdmin ID="lblPrice" runat="server" Money='<%# Eval("SalePrice") %>' /></ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </Lanvoza:CustomGridView>
  <p><Lanvoza:CurrentPage ID="currentPage" runat="server" /></p>
  <UI:Pager ID="pager" runat="server" />
  <p><asp:Button ID="btnAddGift" runat="server" Text="添加选中礼品" /></p>
</div>
