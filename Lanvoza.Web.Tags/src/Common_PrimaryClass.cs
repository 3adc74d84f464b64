/*
 * Lists top-level product categories in a DataList from an .ascx skin, separated by text taken
 * from SeparatorString. AttachChildControls finds the list, hooks its ItemDataBound, applies the
 * CSS class and layout, and calls BindData. BindData asks the catalog for at most MaxNum
 * categories, passing StrLenth as well. When MaxNum is zero or negative, it calls
 * GetMainCategories with no count instead.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Commodities.Components;
    using Lanvoza.Web.Controls;
    using System;
    using System.Web.UI.WebControls;

    public class Common_PrimaryClass : AscxTemplatedWebControl
    {
        /// <summary>
        /// Backs RepeatColumns despite its name.
        /// </summary>
        private int repeatRows;
        private int maxNum = 5;
        /// <summary>
        /// Passed to GetMaxMainCategories alongside MaxNum; both default to 5.
        /// </summary>
        private int strLenth = 5;
        private string separatorString;
        private RepeatDirection repeatDirection;
        private string textStyle;
        private DataList dlstMainCategorys;

        public int RepeatColumns
        {
            get
            {
                return this.repeatRows;
            }
            set
            {
                this.repeatRows = value;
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

        public string TextStyle
        {
            get
            {
                return this.textStyle;
            }
            set
            {
                this.textStyle = value;
            }
        }

        public int MaxNum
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

        public int StrLenth
        {
            get
            {
                return this.strLenth;
            }
            set
            {
                this.strLenth = value;
            }
        }

        public string SeparatorString
        {
            get
            {
                return this.separatorString;
            }
            set
            {
                this.separatorString = value;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.SkinName = "/ascx/tags/Default/Skin-Common_PrimaryClass.ascx";
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dlstMainCategorys = (DataList) this.FindControl("dlstMainCategorys");
            this.dlstMainCategorys.ItemDataBound += new DataListItemEventHandler(this.dlstMainCategorys_ItemDataBound);
            if (this.dlstMainCategorys != null)
            {
                this.dlstMainCategorys.ItemStyle.CssClass = this.TextStyle;
                this.dlstMainCategorys.RepeatColumns = this.RepeatColumns;
                this.dlstMainCategorys.RepeatDirection = this.RepeatDirection;
                // There is no IsPostBack check here, so the catalog is queried and the list
                // rebound on every request, including postbacks.
                this.BindData();
            }
        }

        private void dlstMainCategorys_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Separator)
            {
                Literal separator = (Literal) e.Item.FindControl("litSeparator");
                // Separator items come only from the skin's SeparatorTemplate, which must hold a
                // litSeparator literal.
                separator.Text = this.SeparatorString;
            }
        }

        private void BindData()
        {
            // MaxNum 5 takes the first branch and calls GetMaxMainCategories(5, StrLenth); MaxNum
            // 0 calls GetMainCategories instead.
            if (this.MaxNum > 0)
            {
                this.dlstMainCategorys.DataSource = ProductCatalog.GetMaxMainCategories(this.MaxNum, this.StrLenth);
                this.dlstMainCategorys.DataBind();
            }
            else
            {
                this.dlstMainCategorys.DataSource = ProductCatalog.GetMainCategories();
                this.dlstMainCategorys.DataBind();
            }
        }
    }
}
