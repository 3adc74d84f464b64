<%@ Control Language="C#" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Business.Controls" Assembly="Lanvoza.Business.Controls" %>
<%@ Register TagPrefix="Hi" Namespace="Lanvoza.Web.Controls" Assembly="Lanvoza.Web.Controls" %>
<div class="productnotify">
  <h1>到货通知：<Lanvoza:Common_Link_ProductDetails runat="server" /></h1>
  <Hi:StatusMessage ID="Status" runat="server" Visible="false" />
  <p>电子邮件：<Lanvoza:Common_ProductNotify_Email runat="server" /></p>
  <p><Lanvoza:Common_ProductConsultation_OKButton runat="server" Text="确定" /></p>
</div>
