/*
 * Holds one possible value of an attribute, tied to that attribute by AttributeId;
 * AttributeInfo.ValuesString joins the ValueStr of each of these in list order.
 */
using System;
using System.Collections.Generic;

namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 商品属性值
    /// </summary>
    public class AttributeValueInfo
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

        /// <summary>
        /// Joined with commas by AttributeInfo.ValuesString, so a comma inside this text can't be
        /// told apart there.
        /// </summary>
        private string valueStr;
        /// <summary>
        /// 属性值
        /// </summary>
        public string ValueStr
        {
            get { return this.valueStr; }
            set { this.valueStr = value; }
        }
    }
}
