/*
 * Renders a two-level category list from a skin template. The outer DataList holds categories, and
 * as each outer row binds, a nested DataList in that row is filled with that category's
 * subcategories. The outer list shows the subcategories of ClassId when it has a value, which the
 * categoryId query value sets. Otherwise it shows the main categories, and either lookup is capped
 * by MaxNum. Style, column and separator properties are copied onto both lists while they bind, so
 * they must be set before AttachChildControls runs, and binding happens only on the first request,
 * not on postbacks.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lanvoza.SystemServices;
using Lanvoza.Common;


namespace Lanvoza.Business.Controls
{
    public class Common_ChildClass : Lanvoza.Web.Controls.TemplatedWebControl
    {
        /// <summary>
        /// Outer list found in the skin by the ID "dlstMainCategories"; its DataKeys give the
        /// category id that each nested list is filled from.
        /// </summary>
        private DataList dlstMainCategories;
        private int? classId;
        private int repeatColumns;
        /// <summary>
        /// Passed unchanged to both catalog lookups in BindList; -1 is what they receive when the
        /// page never sets MaxNum.
        /// </summary>
        private int maxNum = -1;
        private string separatorString;
        private RepeatDirection repeatDirection;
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
        private string nubblySeparator;
        public string NubblySeparator
        {
            get
            {
                return this.nubblySeparator;
            }
            set
            {
                this.nubblySeparator = value;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public int? ClassId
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
        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Default/Skin-Common_AllClass.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            this.dlstMainCategories = (DataList)this.FindControl("dlstMainCategories");
            this.dlstMainCategories.ItemDataBound += new DataListItemEventHandler(dlstMainCategories_ItemDataBound);
            // Outer rows get TextStyle with "1" appended and nested rows get "2", so TextStyle
            // "cat" yields the classes "cat1" and "cat2".
            this.dlstMainCategories.ItemStyle.CssClass = this.TextStyle + "1";
            if (!Page.IsPostBack)
            {
                // A categoryId in the query string overrides any ClassId set in markup. Once
                // present, ClassId always has a value, even the fallback 0, so BindList then takes
                // the subcategory branch.
                if (Page.Request.QueryString["categoryId"] != null)
                {
                    this.ClassId = Globals.SafeInt(Page.Request.QueryString["categoryId"].ToString(), 0);
                }
                BindList();
            }
        }

        /// <summary>
        /// Runs once per outer row as it binds and fills that row's nested list. It needs the outer
        /// DataList to have its DataKeyField set so that DataKeys[ItemIndex] holds a category id.
        /// </summary>
        void dlstMainCategories_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            DataList dlstSubCategries = (DataList)e.Item.FindControl("dlstSubCategries");
            // Rows whose template has no nested list are skipped, and so is the DataKeys lookup
            // for them.
            if (dlstSubCategries != null)
            {
                dlstSubCategries.ItemStyle.CssClass = this.TextStyle + "2";
                dlstSubCategries.RepeatDirection = this.RepeatDirection;
                dlstSubCategries.RepeatColumns = this.RepeatColumns;
                // The sub-item handler is attached before DataBind so that it sees every nested
                // row.
                dlstSubCategries.ItemDataBound += new DataListItemEventHandler(dlstSubCategries_ItemDataBound);
                // int.Parse throws if the row's key is not an integer string.
                dlstSubCategries.DataSource = Lanvoza.Common.ProductCatalog.GetSubCategories(int.Parse(this.dlstMainCategories.DataKeys[e.Item.ItemIndex].ToString()));
                dlstSubCategries.DataBind();
            }
            Literal litNubblySeparator = (Literal)e.Item.FindControl("litNubblySeparator");
            if (litNubblySeparator != null)
            {
                if (!string.IsNullOrEmpty(this.NubblySeparator))
                {
                    // The image path is the skin path plus the configured file name, so "dot.gif"
                    // becomes "<skin path>/dot.gif".
                    litNubblySeparator.Text = string.Format("<img src=\"{0}\" border=\"0\" />", Globals.GetSkinPath() + "/" + this.NubblySeparator);
                }
                else
                {
                    litNubblySeparator.Visible = false;
                }
            }
        }

        /// <summary>
        /// Styles nested rows and fills separators. Only plain Item rows match the first test, so
        /// AlternatingItem labels keep only the ItemStyle class. The template must contain
        /// lbl_Private_Class_Name and litSeparator, because neither lookup is null-checked.
        /// </summary>
        void dlstSubCategries_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item)
            {
                Label lbl_Private_Class_Name = (Label)e.Item.FindControl("lbl_Private_Class_Name");
                lbl_Private_Class_Name.CssClass = this.TextStyle + "2";
            }
            if (e.Item.ItemType == ListItemType.Separator)
            {
                Literal litSeparator = (Literal)e.Item.FindControl("litSeparator");
                litSeparator.Text = this.SeparatorString;
            }
        }

        private void BindList()
        {
            // When ClassId has a value, the list shows up to MaxNum subcategories of that id;
            // otherwise it shows up to MaxNum main categories.
            if (this.ClassId.HasValue)
            {
                this.dlstMainCategories.DataSource = Lanvoza.Common.ProductCatalog.GetMaxSubCategories(this.ClassId.Value, this.MaxNum);
                this.dlstMainCategories.DataBind();
            }
            else
            {
                this.dlstMainCategories.DataSource = Lanvoza.Common.ProductCatalog.GetMaxMainCategories(this.MaxNum);
                this.dlstMainCategories.DataBind();
            }
        }
    }
}
