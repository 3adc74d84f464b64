<%@ Control Language="C#" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="FCKeditorV2" Namespace="FredCK.FCKeditorV2" Assembly="FredCK.FCKeditorV2" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="../User/Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="agentsettings">
  <h1>分站设置</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <p>站点名称：<asp:TextBox ID="txtSiteName" runat="server" /></p>
  <p>站点描述：<asp:TextBox ID="txtSiteDescription" runat="server" /></p>
  <p>站点标志：<Hi:Common_Image ID="imgLogo" runat="server" /> <asp:Button ID="btnDeleteLogo" runat="server" Text="删除标志" /></p>
  <p>上传标志：<asp:FileUpload ID="fileUpload" runat="server" /></p>
  <p>页脚：<FCKeditorV2:FCKeditor ID="fkFooter" runat="server" /></p>
  <p><asp:Button ID="btnChangeSiteSet" runat="server" Text="保存" /></p>
</div>
