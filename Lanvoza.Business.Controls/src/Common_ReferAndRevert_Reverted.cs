/*
 * Templated list of answered product consultations in the user centre. OnInit sets the skin path,
 * AttachChildControls binds the field to the skin's DataList dlstPtConsultationReplyed, and
 * DataSource and DataBind pass straight through to it, so a skin lacking that control leaves the
 * field null.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 用户中心商品回复列表
    /// </summary>
    public class Common_ReferAndRevert_Reverted : Lanvoza.Web.Controls.TemplatedWebControl
    {
        public const string TagID = "list_Common_ReferAndRevert_Reverted";

        private DataList dlstPtConsultationReplyed;

        public Common_ReferAndRevert_Reverted()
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
            // A null SkinName selects the bundled Reverted skin file; any other value, even an
            // empty string, is used as the path directly.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_ReferAndRevert/Skin-Common_ReferAndRevert_Reverted.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            this.dlstPtConsultationReplyed = (DataList)FindControl("dlstPtConsultationReplyed");
        }
        [Browsable(false)]
        public object DataSource
        {
            get
            {
                return this.dlstPtConsultationReplyed.DataSource;
            }
            set
            {
                // Child controls are ensured before assignment, so setting DataSource early in the
                // page lifecycle still reaches the list.
                this.EnsureChildControls();
                this.dlstPtConsultationReplyed.DataSource = value;
            }
        }

        public override void DataBind()
        {
            this.EnsureChildControls();

            // Binding is skipped when no DataSource has been set.
            if (this.dlstPtConsultationReplyed.DataSource != null)
            {
                this.dlstPtConsultationReplyed.DataBind();
            }
        }
    }
}
