/*
 * Hosts a Repeater found by the ID rptListItems in an external skin and passes a data source and
 * DataBind through to it. Unlike the ticked-row list, it reads no row values back.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System;
namespace Lanvoza.Business.Controls
{
    public class Common_MyGroupBuy_GroupBuyList3 : TemplatedWebControl
    {
        #region vars
        public const string TagID = "list_Common_MyGroupBuy_GroupBuyList3";
        #endregion

        public Common_MyGroupBuy_GroupBuyList3()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            // Assignments are ignored, so the ID always stays TagID.
            set
            {
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // A null SkinName selects the default template under Tags/Common_MyGroupBuy, otherwise
            // SkinName is used; it is set before base.OnInit.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_MyGroupBuy/Skin-Common_MyGroupBuy_GroupBuyList3.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }



        private Repeater rptListItems;
        #region  方法
        protected override void AttachChildControls()
        {
            // The cast fails if the skin's rptListItems is not a Repeater.
            rptListItems = (Repeater)FindControl("rptListItems");
        }

        [Browsable(false)]
        public object DataSource
        {
            // Reads without EnsureChildControls, so the setter or DataBind must run first.
            get { return rptListItems.DataSource; }
            set
            {
                EnsureChildControls();
                rptListItems.DataSource = value;
            }
        }

        public override void DataBind()
        {
            EnsureChildControls();
            // Binding is skipped when no source was set.
            if (rptListItems.DataSource != null)
            {
                rptListItems.DataBind();
            }
        }
        #endregion
    }
}
