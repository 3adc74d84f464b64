<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="../User/Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="pllmemberprices">
  <h1>设置商品选项会员价格：<asp:Label ID="lblMemberRank" runat="server" /></h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:AgentProductSearch ID="productSearch" runat="server">
    <SkinTemplate>
      <p>商品名称：<asp:TextBox ID="txtSearchText" runat="server" /> 货号：<asp:TextBox ID="txtSKU" runat="server" />
        每页显示：<Hi:PageSizeDropDownList ID="dropPageSize" runat="server" /> <asp:Button ID="btnSearch" runat="server" Text="查询" /></p>
    </SkinTemplate>
  </Lanvoza:AgentProductSearch>
  <asp:GridView ID="grdProducts" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId" EmptyDataText="没有找到有选项的商品">
    <Columns>
      <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
      <asp:BoundField HeaderText="货号" DataField="SKU" />
      <asp:TemplateField HeaderText="商品选项">
        <ItemTemplate>
          <asp:GridView ID="grdProductOptions" runat="server" AutoGenerateColumns="false" DataKeyNames="CLListId" ShowHeader="false">
            <Columns>
              <asp:BoundField DataField="Name" />
              <asp:TemplateField>
                <ItemTemplate>
                  <asp:GridView ID="grdProductOptionsItem" runat="server" AutoGenerateColumns="false" DataKeyNames="CLLItemId">
                    <Columns>
                      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="checkboxCol" runat="server" /></ItemTemplate></asp:TemplateField>
                      <asp:BoundField HeaderText="选项值" DataField="ItemValue" />
                      <asp:BoundField HeaderText="选项价格" DataField="SalePrice" DataFormatString="{0:F2}" />
                      <asp:TemplateField HeaderText="会员价格"><ItemTemplate><asp:TextBox ID="txtLookupListItemPrice" runat="server" Text='<%# Eval("MemberPrice", "{0:F2}") %>' /></ItemTemplate></asp:TemplateField>
                    </Columns>
                  </asp:GridView>
                </ItemTemplate>
              </asp:TemplateField>
            </Columns>
          </asp:GridView>
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <p><asp:Button ID="btnSave" runat="server" Text="保存选中选项的价格" /></p>
  <Hi:CurrentPage ID="currentPage" runat="server" />
  <UI:Pager ID="pager" runat="server" />
</div>
