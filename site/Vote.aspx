<%@ Page Language="C#" %>
<%@ Register TagPrefix="Tags" Namespace="Lanvoza.Web.Tags" Assembly="Lanvoza.Web.Tags" %>
<script runat="server">
    // A vote: each poll's "vote{VoteId}_Value" field holds the items checked, as the poll's setcheckbox
    // script lists them ("3,7,"); each is counted once, then the page shows the polls again with the counts.
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            return;
        }
        foreach (string key in this.Request.Form.AllKeys)
        {
            if ((key == null) || !key.StartsWith("vote") || !key.EndsWith("_Value"))
            {
                continue;
            }
            foreach (string id in this.Request.Form[key].Split(','))
            {
                long voteItemId;
                if (long.TryParse(id, out voteItemId))
                {
                    Lanvoza.Business.BrowseWizard.Vote(voteItemId);
                }
            }
        }
        this.Response.Redirect(Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("vote"));
    }
</script>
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
          <ItemTemplate><p><label><input type="checkbox" name="vote<%# Eval("VoteId") %>" value="<%# Eval("VoteItemId") %>" onclick="setcheckbox(this)" /><%# Eval("VoteItemName") %></label>：<%# Eval("ItemCount") %>票</p></ItemTemplate>
        </asp:Repeater>
        <input type="hidden" id="vote<%# Eval("VoteId") %>_Value" name="vote<%# Eval("VoteId") %>_Value" />
        <input type="hidden" id="vote<%# Eval("VoteId") %>_MaxVote" value="<%# Eval("MaxCheck") %>" />
        <input type="submit" value="投票" />
      </ItemTemplate>
    </asp:DataList>
  </SkinTemplate>
</Tags:Common_Vote>
</form>
</body>
</html>
