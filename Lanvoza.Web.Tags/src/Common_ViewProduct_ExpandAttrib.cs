/*
 * Wraps a skinned DataList of extended product attributes. OnInit defaults the skin path,
 * attaching finds the list and copies this control's repeat layout onto it, and DataSource and
 * DataBind pass through to the list.
 */
namespace Lanvoza.Web.Tags
{

    using Lanvoza.Web.Controls;
    using System;
    using System.ComponentModel;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class Common_ViewProduct_ExpandAttrib : AscxTemplatedWebControl
    {
        public Common_ViewProduct_ExpandAttrib()
        {
            base.ID = "lit_Common_ViewProduct_ExpandAttrib";
        }

        protected override void AttachChildControls()
        {
            // The skin must supply a DataList named dlProductAttributes; RepeatDirection and
            // RepeatColumns are applied only here, so later changes to them are not copied to the
            // list.
            this.dlProductAttributes = (DataList)this.FindControl("dlProductAttributes");
            this.dlProductAttributes.RepeatDirection = this.RepeatDirection;
            this.dlProductAttributes.RepeatColumns = this.RepeatColumns;
        }

        public override void DataBind()
        {
            this.EnsureChildControls();
            // Binding is skipped when no source was set, which leaves the list empty.
            if (this.dlProductAttributes.DataSource != null)
            {
                this.dlProductAttributes.DataBind();
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.SkinName = "/ascx/tags/Common_ViewProduct/Skin-Common_ViewProduct_ExpandAttrib.ascx";
            }
            base.OnInit(e);
        }

        [Browsable(false)]
        public object DataSource
        {
            get
            {
                return this.dlProductAttributes.DataSource;
            }
            set
            {
                // Child controls are created before assignment so the list exists; reading the
                // getter first would need them already created.
                this.EnsureChildControls();
                this.dlProductAttributes.DataSource = value;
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

        public const string TagID = "lit_Common_ViewProduct_ExpandAttrib";
        private DataList dlProductAttributes;
        private RepeatDirection repeatDirection;
        /// <summary>
        /// The defaults give a single column laid out Horizontal, the zero value of
        /// RepeatDirection.
        /// </summary>
        private int repeatColumns = 1;
    }
}
