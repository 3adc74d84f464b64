<%@ Control Language="C#" %>
<%@ Register TagPrefix="Backstage" Namespace="Lanvoza.Backstage.Controls" Assembly="Lanvoza.Backstage.Controls" %>
<%@ Register TagPrefix="Lanvoza" Namespace="Lanvoza.Web.Management" Assembly="Lanvoza.Web.Management" %>
<style type="text/css">
  .submenuLayerHide, .BasicinfoHide, .porcelain2hide { display: none; }
  #SubMenu td { display: inline-block; padding: 2px 6px; }
  .Item { padding: 2px 8px; }
  .Item div, .menushow, .treeview_unfocus, .treeview_focus { cursor: pointer; }
  .Item .focus, .treeview_focus, #tree li.focus { font-weight: bold; }
  .adminhome td { vertical-align: top; }
</style>
<script type="text/javascript">
  function MouseOver(item) { item.style.textDecoration = "underline"; }
  function MouseOut(item) { item.style.textDecoration = ""; }
  // Shows the module's links (submenuN) and hides the other modules' links.
  function SelectMenu(item, layerId) {
    var layers = document.getElementById("SubMenu").getElementsByTagName("div");
    for (var i = 0; i < layers.length; i++) {
      if (layers[i].id.indexOf("submenu") == 0 && layers[i].id.indexOf("_") < 0) {
        layers[i].className = layers[i].id == layerId ? "submenuLayerShow" : "submenuLayerHide";
      }
    }
    var items = document.getElementById("ChannelMenu").getElementsByTagName("div");
    for (var j = 0; j < items.length; j++) { items[j].className = items[j] == item ? "focus" : ""; }
  }
  // Shows the quick menu's list (MenuList_N) of the row clicked and hides the others.
  function callLeftTree(rowId, listId) {
    var rows = document.getElementById("tree_menu").getElementsByTagName("td");
    for (var i = 0; i < rows.length; i++) { rows[i].className = rows[i].id == rowId ? "treeview_focus" : "treeview_unfocus"; }
    var lists = document.getElementById("tree").getElementsByTagName("div");
    for (var j = 0; j < lists.length; j++) { lists[j].className = lists[j].id == listId ? "BasicinfoShow" : "BasicinfoHide"; }
  }
  function thisMenuStyleChange(listId, item) {
    var links = document.getElementById("tree").getElementsByTagName("li");
    for (var i = 0; i < links.length; i++) { links[i].className = links[i] == item ? "focus" : ""; }
  }
  function porcelainMouseOver(id, itemId) { var flyOut = document.getElementById(id + "_FlyOut"); if (flyOut) flyOut.className = "porcelain2show"; }
  function porcelainMouseOut(id) { var flyOut = document.getElementById(id + "_FlyOut"); if (flyOut) flyOut.className = "porcelain2hide"; }
  function porcelain2MouseOver(id, parentId) { porcelainMouseOver(parentId); }
  function porcelain2MouseOut(id) { }
  // Opens the page in the frame of the given name.
  function FrameRedirect(target, url) {
    if (url != "#") { window.frames[target].location.href = url; }
    return false;
  }
</script>
<Backstage:HeadMenu ID="headMenu" runat="server" />
<table class="adminhome" width="100%" border="0" cellpadding="0" cellspacing="0">
  <tr>
    <td width="160"><Lanvoza:QuickMenu ID="quickMenu" runat="server" /></td>
    <td height="700"><asp:Literal ID="litMainForm" runat="server" /></iframe></td>
  </tr>
</table>
