/*
 * Shows a list through a Repeater named rptListItems that lives in an external skin file. OnInit
 * picks the skin before base.OnInit runs, and AttachChildControls captures the repeater. The page
 * then sets DataSource and calls DataBind, which binds only when a source was given.
 */
using System;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_Advance_RequestMoneyList : Lanvoza.Web.Controls.TemplatedWebControl
    {
        public const string TagID = "list_Common_Advance_RequestMoneyList";
        private Repeater rptListItems;

        #region WebControl 成员

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        #endregion

        protected override void OnInit(EventArgs e)
        {
            // Without SkinName the default skin under Tags/Common_Advance is loaded; otherwise
            // SkinName is the skin path.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_Advance/Skin-Common_Advance_RequestMoneyList.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);

        }

        protected override void AttachChildControls()
        {
            // The skin must hold a Repeater with this ID for DataSource and DataBind to work.
            rptListItems = (Repeater)this.FindControl("rptListItems");
        }

        [Browsable(false)]
        public object DataSource
        {
            get
            {
                return rptListItems.DataSource;
            }
            set
            {
                this.EnsureChildControls();
                rptListItems.DataSource = value;
            }
        }
        public override void DataBind()
        {
            this.EnsureChildControls();
            if (rptListItems.DataSource != null)
            {
                rptListItems.DataBind();
            }
        }

        public Common_Advance_RequestMoneyList()
        {
            base.ID = TagID;
        }
    }
}
