/*
 * Wraps a Repeater named rptListItems, which comes from an external skin file, so a page can hand
 * it a list and bind it. OnInit picks the skin file. AttachChildControls finds the repeater in
 * that skin. DataSource passes data straight to the repeater, and DataBind binds it only when a
 * source has been set. The control's ID is fixed to the TagID value.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Web.Controls;
    using System;
    using System.ComponentModel;
    using System.Web.UI.WebControls;

    public class Common_Advance_AccountList : TemplatedWebControl
    {
        public const string TagID = "list_Common_Advance_AccountList";
        /// <summary>
        /// Assigned only in AttachChildControls, so it is null until the child controls have been
        /// built.
        /// </summary>
        private Repeater rptListItems;

        public Common_Advance_AccountList()
        {
            base.ID = "list_Common_Advance_AccountList";
        }

        protected override void AttachChildControls()
        {
            this.rptListItems = (Repeater) this.FindControl("rptListItems");
        }

        public override void DataBind()
        {
            this.EnsureChildControls();
            // With no data source the repeater is left unbound rather than bound to nothing.
            if (this.rptListItems.DataSource != null)
            {
                this.rptListItems.DataBind();
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // An empty SkinName is not null, so it is passed through as the file name.
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "Tags/Common_Advance/Skin-Common_Advance_AccountList.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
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
                // Child controls are ensured before the assignment, because rptListItems is only
                // looked up when they are built.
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
            // Assignments are ignored, so the ID stays "list_Common_Advance_AccountList".
            set
            {
            }
        }
    }
}
