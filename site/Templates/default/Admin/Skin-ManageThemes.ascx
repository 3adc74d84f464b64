<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="managethemes">
  <h2>主题管理</h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <asp:DataList ID="dtManageThemes" runat="server" RepeatColumns="4">
    <ItemTemplate>
      <Lanvoza:DisplayThemesImages ID="themeImg" runat="server" ThemeName='<%# Eval("ThemeName") %>' Src='<%# Eval("ThemeImgUrl") %>' />
      <Lanvoza:GroupRadioButton ID="rbCheckThemes" runat="server" Text='<%# Eval("Name") %>' Checked='<%# (string)Eval("ThemeName") == Lanvoza.SystemServices.HiContext.Current.SiteSettings.DefaultTheme %>' />
    </ItemTemplate>
  </asp:DataList>
  <p><asp:Button ID="btnManageThemesOK" runat="server" Text="使用选中的主题" /></p>
</div>
