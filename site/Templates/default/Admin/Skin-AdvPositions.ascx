<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<%@ Register TagPrefix="FCKeditorV2" Namespace="FredCK.FCKeditorV2" Assembly="FredCK.FCKeditorV2" %>
<div class="advpositions">
  <h2>广告位</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:GridView ID="grdAdvPosition" runat="server" AutoGenerateColumns="false" DataKeyNames="AdvPositionId" EmptyDataText="还没有广告位">
    <Columns>
      <asp:TemplateField HeaderText="广告位名称">
        <ItemTemplate><%# Eval("AdvPositionName") %> <asp:HyperLink ID="lkbAdvPositionName" runat="server" Text="管理广告" NavigateUrl='<%# "/admin/store/Advertisements.aspx?advPositionId=" + Eval("AdvPositionId") %>' /></ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField HeaderText="显示方式"><ItemTemplate><asp:Literal ID="litShopType" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="调用代码"><ItemTemplate><asp:Label ID="lblAdv" runat="server" /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <asp:LinkButton ID="lkbEdit" runat="server" CommandName="Edit" Text="编辑" />
          <asp:LinkButton ID="lkbDelete" runat="server" CommandName="Delete" Text="删除" />
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <asp:Label ID="lblAdvPositionId" runat="server" Visible="false" />
  <table>
    <tr><td>广告位名称：</td><td><Lanvoza:DefaultButtonTextBox ID="txtUpdateAdvPositionName" runat="server" /></td></tr>
    <tr><td>显示方式：</td><td><Backstage:AdvPositionTypeDropDownList ID="dropShopType" runat="server" AutoPostBack="true" /></td></tr>
    <tr ID="trRepeatColumns" runat="server"><td>每行显示：</td><td><asp:TextBox ID="txtRepeatColumns" runat="server" /></td></tr>
    <tr ID="trHightOrWidth" runat="server"><td>尺寸：</td><td>宽 <asp:TextBox ID="txtWidth" runat="server" /> 高 <asp:TextBox ID="txtHeight" runat="server" /></td></tr>
    <tr ID="trAdvHtml" runat="server"><td>广告代码：</td><td><FCKeditorV2:FCKeditor ID="fcContent" runat="server" /></td></tr>
  </table>
  <p><asp:Button ID="btnUpdateAdvPosition" runat="server" Text="保存" /> <asp:Button ID="btnCanel" runat="server" Text="取消" /></p>
</div>
