/*
 * Lists items through a repeater named rptListItems from a skin file. OnInit chooses the default
 * skin if none was set, AttachChildControls looks the repeater up, and DataSource and DataBind
 * hand data to it, so the child controls must be created before either is used.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Web.Controls;
    using System;
    using System.ComponentModel;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Advance_FrozenMoneyList : AscxTemplatedWebControl
    {
        public const string TagID = "list_Common_Advance_FrozenMoneyList";
        private Repeater rptListItems;

        public Common_Advance_FrozenMoneyList()
        {
            base.ID = "list_Common_Advance_FrozenMoneyList";
        }

        protected override void AttachChildControls()
        {
            this.rptListItems = (Repeater) this.FindControl("rptListItems");
        }

        public override void DataBind()
        {
            this.EnsureChildControls();
            if (this.rptListItems.DataSource != null)
            {
                this.rptListItems.DataBind();
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // A SkinName given in markup is kept; the default only fills a null.
            if (this.SkinName == null)
            {
                this.SkinName = "/ascx/tags/Common_Advance/Skin-Common_Advance_FrozenMoneyList.ascx";
            }
            base.OnInit(e);
        }

        [Browsable(false)]
        public object DataSource
        {
            get
            {
                // Does not call EnsureChildControls, so it relies on the repeater having been
                // found by an earlier set or DataBind.
                return this.rptListItems.DataSource;
            }
            set
            {
                this.EnsureChildControls();
                this.rptListItems.DataSource = value;
            }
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
    }
}
