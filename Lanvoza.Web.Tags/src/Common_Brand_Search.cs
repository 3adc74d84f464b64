/*
 * Loads a skin file, finds the DataList named dlstBrandList in it and copies the column and
 * direction settings onto it. On the first request only, it binds the list to the brand categories
 * from ProductCatalog.
 */
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// «∆∑Õº∆¨±Í«©¿‡º∞∆‰◊”¿‡
    /// </summary>
    public class Common_Brand_Search : AscxTemplatedWebControl
    {
        private DataList dlstBrandList;

        private int repeatColumns = 3;

        private RepeatDirection repeatDirection;

        public int RepeatColumns
        {
            get { return repeatColumns; }
            set { repeatColumns = value; }
        }

        public RepeatDirection RepeatDirection
        {
            get { return repeatDirection; }
            set { repeatDirection = value; }
        }

        protected override void OnInit(System.EventArgs e)
        {
            // Only a null SkinName gets the default path, so a skin path set in markup, which is
            // applied before Init, is kept.
            if (SkinName == null)
            {
                SkinName = "/ascx/tags/Common_Brand/Skin-Common_Brand_Search.ascx";
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            // The skin must contain a DataList with this ID, or the next line throws.
            dlstBrandList = (DataList)FindControl("dlstBrandList");

            dlstBrandList.RepeatDirection = RepeatDirection;
            dlstBrandList.RepeatColumns = RepeatColumns;

            // On postback the DataList rebuilds its items from view state, so the data is not
            // fetched again.
            if (!Page.IsPostBack)
            {
                BindData();
            }
        }
        private void BindData()
        {
            dlstBrandList.DataSource = ProductCatalog.GetBrandCategories(true, true);
            dlstBrandList.DataBind();
        }
    }
}
