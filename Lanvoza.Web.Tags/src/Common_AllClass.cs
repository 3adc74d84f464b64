/*
 * Renders a two-level category list from an .ascx skin: an outer DataList of categories, where
 * each item holds an inner DataList of that category's subcategories. OnInit picks a default skin
 * path if none was set. AttachChildControls then finds the outer list, hooks its ItemDataBound
 * handler and binds it on the first request only. Binding the outer list fires
 * dlstMainCategories_ItemDataBound once per item; it reads the item's key from DataKeys, queries
 * that category's children and binds the inner list, whose own ItemDataBound fills in separator
 * text. TextStyle serves both levels as a CSS class prefix, with suffix 1 for outer items and 2
 * for inner ones.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Commodities.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Web.UI.WebControls;

    public class Common_AllClass : AscxTemplatedWebControl
    {
        private DataList dlstMainCategories;
        private int? classId;
        /// <summary>
        /// Upper bound on the number of categories passed to the catalog query in BindList; it
        /// stays 1000 unless the page sets MaxNum.
        /// </summary>
        private int maxNum = 1000;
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
            // Outer items get the class TextStyle plus "1", so TextStyle "menu" gives "menu1". A
            // null TextStyle gives plain "1", because string concatenation treats null as empty.
            this.dlstMainCategories.ItemStyle.CssClass = this.TextStyle + "1";
            // Binding happens only on the first request, so no catalog query runs on a postback.
            if (!base.Page.IsPostBack)
            {
                this.BindList();
            }
        }

        private void dlstMainCategories_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            DataList subCategories = (DataList) e.Item.FindControl("dlstSubCategries");
            if (subCategories != null)
            {
                subCategories.ItemStyle.CssClass = this.TextStyle + "2";
                subCategories.RepeatDirection = this.RepeatDirection;
                subCategories.RepeatColumns = this.RepeatColumns;
                subCategories.ItemDataBound += new DataListItemEventHandler(this.dlstSubCategries_ItemDataBound);
                // DataKeys is indexed by the item's position and holds the value of the outer
                // list's DataKeyField; the unboxing cast requires that value to be an int. Each
                // outer item therefore costs one SearchCategories call.
                subCategories.DataSource = ProductCatalog.SearchCategories((int) this.dlstMainCategories.DataKeys[e.Item.ItemIndex], null);
                subCategories.DataBind();
            }
            Literal nubblySeparator = (Literal) e.Item.FindControl("litNubblySeparator");
            if (nubblySeparator != null)
            {
                if (!string.IsNullOrEmpty(this.NubblySeparator))
                {
                    // The image path joins the skin path and the file name with a slash. For a
                    // skin path "/Templates/x" and NubblySeparator "dot.gif", the src is
                    // "/Templates/x/dot.gif".
                    nubblySeparator.Text = string.Format("<img src=\"{0}\" border=\"0\" />", Globals.GetSkinPath() + "/" + this.NubblySeparator);
                }
                else
                {
                    // With no separator image configured, the literal is hidden so it renders
                    // nothing.
                    nubblySeparator.Visible = false;
                }
            }
        }

        private void dlstSubCategries_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item)
            {
                Private_Class_Name name1 = (Private_Class_Name) e.Item.FindControl("lbl_Private_Class_Name");
            }
            if (e.Item.ItemType == ListItemType.Separator)
            {
                Literal separator = (Literal) e.Item.FindControl("litSeparator");
                // Separator items exist only when the skin declares a SeparatorTemplate, and this
                // assignment expects a litSeparator literal inside it.
                separator.Text = this.SeparatorString;
            }
        }

        private void BindList()
        {
            // With a ClassId, the outer list shows up to MaxNum children of that category; without
            // one, it shows up to MaxNum top-level categories.
            if (this.ClassId.HasValue)
            {
                this.dlstMainCategories.DataSource = ProductCatalog.GetMaxSubCategories(this.ClassId.Value, this.MaxNum);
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
