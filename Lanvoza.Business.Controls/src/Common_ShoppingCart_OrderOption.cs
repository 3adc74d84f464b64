/*
 * Skinned wrapper around a GridView of order options. OnInit picks the skin file,
 * AttachChildControls finds the grid in that skin, and DataSource and DataBind pass straight
 * through to the grid.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_OrderOption : TemplatedWebControl
    {
        public const string TagID = "list_Common_ShoppingCart_OrderOption";

        private GridView grdOrderOptions;

        public Common_ShoppingCart_OrderOption()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        protected override void OnInit(System.EventArgs e)
        {
            // A null SkinName falls back to the default skin; an empty string is not null, so it
            // is used as the file name.
            if (SkinName == null)
            {
                ExternalSkinFileName = "Tags/Common_ShoppingCart/Skin-Common_ShoppingCart_OrderOption.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);


        }

        protected override void AttachChildControls()
        {

            // The skin must hold a GridView with ID grdOrderOptions; otherwise the field stays
            // null and the grid members below throw.
            grdOrderOptions = (GridView)FindControl("grdOrderOptions");
        }

        [Browsable(false)]
        public object DataSource
        {
            get
            {
                // The getter reads the grid without calling EnsureChildControls, so the setter or
                // DataBind must already have created the children.
                return grdOrderOptions.DataSource;
            }
            set
            {
                EnsureChildControls();
                grdOrderOptions.DataSource = value;
            }
        }


        public override void DataBind()
        {
            EnsureChildControls();

            // When no source was set, binding is skipped and the grid stays as it was.
            if (grdOrderOptions.DataSource != null)
            {
                grdOrderOptions.DataBind();
            }
        }
    }
}
