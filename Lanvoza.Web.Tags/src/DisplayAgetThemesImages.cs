/*
 * Renders a linked preview image of an agent theme inside a data-bound template. DataBind copies
 * the image file name and the theme name from the current data item into view state, using the
 * configured field names. Render later builds the image path from those two values. DataBind must
 * therefore run before rendering for the link to point anywhere.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    public class DisplayAgetThemesImages : WebControl
    {
        private string imageFormat = @"<a href='{0}' target='_blank'><img border=""0"" src=""{0}"" alt=""{1}"" /></a>";


        #region Properties
        private string srcDataField;
        public string SrcDataField
        {
            get { return srcDataField; }
            set { srcDataField = value; }
        }
        

        private string themeNameDataField;
        public string ThemeNameDataField  
        {
            get { return themeNameDataField; }
            set { themeNameDataField = value; }
        }

        private int? width;
        /// <summary>
        /// ImageWith
        /// </summary>
        public int? Width
        {
            get { return width; }
            set { width = value; }
        }

        private int? height;
       
        public int? Height
        {
            get { return height; }
            set { height = value; }
        }

        /// <summary>
        /// Read-only view of the bound theme name; it is an empty string before DataBind runs.
        /// </summary>
        public string ThemeName
        {
            get { return ViewState["ThemeName"] == null ? string.Empty : ViewState["ThemeName"].ToString(); }
        }
        #endregion

        #region 重写方法
        protected override void Render(HtmlTextWriter writer)
        {
            // The name attribute follows the post-back naming scheme: the container's UniqueID, a
            // dollar sign, then ID.
            Attributes.Add("name", this.NamingContainer.UniqueID + "$" + this.ID);

            string src = string.Empty;
            // If either value is missing, the link and the image both get an empty src.
            if (this.ViewState["Src"] != null && this.ViewState["ThemeName"] != null)
            {
                // Example: theme blue and file preview.jpg give the application path followed by
                // /themes/_agents/blue/preview.jpg.
                src = Globals.ApplicationPath + "/themes/_agents/" + this.ViewState["ThemeName"].ToString() + "/" + this.ViewState["Src"].ToString();
            }
            writer.Write(string.Format(CultureInfo.InvariantCulture, imageFormat, src, this.ViewState["ThemeName"],this.Width,this.Height));
            // The anchor is written before the control's own tag, so it appears outside that tag.
            base.Render(writer);
        }

        public override void DataBind()
        {
            // Page.GetDataItem returns the item of the current data-binding container, so this
            // only works inside a binding template.
            this.ViewState["Src"] = DataBinder.Eval(Page.GetDataItem(), SrcDataField);
            this.ViewState["ThemeName"] = DataBinder.Eval(Page.GetDataItem(), ThemeNameDataField);

        }

        #endregion


    }
}
