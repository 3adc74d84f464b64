/*
 * Hosts a DataList named dlstPtConsultationReply that comes from an ascx skin, and exposes it
 * through DataSource and DataBind. OnInit supplies the default skin path, AttachChildControls
 * looks up the list, and both the DataSource setter and DataBind call EnsureChildControls before
 * touching it. Binding happens only after a source has been set.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.Web.Controls;
using System.ComponentModel;

namespace Lanvoza.Web.Tags
{
    public class Common_ReferAndRevert_Refer : AscxTemplatedWebControl
    {
        public const string TagID = "list_Common_ReferAndRevert_Refer";
        DataList dlstPtConsultationReply;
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
            if (this.SkinName == null)
            {
                this.SkinName = "/ascx/tags/Common_ReferAndRevert/Skin-Common_ReferAndRevert_Refer.ascx";
            }

            base.OnInit(e);
        }

        /// <summary>
        /// The cast throws if the skin's control with this ID is not a DataList; if no control has
        /// this ID, the field stays null.
        /// </summary>
        protected override void AttachChildControls()
        {
            dlstPtConsultationReply = (DataList)this.FindControl("dlstPtConsultationReply");
        }
       
        [Browsable(false)]
        public object DataSource
        {
            get
            {
                return dlstPtConsultationReply.DataSource;
            }
            set
            {
                this.EnsureChildControls();
                dlstPtConsultationReply.DataSource = value;
            }
        }

        public override void DataBind()
        {
            this.EnsureChildControls();
            if (dlstPtConsultationReply.DataSource != null)
            {
                dlstPtConsultationReply.DataBind();
            }
        }
    }
}
