/*
 * Shows a list through a repeater named rptListItems that lives in a skin file. OnInit picks the
 * default skin when none is set, AttachChildControls finds the repeater, and DataSource and
 * DataBind both pass through to it, so the child controls have to exist before either is used.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Web.Controls;
    using System;
    using System.ComponentModel;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Advance_AccountList : AscxTemplatedWebControl
    {
        public const string TagID = "list_Common_Advance_AccountList";
        private Repeater rptListItems;

        public Common_Advance_AccountList()
        {
            // Writes base.ID because the overridden setter below throws values away, which keeps
            // the ID fixed to TagID.
            base.ID = "list_Common_Advance_AccountList";
        }

        protected override void AttachChildControls()
        {
            this.rptListItems = (Repeater) this.FindControl("rptListItems");
        }

        public override void DataBind()
        {
            // Creates the child controls first so rptListItems is set; binding is skipped while no
            // data source was given.
            this.EnsureChildControls();
            if (this.rptListItems.DataSource != null)
            {
                this.rptListItems.DataBind();
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.SkinName = "/ascx/tags/Common_Advance/Skin-Common_Advance_AccountList.ascx";
            }
            base.OnInit(e);
        }

        [Browsable(false)]
        public object DataSource
        {
            get
            {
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
