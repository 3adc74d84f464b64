<%@ Control Language="C#" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="../User/Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="agentmanagethemes">
  <h1>分站模板</h1>
  <asp:DataList ID="dtManageThemes" runat="server" RepeatColumns="4">
    <ItemTemplate>
      <asp:Image ID="themeImg" runat="server" ImageUrl='<%# Eval("ThemeImgUrl") %>' AlternateText='<%# Eval("ThemeName") %>' />
      <Hi:GroupRadioButton ID="rbCheckThemes" runat="server" Text='<%# Eval("Name") %>' Checked='<%# (string)Eval("ThemeName") == Lanvoza.SystemServices.Users.GetUserAgent(Lanvoza.SystemServices.HiContext.Current.User.UserId).Theme %>' />
    </ItemTemplate>
  </asp:DataList>
  <p><asp:Button ID="btnManageThemesOK" runat="server" Text="使用选中的模板" /></p>
</div>
