/*
 * Templated list control that loads its layout from a skin file, locates the DataList named
 * dlstPts inside it, and forwards DataSource and DataBind to that list.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_Comment_AllList : TemplatedWebControl
    {
        public const string TagID = "list_Common_Comment_AllList";
        private System.Web.UI.WebControls.DataList dlstPts;

        public Common_Comment_AllList()
        {
            base.ID = "list_Common_Comment_AllList";
        }

        public override void DataBind()
        {
            this.EnsureChildControls();
            // Without a data source, the inner list is not bound.
            if (this.dlstPts.DataSource != null)
            {
                this.dlstPts.DataBind();
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // A null SkinName selects the default skin path; an empty string is not null and is
            // used as given.
            base.ExternalSkinFileName = (base.SkinName == null) ? "Tags/Common_Comment/Skin-Common_Comment_AllList.ascx" : base.SkinName;
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // The skin must contain a DataList with ID dlstPts, and a control of another type
            // there makes the cast throw.
            this.dlstPts = (System.Web.UI.WebControls.DataList)this.FindControl("dlstPts");
        }

        [Browsable(false)]
        public object DataSource
        {
            get
            {
                return this.dlstPts.DataSource;
            }
            set
            {
                // Child controls are ensured first, so dlstPts is assigned before the value is
                // stored.
                this.EnsureChildControls();
                this.dlstPts.DataSource = value;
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
