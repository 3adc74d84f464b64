/*
 * Wraps a skinned DataList named dtlstVoteResult so a page can set DataSource and call DataBind on
 * this control, which then binds the list. OnInit supplies a default skin path when none is set.
 */
using Lanvoza.StoreManagement.Components;
using Lanvoza.Web.Controls;
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Vote_ResultList : AscxTemplatedWebControl
    {
        public const string TagID = "list_Common_Vote_ResultList";

        private DataList dtlstVoteResult;

        public Common_Vote_ResultList()
        {
            base.ID = TagID;
        }


        /// <summary>
        /// Assignments are ignored, so the ID set in the constructor stays TagID even when markup
        /// gives another.
        /// </summary>
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.SkinName = "/ascx/tags/Common_Vote/Skin-Common_Vote_ResultList.ascx";
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dtlstVoteResult = (DataList)this.FindControl("dtlstVoteResult");
        }


        [Browsable(false)]
        public object DataSource
        {
            get { return this.dtlstVoteResult.DataSource; }
            set
            {
                // EnsureChildControls runs first so the child list has been found before it is
                // written to.
                EnsureChildControls();
                this.dtlstVoteResult.DataSource = value;
            }
        }

        public override void DataBind()
        {
            this.EnsureChildControls();
            // The source already lives on the list, so this assignment keeps it as it is before
            // binding.
            this.dtlstVoteResult.DataSource = this.DataSource;
            this.dtlstVoteResult.DataBind();
        }
    }
}
