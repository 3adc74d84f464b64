<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="addpresent">
  <h2>添加满就送礼品促销</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:PromoteView ID="addpromoteSales" runat="server" SkinName="Admin/Skin-PromoteView.ascx" />
  <Lanvoza:PresentView ID="addPresent" runat="server" SkinName="Admin/Skin-PresentView.ascx" />
  <h3>赠送的礼品</h3>
  <asp:GridView ID="grdPromoteSales" runat="server" AutoGenerateColumns="false" DataKeyNames="GiftId" EmptyDataText="还没有选择礼品">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="礼品名称" DataField="Name" />
      <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
    </Columns>
  </asp:GridView>
  <p><Lanvoza:DeleteImageLinkButton ID="lbtnDeleteCheck" runat="server" Text="删除" /></p>
  <UI:Pager ID="presentPager" runat="server" />
  <p><a href="javascript:window['dialogGifts'].show();">选择礼品</a></p>
  <UI:Dialog ID="dialogGifts" runat="server" Title="选择礼品">
    <Content>
      礼品名称：<asp:TextBox ID="txtGiftName" runat="server" />
      <UI:CallBack ID="CB_cbGrdGifts" runat="server">
        <Content>
          <UI:Grid ID="grdGifts" runat="server" AutoGenerateColumns="false" DataKeyNames="GiftId">
            <Columns>
              <Lanvoza:CheckBoxColumn />
              <asp:BoundField HeaderText="礼品名称" DataField="Name" />
            </Columns>
          </UI:Grid>
        </Content>
      </UI:CallBack>
      <UI:CallBack ID="CB_Pager" runat="server">
        <Content><UI:Pager ID="pager" runat="server" /></Content>
      </UI:CallBack>
    </Content>
  </UI:Dialog>
  <p><asp:Button ID="btnAddGift" runat="server" Text="添加选中礼品" /></p>
  <p><asp:Button ID="btnAddPresent" runat="server" Text="添加" /></p>
</div>
