namespace Lanvoza.SystemServices
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// One page of objects by key, in the order they were read, and the number of objects of the
    /// whole query.
    /// </summary>
    [Serializable]
    public class RecordSet<TKey, TValue>
    {
        private Dictionary<TKey, TValue> recordDictionary = new Dictionary<TKey, TValue>();
        private int totalRecords;

        public Dictionary<TKey, TValue> RecordDictionary
        {
            get { return this.recordDictionary; }
        }

        public int TotalRecords
        {
            get { return this.totalRecords; }
            set { this.totalRecords = value; }
        }

        /// <summary>
        /// The objects of the page.
        /// </summary>
        public IList<TValue> Items
        {
            get { return new List<TValue>(this.recordDictionary.Values); }
        }
    }
}
