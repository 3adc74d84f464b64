using System;
using System.Collections;
using System.Collections.Specialized;

namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 商品规格：one combination of option values (SkuValues: group name → value, in group order)
    /// with its item number, stock and price. Kept in this assembly beside SKUTable, which edits
    /// lists of them; the commodity parts name it in their own namespace.
    /// </summary>
    public class SKUItem
    {
        private string sku;
        private int stock;
        private decimal price;
        private NameValueCollection skuValues = new NameValueCollection();

        public SKUItem()
        {
        }

        /// <summary>
        /// Pairs keys[i] with values[i]; empty keys (as split from an empty stored name list) and
        /// keys without a value are skipped.
        /// </summary>
        public SKUItem(string[] keys, string[] values)
        {
            for (int i = 0; i < keys.Length && i < values.Length; i++)
            {
                if (!string.IsNullOrEmpty(keys[i]))
                {
                    this.skuValues.Add(keys[i], values[i]);
                }
            }
        }

        /// <summary>
        /// 货号
        /// </summary>
        public string SKU
        {
            get { return sku; }
            set { sku = value; }
        }

        /// <summary>
        /// 库存
        /// </summary>
        public int Stock
        {
            get { return stock; }
            set { stock = value; }
        }

        /// <summary>
        /// 价格
        /// </summary>
        public decimal Price
        {
            get { return price; }
            set { price = value; }
        }

        public NameValueCollection SkuValues
        {
            get { return skuValues; }
        }

        /// <summary>
        /// The group names joined with commas, e.g. "颜色,尺码".
        /// </summary>
        public string ToNameString()
        {
            return string.Join(",", this.skuValues.AllKeys);
        }

        /// <summary>
        /// The option values joined with commas in group order, e.g. "红,S".
        /// </summary>
        public string ToValueString()
        {
            string[] values = new string[this.skuValues.Count];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = this.skuValues[i];
            }
            return string.Join(",", values);
        }

        /// <summary>
        /// The text that names this combination among the others (its values, as ToValueString).
        /// </summary>
        public string ToSKUString()
        {
            return this.ToValueString();
        }

        public SKUItem Clone()
        {
            SKUItem item = new SKUItem();
            item.SKU = this.SKU;
            item.Stock = this.Stock;
            item.Price = this.Price;
            item.skuValues = new NameValueCollection(this.skuValues);
            return item;
        }
    }

    /// <summary>
    /// 商品规格列表。Items are looked up by their option values, not by reference.
    /// </summary>
    public class SKUItemCollection : CollectionBase
    {
        public SKUItem this[int index]
        {
            get { return (SKUItem)List[index]; }
        }

        public int Add(SKUItem item)
        {
            return List.Add(item);
        }

        /// <summary>
        /// Index of the item whose values, in group order, are the given options; -1 if none.
        /// </summary>
        public int IndexOf(string[] options)
        {
            for (int i = 0; i < List.Count; i++)
            {
                NameValueCollection values = this[i].SkuValues;
                if (values.Count != options.Length)
                {
                    continue;
                }
                bool same = true;
                for (int j = 0; j < options.Length && same; j++)
                {
                    same = values[j] == options[j];
                }
                if (same)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Index of the item with the same value in every group as the given one; -1 if none.
        /// </summary>
        public int IndexOf(SKUItem item)
        {
            for (int i = 0; i < List.Count; i++)
            {
                NameValueCollection values = this[i].SkuValues;
                if (values.Count != item.SkuValues.Count)
                {
                    continue;
                }
                bool same = true;
                foreach (string key in item.SkuValues.AllKeys)
                {
                    if (values[key] != item.SkuValues[key])
                    {
                        same = false;
                        break;
                    }
                }
                if (same)
                {
                    return i;
                }
            }
            return -1;
        }

        public SKUItemCollection Clone()
        {
            SKUItemCollection clone = new SKUItemCollection();
            foreach (SKUItem item in List)
            {
                clone.Add(item.Clone());
            }
            return clone;
        }

        /// <summary>
        /// Gives each item without an item number one made of the product's number and the
        /// item's place in the list: "P100-1", "P100-2", ...
        /// </summary>
        public void GenerateSkus(string productSku)
        {
            for (int i = 0; i < List.Count; i++)
            {
                if (string.IsNullOrEmpty(this[i].SKU) || this[i].SKU.Trim().Length == 0)
                {
                    this[i].SKU = productSku + "-" + (i + 1).ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// False when two items share an item number (compared without case or outer spaces).
        /// </summary>
        public bool ValidateSkus()
        {
            Hashtable seen = new Hashtable(StringComparer.OrdinalIgnoreCase);
            foreach (SKUItem item in List)
            {
                string sku = (item.SKU ?? string.Empty).Trim();
                if (seen.ContainsKey(sku))
                {
                    return false;
                }
                seen.Add(sku, null);
            }
            return true;
        }

        public int GetTotalStock()
        {
            int total = 0;
            foreach (SKUItem item in List)
            {
                total += item.Stock;
            }
            return total;
        }
    }
}
