<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<div class="setplltempletpricesforagent">
  <h2>代理商商品选项模板价格：<asp:Label ID="lblPriceTemplet" runat="server" /></h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Backstage:ProductSearch ID="productSearch" runat="server">
    <SkinTemplate>
      <p>
        商品名称：<asp:TextBox ID="txtSearchText" runat="server" />
        商家编码：<asp:TextBox ID="txtSKU" runat="server" />
        <Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" />
        每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="查询" />
      </p>
    </SkinTemplate>
  </Backstage:ProductSearch>
  <asp:GridView ID="grdProducts" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId" EmptyDataText="没有找到有选项的商品">
    <Columns>
      <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
      <asp:BoundField HeaderText="商家编码" DataField="SKU" />
      <asp:TemplateField HeaderText="商品选项">
        <ItemTemplate>
          <asp:GridView ID="grdProductOptions" runat="server" AutoGenerateColumns="false" DataKeyNames="CLListId" ShowHeader="false">
            <Columns>
              <asp:BoundField DataField="Name" />
              <asp:TemplateField>
                <ItemTemplate>
                  <asp:GridView ID="grdProductOptionsItem" runat="server" AutoGenerateColumns="false" DataKeyNames="CLLItemId">
                    <Columns>
                      <asp:BoundField HeaderText="选项值" DataField="ItemValue" />
                      <asp:BoundField HeaderText="选项价格" DataField="SalePrice" DataFormatString="{0:F2}" />
                      <asp:BoundField HeaderText="模板价格" DataField="TempletPrice" DataFormatString="{0:F2}" />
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
  <p><Lanvoza:CurrentPage ID="currentPage" runat="server" /></p>
  <UI:Pager ID="pager" runat="server" />
</div>
