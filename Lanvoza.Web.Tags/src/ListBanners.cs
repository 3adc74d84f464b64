/*
 * Builds a table of advertisement banners for one ad position. Each banner is an image link sized
 * to the position's width and height. Loop positions with more than one repeat column lay ads out
 * in a grid; every other case uses one ad per row. The table is built as a child control and
 * rendered directly from RenderContents.
 */
using ASPNET.WebControls;
using Lanvoza.StoreManagement.Components;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class ListBanners : WebControl
    {
        AdvPositionInfo advPosition;
        IList<AdvertisementInfo> advertisements;
        private Table tblBanners;

        /// <summary>
        /// The advertisement list reference is stored as given, so later changes to it, including
        /// the Clear at the end of CreateChildControls, affect the caller's list too.
        /// </summary>
        public ListBanners(AdvPositionInfo _advPosition, IList<AdvertisementInfo> _advertisements)
        {
            this.advPosition = _advPosition;
            this.advertisements = _advertisements;
        }

        /// <summary>
        /// Calling EnsureChildControls first means any access to Controls builds the banner table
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

        protected override void CreateChildControls()
        {
            // Clearing first keeps a rebuild from adding a second table next to an earlier one.
            this.Controls.Clear();

            // Without a position or any ads, no table is created, and RenderContents then writes
            // nothing.
            if (advPosition == null || advertisements == null || advertisements.Count == 0)
            {
                return;
            }

            this.tblBanners = new Table();
            this.tblBanners.BorderStyle = BorderStyle.None;
            this.tblBanners.CellPadding = 0;
            this.tblBanners.CellSpacing = 0;
            this.tblBanners.Width = Unit.Pixel(advPosition.Width);

            bool tableFilled = false;

            // The grid layout needs a Loop position with RepeatColumns above 1. Null, 0 or 1
            // columns fall through to the one-per-row layout below.
            if (advPosition.ShowType == AdvPositionType.Loop)
            {
                if (advPosition.RepeatColumns != null)
                {
                    if (advPosition.RepeatColumns > 1)
                    {
                        // Rows are found by division rounded up. For example, 7 ads in 3 columns
                        // gives 7/3 = 2, plus 1 for the remainder, so 3 rows.
                        int rows = advertisements.Count / advPosition.RepeatColumns.Value;
                        int currentCount = 0;

                        if (advertisements.Count % advPosition.RepeatColumns.Value > 0)
                        {
                            rows++;
                        }

                        for (int i = 0; i < rows; i++)
                        {
                            TableRow tr = new TableRow();

                            // The currentCount check stops filling cells once the ads run out, so
                            // in the 7-ad example the last row gets only 1 cell.
                            for (int j = 0; j < advPosition.RepeatColumns.Value && currentCount < advertisements.Count; j++)
                            {
                                TableCell tc = new TableCell();
                                tc.Controls.Add(CreateBanner(advertisements[currentCount]));
                                tr.Cells.Add(tc);
                                currentCount++;
                            }

                            this.tblBanners.Rows.Add(tr);
                        }

                        tableFilled = true;
                    }
                }
            }

            // Also reached for non-Loop positions, which always stack one ad per row.
            if (!tableFilled)
            {
                foreach (AdvertisementInfo advertisement in advertisements)
                {
                    TableCell tc = new TableCell();
                    tc.Controls.Add(CreateBanner(advertisement));
                    TableRow tr = new TableRow();
                    tr.Cells.Add(tc);
                    this.tblBanners.Rows.Add(tr);
                }
            }

            // After the table is built, the shared list is emptied, so a later call finds it empty
            // and returns before building anything.
            advertisements.Clear();
            this.Controls.Add(tblBanners);
        }

        WebControl CreateBanner(AdvertisementInfo advertisement)
        {
            WebControl innerLink = new WebControl(HtmlTextWriterTag.A);
            innerLink.Attributes.Add("target", "_blank");

            if (!string.IsNullOrEmpty(advertisement.NavigateUrl) && advertisement.NavigateUrl != "http://")
            {
                innerLink.Attributes.Add("href", advertisement.NavigateUrl);
            }

            ResizeableImage im = new ResizeableImage();
            // Every banner image takes the position's size, whatever the source image size.
            im.Width = Unit.Pixel(advPosition.Width);
            im.Height = Unit.Pixel(advPosition.Height);
            im.ImageUrl = advertisement.ImageUrl;
            im.Attributes.Add("alt", advertisement.AlternateText);
            innerLink.Controls.Add(im);
            return innerLink;
        }

        /// <summary>
        /// Only the banner table is rendered, and nothing is drawn when no table was built.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (this.tblBanners != null)
            {
                this.tblBanners.RenderControl(writer);
            }
        }
    }
    
}
