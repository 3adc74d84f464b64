<%@ WebHandler Language="C#" Class="Lanvoza.Web.Ajax.ValidateLogin" %>
