<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<div class="friendlylinks">
  <h2>友情链接</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:GridView ID="grdGroupList" runat="server" AutoGenerateColumns="false" DataKeyNames="LinkId" EmptyDataText="还没有友情链接">
    <Columns>
      <Lanvoza:CheckBoxColumn />
      <asp:BoundField HeaderText="网站名称" DataField="Title" HtmlEncode="false" />
      <asp:BoundField HeaderText="网站地址" DataField="LinkUrl" HtmlEncode="false" />
      <asp:BoundField HeaderText="排序" DataField="DisplaySequence" />
      <asp:TemplateField HeaderText="显示">
        <ItemTemplate><asp:LinkButton ID="lkbVisible" runat="server" CommandName="SetYesOrNo" Text='<%# (bool)Eval("Visible") ? "是" : "否" %>' /></ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <asp:LinkButton ID="lkbRise" runat="server" CommandName="Rise" Text="上移" />
          <asp:LinkButton ID="lkbFall" runat="server" CommandName="Fall" Text="下移" />
          <asp:LinkButton ID="lkbEdit" runat="server" CommandName="Edit" Text="编辑" />
          <asp:LinkButton ID="lkbDelete" runat="server" CommandName="Delete" Text="删除" />
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <p><asp:Button ID="lkbtnDeleteCheck" runat="server" Text="删除选中" /></p>
  <h3><asp:Label ID="lblUserGroupTitle" runat="server" Text="添加友情链接" /></h3>
  <p>网站名称：<asp:TextBox ID="txtaddTitle" runat="server" /></p>
  <p>网站地址：<asp:TextBox ID="txtaddLinkUrl" runat="server" /></p>
  <p>网站图标：<asp:FileUpload ID="uploadImageUrl" runat="server" /> <UI:ResizeableImage ID="imgPic" runat="server" Visible="false" />
    <Lanvoza:ImageLinkButton ID="btnPicDelete" runat="server" Text="删除图标" /></p>
  <p>显示顺序：<asp:TextBox ID="txtaddDisplaySequence" runat="server" Text="1" /></p>
  <p>是否显示：<UI:YesNoRadioButtonList ID="radioShowLinks" runat="server" /></p>
  <p><asp:Button ID="btnSubmitLinks" runat="server" Text="添加" /> <asp:Button ID="btnCancel" runat="server" Text="取消" /></p>
</div>
