/*
 * Wraps a skinned DataList of product accessories: OnInit defaults the skin path, attaching finds
 * the list and gives it this control's repeat layout, and DataSource and DataBind forward to that
 * list.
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

    public class Common_ViewProduct_Accessories : AscxTemplatedWebControl
    {
        public Common_ViewProduct_Accessories()
        {
            base.ID = "lit_Common_ViewProduct_Accessories";
        }

        protected override void AttachChildControls()
        {
            // The skin must contain a DataList with the id dlProductAttributes; layout is copied
            // once here, so RepeatDirection and RepeatColumns set after child controls exist do
            // not reach the list.
            this.dlProductAccessories = (DataList) this.FindControl("dlProductAttributes");
            this.dlProductAccessories.RepeatDirection = this.RepeatDirection;
            this.dlProductAccessories.RepeatColumns = this.RepeatColumns;
        }

        public override void DataBind()
        {
            // Ensures the list exists before it is checked; with no data source the list is left
            // unbound.
            this.EnsureChildControls();
            if (this.dlProductAccessories.DataSource != null)
            {
                this.dlProductAccessories.DataBind();
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.SkinName = "/ascx/tags/Common_ViewProduct/Skin-Common_ViewProduct_Accessories.ascx";
            }
            base.OnInit(e);
        }

        [Browsable(false)]
        public object DataSource
        {
            get
            {
                return this.dlProductAccessories.DataSource;
            }
            set
            {
                // Setting the source creates child controls first so the list field is assigned;
                // the getter does not, and relies on them already existing.
                this.EnsureChildControls();
                this.dlProductAccessories.DataSource = value;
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

        public const string TagID = "lit_Common_ViewProduct_Accessories";
        private DataList dlProductAccessories;
        private RepeatDirection repeatDirection;
        /// <summary>
        /// One column by default, while RepeatDirection defaults to Horizontal, the enum's zero
        /// value.
        /// </summary>
        private int repeatColumns = 1;
    }
}
