<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<%@ Register TagPrefix="FCKeditorV2" Namespace="FredCK.FCKeditorV2" Assembly="FredCK.FCKeditorV2" %>
<div class="editemailtemplet">
  <h2>编辑邮件模板：<Backstage:EmailTypeLabel ID="litEmailType" runat="server" /></h2>
  <Lanvoza:StatusMessage ID="Status" runat="server" Visible="false" />
  <p><asp:Literal ID="litEmailDescription" runat="server" /></p>
  <p>优先级：<Backstage:MailPriorityRadioButtonList ID="priority" runat="server" /></p>
  <p>邮件标题：<asp:TextBox ID="txtEmailSubject" runat="server" /></p>
  <p>邮件内容：<FCKeditorV2:FCKeditor ID="fcContent" runat="server" /></p>
  <p>可用标签：<asp:Literal ID="litTagDescription" runat="server" /></p>
  <p><asp:Button ID="btnSaveEmailTemplet" runat="server" Text="保存" /></p>
</div>
