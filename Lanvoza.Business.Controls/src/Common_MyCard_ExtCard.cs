/*
 * Wraps a skin-loaded DataList, grdCardRecords, so page code can give it a source and bind it
 * through this control. OnInit picks the built-in skin when SkinName is null and otherwise uses
 * SkinName as the skin file.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_MyCard_ExtCard : TemplatedWebControl
    {
        public const string TagID = "list_Common_MyCard_ExtCard";

        public Common_MyCard_ExtCard()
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
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_MyCard/Skin-Common_MyCard_ExtCard.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.grdCardRecords = (DataList)this.FindControl("grdCardRecords");
        }

        DataList grdCardRecords;
        [Browsable(false)]
        public object DataSource
        {
            get { return this.grdCardRecords.DataSource; }
            set
            {
                // EnsureChildControls makes sure the DataList has been found before the value is
                // stored on it.
                this.EnsureChildControls();
                this.grdCardRecords.DataSource = value;
            }
        }

        public override void DataBind()
        {
            this.EnsureChildControls();
            // When no source is set, the bind is skipped and the list keeps its current items.
            if (this.grdCardRecords.DataSource != null)
            {
                this.grdCardRecords.DataBind();
            }
        }
    }
}
