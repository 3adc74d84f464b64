<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="memberranks">
  <h2><asp:Literal ID="lblMemberRankTitle" runat="server" Text="会员等级" /></h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:GridView ID="grdMemberRankList" runat="server" AutoGenerateColumns="false" DataKeyNames="RankId" EmptyDataText="还没有会员等级">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="等级名称" DataField="Name" />
      <asp:TemplateField HeaderText="描述">
        <ItemTemplate><%# Eval("Description") %></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txtDescription" runat="server" Text='<%# Bind("Description") %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:BoundField HeaderText="积分" DataField="Point" />
      <asp:TemplateField HeaderText="默认">
        <ItemTemplate><asp:LinkButton ID="lkbDefault" runat="server" CommandName="SetYesOrNo" Text='<%# (bool)Eval("IsDefault") ? "是" : "设为默认" %>' /></ItemTemplate>
      </asp:TemplateField>
      <asp:HyperLinkField HeaderText="商品价格" Text="设置" DataNavigateUrlFields="RankId" DataNavigateUrlFormatString="/admin/product/SetProductMemberPrice.aspx?rankId={0}" />
      <asp:HyperLinkField HeaderText="选项价格" Text="设置" DataNavigateUrlFields="RankId" DataNavigateUrlFormatString="/admin/product/ProductLookupListMemberPrices.aspx?rankId={0}" />
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <asp:LinkButton ID="lkbEdit" runat="server" CommandName="Edit" Text="编辑" />
          <asp:LinkButton ID="lkbDelete" runat="server" CommandName="Delete" Text="删除" />
        </ItemTemplate>
        <EditItemTemplate>
          <asp:LinkButton ID="lkbUpdate" runat="server" CommandName="Update" Text="保存" />
          <asp:LinkButton ID="lkbCancel" runat="server" CommandName="Cancel" Text="取消" />
        </EditItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <p><asp:Button ID="lkbtnDeleteCheck" runat="server" Text="删除选中" /></p>
  <h3>添加会员等级</h3>
  <p>等级名称：<asp:TextBox ID="txtRankName" runat="server" /></p>
  <p>等级描述：<asp:TextBox ID="txtRankDesc" runat="server" /></p>
  <p>所需积分：<asp:TextBox ID="txtPoint" runat="server" /></p>
  <p>价格：<Lanvoza:PriceTypeDropDownList ID="dropPriceType" runat="server" /> <Lanvoza:PriceOperationsDownList ID="dropPriceOperateions" runat="server" />
    <asp:TextBox ID="txtValue" runat="server" /> <asp:Label ID="lblCurrencyCode" runat="server" /></p>
  <p>设为默认：<UI:YesNoRadioButtonList ID="chkIsDefault" runat="server" /></p>
  <p><asp:Button ID="btnSubmitMemberRanks" runat="server" Text="添加" /></p>
</div>
