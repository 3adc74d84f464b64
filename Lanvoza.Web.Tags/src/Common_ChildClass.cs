/*
 * Renders a two-level category list in the same way as Common_AllClass, but can take the parent
 * category from the request's categoryId query string. On the first request, AttachChildControls
 * parses that value into ClassId. BindList then picks the children of that category, falls back to
 * its parent's children when it has none, or shows top-level categories when ClassId is empty.
 * Each outer item's ItemDataBound binds an inner list of subcategories and sets separator text and
 * CSS classes built from TextStyle. The default skin path is the same one Common_AllClass uses.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Commodities.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.ComponentModel;
    using System.Web.UI.WebControls;

    public class Common_ChildClass : AscxTemplatedWebControl
    {
        private DataList dlstMainCategories;
        private int? classId;
        /// <summary>
        /// Cap on the categories requested by BindList; it is 100 unless set.
        /// </summary>
        private int maxNum = 100;
        private int repeatColumns;
        private string separatorString;
        private RepeatDirection repeatDirection;
        private string textStyle;
        private string nubblySeparator;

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

        /// <summary>
        /// Hidden from the designer's property grid; it is normally filled from the query string in
        /// AttachChildControls.
        /// </summary>
        [Browsable(false)]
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

        protected override void OnInit(System.EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.SkinName = "/ascx/tags/Default/Skin-Common_AllClass.ascx";
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dlstMainCategories = (DataList) this.FindControl("dlstMainCategories");
            this.dlstMainCategories.ItemDataBound += new DataListItemEventHandler(this.dlstMainCategories_ItemDataBound);
            this.dlstMainCategories.ItemStyle.CssClass = this.TextStyle + "1";
            if (!base.Page.IsPostBack)
            {
                if (Page.Request.QueryString["categoryId"] != null)
                {
                    // Once the query string has a categoryId, ClassId is non-null, so BindList
                    // takes its ClassId branch whatever value SafeInt returns.
                    ClassId = Globals.SafeInt(Page.Request.QueryString["categoryId"].ToString(), 0);
                }
                this.BindList();
            }
        }

        private void dlstMainCategories_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            DataList dataList = (DataList)e.Item.FindControl("dlstSubCategries");
            if (dataList != null)
            {
                dataList.ItemStyle.CssClass = this.TextStyle + "2";
                dataList.RepeatDirection = this.RepeatDirection;
                dataList.RepeatColumns = this.RepeatColumns;
                dataList.ItemDataBound += new DataListItemEventHandler(this.dlstSubCategries_ItemDataBound);
                // The unboxing cast requires the outer list's data key to be an int. One
                // SearchCategories call is made per outer item.
                dataList.DataSource = ProductCatalog.SearchCategories((int)this.dlstMainCategories.DataKeys[e.Item.ItemIndex], null);
                dataList.DataBind();
            }
            Literal literal = (Literal)e.Item.FindControl("litNubblySeparator");
            if (literal != null)
            {
                if (!string.IsNullOrEmpty(this.NubblySeparator))
                {
                    literal.Text = string.Format("<img src=\"{0}\" border=\"0\" />", Globals.GetSkinPath() + "/" + this.NubblySeparator);
                    return;
                }
                else
                {
                    literal.Visible = false;
                }
            }
        }

        private void dlstSubCategries_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item)
            {
                Label className = (Label)e.Item.FindControl("lbl_Private_Class_Name");
                // Inner item labels use TextStyle plus "2", the same class set on the inner list's
                // ItemStyle.
                className.CssClass = this.TextStyle + "2";
            }
            if (e.Item.ItemType == ListItemType.Separator)
            {
                Literal separator = (Literal)e.Item.FindControl("litSeparator");
                // Separator text comes from SeparatorString; this requires a litSeparator literal
                // in the skin's separator template.
                separator.Text = this.SeparatorString;
            }
        }

        private void BindList()
        {
            if (this.ClassId.HasValue)
            {
                var source = ProductCatalog.GetMaxSubCategories(this.ClassId.Value, this.MaxNum);
                // Fallback for a category with no children: the list shows the children of its
                // parent instead. For example, ClassId 12 with no subcategories and parent 3 binds
                // up to MaxNum children of category 3.
                if ((source == null) || (source.Count == 0))
                {
                    CategoryInfo category = ProductCatalog.GetCategory(this.ClassId.Value);
                    // A category without a ParentCategoryId leaves source null or empty, so the
                    // outer list binds no items.
                    if ((category != null) && category.ParentCategoryId.HasValue)
                    {
                        source = ProductCatalog.GetMaxSubCategories(category.ParentCategoryId.Value, this.MaxNum);
                    }
                }
                this.dlstMainCategories.DataSource = source;
                this.dlstMainCategories.DataBind();
            }
            else
            {
                this.dlstMainCategories.DataSource = ProductCatalog.GetMaxMainCategories(this.MaxNum);
                this.dlstMainCategories.DataBind();
            }
        }
    }
}
