/*
 * Renders advertisements as a vertical image slider with a numbered list beside it, and adds
 * jQuery script to animate it. Render builds the markup first, which sets the container, slider
 * and number element ids from the control ID. RegisterScript then uses those ids, so it must run
 * after CreateAndRender. Nothing is output when there are no advertisements.
 */
using ASPNET.WebControls;
using Lanvoza.StoreManagement.Components;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Web.UI.HtmlControls;

namespace Lanvoza.Web.Tags
{
    public class RotatorBanners : WebControl
    {
        IList<AdvertisementInfo> advertisements;
        int width;
        int height;
        string containerId;
        string sliderId;
        string numberId;

        /// <summary>
        /// The given id becomes the control ID, which prefixes every element id and the script
        /// function name, so each rotator on a page needs its own id.
        /// </summary>
        public RotatorBanners(int _width, int _height, string _id, IList<AdvertisementInfo> _advertisements)
        {
            this.advertisements = _advertisements;
            this.width = _width;
            this.height = _height;
            this.ID = _id;
        }

        /// <summary>
        /// Calling EnsureChildControls first means any access to Controls runs CreateChildControls
        /// before returning.
        /// </summary>
        public override ControlCollection Controls
        {
            get
            {
                base.EnsureChildControls();
                return base.Controls;
            }
        }

        /// <summary>
        /// No child controls are kept. The markup is built and written during Render instead.
        /// </summary>
        protected override void CreateChildControls()
        {
            this.Controls.Clear();
        }

        /// <summary>
        /// Markup and script are produced together, so an empty or null list gives neither.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (this.advertisements != null && this.advertisements.Count > 0)
            {
                this.CreateAndRender(writer);
                this.RegisterScript();
            }
        }

        private void CreateAndRender(HtmlTextWriter writer)
        {
            //最外层
            WebControl container = new WebControl(HtmlTextWriterTag.Div);
            // For ID "top", this gives "top_RotatorContainer", "top_RotatorSlider" and
            // "top_RotatorNumber". RegisterScript reads these fields later.
            this.containerId = this.ID + "_RotatorContainer";
            this.sliderId = this.ID + "_RotatorSlider";
            this.numberId = this.ID + "_RotatorNumber";
            container.Attributes.Add("class", "rotatorContainer");
            container.Attributes.Add("style", string.Format("width:{0}px;height:{1}px;", width.ToString(CultureInfo.InvariantCulture), height.ToString(CultureInfo.InvariantCulture)));
            container.Attributes.Add("id", this.containerId);
            WebControl slider = new WebControl(HtmlTextWriterTag.Ul);
            slider.Attributes.Add("class", "rotatorSlider");
            slider.Attributes.Add("id", this.sliderId);

            WebControl number = new WebControl(HtmlTextWriterTag.Ul);
            number.Attributes.Add("class", "rotatorNumber");
            number.Attributes.Add("id", this.numberId);

            // Each ad adds one slide and one numbered item, counted from 1, so the script can pair
            // slide i with number i by position.
            for (int i = 0; i < this.advertisements.Count; i++)
            {
                slider.Controls.Add(this.CreateSliderItem(this.advertisements[i]));
                WebControl numberItem = new WebControl(HtmlTextWriterTag.Li);
                numberItem.Controls.Add(new LiteralControl((i + 1).ToString()));
                number.Controls.Add(numberItem);
            }
            container.Controls.Add(slider);
            container.Controls.Add(number);
            container.RenderControl(writer);
        }

        WebControl CreateSliderItem(AdvertisementInfo ad)
        {
            WebControl item = new WebControl(HtmlTextWriterTag.Li);
            WebControl innerLink = new WebControl(HtmlTextWriterTag.A);
            innerLink.Attributes.Add("target", "_blank");

            if (!string.IsNullOrEmpty(ad.NavigateUrl))
            {
                innerLink.Attributes.Add("href", ad.NavigateUrl);
            }

            ResizeableImage slideImage = new ResizeableImage();
            // The slides share the container's height, and the script moves the slider by exactly
            // that height per step.
            slideImage.Width = width;
            slideImage.Height = height;
            slideImage.ImageUrl = ad.ImageUrl;
            slideImage.Attributes.Add("alt", ad.AlternateText);
            slideImage.Attributes.Add("style", "display:block;");
            innerLink.Controls.Add(slideImage);
            item.Controls.Add(innerLink);
            return item;
        }

        private void RegisterScript()
        {
            // The script is keyed by the control type and ID, so a second rotator with the same ID
            // does not register a script of its own.
            if (!this.Page.ClientScript.IsStartupScriptRegistered(this.GetType(), this.ID))
            {
                StringBuilder script = new StringBuilder();
                // On page load, hovering over a number shows that slide. Entering the container
                // stops the timer, and leaving it restarts it. A 5000 ms timer shows the current
                // index, then advances it, wrapping to 0 when it reaches the number of items.
                script.Append("\r\n$(function(){\r\n     var len  = $(\"#" + this.numberId +
                        " > li\").length;\r\n\t var index = 0;\r\n\t $(\"#" + this.numberId +
                        " li\").mouseover(function(){\r\n\t\tindex  =   $(\"#" + this.numberId +
                        " li\").index(this);\r\n\t\tshow_" + this.ID +
                        "_Images(index);\r\n\t});\t\r\n\t $(\"#" + this.containerId +
                        "\").hover(function(){\r\n\t\t\t  if(MyTime){\r\n\t\t\t\t clearInterval(MyTime);\r\n\t\t\t  }\r\n\t },function(){\r\n\t\t\t  MyTime = setInterval(function(){\r\n\t\t\t    show_" + this.ID +
                        "_Images(index)\r\n\t\t\t\tindex++;\r\n\t\t\t\tif(index==len){index=0;}\r\n\t\t\t  } , 5000);\r\n\t });\r\n\t var MyTime = setInterval(function(){\r\n\t\tshow_" + this.ID +
                        "_Images(index)\r\n\t\tindex++;\r\n\t\tif(index==len){index=0;}\r\n\t } , 5000);\r\n})").Append(Environment.NewLine);
                // The show function slides the list to a top of minus the height times i over 800
                // ms and gives the i-th number the "on" class. For example, with a height of 300,
                // i = 2 moves it to -600.
                script.Append("\r\nfunction show_" + this.ID +
                        "_Images(i){\r\n\t\t$(\"#" + this.sliderId +
                        "\").stop(true,false).animate({top : -" + this.height.ToString(CultureInfo.InvariantCulture) +
                        "*i},800);\r\n\t\t$(\"#" + this.numberId +
                        " li\").eq(i).addClass(\"on\").siblings().removeClass(\"on\");\r\n}").Append(Environment.NewLine);
                // The final true makes the page wrap the text in script tags, which is why the
                // builder contains only the JavaScript itself.
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), this.ID, script.ToString(), true);
            }
        }
    }
    
}
