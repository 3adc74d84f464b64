/*
 * A hyperlink whose caption and target are built at render time from ProductId and ProductName,
 * which are both kept in ViewState so they survive postbacks. Before the base HyperLink writes the
 * anchor, Render also rewrites a non-empty ImageUrl against the current skin path. The ID stays
 * fixed to TagID.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    public class Common_IntrducedToFriend_LinkToProductDetails : HyperLink
    {
        public const string TagID = "hlink_Common_IntrducedToFriend_LinkToProductDetails";

        /// <summary>
        /// 重写ID
        /// </summary>
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            { }
        }

        /// <summary>
        /// 获取或设置此超链接显示的商品Id
        /// </summary>
        public int ProductId
        {
            get
            {
                // When the key was never set the getter returns 0, so a link rendered without a
                // ProductId passes 0 to the URL formatter.
                object storedId = ViewState["ProductId"];
                if (storedId == null) return 0;
                return (int)storedId;
            }
            set
            {
                ViewState["ProductId"] = value;
            }
        }

        /// <summary>
        /// 获取或设置此超链接显示的商品名称
        /// </summary>
        public string ProductName
        {
            get
            {
                object storedName = ViewState["ProductName"];
                if (storedName == null) return string.Empty;
                return (string)storedName;
            }
            set
            {
                ViewState["ProductName"] = value;
            }
        }

        /// <summary>
        /// 构造此超链接
        /// </summary>
        public Common_IntrducedToFriend_LinkToProductDetails()
        {
            base.ID = TagID;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(ImageUrl))
            {
                // There are three cases: "~/img/go.gif" goes through ResolveUrl, while both
                // "/img/go.gif" and "img/go.gif" become the skin path followed by "/img/go.gif".
                if (ImageUrl.StartsWith("~"))
                { ImageUrl = this.ResolveUrl(ImageUrl); }
                else if (ImageUrl.StartsWith("/"))
                {
                    ImageUrl = Globals.GetSkinPath() + ImageUrl;
                }
                else
                {
                    ImageUrl = Globals.GetSkinPath() + "/" + ImageUrl;
                }
            }
            // Text and NavigateUrl are always replaced here, so values given for them in markup or
            // code never reach the output.
            Text = ProductName;
            this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("productDetails", ProductId);
            base.Render(writer);
        }
    }
}
