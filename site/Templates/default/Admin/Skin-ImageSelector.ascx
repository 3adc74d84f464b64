<%@ Control Language="C#" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<div class="imageselector">
  <h2>图片库</h2>
  <Backstage:FolderBrowser ID="folders" runat="server" />
  <div id="contents" runat="server"></div>
  <script type="text/javascript">function ResizeImage(img, height, width) { img.style.maxHeight = height + "px"; img.style.maxWidth = width + "px"; }</script>
</div>
