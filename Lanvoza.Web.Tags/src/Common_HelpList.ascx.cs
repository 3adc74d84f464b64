/*
 * Shows a help article list in a skinned DataList, fetched by Articles.GetHelpList with the MaxNum
 * and ClassId properties passed through unchanged. OnInit supplies a default skin path when none
 * is set. AttachChildControls finds the list named rptArticle and applies the repeat direction and
 * column count. It binds data only on the first, non-postback request.
 */
using Lanvoza.Comments.Components;
using Lanvoza.Web.Controls;
using System;
using System.Web.UI;

namespace Lanvoza.Web.Tags
{
    [ParseChildren(true)]
    public class Common_HelpList : AscxTemplatedWebControl
    {
        /// <summary>
        /// Nullable, so markup may leave the cap unset; null or the value is handed as it is to
        /// Articles.GetHelpList.
        /// </summary>
        private int? maxNum;
        private string classId;
        private System.Web.UI.WebControls.DataList rptArticle;
        /// <summary>
        /// Vertical layout and one column apply when markup sets neither.
        /// </summary>
        private System.Web.UI.WebControls.RepeatDirection repeatDirection = System.Web.UI.WebControls.RepeatDirection.Vertical;
        private int repeatColumns = 1;
        public int? MaxNum
        {
            get
            {
                return this.maxNum;
            }
            set
            {
                this.maxNum = value;
            }
        }
        public string ClassId
        {
            get
            {
                return this.classId;
            }
            set
            {
                this.classId = value;
            }
        }
        public int RepeatColumns
        {
            get
            {
                return this.repeatColumns;
            }
            set
            {
                this.repeatColumns = value;
            }
        }

        public System.Web.UI.WebControls.RepeatDirection RepeatDirection
        {
            get
            {
                return this.repeatDirection;
            }
            set
            {
                this.repeatDirection = value;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.SkinName = "/ascx/tags/Default/Skin-Common_HelpList.ascx";
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.rptArticle = (System.Web.UI.WebControls.DataList)this.FindControl("rptArticle");
            this.rptArticle.RepeatDirection = RepeatDirection;
            this.rptArticle.RepeatColumns = RepeatColumns;
            // Layout is applied on every request, but data is fetched and bound only on the first
            // load.
            if (!this.Page.IsPostBack)
            {
                this.rptArticle.DataSource = Articles.GetHelpList(MaxNum, ClassId);
                this.rptArticle.DataBind();
            }
        }
    }
}
