/*
 * Presents a skin-loaded DataList, dlstPtConsultationReplyed, as a bindable control. OnInit
 * supplies a default skin path only when none was set, AttachChildControls stores the list found
 * by that ID, and DataSource and DataBind pass through to it.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.Web.Controls;
using System.ComponentModel;

namespace Lanvoza.Web.Tags
{
    public class Common_ReferAndRevert_Reverted : AscxTemplatedWebControl
    {
        public const string TagID = "list_Common_ReferAndRevert_Reverted";

        DataList dlstPtConsultationReplyed;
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
            if (this.SkinName == null)
            {
                this.SkinName = "/ascx/tags/Common_ReferAndRevert/Skin-Common_ReferAndRevert_Reverted.ascx";
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            dlstPtConsultationReplyed = (DataList)this.FindControl("dlstPtConsultationReplyed");
        }

        [Browsable(false)]
        public object DataSource
        {
            // The getter does not call EnsureChildControls, so it reads the field as last attached
            // and needs the list to have been found already.
            get
            {
                return dlstPtConsultationReplyed.DataSource;
            }
            set
            {
                this.EnsureChildControls();
                dlstPtConsultationReplyed.DataSource = value;
            }
        }

        /// <summary>
        /// Only the inner list is bound, and a null source skips binding entirely.
        /// </summary>
        public override void DataBind()
        {
            this.EnsureChildControls();
            if (dlstPtConsultationReplyed.DataSource != null)
            {
                dlstPtConsultationReplyed.DataBind();
            }
        }
    }
}
