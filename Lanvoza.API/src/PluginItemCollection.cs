using System.Collections.Generic;

namespace Lanvoza.API
{
    /// <summary>
    /// One plug-in as the admin lists show it: FullName is its type name and the key its settings are
    /// stored under.
    /// </summary>
    public class PluginItem
    {
        private string fullName;
        private string displayName;
        private string logo;
        private string shortDescription;

        public string FullName
        {
            get
            {
                return this.fullName;
            }
            set
            {
                this.fullName = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return this.displayName;
            }
            set
            {
                this.displayName = value;
            }
        }

        public string Logo
        {
            get
            {
                return this.logo;
            }
            set
            {
                this.logo = value;
            }
        }

        public string ShortDescription
        {
            get
            {
                return this.shortDescription;
            }
            set
            {
                this.shortDescription = value;
            }
        }
    }

    /// <summary>
    /// A list of plug-ins, bound by the admin grids through Items.
    /// </summary>
    public class PluginItemCollection
    {
        private List<PluginItem> items = new List<PluginItem>();

        public void Add(PluginItem item)
        {
            this.items.Add(item);
        }

        public int Count
        {
            get
            {
                return this.items.Count;
            }
        }

        public PluginItem[] Items
        {
            get
            {
                return this.items.ToArray();
            }
        }
    }
}
