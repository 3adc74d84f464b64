<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Skin" TagName="Menu" Src="Skin-Menu.ascx" %>
<Skin:Menu runat="server" />
<div class="userprofile">
  <h1>个人资料</h1>
  <Hi:SmallStatusMessage ID="Status" runat="server" Visible="false" />
  <p>真实姓名：<Lanvoza:Common_Userinfo_Name runat="server" /></p>
  <p>电子邮件：<Lanvoza:Common_Userinfo_Email runat="server" /></p>
  <p>所在地区：<Lanvoza:Common_Userinfo_Location runat="server" /></p>
  <p>性别：<Lanvoza:Common_Userinfo_Sex runat="server" /></p>
  <p>出生日期：<Lanvoza:Common_Userinfo_Birthday runat="server" /></p>
  <p><asp:Button ID="btn_Common_Userinfo_AffirmButton" runat="server" Text="保存" /></p>
  <h1>头像</h1>
  <Hi:SmallStatusMessage ID="Statuses" runat="server" Visible="false" />
  <p><Lanvoza:Common_Userinfo_MyImage runat="server" /></p>
  <p>显示头像：<Lanvoza:Common_Userinfo_IsImage runat="server" /></p>
  <p>上传头像：<asp:FileUpload ID="uploadedAvatar" runat="server" /> <asp:Button ID="btn_Common_Userinfo_AvatarButton" runat="server" Text="上传" /></p>
  <h1>时区与日期格式</h1>
  <p>时区：<Lanvoza:Common_Userinfo_TimeZone runat="server" /></p>
  <p>日期格式：<Lanvoza:Common_Userinfo_DateTime runat="server" /></p>
  <p><asp:Button ID="btn_Common_Userinfo_ProfileButton" runat="server" Text="保存" /></p>
</div>
