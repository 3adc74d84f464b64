/*
 * A templated control whose skin .ascx supplies the Repeater "rptListItems". OnInit provides a
 * default skin path if none was set, and AttachChildControls fetches the repeater. The DataSource
 * and DataBind members route to that repeater, and the ID stays fixed to TagID.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    public class Common_MyGroupBuy_GroupBuyList3 : AscxTemplatedWebControl
    {
        public const string TagID = "list_Common_MyGroupBuy_GroupBuyList3";

        private Repeater rptListItems;

        /// <summary>
        /// 重写ID
        /// </summary>
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            { }
        }

        /// <summary>
        /// 构造此控件
        /// </summary>
        public Common_MyGroupBuy_GroupBuyList3()
        {
            base.ID = TagID;
        }

        protected override void OnInit(EventArgs e)
        {
            // An explicit SkinName set before Init is kept unchanged.
            if (SkinName == null)
                SkinName = "/ascx/tags/Common_MyGroupBuy/Skin-Common_MyGroupBuy_GroupBuyList3.ascx";
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            rptListItems = (Repeater)FindControl("rptListItems");
        }

        /// <summary>
        /// 重写DataSource
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public object DataSource
        {
            get
            {
                // This getter does not ensure child controls, so the repeater field must already
                // be filled.
                return this.rptListItems.DataSource;
            }
            set
            {
                this.EnsureChildControls();
                this.rptListItems.DataSource = value;
            }
        }

        /// <summary>
        /// 重写DataBind
        /// </summary>
        public override void DataBind()
        {
            EnsureChildControls();
            // Binding happens only when a source exists, and base.DataBind is not called.
            if (this.rptListItems.DataSource != null)
            {
                this.rptListItems.DataBind();
            }
        }
    }
}
