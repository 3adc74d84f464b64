/*
 * Tests pure helpers of the web controls and two live controls: skin paths under a theme folder,
 * time labels, grid sort toggling, installer currency choices, image URLs under the site folder,
 * and row radio buttons that share one group. The radio test nests each button in its own
 * DataListItem so that the two buttons get different UniqueIDs. It then feeds one shared form to
 * both buttons.
 */
using System;
using System.Collections.Specialized;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Xunit;

namespace Lanvoza.Tests
{
    public class WebControlsTests
    {
        [Theory]
        [InlineData("Skin-Bank.html", "/Templates/default/Skin-Bank.html")]
        [InlineData("User/Skin-MondifyAddress.html", "/Templates/default/User/Skin-MondifyAddress.html")]
        [InlineData("/ascx/tags/Common_Article/Skin-Common_Article.ascx", "/Templates/default/ascx/tags/Common_Article/Skin-Common_Article.ascx")]
        [InlineData("/Templates/default/Tags/Skin-X.html", "/Templates/default/Tags/Skin-X.html")]
        public void SkinNamesResolveUnderTheThemeFolder(string skinName, string expected)
        {
            // Bare names, names with a leading slash and names already under the theme must all
            // end up exactly once under /Templates/default, without the folder being doubled.
            Assert.Equal(expected, TemplatedWebControl.ResolveSkinPath("/Templates/default", skinName));
        }

        [Fact]
        public void TimeLabelUsesSiteDateAndTimeFormats()
        {
            DateTime time = new DateTime(2010, 3, 5, 14, 7, 9);
            // The last argument decides whether the time part follows the date after a space: true
            // gives date and time, and false gives the date alone.
            Assert.Equal("2010-03-05 14:07:09", FormatedTimeLabel.FormatTime(time, "yyyy-MM-dd", "HH:mm:ss", true));
            Assert.Equal("2010/03/05", FormatedTimeLabel.FormatTime(time, "yyyy/MM/dd", "HH:mm:ss", false));
        }

        [Fact]
        public void GridHeaderClickTogglesSortDirectionOnSameColumn()
        {
            // When the first and third arguments match, the order in the second argument flips;
            // when they differ, Desc is expected even though the order was Asc.
            Assert.Equal("Asc", CustomGridView.NextSortOrder("Price", "Desc", "Price"));
            Assert.Equal("Desc", CustomGridView.NextSortOrder("Price", "Asc", "Price"));
            Assert.Equal("Desc", CustomGridView.NextSortOrder("Price", "Asc", "Name"));
        }
            [Fact]
        public void InstallerCurrencyDefaultsToYuanAndGivesTheChosenSymbol()
        {
            // A new list must already select CNY without any binding, and the symbol must follow
            // SelectedValue when it changes to USD.
            SupportedCurrencyDropDownList currencies = new SupportedCurrencyDropDownList();
            Assert.Equal("CNY", currencies.SelectedValue);
            Assert.Equal("人民币", currencies.SelectedItem.Text);
            Assert.Equal("￥", currencies.SelectedCurrencySymbol);
            currencies.SelectedValue = "USD";
            Assert.Equal("$", currencies.SelectedCurrencySymbol);
        }

        [Theory]
        [InlineData("/Storage/a.jpg", "/shop", "/shop/Storage/a.jpg")]
        [InlineData("/shop/Storage/a.jpg", "/shop", "/shop/Storage/a.jpg")]
        [InlineData("/Storage/a.jpg", "", "/Storage/a.jpg")]
        [InlineData("http://img.example/a.jpg", "/shop", "http://img.example/a.jpg")]
        public void StoredImageUrlsFollowTheSiteFolder(string imageUrl, string applicationPath, string expected)
        {
            // The application path is added to site-relative URLs only once, an empty path leaves
            // them unchanged, and absolute http URLs are never altered.
            Assert.Equal(expected, Common_Image.ResolveImageUrl(imageUrl, applicationPath));
        }

        /// <summary>
        /// Places the button in a DataListItem named by rowId and exposes LoadPostData, so the test
        /// can post one form to buttons in different rows.
        /// </summary>
        private class PostedRadioButton : ListRadioButton
        {
            public PostedRadioButton(string rowId)
            {
                this.ID = "radioButton";
                DataListItem row = new DataListItem(0, ListItemType.Item);
                row.ID = rowId;
                row.Controls.Add(this);
            }

            public void Post(NameValueCollection form)
            {
                // The button's own UniqueID is passed as the post key, while the form holds the
                // group's value under the shared key radioButton.
                this.LoadPostData(this.UniqueID, form);
            }
        }

        [Fact]
        public void RowRadioButtonsFormOneGroupAndReadTheirCheckFromIt()
        {
            PostedRadioButton first = new PostedRadioButton("row0");
            PostedRadioButton second = new PostedRadioButton("row1");
            first.Checked = true;
            NameValueCollection form = new NameValueCollection();
            // The form names the second button's UniqueID as the group's value, so after both
            // posts the first button must read unchecked although it was set to true, and the
            // second must read checked.
            form.Add("radioButton", second.UniqueID);
            first.Post(form);
            second.Post(form);
            Assert.False(first.Checked);
            Assert.True(second.Checked);
        }
    }
}
