/*
 * Describes one lookup list by id, name, description and selection mode.
 */
namespace Lanvoza.SalesManagement.Components
{
	public class OrderLookupListInfo
	{
        /// <summary>
        /// The parameterless constructor leaves LookupListId at 0 and the other fields at their
        /// defaults; the other constructor sets only the id, leaving name, description and mode to
        /// setters.
        /// </summary>
        public OrderLookupListInfo()
        {
        }

        public OrderLookupListInfo(int lookupListId)
        {
            this.lookupListId = lookupListId;
        }

        private int lookupListId;
        public int LookupListId
        {
            get { return this.lookupListId; }
            set { this.lookupListId = value; }
        }

        private SelectModeTypes selectModeType;
        public SelectModeTypes SelectMode
        {
            get { return this.selectModeType; }
            set { this.selectModeType = value; }
        }

        private string name;
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        private string description;
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

  }
}
