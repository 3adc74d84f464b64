<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="productconsultationsreplyedmanage">
  <h2>已回复的商品咨询</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Lanvoza:ProductSearch ID="productSearch" runat="server">
    <SkinTemplate>
      <p>
        商品名称：<asp:TextBox ID="txtSearchText" runat="server" />
        商家编码：<asp:TextBox ID="txtSKU" runat="server" />
        <Lanvoza:ProductCategoriesDropDownList ID="dropCategories" runat="server" />
        每页显示：<Lanvoza:PageSizeDropDownList ID="dropPageSize" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="查询" />
      </p>
    </SkinTemplate>
  </Lanvoza:ProductSearch>
  <asp:DataList ID="dlstPtConsultation" runat="server" DataKeyField="ConsultationId">
    <ItemTemplate>
      <p><b><%# Eval("ProductName") %></b> <%# Eval("UserName") %>：<%# Eval("ConsultationText") %></p>
      <p>回复：<%# Eval("ReplyText") %> <asp:LinkButton ID="btnDelete" runat="server" CommandName="Delete" CommandArgument='<%# Eval("ConsultationId") %>' Text="删除" /></p>
    </ItemTemplate>
  </asp:DataList>
  <UI:Pager ID="pager" runat="server" />
</div>
