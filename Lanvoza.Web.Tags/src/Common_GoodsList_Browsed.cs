/*
 * Templated control that shows recently browsed products in the skin's DataList
 * "listBrowsedProduct". The product ids come from BrowsedProductQueue, limited by MaxNum, and are
 * turned into product rows by ProductCatalog. The list is bound on the first request only. An
 * optional delete button clears the queue and rebinds, so the list empties in the same response.
 */
using System;
using System.Collections.Generic;
using Lanvoza.Web.Controls;
using Lanvoza.Commodities.Components;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Lanvoza.Web.Tags
{
     public class Common_GoodsList_Browsed : AscxTemplatedWebControl
    {
        public const string TagID = "rpt_Common_GoodsList_Browsed";

        DataList listBrowsedProduct;



         public override string ID
        {
            get { return base.ID; }
            set { }
        }

        #region 构造

        public Common_GoodsList_Browsed()
        {
            base.ID = TagID;
        }

        

        #endregion

       

        IButton btnDeleteListItems;
        HtmlTableRow tblrbtn;
        #region 基本属性
        /// <summary>
        /// Defaults: three columns, and at most six browsed product ids are requested.
        /// </summary>
        int repeatColumns = 3;
        int maxNum = 6;

        /// <summary>
        /// Unset, so it has the enum's zero value, Horizontal.
        /// </summary>
        RepeatDirection repeatDirection;

       
       


        #endregion
        #region 方法

        protected override void OnInit(System.EventArgs e)
        {
            if (this.SkinName == null)
                this.SkinName = "/ascx/tags/Common_GoodsList/Skin-Common_GoodsList_Browsed.ascx";
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            listBrowsedProduct = (DataList)this.FindControl("listBrowsedProduct");
            // ButtonManager wraps whichever button control the skin supplies; if the skin has no
            // such button, the click wiring below is skipped.
            btnDeleteListItems = ButtonManager.Create(FindControl("btnDeleteListItems"));
            tblrbtn = (HtmlTableRow)this.FindControl("tblrbtn");
            listBrowsedProduct.RepeatDirection = this.RepeatDirection;
            listBrowsedProduct.RepeatColumns = this.RepeatColumns;

            if (btnDeleteListItems != null)
            {
              
                btnDeleteListItems.Click += new EventHandler(btnDeleteListItems_Click);
            }

            
            // Binding happens only on the first request; on postbacks the list is restored from
            // view state instead of being queried again.
            if (!Page.IsPostBack)
            {
                BindList();
            }
        }
        private void BindList()
        {
            // MaxNum is passed to the queue, so with the default of 6, at most six ids are
            // requested.
            System.Collections.Generic.IList<int> productIds = BrowsedProductQueue.GetBrowedProductList(MaxNum);
            listBrowsedProduct.DataSource = ProductCatalog.GetVistiedProducts(productIds);
            listBrowsedProduct.DataBind();
        }


        
        private void btnDeleteListItems_Click(object sender, EventArgs e)
        {
            // The queue is cleared before rebinding, so the rebind runs against an empty queue and
            // shows no items.
            BrowsedProductQueue.ClearQueue();
            BindList();
        }

        public int MaxNum
        {
            get { return maxNum; }
            set { maxNum = value; }
        }
        public RepeatDirection RepeatDirection
        {
            get { return repeatDirection; }
            set { repeatDirection = value; }
        }

        public int RepeatColumns
        {
            get { return repeatColumns; }
            set { repeatColumns = value; }
        }


        #endregion
    }
}
