/*
 * Bundles the criteria for a customer lookup list search: a category id, a list name and a
 * Pagination value. All three are given at construction and can be replaced afterwards through the
 * setters.
 */
using Lanvoza.SystemServices;
namespace Lanvoza.Common
{
	public class CustomerLookupListQuery
	{
		private int categoryId;
		private Pagination page;
		private string lookupListName;
		public CustomerLookupListQuery(int categoryId, Pagination page, string lookupListName)
		{
			this.categoryId = categoryId;
			this.page = page;
			this.lookupListName = lookupListName;
		}
		public int CategoryId
		{
			get
			{
				return this.categoryId;
			}
			set
			{
				this.categoryId = value;
			}
		}
		public Pagination Page
		{
			get
			{
				return this.page;
			}
			set
			{
				this.page = value;
			}
		}
		public string LookupListName
		{
			get
			{
				return this.lookupListName;
			}
			set
			{
				this.lookupListName = value;
			}
		}
	}
}
