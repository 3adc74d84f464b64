/*
 * Wraps a DataList from a skin file so that page code can pass vote results to it through
 * DataSource and DataBind. The constructor sets the control ID to TagID, and the ID setter ignores
 * assignments, so the ID stays TagID. DataSource passes straight through to the inner list. Both
 * its setter and DataBind call EnsureChildControls first, so the skin is loaded and the list is
 * found before it is used.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using Lanvoza.SystemServices;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_Vote_ResultList : TemplatedWebControl
    {
        public const string TagID = "list_Common_Vote_ResultList";

        DataList dtlstVoteResult;

        public Common_Vote_ResultList()
        {
            base.ID = TagID;
        }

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
            if (SkinName == null)
            {
                // The default skin lives under Tags/Common_Vote rather than Tags/Default.
                this.ExternalSkinFileName = "Tags/Common_Vote/Skin-Common_Vote_ResultList.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dtlstVoteResult = (DataList)FindControl("dtlstVoteResult");
        }

        [Browsable(false)]
        public object DataSource
        {
            get
            {
                // The getter does not call EnsureChildControls, so it needs the setter or DataBind
                // to have run first.
                return dtlstVoteResult.DataSource;
            }
            set
            {
                this.EnsureChildControls();
                dtlstVoteResult.DataSource = value;
            }
        }

        public override void DataBind()
        {
            this.EnsureChildControls();
            dtlstVoteResult.DataSource = DataSource;
            dtlstVoteResult.DataBind();
        }
    }
}
