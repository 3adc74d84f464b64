/*
 * Holds one product category as a plain data object: every property reads or writes its field
 * directly, with no checks. The only computed member is TopCategoryId, which reads the first id of
 * Path. Tree position is carried three ways, as ParentCategoryId, Depth and Path, and nothing in
 * the class keeps them consistent with each other.
 */
using System;
using System.Collections.Generic;

namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 商品分类信息
    /// </summary>
    public class CategoryInfo
    {
        /// <summary>
        /// Also the fallback for TopCategoryId when Path is empty or its first segment is not a
        /// number.
        /// </summary>
        private int categoryId;
        /// <summary>
        /// 分类编号
        /// </summary>
        public int CategoryId
        {
            get { return this.categoryId; }
            set { this.categoryId = value; }
        }

        private string name;
        /// <summary>
        /// 分类名称
        /// </summary>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// A plain int with no range check; how it is used for ordering is left to callers.
        /// </summary>
        private int displaySequence;
        /// <summary>
        /// 显示顺序
        /// </summary>
        public int DisplaySequence
        {
            get { return this.displaySequence; }
            set { this.displaySequence = value; }
        }

        private string iconUrl;
        /// <summary>
        /// 分类图标
        /// </summary>
        public string IconUrl
        {
            get { return this.iconUrl; }
            set { this.iconUrl = value; }
        }

        private string indexChar;
        /// <summary>
        /// 索引字母
        /// </summary>
        public string IndexChar
        {
            get { return this.indexChar; }
            set { this.indexChar = value; }
        }

        private string title;
        /// <summary>
        /// 页面标题
        /// </summary>
        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }

        private string meta_Description;
        /// <summary>
        /// 页面描述
        /// </summary>
        public string Meta_Description
        {
            get { return this.meta_Description; }
            set { this.meta_Description = value; }
        }

        private string meta_Keywords;
        /// <summary>
        /// 页面关键字
        /// </summary>
        public string Meta_Keywords
        {
            get { return this.meta_Keywords; }
            set { this.meta_Keywords = value; }
        }

        private string description;
        /// <summary>
        /// 分类说明
        /// </summary>
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        /// <summary>
        /// Notes1 to Notes5 are free-text slots with no meaning or rule attached in this class.
        /// </summary>
        private string notes1;
        public string Notes1
        {
            get { return this.notes1; }
            set { this.notes1 = value; }
        }

        private string notes2;
        public string Notes2
        {
            get { return this.notes2; }
            set { this.notes2 = value; }
        }

        private string notes3;
        public string Notes3
        {
            get { return this.notes3; }
            set { this.notes3 = value; }
        }

        private string notes4;
        public string Notes4
        {
            get { return this.notes4; }
            set { this.notes4 = value; }
        }

        private string notes5;
        public string Notes5
        {
            get { return this.notes5; }
            set { this.notes5 = value; }
        }

        /// <summary>
        /// Nullable, so "no parent" can arrive either as null or as 0, and a test for a top-level
        /// category has to handle both.
        /// </summary>
        private int? parentCategoryId;
        /// <summary>
        /// 上级分类编号，顶级分类为空或0
        /// </summary>
        public int? ParentCategoryId
        {
            get { return this.parentCategoryId; }
            set { this.parentCategoryId = value; }
        }

        private int depth;
        /// <summary>
        /// 分类深度，顶级为1
        /// </summary>
        public int Depth
        {
            get { return this.depth; }
            set { this.depth = value; }
        }

        /// <summary>
        /// Read by TopCategoryId. The segments must be integers joined by '|' with the top category
        /// first, or that property falls back to CategoryId.
        /// </summary>
        private string path;
        /// <summary>
        /// 分类路径：各级分类编号以“|”连接，如 "1|5|12"
        /// </summary>
        public string Path
        {
            get { return this.path; }
            set { this.path = value; }
        }

        /// <summary>
        /// DisplayRecommend, DisplayLatest, DisplayHotsale and DisplaySpecial are independent
        /// flags, all false on a new object.
        /// </summary>
        private bool displayRecommend;
        public bool DisplayRecommend
        {
            get { return this.displayRecommend; }
            set { this.displayRecommend = value; }
        }

        private bool displayLatest;
        public bool DisplayLatest
        {
            get { return this.displayLatest; }
            set { this.displayLatest = value; }
        }

        private bool displayHotsale;
        public bool DisplayHotsale
        {
            get { return this.displayHotsale; }
            set { this.displayHotsale = value; }
        }

        private bool displaySpecial;
        public bool DisplaySpecial
        {
            get { return this.displaySpecial; }
            set { this.displaySpecial = value; }
        }

        private string rewriteName;
        /// <summary>
        /// 重写名称
        /// </summary>
        public string RewriteName
        {
            get { return this.rewriteName; }
            set { this.rewriteName = value; }
        }

        private int typeId;
        /// <summary>
        /// 商品类型编号
        /// </summary>
        public int TypeId
        {
            get { return this.typeId; }
            set { this.typeId = value; }
        }

        /// <summary>
        /// 所属顶级分类编号，即分类路径中的第一个编号；路径为空时为分类本身
        /// </summary>
        public int TopCategoryId
        {
            // Computed on every read and never stored, so it follows Path whenever Path changes;
            // it has no setter.
            get
            {
                int topCategoryId;
                // Only the first '|' segment is parsed. Path "1|5|12" gives 1 and Path "7" gives
                // 7. An empty Path, or one like "x|5", fails the test and falls back to the
                // category's own id, so a category with a blank Path reports itself.
                if (!string.IsNullOrEmpty(this.path) && int.TryParse(this.path.Split('|')[0], out topCategoryId))
                {
                    return topCategoryId;
                }
                return this.categoryId;
            }
        }

        private string theme;
        /// <summary>
        /// 分类主题
        /// </summary>
        public string Theme
        {
            get { return this.theme; }
            set { this.theme = value; }
        }
    }
}
