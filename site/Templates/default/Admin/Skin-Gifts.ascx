<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="gifts">
  <h2>礼品管理</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p><a href="/admin/promotion/AddGift.aspx?giftTypes=4">添加礼品</a> <a href="/admin/promotion/AddDigitGift.aspx">添加卡号礼品</a></p>
  <Lanvoza:GiftSearch ID="giftSearch" runat="server">
    <SkinTemplate>
      <p>
        礼品名称：<asp:TextBox ID="txtSearchText" runat="server" />
        商家编码：<asp:TextBox ID="txtSKU" runat="server" />
        <Lanvoza:GiftStatusRadioButtonList ID="radlIsGetForManage" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" />
        每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
        <asp:Button ID="btnSearchButton" runat="server" Text="查询" />
      </p>
    </SkinTemplate>
  </Lanvoza:GiftSearch>
  <Lanvoza:CustomGridView ID="grdGift" runat="server" AutoGenerateColumns="false" DataKeyNames="GiftId" EmptyDataText="还没有礼品">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="礼品名称" DataField="Name" HtmlEncode="false" />
      <asp:BoundField HeaderText="商家编码" DataField="SKU" HtmlEncode="false" />
      <asp:BoundField HeaderText="兑换积分" DataField="ExchangePoints" />
      <asp:TemplateField HeaderText="库存">
        <ItemTemplate><asp:TextBox ID="txtStock" runat="server" Text='<%# Eval("Stock") %>' /> <asp:LinkButton ID="btnSetStock" runat="server" CommandName="SetStock" Text="保存库存" /></ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <asp:LinkButton ID="lkbEdit" runat="server" CommandName="Edit" Text="编辑" Visible='<%# Eval("GiftType", "{0}") != "5" %>' />
          <asp:HyperLink ID="hlinkEditDigitGift" runat="server" Text="编辑" Visible='<%# Eval("GiftType", "{0}") == "5" %>' NavigateUrl='<%# "/admin/promotion/EditDigitGift.aspx?giftId=" + Eval("GiftId") %>' />
          <asp:HyperLink ID="hlinkGiftCard" runat="server" Text="充值卡" Visible='<%# Eval("GiftType", "{0}") == "5" %>' NavigateUrl='<%# "/admin/promotion/GiftRechargeableCard.aspx?giftId=" + Eval("GiftId") %>' />
          <asp:LinkButton ID="lkbDelete" runat="server" CommandName="Delete" Text="删除" />
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </Lanvoza:CustomGridView>
  <p><asp:Button ID="lkbDelectCheck" runat="server" Text="删除选中" /></p>
  <UI:Pager ID="pager" runat="server" />
</div>
