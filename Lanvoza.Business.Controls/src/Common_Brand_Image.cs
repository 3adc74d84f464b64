/*
 * Writes raw img markup with ImageURL as its source and an onload call to a client ResizeImage
 * function with Width and Height. Nothing is written when ImageURL is empty.
 */
using System.Text;
using System.Web.UI.WebControls;
using System.Web;
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Common_Brand_Image : WebControl
    {
        public const string TagID = "img_Common_Brand_Image";

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        private int width = 100;
        /// <summary>
        /// Hides WebControl's Unit-typed Width and Height with plain integers defaulting to 100 and
        /// 60, kept in fields rather than view state.
        /// </summary>
        public new int Width
        {
            get { return width; }
            set { width = value; }
        }
        private int height = 60;
        public new int Height
        {
            get { return height; }
            set { height = value; }        
        }

        public Common_Brand_Image()
        {
            base.ID = TagID;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(ImageURL))
            {
                StringBuilder builder = new StringBuilder();
                // With the defaults and ImageURL a.jpg, this writes Src='a.jpg' and
                // onload='ResizeImage(this,100,60)'; the page must define ResizeImage.
                builder.AppendFormat("<img ID='imgProducts' runat='server' Src='{0}' onload='ResizeImage(this,{1},{2})' />", ImageURL, Width, Height);
                writer.Write(builder.ToString());
            }
        }

        public string ImageURL
        {
            get { return this.ViewState["ImageURL"] == null ? null : (string)this.ViewState["ImageURL"]; }
            set { this.ViewState["ImageURL"] = value; }
        }        

    }
}
