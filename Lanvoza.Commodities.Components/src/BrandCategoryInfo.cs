/*
 * Holds a brand's details, namely its id, name, display order, logo, website and description,
 * together with the ids of the product types linked to it. It has only plain get/set properties,
 * so nothing here checks, loads or saves the values.
 */
using System;
using System.Collections.Generic;

namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 商品品牌分类信息
    /// </summary>
    public class BrandCategoryInfo
    {
        private int brandId;
        /// <summary>
        /// 品牌编号
        /// </summary>
        public int BrandId
        {
            get { return this.brandId; }
            set { this.brandId = value; }
        }

        private string brandName;
        /// <summary>
        /// 品牌名称
        /// </summary>
        public string BrandName
        {
            get { return this.brandName; }
            set { this.brandName = value; }
        }

        private int displaySequence;
        /// <summary>
        /// 显示顺序
        /// </summary>
        public int DisplaySequence
        {
            get { return this.displaySequence; }
            set { this.displaySequence = value; }
        }

        /// <summary>
        /// Stored as given; nothing here checks that it names an existing image.
        /// </summary>
        private string logo;
        /// <summary>
        /// 品牌标志图片
        /// </summary>
        public string Logo
        {
            get { return this.logo; }
            set { this.logo = value; }
        }

        private string companyUrl;
        /// <summary>
        /// 品牌官方网址
        /// </summary>
        public string CompanyUrl
        {
            get { return this.companyUrl; }
            set { this.companyUrl = value; }
        }

        private string description;
        /// <summary>
        /// 品牌介绍
        /// </summary>
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        /// <summary>
        /// Starts as an empty list, so a new brand has no linked types and callers can add ids
        /// without creating the list first. The setter replaces it with whatever list is given,
        /// including null.
        /// </summary>
        private IList<int> productTypes = new List<int>();
        /// <summary>
        /// 品牌关联的商品类型编号
        /// </summary>
        public IList<int> ProductTypes
        {
            get { return this.productTypes; }
            set { this.productTypes = value; }
        }
    }
}
