/*
 * Renders a two-level category list. The outer DataList holds main categories, or the
 * subcategories under ClassId when it is set. For each outer row, an inner DataList of that
 * category's subcategories is bound during the outer row's ItemDataBound. The outer row's category
 * id is read from the outer list's DataKeys, so the skin's DataList must define a DataKeyField.
 * TextStyle is used as a CSS class prefix, with "1" appended for outer rows and "2" for inner
 * ones. Separators between inner items show SeparatorString, and each outer row can show an image
 * taken from the skin path.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class Common_AllClass : TemplatedWebControl
    {
        private DataList dlstMainCategories;
        /// <summary>
        /// The default of -1 is passed unchanged to ProductCatalog, which decides what it means for
        /// the row count.
        /// </summary>
        private int maxNum = -1;
        /// <summary>
        /// When null, BindList shows main categories; when set, it shows the subcategories of that
        /// class.
        /// </summary>
        private int? classId;

        private int repeatColumns;
        private string separatorString;
        private RepeatDirection repeatDirection;
        private string textStyle;

        /// <summary>
        /// Image file name relative to the skin path, shown in each outer row; null or empty hides
        /// the image.
        /// </summary>
        private string nubblySeparator;

        /// <summary>
        /// 获取或设置子类的每行repeat数
        /// </summary>
        public int RepeatColumns
        {
            get { return repeatColumns; }
            set { repeatColumns = value; }
        }
        /// <summary>
        /// 获取或设置子类的repeat布局
        /// </summary>
        public RepeatDirection RepeatDirection
        {
            get { return repeatDirection; }
            set { repeatDirection = value; }
        }

        public string TextStyle
        {
            get { return textStyle; }
            set { textStyle = value; }
        }


        public int MaxNum 
        { 
            get { return maxNum; }
            set {maxNum =value;}
        }

        public string SeparatorString
        {
            get { return separatorString; }
            set { separatorString = value; }
        }
        public string NubblySeparator
        {
            get { return nubblySeparator; }
            set { nubblySeparator = value; }
        }

        public int? ClassId
        {
            get { return classId; }
            set { classId = value; }
        }


        #region REGION 重写基类方法

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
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
            dlstMainCategories = (DataList)this.FindControl("dlstMainCategories");
            // Attached before BindList so that the handler runs for each outer row as it is bound.
            dlstMainCategories.ItemDataBound += new DataListItemEventHandler(dlstMainCategories_ItemDataBound);
            // A null TextStyle gives the class "1", since concatenating null with a string yields
            // just the string.
            dlstMainCategories.ItemStyle.CssClass = TextStyle + "1";
            if (!Page.IsPostBack)
            {

                BindList();
            }
        }

        #endregion

        private void dlstMainCategories_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            // The skin control id is spelled dlstSubCategries; if the ids do not match, the null
            // check skips the inner list and it stays unbound.
            DataList dlstSubCategries = (DataList)e.Item.FindControl("dlstSubCategries");
            if (dlstSubCategries != null)
            {
                dlstSubCategries.ItemStyle.CssClass = TextStyle + "2";
                dlstSubCategries.RepeatDirection = this.RepeatDirection;
                dlstSubCategries.RepeatColumns = this.RepeatColumns;
                dlstSubCategries.ItemDataBound += new DataListItemEventHandler(dlstSubCategries_ItemDataBound);
                // The category id is the outer row's DataKeys entry parsed as an int; a key that
                // is not numeric throws FormatException.
                dlstSubCategries.DataSource = ProductCatalog.GetSubCategories(int.Parse(dlstMainCategories.DataKeys[e.Item.ItemIndex].ToString()));
                dlstSubCategries.DataBind();
            }

            Literal litNubblySeparator = (Literal)e.Item.FindControl("litNubblySeparator");
            if (litNubblySeparator != null)
            {
                if (!String.IsNullOrEmpty(NubblySeparator))
                {
                    // Example: with NubblySeparator "images/dot.gif", the src becomes the skin
                    // path followed by "/images/dot.gif".
                    litNubblySeparator.Text = string.Format("<img src=\"{0}\" border=\"0\" />", Globals.GetSkinPath() + "/" + this.NubblySeparator);
                }
                else
                {
                    litNubblySeparator.Visible = false;
                }

            }
        }

        private void dlstSubCategries_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            // Only rows of type Item match here; rows of type AlternatingItem keep the class their
            // template gives them.
            if (e.Item.ItemType == ListItemType.Item)
            {
                Private_Class_Name lbl_Private_Class_Name = (Private_Class_Name)e.Item.FindControl("lbl_Private_Class_Name");
                lbl_Private_Class_Name.CssClass = TextStyle + "2";
            }
            // Separator rows take SeparatorString as their text; a null value leaves the Literal
            // empty.
            if (e.Item.ItemType == ListItemType.Separator)
            {
                Literal litSeparator = (Literal)e.Item.FindControl("litSeparator");
                litSeparator.Text = this.SeparatorString;
            }
        }

        private void BindList()
        {
            // Both branches pass MaxNum to ProductCatalog, which decides how many rows come back.
            if (ClassId.HasValue)
            {
                dlstMainCategories.DataSource = ProductCatalog.GetMaxSubCategories(ClassId.Value, MaxNum);
                dlstMainCategories.DataBind();
            }
            else
            {
                dlstMainCategories.DataSource = ProductCatalog.GetMaxMainCategories(MaxNum);
                dlstMainCategories.DataBind();
            }
        }

    }
}
