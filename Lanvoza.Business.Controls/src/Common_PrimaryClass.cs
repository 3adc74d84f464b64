/*
 * A templated control that lists main categories in the skin's dlstMainCategorys DataList with the
 * configured layout and CSS class. When a SeparatorString is set it is written into each separator
 * row. The list is bound on every request, including postbacks. A MaxNum above zero caps the
 * count; otherwise all main categories are listed.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Common;

namespace Lanvoza.Business.Controls
{
    public class Common_PrimaryClass : Lanvoza.Web.Controls.TemplatedWebControl
    {
        DataList dlstMainCategorys;
        /// <summary>
        /// The default of -1 falls into the "all main categories" branch of BindData.
        /// </summary>
        private int maxNum = -1;
        /// <summary>
        /// Backs the public RepeatColumns property.
        /// </summary>
        private int repeatRows;
        private string separatorString;
        RepeatDirection repeatDirection;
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
        private string textStyle;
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
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Default/Skin-Common_PrimaryClass.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dlstMainCategorys = (DataList)this.FindControl("dlstMainCategorys");
            this.dlstMainCategorys.ItemDataBound += new DataListItemEventHandler(dlstMainCategorys_ItemDataBound);
            if (this.dlstMainCategorys != null)
            {
                this.dlstMainCategorys.ItemStyle.CssClass = this.TextStyle;
                this.dlstMainCategorys.RepeatColumns = this.RepeatColumns;
                this.dlstMainCategorys.RepeatDirection = this.RepeatDirection;
                // Binding here has no IsPostBack test, so the list is refreshed on postbacks too.
                BindData();
            }
        }

        void dlstMainCategorys_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            // Only separator rows are touched; the template must contain litSeparator because the
            // lookup result is not null-checked.
            if (e.Item.ItemType == ListItemType.Separator)
            {
                Literal litSeparator = (Literal)e.Item.FindControl("litSeparator");
                litSeparator.Text = this.SeparatorString;
            }
        }

        private void BindData()
        {
            // MaxNum 5 lists up to five main categories, while 0 or -1 lists them all.
            if (this.MaxNum > 0)
            {
                this.dlstMainCategorys.DataSource = Lanvoza.Common.ProductCatalog.GetMaxMainCategories(this.MaxNum);
                this.dlstMainCategorys.DataBind();
            }
            else
            {
                this.dlstMainCategorys.DataSource = Lanvoza.Common.ProductCatalog.GetMainCategories();
                this.dlstMainCategorys.DataBind();
            }
        }
    }
}
