/*
 * Lists articles in a CustomRepeater taken from a skin file, laid out using RepeatDirection and
 * RepeatColumns. On the first request it binds the result of Article.GetArticleList(MaxNum,
 * ClassId); on postback no binding is done.
 */
using System;
using System.Web.UI;
using Lanvoza.SystemServices;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    [ParseChildrenAttribute(true)]
    public class Common_Article : TemplatedWebControl
    {
        /// <summary>
        /// Null values for MaxNum and ClassId are passed to Article.GetArticleList unchanged, and
        /// that method decides how they filter.
        /// </summary>
        private int? maxNum;
        private string classId;
        /// <summary>
        /// The defaults give a single vertical column.
        /// </summary>
        private RepeatDirection repeatDirection = RepeatDirection.Vertical;
        private int repeatColumns =1;
        private CustomRepeater rptArticle;

        public int? MaxNum
        {
            get { return this.maxNum; }
            set { this.maxNum = value; }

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
            get { return this.repeatColumns; }
            set { this.repeatColumns = value; }
        }
        public RepeatDirection RepeatDirection
        {
            get { return this.repeatDirection; }
            set { this.repeatDirection = value; }
        }


        protected override void OnInit(EventArgs e)
        {
            // A null SkinName falls back to the default article skin; any other value is used as
            // the file name.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Default/Skin-Common_Article.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.rptArticle = (CustomRepeater)FindControl("rptArticle");
            // Layout is copied on every request, ahead of the first-request binding below.
            this.rptArticle.RepeatDirection = RepeatDirection;
            this.rptArticle.RepeatColumns = RepeatColumns;

            if (!Page.IsPostBack)
            {
                rptArticle.DataSource = Article.GetArticleList(MaxNum, ClassId);
                rptArticle.DataBind();
            }
        }


    }
}
