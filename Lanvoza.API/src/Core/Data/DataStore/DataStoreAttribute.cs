using System;

namespace Lanvoza.API.Core.Data.DataStore
{
    /// <summary>
    /// Maps a class to the table it is stored in, or a property to its column (Name); PrimaryKey marks
    /// the columns that identify a record.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DataStoreAttribute : Attribute
    {
        private string name;
        private bool primaryKey;

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public bool PrimaryKey
        {
            get
            {
                return this.primaryKey;
            }
            set
            {
                this.primaryKey = value;
            }
        }
    }
}
