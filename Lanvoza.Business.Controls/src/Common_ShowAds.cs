/*
 * Renders one advertisement position in a display mode chosen by the position's ShowType.
 * CreateChildControls loads the position and its advertisements using the id held in AdsID. For
 * rotator positions it also builds and binds an AdRotator child. Render then writes a scrolling
 * slide block, the stored HTML, the child rotator, or a table of linked images. Both methods share
 * the advPosition and advertisements fields, so Render writes nothing until CreateChildControls
 * has filled them. Image paths pass through reImageUrl, which puts the application path in front
 * of relative paths.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class Common_ShowAds : WebControl
    {
        /// <summary>
        /// Filled in CreateChildControls; Render writes nothing while it is null.
        /// </summary>
        AdvPositionInfo advPosition;
        /// <summary>
        /// Advertisements of the position, loaded with it. The slide, rotator and table modes write
        /// nothing when this is null or empty.
        /// </summary>
        IList<AdvertisementInfo> advertisements;
        /// <summary>
        /// Created only for Rotator positions that have at least one advertisement.
        /// </summary>
        AdRotator adrAdvertisement;
        /// <summary>
        /// Branch order matters here. Html output depends only on the position's stored markup, so
        /// it shows even when there are no advertisements. Every other mode needs a non-empty list.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (advPosition != null)
            {
                if (advPosition.ShowType == AdvPositionType.Flash && advertisements != null && advertisements.Count > 0)
                {
                    ShowFrashUpdate(advPosition, advertisements, writer);
                }
                else if (advPosition.ShowType == AdvPositionType.Html)
                {
                    // AdvHtml is HTML-decoded and written as raw markup, not escaped.
                    writer.Write(Globals.HtmlDecode(advPosition.AdvHtml));
                }
                else
                {
                    if (advPosition.ShowType == AdvPositionType.Rotator && advertisements != null && advertisements.Count > 0)
                    {
                        // base.Render writes this control's own tag around its children, and the
                        // children here hold the AdRotator added in CreateChildControls.
                        base.Render(writer);
                    }
                    else if (advertisements != null && advertisements.Count > 0)
                    {
                        // All remaining types go to ShowAd. It fills rows for Picture and Text and
                        // writes an empty table for any other type.
                        ShowAd(advPosition, advertisements, writer);
                    }
                }
            }
        }

        /// <summary>
        /// Convert.ToInt64 turns an unset (null) AdsID into 0 and throws on text that is not a
        /// number.
        /// </summary>
        protected override void CreateChildControls()
        {
            advPosition = Sales.GetAdvPositionById(Convert.ToInt64(AdsID));
            advertisements = Sales.GetAdvertisements(Convert.ToInt64(AdsID));

            if (advPosition != null && advertisements != null && advertisements.Count > 0)
            {
                // Removes earlier children so that only the rotator built here remains.
                this.Controls.Clear();
                if (advPosition.ShowType == AdvPositionType.Rotator)
                {
                    adrAdvertisement = new AdRotator();
                    adrAdvertisement.Width = advPosition.Width;
                    adrAdvertisement.Height = advPosition.Height;
                    adrAdvertisement.AppRelativeTemplateSourceDirectory = Globals.ApplicationPath;
                    // The field names below must match property names of AdvertisementInfo,
                    // because the rotator reads each bound item by these names.
                    adrAdvertisement.DataSource = advertisements;
                    adrAdvertisement.ImageUrlField = "ImageUrl";
                    adrAdvertisement.NavigateUrlField = "NavigateUrl";
                    adrAdvertisement.AlternateTextField = "AlternateText";
                    adrAdvertisement.DataBind();
                    Controls.Add(adrAdvertisement);
                }
            }
        }

        /// <summary>
        /// Kept in view state under AdvPositionId, so the position id survives postbacks. The
        /// getter returns null when the id was never set.
        /// </summary>
        public string AdsID
        {
            get
            {
                if (this.ViewState["AdvPositionId"] == null)
                {
                    return null;
                }
                return this.ViewState["AdvPositionId"].ToString();
            }
            set
            {
                if (value == null)
                {
                    this.ViewState["AdvPositionId"] = null;
                }
                else
                {
                    this.ViewState["AdvPositionId"] = value;
                }
            }
        }

        /// <summary>
        /// Builds a slide player: an inline style sized from the position, one list item per
        /// advertisement, then a script that attaches scrolling to the SlidePlayer element. The
        /// trigger bar sits 25 pixels above the bottom, so a 300 pixel high position places it at
        /// top 275px.
        /// </summary>
        private void ShowFrashUpdate(AdvPositionInfo advPosition, IList<AdvertisementInfo> advertisements, HtmlTextWriter writer)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<style type=\"text/css\">");
            sb.Append("div#MainPromotionBanner, #MainPromotionBanner.Slides li, #MainPromotionBanner.Slides img");
            // The opening brace starts the rule for the selector appended just before. That rule
            // sizes the banner, its slides and its images to the position.
            string style = "{width:" + advPosition.Width + "px; height:" + advPosition.Height + "px;}" + "#MainPromotionBanner .Slides{height:" + advPosition.Height + "px;}";
            style = style + "#MainPromotionBanner .SlideTriggers{top:" + Convert.ToString(advPosition.Height - 25) + "px;}</style>";
            sb.Append(style);
            sb.Append("<div id=\"MainPromotionBanner\">");
            sb.Append("<div id=\"SlidePlayer\">");
            sb.Append("<ul class=\"Slides\">");
            foreach (AdvertisementInfo adv in advertisements)
            {
                sb.AppendFormat("<li><a target=\"_blank\" href='{0}'><img src='{1}' alt='{2}' oninit='ResizeImage(this, {3}, {4})'/></a></li>",
                    adv.NavigateUrl, reImageUrl(adv.ImageUrl), adv.AlternateText, advPosition.Width, advPosition.Height);
            }
            sb.Append("</ul></div><script type=\"text/javascript\">");
            sb.Append("TB.widget.SimpleSlide.decoration('SlidePlayer', {eventType:'mouse', effect:'scroll'});");
            sb.Append("</script></div>");
            writer.Write(sb.ToString());
        }

        /// <summary>
        /// For Picture positions, advertisements fill rows of RepeatColumns cells, taken in list
        /// order through the shared counter ad. For Text positions, each advertisement gets a row
        /// of its own.
        /// </summary>
        private void ShowAd(AdvPositionInfo advPosition, IList<AdvertisementInfo> advertisements, HtmlTextWriter writer)
        {
            StringBuilder sb = new StringBuilder();

            int ad = 0;

            sb.Append("<table style='width: 100%' cellspacing='0' cellpadding='0' border='0'>");
            if (advPosition.ShowType == AdvPositionType.Picture)
            {
                // A missing or zero column count becomes 1, which also keeps the division below
                // from dividing by zero. The new value is written back to the position object.
                if (advPosition.RepeatColumns == null || advPosition.RepeatColumns == 0)
                    advPosition.RepeatColumns = 1;
                // The outer loop runs Count / columns + 1 times, and the inner loop stops once ad
                // reaches Count. With 5 ads and 2 columns this gives rows of 2, 2 and 1 cells.
                for (int i = 0; i <= (advertisements.Count / (int)advPosition.RepeatColumns); i++)
                {
                    sb.Append("<tr>");
                    for (int j = 0; j < (int)advPosition.RepeatColumns && ad < advertisements.Count; j++)
                    {
                        sb.AppendFormat("<td><a href='{0}' target='_blank'>", advertisements[ad].NavigateUrl);
                        sb.AppendFormat("<img runat='server' src='{0}' alt='{1}' style='border:0px' oninit='ResizeImage(this, {2}, {3})'/></a></td>",
                            reImageUrl(advertisements[ad].ImageUrl), advertisements[ad].AlternateText, advPosition.Width, advPosition.Height);
                        ad++;
                    }
                    sb.Append("</tr>");
                }
            }
            else if (advPosition.ShowType == AdvPositionType.Text)
            {
                foreach (AdvertisementInfo adv in advertisements)
                {
                    sb.AppendFormat("<tr><td><a href='{0}' target='_blank'>", adv.NavigateUrl);
                    sb.AppendFormat("<img runat='server' src='{0}' alt='{1}' style='border:0px' oninit='ResizeImage(this, {2}, {3})'/></a></td></tr>",
                        reImageUrl(adv.ImageUrl), adv.AlternateText, advPosition.Width, advPosition.Height);
                }
            }
            sb.Append("</table>");
            writer.Write(sb.ToString());
        }
        /// <summary>
        /// The image server prefix is tested on the lower-cased text, but the http test uses the
        /// original case. Example: upload/a.jpg becomes Globals.ApplicationPath followed by
        /// upload/a.jpg. imageUrl must not be null, since ToLower is called on it.
        /// </summary>
        private string reImageUrl(string imageUrl)
        {
            string lowerImageUrl = imageUrl.ToLower(CultureInfo.InvariantCulture);
            // 如果图片url指定的不是站点图片服务器上的图片，则返回绝对路径
            if (!lowerImageUrl.StartsWith("users/image.aspx?imageid=") && !imageUrl.StartsWith("http"))
            {
                return Globals.ApplicationPath + imageUrl;
            }
            return imageUrl;
        }
    }
}
