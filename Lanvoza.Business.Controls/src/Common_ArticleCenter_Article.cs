/*
 * Shows articles in a DataList named dtlistArticles taken from an external skin file, with its
 * column count and direction set from this control. OnInit picks the skin, and AttachChildControls
 * captures the DataList and copies RepeatDirection and RepeatColumns onto it. The page supplies
 * DataSource and calls DataBind.
 */
using System;
using System.ComponentModel;
using Lanvoza.Common;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;


namespace Lanvoza.Business.Controls
{
	public class Common_ArticleCenter_Article : Lanvoza.Web.Controls.TemplatedWebControl
	{
		public const string TagID = "list_Common_ArticleCenter_Article";
		private DataList dtlistArticles;
		private int repeatColumns;
        private RepeatDirection repeatDirection;


		public Common_ArticleCenter_Article()
		{
			// One column by default; RepeatDirection starts at default(RepeatDirection), which is
			// Horizontal.
			this.repeatColumns = 1;
			base.ID = "list_Common_ArticleCenter_Article";
		}

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

		protected override void OnInit(EventArgs e)
		{
			// Without SkinName the default skin under Tags/Common_ArticleCenter is used; otherwise
			// SkinName is the skin path.
			if (this.SkinName == null)
			{
				this.ExternalSkinFileName = "Tags/Common_ArticleCenter/Skin-Common_ArticleCenter_Article.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			this.dtlistArticles = (DataList)this.FindControl("dtlistArticles");
            // The properties are read only here, so they must be set before child controls are
            // attached.
            this.dtlistArticles.RepeatDirection = this.RepeatDirection;
			this.dtlistArticles.RepeatColumns = this.RepeatColumns;
		}
        
        [Browsable(false)]
        public object DataSource
        {
            get
            {
                return this.dtlistArticles.DataSource;
            }
            set
            {
                this.EnsureChildControls();
                this.dtlistArticles.DataSource = value;
            }
        }
        public override void DataBind()
        {
            this.EnsureChildControls();
            // Binds only when a source was assigned; the DataList itself is bound, not
            // base.DataBind.
            if (this.dtlistArticles.DataSource != null)
            {
                this.dtlistArticles.DataBind();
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


	}
}
