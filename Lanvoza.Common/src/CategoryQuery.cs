/*
 * Carries a category search filter made of optional keywords and an optional category id; both are
 * null after the parameterless constructor, and the setters can change either later.
 */
using Lanvoza.SystemServices;
namespace Lanvoza.Common
{
	public class CategoryQuery
	{
		private string keyWords;
		private int? categoryId;
		public CategoryQuery()
		{
		}
		public CategoryQuery(string keyWords, int? categoryId)
		{
			this.keyWords = keyWords;
			this.categoryId = categoryId;
		}
		public string KeyWords
		{
			get
			{
				return this.keyWords;
			}
			set
			{
				this.keyWords = value;
			}
		}
		public int? CategoryId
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
	}
}
