/*
 * Renders one advertising position by building a child control chosen by the position's show type.
 * CreateChildControls loads the position for AdsID. When the type is not raw HTML, it also fetches
 * that position's ads from the agent source or the store source. It then adds a banner list, an
 * AdRotator, a label holding decoded HTML, or a rotator. RenderContents writes those children in
 * order. The Controls getter forces the build on first access, so AdsID must be set before
 * anything reads Controls.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Agents.Components;
using Lanvoza.Comments.Components;
using Lanvoza.Commodities.Components;
using Lanvoza.Customers.Components;
using Lanvoza.Promotions.Components;
using Lanvoza.SalesManagement.Components;
using Lanvoza.Shopping.Components;
using Lanvoza.StoreManagement.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    public class Common_ShowAds : WebControl
    {
        /// <summary>
        /// Position key used for every lookup; it is 0 until set from markup or code.
        /// </summary>
        private int adsId;

        public override ControlCollection Controls
        {
            get
            {
                // Builds the children on first access, so callers never see an empty collection
                // before CreateChildControls has run.
                base.EnsureChildControls();
                return base.Controls;
            }
        }

        protected override void CreateChildControls()
        {
            // Clearing first stops a rebuild from adding a second ad control beside the first.
            this.Controls.Clear();
            AdvPositionInfo advPositionById = StoreManager.GetAdvPositionById(this.AdsID);
            IList<AdvertisementInfo> advertisements = null;
            // An unknown position adds no children, leaving only the outer tag.
            if (advPositionById != null)
            {
                // HTML positions carry their markup on the position itself, so no ad list is
                // fetched and advertisements stays null for them.
                if (advPositionById.ShowType != AdvPositionType.HTML)
                {
                    // Agent requests read the agent's own ads through the long-typed call; all
                    // other requests read the store's list.
                    if (Lanvoza.SystemServices.HiContext.Current.IsAgentRequest)
                    {
                        advertisements = AgentSettingManage.GetAdvertisements((long)AdsID);
                    }
                    else
                    {
                        advertisements = StoreManager.GetAdvertisements(AdsID);
                    }
                }
                if ((advPositionById.ShowType == AdvPositionType.ImagesJquery) || (advPositionById.ShowType == AdvPositionType.FlashJquery))
                {
                    ListBanners child = new ListBanners(advPositionById, advertisements);
                    this.Controls.Add(child);
                }
                else if (advPositionById.ShowType == AdvPositionType.Images)
                {
                    // Images type: a single AdRotator bound to the ad list, with the field names
                    // mapping to AdvertisementInfo properties.
                    AdRotator child = new AdRotator();
                    child.Width = advPositionById.Width;
                    child.Height = advPositionById.Height;
                    child.AppRelativeTemplateSourceDirectory = Globals.ApplicationPath;
                    // Image paths get the application path prepended here; see GetAdvertisements.
                    child.DataSource = GetAdvertisements(advertisements);
                    child.ImageUrlField = "ImageUrl";
                    child.NavigateUrlField = "NavigateUrl";
                    child.AlternateTextField = "AlternateText";
                    child.DataBind();
                    this.Controls.Add(child);
                }
                else if (advPositionById.ShowType == AdvPositionType.HTML)
                {
                    Label child = new Label();
                    // AdvHtml is HTML-decoded before display, so the label writes it out as
                    // markup.
                    child.Text = Globals.HtmlDecode(advPositionById.AdvHtml);
                    this.Controls.Add(child);
                }
                else if (advPositionById.ShowType == AdvPositionType.Rotation)
                {
                    // The rotator's ID derives from this control's ID; for example, AdsID 7 with
                    // no explicit ID gives ad7Rotator.
                    RotatorBanners banners2 = new RotatorBanners(advPositionById.Width, advPositionById.Height, this.ID + "Rotator", advertisements);
                    this.Controls.Add(banners2);
                }
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (Control control in this.Controls)
            {
                control.RenderControl(writer);
            }
        }

        public override string ID
        {
            get
            {
                if (string.IsNullOrEmpty(base.ID))
                {
                    // Without an explicit ID, the name is ad followed by AdsID in invariant
                    // digits. For example, AdsID 12 yields ad12, so each position gets its own ID.
                    return ("ad" + this.AdsID.ToString(CultureInfo.InvariantCulture));
                }
                return base.ID;
            }
            set
            {
                base.ID = value;
            }
        }

        public int AdsID
        {
            get
            {
                return this.adsId;
            }
            set
            {
                this.adsId = value;
            }
        }
        /// <summary>
        /// Prefixes each ad's ImageUrl with the application path and collects the same objects into
        /// a new list. The items themselves are assigned, so the caller's list sees the prefixed
        /// URLs too. For example, with application path /shop, the URL /upload/a.jpg becomes
        /// /shop/upload/a.jpg.
        /// </summary>
        private IList<AdvertisementInfo> GetAdvertisements(IList<AdvertisementInfo> advertisements)
        {
            IList<AdvertisementInfo> list = new List<AdvertisementInfo>();
            foreach (AdvertisementInfo info in advertisements)
            {
                info.ImageUrl = Globals.ApplicationPath + info.ImageUrl;
                list.Add(info);
            }
            return list;
        }
    }
}
