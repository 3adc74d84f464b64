<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="kidmemberranks">
  <h2>代理商的会员等级：<asp:Label ID="litAgent" runat="server" /></h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:GridView ID="grdKidMemberRankList" runat="server" AutoGenerateColumns="false" DataKeyNames="RankId" EmptyDataText="还没有会员等级">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="等级名称" DataField="Name" HtmlEncode="false" />
      <asp:BoundField HeaderText="积分" DataField="Point" />
      <asp:BoundField HeaderText="折扣" DataField="DiscountRate" />
      <asp:HyperLinkField HeaderText="商品价格" Text="查看" DataNavigateUrlFields="RankId,CreatorUserId" DataNavigateUrlFormatString="/admin/product/SetProductMemberPriceForAgent.aspx?rankId={0}&agentId={1}" />
      <asp:HyperLinkField HeaderText="选项价格" Text="查看" DataNavigateUrlFields="RankId" DataNavigateUrlFormatString="/admin/product/ProductLookupListMemberPricesForAgent.aspx?rankId={0}" />
      <asp:TemplateField HeaderText="默认">
        <ItemTemplate><asp:LinkButton ID="lkbDefault" runat="server" CommandName="SetYesOrNo" Text='<%# (bool)Eval("IsDefault") ? "是" : "设为默认" %>' /></ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <asp:Button ID="lkbEdit" runat="server" CommandName="Edit" Text="编辑" />
          <asp:LinkButton ID="lkbDelete" runat="server" CommandName="Delete" Text="删除" />
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <p><asp:Button ID="lkbtnDeleteCheck" runat="server" Text="删除选中" /></p>
  <h3><asp:Literal ID="lblMemberRankTitle" runat="server" Text="添加会员等级" /></h3>
  <p>等级名称：<asp:TextBox ID="txtRankName" runat="server" /></p>
  <p>等级描述：<asp:TextBox ID="txtRankDesc" runat="server" /></p>
  <p>所需积分：<asp:TextBox ID="txtPoint" runat="server" /></p>
  <p>订单数量：<asp:TextBox ID="txtOrderQuantity" runat="server" /></p>
  <p>消费金额：<asp:TextBox ID="txtExpenditure" runat="server" /> <asp:Label ID="lblCurrencyCode" runat="server" /></p>
  <p>折扣：<asp:TextBox ID="txtDiscountRate" runat="server" /></p>
  <p>设为默认：<UI:YesNoRadioButtonList ID="chkIsDefault" runat="server" /></p>
  <p><asp:Button ID="btnSubmitMemberRanks" runat="server" Text="添加" /> <asp:Button ID="btnCanel" runat="server" Text="取消" /></p>
</div>
