<%@ Control Language="C#" %>
<div class="findcnzzstatistics"></div>
