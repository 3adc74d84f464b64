/*
 * Shows a top-selling product list in a DataList taken from the external skin. On a request that
 * is not a postback, the list is filled from BrowseWizard.GetSaleTopProductList using
 * RankingsState and MaxNum. Layout settings are copied to the DataList in AttachChildControls, so
 * they must be set before the child controls are built. Each bound item gets a CSS class made of
 * Styles plus its 1-based position, which lets the skin style each rank separately.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;


namespace Lanvoza.Business.Controls
{
    public class Common_GoodsList_Rankings : Lanvoza.Web.Controls.TemplatedWebControl
    {


        private DataList dlstRankings;

        /// <summary>
        /// Prefix for each item's CSS class; while it is empty the class is just the rank number.
        /// </summary>
        private string style = string.Empty;
        private RepeatDirection repeatDirection=RepeatDirection.Vertical;
        private int repeatColumns = 1;
        private RankingsState rankingsState;
        /// <summary>
        /// Number of products requested when MaxNum is not set.
        /// </summary>
        private int maxNum=10;



        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_GoodsList/Skin-Common_GoodsList_Rankings.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dlstRankings = (DataList)this.FindControl("dlstRankings");
            this.dlstRankings.RepeatColumns = this.RepeatColumns;

            this.dlstRankings.RepeatDirection = this.RepeatDirection;

            // Hooked up before BindData runs below, so the handler sees every item of that first
            // binding.
            this.dlstRankings.ItemDataBound += new DataListItemEventHandler(dlstRankings_ItemDataBound);

            //绑定数据
            if (!Page.IsPostBack)
            {
                this.BindData();
            }
        }

        void dlstRankings_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            // ItemIndex is 0-based. With Styles set to "rank", the third item gets the class
            // "rank3".
            e.Item.CssClass = this.Styles + (e.Item.ItemIndex + 1).ToString();

        }

        private void BindData()
        {
            this.dlstRankings.DataSource = Lanvoza.Business.BrowseWizard.GetSaleTopProductList(this.RankingsState, this.MaxNum);
            this.dlstRankings.DataBind();
        }

        public RankingsState RankingsState
        {
            get { return this.rankingsState; }
            set { this.rankingsState = value; }
        }

        public string Styles
        {
            get { return this.style; }
            set { this.style = value; }
        }

        public RepeatDirection RepeatDirection
        {
            get { return this.repeatDirection; }
            set { this.repeatDirection = value; }
        }
        public int RepeatColumns
        {
            get { return this.repeatColumns; }
            set { this.repeatColumns = value; }
        }

        public int MaxNum
        {
            get { return this.maxNum; }
            set { this.maxNum = value; }
        }


    }

}
