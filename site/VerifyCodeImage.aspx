<%@ Page Language="C#" Inherits="Lanvoza.Web.Site.VerifyCodeImage" %>
