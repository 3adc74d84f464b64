using System;
namespace Lanvoza.Common
{
    /// <summary>
    /// Represents the last products' id.
    /// </summary>
    [Serializable]
    public class ProductQueue
    {
        int count;
        private object[] queue;
        private readonly int queueSize = 10;

        /// <summary>
        /// Initializes a new instance of the ProductQueue class.
        /// </summary>
        public ProductQueue()
        {
            this.count = 1;
            this.queue = new object[this.queueSize];
        }

        /// <summary>
        /// Gets the array of the products' id.
        /// </summary>
        [System.Xml.Serialization.XmlElement(typeof(ProductQueue))]
        public object[] Queue
        {
            get { return this.queue; }
            set { this.queue = value; }
        }

        /// <summary>
        /// Pushes a specific id of product to the array.
        /// </summary>
        public void Push(object data)
        {
            if (data == null)
            {
                return;
            }

            object shiftedItem;
            for (int i = count; i > 0; i--)
            {
                shiftedItem = queue[i - 1];
                if (i < this.queueSize)
                {
                    queue[i] = shiftedItem;
                }
            }

            queue[0] = data;
            if (count < this.queueSize)
            {
                count++;
            }
        }
    }
}
