/*
 * Packs a set of named strings into two strings and unpacks them again. Create appends every value
 * to Values and records, in Keys, each name with the start offset and length of its value.
 * GetItems splits Keys and cuts each value back out of Values by those offsets. The two strings
 * belong together, because Keys only makes sense against the Values it indexes.
 */
namespace Lanvoza.SystemServices.Core
{
    using System;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Named string values packed as the profile columns PropertyNames / PropertyValues keep them:
    /// Keys is "name:S:start:length:" for each value, Values all the values one after another.
    /// </summary>
    [Serializable]
    public class SerializerData
    {
        private string keys;
        private string values;

        public SerializerData()
        {
        }

        public SerializerData(string keys, string values)
        {
            this.keys = keys;
            this.values = values;
        }

        public string Keys
        {
            get { return this.keys; }
            set { this.keys = value; }
        }

        public string Values
        {
            get { return this.values; }
            set { this.values = value; }
        }

        public static SerializerData Create(NameValueCollection items)
        {
            StringBuilder keys = new StringBuilder();
            StringBuilder values = new StringBuilder();
            foreach (string name in items.AllKeys)
            {
                // A null value is stored as empty, so it reads back as "" rather than null.
                string value = items[name] ?? string.Empty;
                // Each offset is the running length of Values. For example {a:"xy", b:"z"} gives
                // Keys "a:S:0:2:b:S:2:1:" and Values "xyz".
                keys.AppendFormat(CultureInfo.InvariantCulture, "{0}:S:{1}:{2}:", name, values.Length, value.Length);
                values.Append(value);
            }
            return new SerializerData(keys.ToString(), values.ToString());
        }

        /// <summary>
        /// The named values packed in Keys and Values.
        /// </summary>
        public NameValueCollection GetItems()
        {
            NameValueCollection items = new NameValueCollection();
            if (string.IsNullOrEmpty(this.keys) || this.values == null)
            {
                return items;
            }
            string[] parts = this.keys.Split(':');
            // The trailing colon leaves an empty last element, so two entries split into 9 parts.
            // The loop visits i = 0 and 4, then stops at 8 because 11 is not below 9.
            for (int i = 0; i + 3 < parts.Length; i += 4)
            {
                int start = int.Parse(parts[i + 2], CultureInfo.InvariantCulture);
                int length = int.Parse(parts[i + 3], CultureInfo.InvariantCulture);
                // An entry whose range falls outside Values is dropped instead of throwing. A
                // later entry with the same name replaces an earlier one in the collection.
                if (start >= 0 && length >= 0 && start + length <= this.values.Length)
                {
                    items[parts[i]] = this.values.Substring(start, length);
                }
            }
            return items;
        }
    }
}
