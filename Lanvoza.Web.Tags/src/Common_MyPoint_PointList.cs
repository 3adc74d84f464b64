/*
 * A templated control that loads a skin .ascx and works through the DataList "dlstPointHistorys"
 * inside it. OnInit sets the default skin path when SkinName is null, and AttachChildControls
 * captures the list. DataSource and DataBind are forwarded to the list, and the ID stays fixed to
 * TagID.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    public class Common_MyPoint_PointList : AscxTemplatedWebControl
    {
        public const string TagID = "list_Common_MyPoint_PointList";

        private DataList dlstPointHistorys;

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
        public Common_MyPoint_PointList()
        {
            base.ID = TagID;
        }

        protected override void OnInit(EventArgs e)
        {
            // Only a missing skin name is filled in; one set before Init stays.
            if (SkinName == null)
                SkinName = "/ascx/tags/Common_MyPoint/Skin-Common_MyPoint_PointList.ascx";

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            dlstPointHistorys = (DataList)FindControl("dlstPointHistorys");
        }

        /// <summary>
        /// 重写DataSource
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public object DataSource
        {
            get
            {
                // The getter reads the field directly, so child controls must already exist when
                // it is called.
                return this.dlstPointHistorys.DataSource;
            }
            set
            {
                this.EnsureChildControls();
                this.dlstPointHistorys.DataSource = value;
            }
        }

        /// <summary>
        /// 重写DataBind
        /// </summary>
        public override void DataBind()
        {
            EnsureChildControls();
            // The DataList is bound only when a source was assigned; base.DataBind is skipped.
            if (this.dlstPointHistorys.DataSource != null)
            {
                this.dlstPointHistorys.DataBind();
            }
        }
    }
}
