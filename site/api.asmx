<%@ WebService Language="C#" Class="Lanvoza.Web.Site.api, Lanvoza" %>
