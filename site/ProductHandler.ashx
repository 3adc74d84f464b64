<%@ WebHandler Language="C#" Class="Lanvoza.Web.Ajax.ProductHandler" %>
