<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="consultation">
  <h1>商品咨询：<Lanvoza:Common_Link_ProductDetails runat="server" /></h1>
  <Hi:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>用户名：<Lanvoza:Common_ProductConsultation_UserName runat="server" /></p>
  <p>电子邮件：<Lanvoza:Common_ProductConsultation_UserEmail runat="server" /></p>
  <p>咨询内容：<Lanvoza:Common_ProductConsultation_Message runat="server" /></p>
  <p><Lanvoza:Common_ProductConsultation_OKButton runat="server" Text="提交" /></p>
</div>
