<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="../User/Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="producttempletprice">
  <h1>设置模板价格：<asp:Label ID="lblPriceTemplet" runat="server" /></h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:AgentProductSearch ID="productSearch" runat="server">
    <SkinTemplate>
      <p>商品名称：<asp:TextBox ID="txtSearchText" runat="server" /> 货号：<asp:TextBox ID="txtSKU" runat="server" />
        每页显示：<Hi:PageSizeDropDownList ID="dropPageSize" runat="server" /> <asp:Button ID="btnSearch" runat="server" Text="查询" /></p>
    </SkinTemplate>
  </Lanvoza:AgentProductSearch>
  <Hi:CustomGridView ID="grdSetProductTempletPrice" runat="server" AutoGenerateColumns="false" DataKeyNames="ProductId" EmptyDataText="没有找到商品">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:CheckBox ID="checkboxCol" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
      <asp:BoundField HeaderText="货号" DataField="SKU" />
      <asp:BoundField HeaderText="销售价" DataField="SalePrice" DataFormatString="{0:F2}" />
      <asp:TemplateField HeaderText="模板价"><ItemTemplate><asp:TextBox ID="txtTempletPrice" runat="server" Text='<%# Eval("TempletPrice", "{0:F2}") %>' /></ItemTemplate></asp:TemplateField>
    </Columns>
  </Hi:CustomGridView>
  <p><asp:Button ID="btnSetProductTempletPrice" runat="server" Text="保存" /></p>
  <Hi:CurrentPage ID="currentPage" runat="server" />
  <UI:Pager ID="pager" runat="server" />
</div>
