using System;
using System.Data;
using System.Globalization;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Lanvoza.Common
{
	/// <summary>
	/// Represents the information of a productlist.
	/// </summary>
	[Serializable]
	public class ProductListInfo: IDisposable
	{
		private int? productListId;
		private int? categoryId;

		private string listName;

		private DataTable itemsTable;

		private bool disposed;

		/// <summary>
		/// Initializes a new instance of the ProductListInfo class.
		/// </summary>
		public ProductListInfo(int? productListId, int? categoryId, string listName)
		{
			this.productListId = productListId;
			this.categoryId = categoryId;
			this.listName = listName;
		}

		/// <summary>
		/// Dispose(false) is called in order.
		/// </summary>
		~ProductListInfo()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// Gets the identity of the current lookup list.
		/// </summary>
		public int? ProductListId
		{
			get
			{
				return this.productListId;
			}

		}

		/// <summary>
		/// Gets the category identity of the current lookup list.
		/// </summary>
		public int? CategoryId
		{
			get
			{
				return this.categoryId;
			}

		}

		/// <summary> 
		/// Gets the name of the current lookup list.
		/// </summary>
		[NotNullValidator()]
		[StringLengthValidator(1, 50, MessageTemplateResourceName = "IDS_Validation_ProductList_ListName_StringLength", MessageTemplateResourceType = typeof(Resources) )]
		public string ListName
		{
			get
			{
				return this.listName;
			}

		}

		/// <summary>
		/// Gets the items of the current lookup list.
		/// </summary>
		public DataTable ProductListItems
		{
			get
			{
				return this.itemsTable;
			}
		}

		#region public methods

		/// <summary>
		/// Refreshes the items of the current lookup list, instead.
		/// </summary>
		public void RefreshItems(DataTable items)
		{
			this.itemsTable = items;
		}

		/// <summary>
		/// Builds a DataTable which used to save the items information of the current lookup list.
		/// </summary>
		public void BuildListItemTable()
		{
			itemsTable = new DataTable("ProductListItems");
			itemsTable.Locale = CultureInfo.InvariantCulture;
			itemsTable.Columns.Add("ProductListId", typeof(int));
			itemsTable.Columns.Add("ProductId", typeof(int));
			itemsTable.Columns.Add("ItemDescription", typeof(string));
			itemsTable.Columns.Add("DisplaySequence", typeof(int));
		}

		#endregion

		#region private method

		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing && this.itemsTable != null)
				{
					this.itemsTable.Clear();
					this.itemsTable.Dispose();
				}

				this.disposed = true;

				// Takes this object off the finalization queue
				// and prevents finalization code for this object
				// from executing a second time.
				if (disposing)
				{
					GC.SuppressFinalize(this);
				}
			}
		}

		#endregion

		#region Implement method

		/// <summary>
		/// Releases the resources used by the ProductListInfo instance.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
		}

		#endregion
	}
}
