<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<%@ Register TagPrefix="UI" Namespace="ASPNET.WebControls" Assembly="ASPNET.WebControls" %>
<%@ Register TagPrefix="FCKeditorV2" Namespace="FredCK.FCKeditorV2" Assembly="FredCK.FCKeditorV2" %>
<div class="edithelp">
  <h2>编辑帮助</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <Backstage:HelpView ID="editHelp" runat="server">
    <SkinTemplate>
      <asp:Label ID="lblEditHelp" runat="server" Visible="false" />
      <p>帮助分类：<Backstage:HelpCategoryDropDownList ID="dropHelpCategory" runat="server" AutoPostBack="true" /></p>
      <p>帮助标题：<asp:TextBox ID="txtHelpTitle" runat="server" /></p>
      <p>帮助摘要：<asp:TextBox ID="txtShortDesc" runat="server" TextMode="MultiLine" /></p>
      <p>帮助内容：<FCKeditorV2:FCKeditor ID="fcContent" runat="server" /></p>
      <asp:PlaceHolder ID="showFooter" runat="server"><p>页脚显示：<UI:YesNoRadioButtonList ID="radioShowFooter" runat="server" /></p></asp:PlaceHolder>
    </SkinTemplate>
  </Backstage:HelpView>
  <p><asp:Button ID="btnEditHelp" runat="server" Text="保存" /></p>
</div>
