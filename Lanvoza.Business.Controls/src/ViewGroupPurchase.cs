/*
 * Lists group-purchase records from DataSource in the skin's rptListItems repeater, where each row
 * carries a checkbox and a product id literal. It reports the ticked rows as product ids. The page
 * must assign DataSource before AttachChildControls binds it on first load.
 */
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class ViewGroupPurchase : TemplatedWebControl
    {

        #region Control Fields
        private Repeater rptListItems;
        #endregion


        #region Methods
        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)

                ExternalSkinFileName = "Tags/Skin-ViewGroupPurchase.ascx";
            else
                ExternalSkinFileName = this.SkinName;

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            rptListItems = (Repeater)FindControl("rptListItems");
         
            if (!Page.IsPostBack)
            {
                // Because binding happens only on first load, a postback does not replace the rows
                // whose checkboxes ProductIdList reads.
                BindList();
            }
        }


        public void BindList()
        {
            rptListItems.DataSource = DataSource;
            rptListItems.DataBind();
        }
        #endregion

        #region Properities
        /// <summary>
        /// 获取选中的商品Id列表
        /// </summary>
        public IList<int> ProductIdList
        {
            get
            {
                IList<int> ids = new List<int>();
                foreach (RepeaterItem RepeaterItem in rptListItems.Items)
                {
                    CheckBox chb = (CheckBox)(RepeaterItem.FindControl("checkBox"));
                    // Each row's template must contain checkBox and litProductId. The id text is
                    // trimmed and parsed with 0 as SafeInt's fallback, so the list keeps one entry
                    // per ticked row, in repeater order.
                    if (chb.Checked)
                    {
                        Literal liId = (Literal)(RepeaterItem.FindControl("litProductId"));

                        int id = Globals.SafeInt(liId.Text.Trim(), 0);
                        ids.Add(id);
                    }
                }
                return ids;
            }
        }
        /// <summary>
        /// 获取或设置数据源
        /// </summary>
        public IList<GroupPurchaseRecordsInfo> DataSource
        {
            get { return _datasource; }
            set { _datasource = value; }
        }
 
        #endregion

        #region private Members
        /// <summary>
        /// Held in a field, not view state, so it lasts only for the current request.
        /// </summary>
        private IList<GroupPurchaseRecordsInfo> _datasource;
        #endregion
    }
}
