<%@ Control Language="C#" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="../User/Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="membranks">
  <h1>会员等级</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <asp:GridView ID="grdMemberRankList" runat="server" AutoGenerateColumns="false" DataKeyNames="RankId" EmptyDataText="还没有会员等级">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="checkboxCol" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField HeaderText="等级名称" DataField="Name" />
      <asp:BoundField HeaderText="折扣" DataField="DiscountRate" DataFormatString="{0:0.#}" />
      <asp:BoundField HeaderText="积分" DataField="Point" />
      <asp:CheckBoxField HeaderText="默认" DataField="IsDefault" />
      <asp:ButtonField HeaderText="设为默认" CommandName="SetYesOrNo" Text="设为默认" />
      <asp:CommandField HeaderText="操作" ShowEditButton="true" EditText="编辑" ShowDeleteButton="true" DeleteText="删除" />
      <asp:TemplateField HeaderText="价格">
        <ItemTemplate>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentSetProductMemberPrice", Eval("RankId")) %>">商品价格</a>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentSetPLLMemberPrices", Eval("RankId")) %>">选项价格</a>
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <p><asp:LinkButton ID="lkbtnDeleteCheck" runat="server" Text="删除选中" /></p>
  <h2><asp:Literal ID="lblMemberRankTitle" runat="server" /></h2>
  <p>等级名称：<asp:TextBox ID="txtRankName" runat="server" /></p>
  <p>等级描述：<asp:TextBox ID="txtRankDesc" runat="server" /></p>
  <p>所需积分：<asp:TextBox ID="txtPoint" runat="server" /></p>
  <p>订单数量：<asp:TextBox ID="txtOrderQuantity" runat="server" /></p>
  <p>消费金额：<asp:TextBox ID="txtExpenditure" runat="server" /> <asp:Label ID="lblCurrencyCode" runat="server" /></p>
  <p>折扣（1-10）：<asp:TextBox ID="txtDiscountRate" runat="server" Text="10" /></p>
  <p>默认等级：<UI:YesNoRadioButtonList ID="chkIsDefault" runat="server" /></p>
  <p><asp:Button ID="btnSubmitMemberRanks" runat="server" /> <asp:Button ID="btnCanel" runat="server" Text="取消" /></p>
</div>
