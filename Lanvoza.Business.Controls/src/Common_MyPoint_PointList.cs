/*
 * Hosts a DataList found by the ID dlstPointHistorys in an external skin. The DataSource setter
 * and DataBind ensure the skin is loaded before they touch that DataList.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System;
namespace Lanvoza.Business.Controls
{
    public class Common_MyPoint_PointList : TemplatedWebControl
    {
        #region vars
        public const string TagID = "list_Common_MyPoint_PointList";
        #endregion

        public Common_MyPoint_PointList()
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
            // A null SkinName selects the default template under Tags/Common_MyPoint, otherwise
            // SkinName is used; it is set before base.OnInit.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_MyPoint/Skin-Common_MyPoint_PointList.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }



        private DataList dlstPointHistorys;
        #region  方法
        protected override void AttachChildControls()
        {
            // The cast fails if the skin's dlstPointHistorys is not a DataList.
            dlstPointHistorys = (DataList)FindControl("dlstPointHistorys");
        }

        [Browsable(false)]
        public object DataSource
        {
            // Reads without EnsureChildControls, so the setter or DataBind must run first.
            get { return dlstPointHistorys.DataSource; }
            set
            {
                EnsureChildControls();
                dlstPointHistorys.DataSource = value;
            }
        }

        public override void DataBind()
        {
            EnsureChildControls();
            // Binding is skipped when no source was set.
            if (dlstPointHistorys.DataSource != null)
            {
                dlstPointHistorys.DataBind();
            }
        }

        #endregion
    }
}
