/*
 * Shows help categories in a skin-loaded DataList and fetches them itself from
 * Article.GetHelpCategorys on a page's first request. AttachChildControls finds
 * dlstHelpCategories, copies the layout settings, hooks ItemDataBound and, when the request is not
 * a postback, binds the list to GetDataSource. GetDataSource trims the fetched list to MostItems.
 * The ItemDataBound handler applies Style as the CSS class of each category-name label.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_HelpCenter_HelpClass : TemplatedWebControl
    {
        public const string TagID = "list_Common_HelpCenter_HelpClass";

        public Common_HelpCenter_HelpClass()
        {
            // The default is a single column. The ID is fixed to TagID because the ID setter below
            // ignores assignments.
            repeatColumns = 1;
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_HelpCenter/Skin-Common_HelpCenter_HelpClass.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dlstHelpCategories = (DataList)this.FindControl("dlstHelpCategories");
            this.dlstHelpCategories.RepeatDirection = RepeatDirection;
            this.dlstHelpCategories.RepeatColumns = RepeatColumns;
            // The handler is attached before the bind below so that Style reaches the items the
            // bind creates.
            this.dlstHelpCategories.ItemDataBound+=new DataListItemEventHandler(dlstHelpCategories_ItemDataBound);

            // Postbacks skip both the fetch and the bind.
            if (this.Page.IsPostBack == false)
            {
                this.dlstHelpCategories.DataSource = GetDataSource();
                this.dlstHelpCategories.DataBind();
            }
        }

        DataList dlstHelpCategories;
        RepeatDirection repeatDirection;
        int repeatColumns;
        int mostItems;//显示的帮助文章类别的数量,0表示全部显示
        string style;

        private System.Collections.Generic.IList<HelpCategoryInfo> GetDataSource()
        {
            System.Collections.Generic.IList<HelpCategoryInfo> dataSources = Article.GetHelpCategorys();
            // Items are removed from the end so that the indexes still to be visited stay valid.
            // Example: with 10 categories and MostItems 4, indexes 9 down to 4 are removed,
            // leaving the first 4. MostItems 0, or a value at least equal to the count, returns
            // the list untouched.
            if (this.MostItems > 0 && this.MostItems < dataSources.Count)
            {
                for (int i = dataSources.Count - 1; i >= this.MostItems; i--)
                    dataSources.RemoveAt(i);
            }
            return dataSources;
        }

        private void dlstHelpCategories_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            // Only direct children of the item are checked, so a category-name label nested inside
            // another control keeps its class. A null or empty Style leaves every class unchanged.
            if (!string.IsNullOrEmpty(Style))
            {
                foreach (Control item in e.Item.Controls)
                {
                    if(item is Private_HelpCenter_CategoryName)
                    {
                        ((Private_HelpCenter_CategoryName)item).CssClass = Style;
                    }
                }
            }

        }

        public RepeatDirection RepeatDirection
        {
            get { return repeatDirection; }
            set{ repeatDirection = value;}
        }

        public int RepeatColumns
        {
            get { return repeatColumns; }
            set { repeatColumns = value; }

        }

        public int MostItems
        {
            get { return mostItems; }
            set { mostItems = value; }
        }

        public string Style
        {
            get { return style; }
            set { style = value; }
        }
    }
}
