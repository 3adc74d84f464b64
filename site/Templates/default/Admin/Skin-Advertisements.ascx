<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="advertisements">
  <h2><asp:Label ID="lblAdvPositions" runat="server" /></h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:GridView ID="grdAdvertisement" runat="server" AutoGenerateColumns="false" DataKeyNames="AdvertisementId" EmptyDataText="还没有广告">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="广告名称" DataField="AdvertisementName" HtmlEncode="false" />
      <asp:TemplateField HeaderText="图片"><ItemTemplate><UI:ResizeableImage ID="imgUrl" runat="server" ImageUrl='<%# Eval("ImageUrl") %>' /></ItemTemplate></asp:TemplateField>
      <asp:BoundField HeaderText="链接" DataField="NavigateUrl" />
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <asp:LinkButton ID="lkbEdit" runat="server" CommandName="Edit" Text="编辑" />
          <asp:LinkButton ID="lkbDelete" runat="server" CommandName="Delete" Text="删除" />
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <p><Lanvoza:ImageLinkButton ID="lkbDeleteCheck" runat="server" Text="删除选中" /></p>
  <h3><asp:Literal ID="litAddAdvertisements" runat="server" Text="添加广告" /><asp:Label ID="lblAdvertisementId" runat="server" Visible="false" /></h3>
  <p>广告名称：<Lanvoza:DefaultButtonTextBox ID="txtAddAdvertisementName" runat="server" /></p>
  <p>替换文字：<asp:TextBox ID="txtAlternateText" runat="server" /></p>
  <p>广告图片：<asp:FileUpload ID="uploadedImageUrl" runat="server" /></p>
  <p>链接地址：<asp:TextBox ID="txtNavigateUrl" runat="server" /></p>
  <p>权重：<asp:TextBox ID="txtImpressions" runat="server" /></p>
  <p><asp:Button ID="btnAddAdvertisement" runat="server" CommandName="Add" Text="添加" /> <asp:Button ID="btnCanel" runat="server" Text="取消" /></p>
</div>
