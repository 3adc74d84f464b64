/*
 * An Image that takes its URL and tooltip from data-item fields during binding. Render first
 * prefixes relative URLs with the application path and then calls base.Render, which in turn calls
 * AddAttributesToRender, so the sizing step sees the adjusted URL. When both Width and Height are
 * set and the file exists locally, those values act as a bounding box. The picture is scaled down
 * to fit that box while keeping its aspect ratio, and is never enlarged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Globalization;

namespace ASPNET.WebControls
{
    /// <summary>
    /// 图片等比缩放控件
    /// </summary>
    [DefaultProperty("导入缩放图片")]
    [ToolboxData("<{0}:ResizeableImage runat=server></{0}:ResizeableImage>")]
    public class ResizeableImage : System.Web.UI.WebControls.Image
    {
        private string dataField = null;
        /// <summary>
        /// 与图片绑定的字段名
        /// </summary>
        [Bindable(true)]
        [Category("Data")]
        [DefaultValue("")]
        [Description("与显示值绑定的数据字段名")]
        public string DataField
        {
            get { return dataField; }
            set { dataField = value; }
        }

        private string customToolTip = null;
        /// <summary>
        /// 与图片ToolTip绑定的字段名
        /// </summary>
        [Bindable(true)]
        [Category("Data")]
        [DefaultValue("")]
        [Description("与anchor a元素的 Title 属性绑定的数据字段名。")]
        public string CustomToolTip
        {
            get { return customToolTip; }
            set { customToolTip = value; }
        }

        private bool enabledTimestamp;
        /// <summary>
        /// 是否启用时间戳
        /// </summary>
        [Bindable(true)]
        [Category("Appearance")]
        [DefaultValue("")]
        [Description("图片地址是否添加时间戳（默认不启用）")]
        public bool EnabledTimestamp
        {
            get { return enabledTimestamp; }
            set { enabledTimestamp = value; }
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // An empty ImageUrl renders no img tag at all.
            if (!string.IsNullOrEmpty(ImageUrl))
            {
                // With ApplicationPath "/shop", a URL "/img/a.png" becomes "/shop/img/a.png",
                // while "/shop/img/a.png" is left as it is.
                if (!string.IsNullOrEmpty(ImageUrl) && !Utils.IsUrlAbsolute(ImageUrl.ToLower()))
                {
                    if (Utils.ApplicationPath.Length > 0
                        && !ImageUrl.StartsWith(Utils.ApplicationPath))
                        this.ImageUrl = Utils.ApplicationPath + ImageUrl;
                }

                base.Render(writer);
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(base.ImageUrl))
            {
                // Resizing happens only when both dimensions are given, because scaling needs the
                // full box.
                if (!Width.IsEmpty && !Height.IsEmpty)
                {
                    // URLs beginning with "http" in any letter case are skipped, because MapPath
                    // needs a local virtual path.
                    if (!ImageUrl.StartsWith("http", true, CultureInfo.InvariantCulture))
                    {
                        // If the file is missing, the declared Width and Height are kept
                        // unchanged.
                        if (File.Exists(HttpContext.Current.Request.MapPath(this.ImageUrl)))
                        {
                            int width = Convert.ToInt32(Width.Value);
                            int height = Convert.ToInt32(Height.Value);

                            // Image.FromFile holds the file open until the object is disposed, so
                            // the using block releases it before the response goes on.
                            using (System.Drawing.Image img = System.Drawing.Image.FromFile(
                                HttpContext.Current.Request.MapPath(this.ImageUrl)))
                            {
                                if (img.Width > width || img.Height > height)
                                {
                                    // The smaller of the two ratios is used so that both sides
                                    // fit. For example, an 800x600 image in a 200x200 box gives a
                                    // height ratio of 0.333 and a width ratio of 0.25, so the
                                    // scale is 0.25 and the result is 200x150.
                                    float scale = ((float)height) / img.Height;
                                    if ((((float)width) / ((float)img.Width)) < scale)
                                        scale = ((float)width) / img.Width;

                                    width = (int)(img.Width * scale);
                                    height = (int)(img.Height * scale);
                                }
                                else
                                {
                                    // An image that already fits is shown at its natural size.
                                    width = img.Width;
                                    height = img.Height;
                                }
                            }


                            // These values replace the declared box, so any non-pixel units set in
                            // markup are lost.
                            Width = Unit.Pixel(width);
                            Height = Unit.Pixel(height);

                            //添加时间戳
                            if (EnabledTimestamp)
                                this.ImageUrl = this.ImageUrl + "?t=" + DateTime.Now.Ticks;
                        }
                    }

                }
            }

            base.AddAttributesToRender(writer);
        }

        protected override void OnDataBinding(EventArgs e)
        {
            base.OnDataBinding(e);

            if (!string.IsNullOrEmpty(DataField))
            {
                object imageUrl = System.Web.UI.DataBinder.Eval(this.Page.GetDataItem(), DataField);
                if (imageUrl != null && imageUrl != DBNull.Value)
                {
                    // The cast throws InvalidCastException if the bound field holds anything other
                    // than a string.
                    this.ImageUrl = (string)imageUrl;
                }
            }

            // CustomToolTip names a data field, and that field's value becomes the rendered title
            // attribute.
            if (!string.IsNullOrEmpty(CustomToolTip))
            {
                object toolTip = System.Web.UI.DataBinder.Eval(this.Page.GetDataItem(), CustomToolTip);
                if (toolTip != null && toolTip != DBNull.Value)
                {
                    this.ToolTip = (string)toolTip;
                }
            }
        }
    }
}
