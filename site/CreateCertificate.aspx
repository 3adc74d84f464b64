<%@ Page Language="C#" AutoEventWireup="true" Inherits="Lanvoza.Web.Site.CreateCertificate" %>
