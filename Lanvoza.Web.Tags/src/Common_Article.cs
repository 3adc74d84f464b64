/*
 * Shows a list of articles from an .ascx skin in a DataList laid out by RepeatColumns and
 * RepeatDirection. OnInit sets a default skin when none is given. AttachChildControls finds
 * rptArticle and applies the layout on every request. On the first request only, it fills the list
 * from Articles.GetArticleList using the show type, the start and end numbers, the maximum and the
 * class filter.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Comments.Components;
    using Lanvoza.Web.Controls;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class Common_Article : AscxTemplatedWebControl
    {
        /// <summary>
        /// The nullable range and count fields are passed through unchanged, so an unset value
        /// reaches GetArticleList as null.
        /// </summary>
        private int? maxNum;
        private int? startNum;
        private int? endNum;
        private string classId;
        /// <summary>
        /// A plain int that AttachChildControls casts to the ArticleShowType enum; its default of 0
        /// maps to whichever enum member has the value 0.
        /// </summary>
        private int articleShowType;
        private DataList rptArticle;
        /// <summary>
        /// The default layout is one column, stacked vertically.
        /// </summary>
        private RepeatDirection repeatDirection = RepeatDirection.Vertical;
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

        public int? StartNum
        {
            get
            {
                return this.startNum;
            }
            set
            {
                this.startNum = value;
            }
        }

        public int? EndNum
        {
            get
            {
                return this.endNum;
            }
            set
            {
                this.endNum = value;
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

        public int ArticleShowType
        {
            get
            {
                return this.articleShowType;
            }
            set
            {
                this.articleShowType = value;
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

        public RepeatDirection RepeatDirection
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
            if (base.SkinName == null)
            {
                base.SkinName = "/ascx/tags/Default/Skin-Common_Article.ascx";
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.rptArticle = (DataList) this.FindControl("rptArticle");
            // Layout is applied before the postback check, so it holds on every request and not
            // only when data is bound.
            this.rptArticle.RepeatDirection = this.RepeatDirection;
            this.rptArticle.RepeatColumns = this.RepeatColumns;
            if (!base.Page.IsPostBack)
            {
                this.rptArticle.DataSource = Articles.GetArticleList((Lanvoza.Comments.Components.ArticleShowType) this.ArticleShowType, this.startNum, this.endNum, this.MaxNum, this.ClassId);
                this.rptArticle.DataBind();
            }
        }
    }
}
