/*
 * Holds one attribute (or specification) of a product type: its id, name, display order, owning
 * type and name, usage mode, and the list of values it can take. ValuesString reads the
 * AttributeValues list and joins each value's ValueStr into one comma-separated string.
 */
using System.Collections.Generic;

namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 商品类型的属性（或规格）及其可选值
    /// </summary>
    public class AttributeInfo
    {
        private int attributeId;
        /// <summary>
        /// 属性编号
        /// </summary>
        public int AttributeId
        {
            get { return this.attributeId; }
            set { this.attributeId = value; }
        }

        private string attributeName;
        /// <summary>
        /// 属性名称
        /// </summary>
        public string AttributeName
        {
            get { return this.attributeName; }
            set { this.attributeName = value; }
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

        private int typeId;
        /// <summary>
        /// 所属商品类型编号
        /// </summary>
        public int TypeId
        {
            get { return this.typeId; }
            set { this.typeId = value; }
        }

        private string typeName;
        /// <summary>
        /// 所属商品类型名称
        /// </summary>
        public string TypeName
        {
            get { return this.typeName; }
            set { this.typeName = value; }
        }

        private AttributeUseageMode usageMode;
        /// <summary>
        /// 使用方式
        /// </summary>
        public AttributeUseageMode UsageMode
        {
            get { return this.usageMode; }
            set { this.usageMode = value; }
        }

        /// <summary>
        /// Starts as an empty list, so ValuesString can iterate it on a new object; ValuesString
        /// expects this list to be non-null.
        /// </summary>
        private IList<AttributeValueInfo> attributeValues = new List<AttributeValueInfo>();
        /// <summary>
        /// 可选值
        /// </summary>
        public IList<AttributeValueInfo> AttributeValues
        {
            get { return this.attributeValues; }
            set { this.attributeValues = value; }
        }

        /// <summary>
        /// 可选值以逗号连接，如 "红,黄,蓝"；没有可选值时为空字符串
        /// </summary>
        public string ValuesString
        {
            get
            {
                // Values are joined in list order. A null ValueStr adds an empty entry, so 红,
                // null, 蓝 gives "红,,蓝", and a value that itself contains a comma can't be told
                // apart after joining.
                List<string> values = new List<string>();
                foreach (AttributeValueInfo value in this.attributeValues)
                {
                    values.Add(value.ValueStr);
                }
                return string.Join(",", values.ToArray());
            }
        }
    }
}
