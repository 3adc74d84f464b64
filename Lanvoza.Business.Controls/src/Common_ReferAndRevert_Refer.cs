/*
 * Templated list for the user-centre product consultation page. OnInit picks the skin file,
 * AttachChildControls then finds the DataList named dlstPtConsultationReply inside it, and
 * DataSource and DataBind forward to that list, so the skin must contain a DataList with that ID.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 用户中心商品咨询管理（商品咨询和商品回复）
    /// </summary>
    public class Common_ReferAndRevert_Refer : Lanvoza.Web.Controls.TemplatedWebControl
    {
        public const string TagID = "list_Common_ReferAndRevert_Refer";

        private DataList dlstPtConsultationReply;

        public Common_ReferAndRevert_Refer()
        {
            base.ID = TagID;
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

        protected override void OnInit(EventArgs e)
        {
            // Without a SkinName the default skin under Tags/Common_ReferAndRevert is used; a set
            // SkinName is taken as the skin path itself.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_ReferAndRevert/Skin-Common_ReferAndRevert_Refer.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            this.dlstPtConsultationReply = (DataList)FindControl("dlstPtConsultationReply");
        }

        [Browsable(false)]
        public object DataSource
        {
            get
            {
                return this.dlstPtConsultationReply.DataSource;
            }
            set
            {
                // EnsureChildControls runs first so the child controls exist before the DataList
                // field is used.
                this.EnsureChildControls();
                this.dlstPtConsultationReply.DataSource = value;
            }
        }

        public override void DataBind()
        {
            this.EnsureChildControls();

            // A null DataSource leaves the list unbound, so calling DataBind before setting
            // DataSource does nothing.
            if (this.dlstPtConsultationReply.DataSource != null)
            {
                this.dlstPtConsultationReply.DataBind();
            }
        }
    }
}
