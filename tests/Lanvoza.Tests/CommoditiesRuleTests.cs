/*
 * Checks two category rules on hand-built CategoryInfo objects. The first is the display name,
 * built by following parent ids through a caller-supplied lookup. The second is the top category
 * id, read from the stored pipe-separated path.
 */
using System.Collections.Generic;
using Lanvoza.Commodities.Components;
using Xunit;

namespace Lanvoza.Tests
{
    /// <summary>
    /// Category path rules of the commodity components: the full name shown for a category and the
    /// top category a category belongs to.
    /// </summary>
    public class CommoditiesRuleTests
    {
        private static CategoryInfo Category(int id, int? parentId, string name, string path)
        {
            CategoryInfo category = new CategoryInfo();
            category.CategoryId = id;
            category.ParentCategoryId = parentId;
            category.Name = name;
            category.Path = path;
            return category;
        }

        [Fact]
        public void FullCategoryNameJoinsAncestorsAndStopsAtTopOrBrokenParent()
        {
            Dictionary<int, CategoryInfo> categories = new Dictionary<int, CategoryInfo>();
            // The lookup lambda returns null for any id missing from the dictionary. Here 0 and 99
            // are both missing, so the walk from 12 gives 衬衫, 男装 and 服装 top-down, and the orphan
            // keeps only its own name.
            categories[1] = Category(1, 0, "服装", "1");
            categories[5] = Category(5, 1, "男装", "1|5");
            categories[12] = Category(12, 5, "衬衫", "1|5|12");
            CategoryInfo orphan = Category(20, 99, "配饰", "99|20");
            CategoryInfo found;

            Assert.Equal("服装 >> 男装 >> 衬衫", ProductCatalog.JoinCategoryNames(categories[12], id => categories.TryGetValue(id, out found) ? found : null));
            Assert.Equal("配饰", ProductCatalog.JoinCategoryNames(orphan, id => categories.TryGetValue(id, out found) ? found : null));
        }

        [Fact]
        public void TopCategoryIsFirstIdOfPath()
        {
            // "1|5|12" starts with 1, so the top id is 1. With a null path, the expected top id
            // falls back to the category's own id, 7.
            Assert.Equal(1, Category(12, 5, "衬衫", "1|5|12").TopCategoryId);
            Assert.Equal(7, Category(7, 0, "数码", null).TopCategoryId);
        }
    }
}
