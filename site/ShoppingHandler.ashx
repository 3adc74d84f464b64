<%@ WebHandler Language="C#" Class="Lanvoza.Web.Ajax.ShoppingHandler" %>
