<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<div class="addproductimages">
  <h2>商品图片</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:DataList ID="rptImagesTypes" runat="server">
    <ItemTemplate>
      <h4><%# Eval("Name") %></h4>
      <asp:DataList ID="dlstImages" runat="server" DataKeyField="ProductImageId" RepeatDirection="Horizontal" DataSource='<%# ((System.Data.DataRowView)Container.DataItem).CreateChildView("ProductImages") %>'>
        <ItemTemplate>
          <asp:Image runat="server" ImageUrl='<%# Eval("ImageUrl") %>' Width="80" /> <%# Eval("Description") %>
          <asp:LinkButton runat="server" CommandName="Delete" CommandArgument='<%# Eval("ProductImageId") %>' Text="删除" />
        </ItemTemplate>
      </asp:DataList>
    </ItemTemplate>
  </asp:DataList>
  <p>
    图片类型：<Lanvoza:ProductImageTypeDropDownList ID="dropImageTypes" runat="server" />
    <asp:FileUpload ID="fileUpload" runat="server" /> 说明：<asp:TextBox ID="txtDescription" runat="server" />
    <asp:Button ID="btnAdd" runat="server" Text="上传" />
  </p>
</div>
