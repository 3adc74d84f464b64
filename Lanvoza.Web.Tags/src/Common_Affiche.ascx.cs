/*
 * Binds a list of notices into a skinned DataList. The list comes from the agent settings when the
 * current request is an agent request, and from the notice store otherwise. OnInit falls back to a
 * default skin path. AttachChildControls then finds the DataList, copies the repeat layout onto it
 * and binds data only on the first, non-postback load. MaxNum cuts the bound list down to its
 * first MaxNum items.
 */
using Lanvoza.Agents.Components;
using Lanvoza.Comments.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    [ParseChildren(true)]
    public class Common_Affiche : AscxTemplatedWebControl
    {
        private int repeatColumns = 1;
        private DataList dlstAffiches;
        private RepeatDirection repeatDirection;
        private int maxNum;
        protected override void OnInit(EventArgs e)
        {
            // A SkinName given in markup is kept; the default is used only when none was set, and
            // it is set before base.OnInit runs.
            if (this.SkinName == null)
            {
                this.SkinName = "/ascx/tags/Default/Skin-Common_Affiche.ascx";
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dlstAffiches = (DataList)this.FindControl("dlstAffiches");
            this.dlstAffiches.RepeatDirection = RepeatDirection;
            this.dlstAffiches.RepeatColumns = RepeatColumns;
            if (!this.Page.IsPostBack)
            {
                this.dlstAffiches.DataSource = GetDataSource();
                this.dlstAffiches.DataBind();
            }
        }

        private IList<AfficheInfo> GetDataSource()
        {
            IList<AfficheInfo> list = null;
            HiContext context = HiContext.Current;
            if (context.IsAgentRequest)
            {
                list = AgentSettingManage.GetAfficheList();
            }
            else
            {
                list = Notices.GetAfficheList();
            }
            // A MaxNum of zero or less, or one not below the list size, leaves the list whole.
            // Otherwise items are removed from the end backwards, so the indices still to be
            // visited stay valid. With 8 items and MaxNum 5, indices 7, 6 and 5 go and the first 5
            // remain.
            if (this.MaxNum > 0 && this.MaxNum < list.Count)
            {
                for (int i = list.Count - 1; i >= this.MaxNum; i--)
                {
                    list.RemoveAt(i);
                }
            }
            return list;
        }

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
                return this.repeatColumns;
            }
            set
            {
                this.repeatColumns = value;
            }
        }
        public int MaxNum
        {
            get
            {
                return this.maxNum;
            }
            set
            {
                this.maxNum = value;
            }
        }
    }
}
