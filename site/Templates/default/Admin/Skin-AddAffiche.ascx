<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<%@ Register TagPrefix="FCKeditorV2" Namespace="FredCK.FCKeditorV2" Assembly="FredCK.FCKeditorV2" %>
<div class="addaffiche">
  <h2>添加公告</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Backstage:AfficheView ID="addAffiche" runat="server">
    <SkinTemplate>
      <asp:Label ID="lblAfficheId" runat="server" Visible="false" />
      <p>公告标题：<asp:TextBox ID="txtAfficheTitle" runat="server" /></p>
      <p>公告内容：<FCKeditorV2:FCKeditor ID="fcContent" runat="server" /></p>
    </SkinTemplate>
  </Backstage:AfficheView>
  <p><asp:Button ID="btnAddAffiche" runat="server" Text="添加" /></p>
</div>
