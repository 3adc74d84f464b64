<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="brandcategories">
  <h2>品牌管理</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:GridView ID="grdBrandCategries" runat="server" AutoGenerateColumns="false" DataKeyNames="BrandId" EmptyDataText="还没有品牌">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="品牌名称" DataField="BrandName" />
      <asp:BoundField HeaderText="显示顺序" DataField="DisplaySequence" />
      <asp:TemplateField HeaderText="排序">
        <ItemTemplate>
          <asp:LinkButton ID="btnRise" runat="server" CommandName="Rise" Text="上移" />
          <asp:LinkButton ID="btnFall" runat="server" CommandName="Fall" Text="下移" />
        </ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <asp:LinkButton ID="lkbEdit" runat="server" CommandName="Edit" Text="编辑" />
          <asp:LinkButton ID="lkbDelete" runat="server" CommandName="Delete" Text="删除" />
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <p><asp:Button ID="lkbDelectCheck" runat="server" Text="删除选中" /></p>
  <UI:Pager ID="pager" runat="server" />
  <h3><asp:Literal ID="litBrandTitle" runat="server" /></h3>
  <asp:Label ID="lblBrandId" runat="server" Visible="false" />
  <table>
    <tr><td>品牌名称：</td><td><asp:TextBox ID="txtBrandName" runat="server" /></td></tr>
    <tr><td>品牌官网：</td><td><asp:TextBox ID="txtOffAddress" runat="server" /></td></tr>
    <tr><td>显示顺序：</td><td><Lanvoza:DefaultButtonTextBox ID="txtaddDisplaySequence" runat="server" /></td></tr>
    <tr><td>关联商品类型：</td><td><Lanvoza:ProductTypesCheckBoxList ID="chkProductTpyes" runat="server" /></td></tr>
    <tr><td>品牌标志：</td><td><asp:FileUpload ID="fileUpload" runat="server" /> <UI:ResizeableImage ID="imgPic" runat="server" /> <Lanvoza:ImageLinkButton ID="btnPicDelete" runat="server" Text="删除" /></td></tr>
    <tr><td>品牌介绍：</td><td><asp:TextBox ID="txtBrandDescription" runat="server" TextMode="MultiLine" /></td></tr>
  </table>
  <p><asp:Button ID="btnCreate" runat="server" Text="添加" /> <asp:Button ID="btnCanel" runat="server" Text="取消" /></p>
</div>
