/*
 * Lists the votes flagged for display, from StoreManager.GetVoteByIsShow, in a skinned DataList,
 * followed by a client script that limits how many boxes of one vote can be checked.
 * AttachChildControls applies columns and direction on each request and binds only on the first
 * load. Render writes nothing at all, script included, when the list has no items.
 */
using Lanvoza.StoreManagement.Components;
using Lanvoza.Web.Controls;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Vote : AscxTemplatedWebControl
    {
        private DataList dlstVoteList;

        private RepeatDirection repeatDirection = RepeatDirection.Vertical;
        /// <summary>
        /// Backs RepeatColumns despite its name; one column by default.
        /// </summary>
        private int repeatRows = 1;

        public RepeatDirection RepeatDirection
        {
            get
            {
                return this.repeatDirection;
            }
            set
            {
                this.repeatDirection = value;
            }
        }

        public int RepeatColumns
        {
            get
            {
                return this.repeatRows;
            }
            set
            {
                this.repeatRows = value;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.SkinName = "/ascx/tags/Common_Vote/Skin-Common_Vote.ascx";
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dlstVoteList = (DataList)this.FindControl("dlstVoteList");
            this.dlstVoteList.RepeatColumns = this.RepeatColumns;
            this.dlstVoteList.RepeatDirection = this.RepeatDirection;
            if (!this.Page.IsPostBack)
            {
                this.BinddlstVoteList();
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (this.dlstVoteList.Items.Count == 0)
                return;
            base.Render(writer);
            string js = string.Empty;

            // setcheckbox gathers every checked box that shares the clicked box's name and writes
            // their values, each followed by a comma, into the element whose id is that name plus
            // _Value. It compares the count with the number in the element named plus _MaxVote.
            // Past the limit it alerts the resource message with the limit, unchecks the clicked
            // box and calls itself to rebuild the values. With a limit of 2 and boxes a, b and c
            // checked, c is cleared and the value becomes a,b with a trailing comma.
            js += "<script language=\"jscript\" type=\"text/javascript\">";
            js += "function setcheckbox(checkbox){";
            js += "var group = document.getElementsByName(checkbox.name);";
            js += "var voteValue = document.getElementById(checkbox.name + '_Value');";
            js += "var maxVote = parseInt(document.getElementById(checkbox.name + '_MaxVote').value);";
            js += "voteValue.value =''; var n = 0;";
            js += "for (index = 0;index < group.length;index ++){";
            js += "if (group[index].checked){n++; voteValue.value += group[index].value + ',';}}";
            js += "if (n > maxVote){var msg='";
            js += (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Message_MaxVote");
            js += "'; alert(msg + maxVote); checkbox.checked = false; setcheckbox(checkbox);}}";
            js += "</script>";
            writer.Write(js);

        }
        private void BinddlstVoteList()
        {
            this.dlstVoteList.DataSource = StoreManager.GetVoteByIsShow();
            this.dlstVoteList.DataBind();
        }
    }

}
