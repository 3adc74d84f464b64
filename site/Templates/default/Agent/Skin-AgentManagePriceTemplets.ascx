<%@ Control Language="C#" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="../User/Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="pricetemplets">
  <h1>价格模板</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <p>模板名称：<Hi:DefaultButtonTextBox ID="txtTempletName" runat="server" /> 每页显示：<Hi:PageSizeDropDownList ID="dropPageSize" runat="server" />
    <asp:Button ID="btnQueryAgentManagePriceTemplets" runat="server" Text="查询" /></p>
  <Hi:CustomGridView ID="grdAgentManagePriceTemplets" runat="server" AutoGenerateColumns="false" DataKeyNames="TempletId" EmptyDataText="还没有价格模板">
    <Columns>
      <Hi:CheckBoxColumn />
      <asp:TemplateField HeaderText="模板名称">
        <ItemTemplate><%# Eval("Name") %></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txtEditTempletName" runat="server" Text='<%# Lanvoza.SystemServices.Globals.HtmlDecode((string)Eval("Name")) %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="备注">
        <ItemTemplate><%# Eval("Remark") %></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txtEditTempletRemark" runat="server" Text='<%# Lanvoza.SystemServices.Globals.HtmlDecode(Eval("Remark") as string) %>' /></EditItemTemplate>
      </asp:TemplateField>
      <asp:CommandField HeaderText="操作" ShowEditButton="true" EditText="编辑" UpdateText="保存" CancelText="取消" ShowDeleteButton="true" DeleteText="删除" />
      <asp:TemplateField HeaderText="价格">
        <ItemTemplate>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentSetProductTempletPrice", Eval("TempletId")) %>">商品价格</a>
          <a href="<%# Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentSetPLLTempletPrices", Eval("TempletId")) %>">选项价格</a>
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </Hi:CustomGridView>
  <p><asp:LinkButton ID="lkbDeleteCheck" runat="server" Text="删除选中" /></p>
  <Hi:CurrentPage ID="currentPage" runat="server" />
  <UI:Pager ID="pager" runat="server" />
  <h2>添加价格模板</h2>
  <p>模板名称：<Hi:DefaultButtonTextBox ID="txtAddTempletName" runat="server" /></p>
  <p>备注：<Hi:DefaultButtonTextBox ID="txtAddTempletRemark" runat="server" /></p>
  <p>复制价格自：<Hi:PriceTempletDropDownList ID="dropPriceTemplet" runat="server" /></p>
  <p><asp:Button ID="btnAddAgentManagePriceTemplets" runat="server" Text="添加" /></p>
</div>
