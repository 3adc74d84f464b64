/*
 * Wraps an externally skinned repeater named rptListItems so that a page can hand it a data source
 * and bind it. OnInit picks the skin file, using a fixed path when SkinName is null, and the base
 * templated control then loads that skin. AttachChildControls finds the repeater inside the skin.
 * DataSource's setter and DataBind both call EnsureChildControls, so the repeater exists before
 * they touch it.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_GoodsList_Package : TemplatedWebControl
    {
        public const string TagID = "list_Common_GoodsList_Package";

        private RepeatDirection repeatDirection;
        private int? maxNum;
        private Repeater rptListItems;

        public Common_GoodsList_Package()
        {
            repeatRows = 3;
            base.ID = "list_Common_GoodsList_Package";
        }

        public override string ID
        {
            get { return base.ID; }
            // Assignments are ignored, so the ID set in the constructor stays fixed.
            set { }
        }

        public RepeatDirection RepeatDirection
        {
            get { return repeatDirection; }
            set { repeatDirection = value; }
        }
        private int repeatRows;

        public int RepeatColumns
        {
            get { return repeatRows; }
            set { repeatRows = value; }
        }

        public int? MaxNum
        {
            get { return maxNum; }
            set { maxNum = value; }
        }
        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_GoodsList/Skin-Common_GoodsList_Package.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            this.rptListItems = (Repeater)this.FindControl("rptListItems");
        }

        [Browsable(false)]
        public object DataSource
        {
            get
            {
                // Unlike the setter, this getter does not call EnsureChildControls, so the child
                // controls must already be built before it is read.
                return this.rptListItems.DataSource;
            }
            set
            {
                this.EnsureChildControls();
                this.rptListItems.DataSource = value;
            }
        }
        public override void DataBind()
        {
            this.EnsureChildControls();
            if (this.rptListItems.DataSource != null)
                this.rptListItems.DataBind();
        }
    }
}
