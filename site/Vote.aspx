<%@ Page Language="C#" %>
<%@ Register TagPrefix="Tags" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<h1>投票调查</h1>
<Tags:Common_Vote runat="server">
  <SkinTemplate>
    <asp:DataList ID="dlstVoteList" runat="server">
      <ItemTemplate>
        <h2><%# Eval("VoteName") %></h2>
        <asp:Repeater runat="server" DataSource='<%# ((System.Data.DataRowView)Container.DataItem).CreateChildView("VoteItems") %>'>
          <ItemTemplate><p><%# Eval("VoteItemName") %>：<%# Eval("ItemCount") %>票</p></ItemTemplate>
        </asp:Repeater>
      </ItemTemplate>
    </asp:DataList>
  </SkinTemplate>
</Tags:Common_Vote>
</form>
</body>
</html>
