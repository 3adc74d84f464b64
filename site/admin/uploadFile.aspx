<%@ Page Language="C#" AutoEventWireup="true" Inherits="Lanvoza.Web.Management.UploadFile" %>
