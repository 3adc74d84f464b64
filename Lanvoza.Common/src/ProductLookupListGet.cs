using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace Lanvoza.Common
{
	public class ProductLookupListGet: IDisposable
	{
		#region Table names

		public const string TABLE_OPTIONS = "Options";

		public const string TABLE_PRODUCTOPTIONS = "ProductOptions";

		#endregion


		/// <summary>
		/// The dataset used to save the information of the specific product's option list.
		/// </summary>
		private DataSet dataSet;

		private bool disposed;

		/// <summary>
		/// Dispsose(false) is called in the finalizer.
		/// </summary>
		~ProductLookupListGet()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// Initializes a new instance of the ProductLookupListGet class.
		/// </summary>
		public ProductLookupListGet()
		{
			this.dataSet = new DataSet();
			this.dataSet.Locale = CultureInfo.InvariantCulture;

			this.dataSet.Tables.Add(new DataTable(TABLE_OPTIONS));

			this.dataSet.Tables[TABLE_OPTIONS].Locale = CultureInfo.InvariantCulture;
		}

		/// <summary>
		/// Fills the table with the values filled from the data reader.
		/// </summary>
		/// <param name="reader">The data reader detail.</param>
		public void FillData(IDataReader reader, string tableName)
		{
			DataTable dataTable;

			try
			{
				dataTable = this.dataSet.Tables[tableName];
			}
			catch
			{
				return;
			}

			if (reader == null || dataTable == null)
			{
				return;
			}

			// Creates column dynamically.
			int fieldCount = reader.FieldCount;
			for (int i = 0; i < fieldCount; i++)
			{
				dataTable.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
			}

			dataTable.BeginLoadData();

			object[] objData = new object[fieldCount];
			while (reader.Read())
			{
				reader.GetValues(objData);
				dataTable.LoadDataRow(objData, true);
			}

			dataTable.EndLoadData();
		}


		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (this.dataSet != null)
				{
					this.dataSet.Dispose();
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

		/// <summary>
		/// Sets up the table relations.
		/// </summary>
		public void SetRelations()
		{
			if (this.dataSet.Tables[TABLE_OPTIONS].Columns.Count > 0
				&& this.dataSet.Tables[TABLE_PRODUCTOPTIONS].Columns.Count > 0)
			{
				// Creates the relation between the options table and the production option table.
				this.dataSet.Relations.Add(TABLE_PRODUCTOPTIONS,
					this.dataSet.Tables[TABLE_OPTIONS].Columns["CLListId"],
					this.dataSet.Tables[TABLE_PRODUCTOPTIONS].Columns["CLListId"]);
			}
		}

		/// <summary>
		/// Gets the product options detail to the data in the dataset.
		/// </summary>
		public DataSet ProductOptionDataSet
		{
			get
			{
				return this.dataSet;
			}
		}

		/// <summary>
		/// Releases the resources used by the ProductLookupListGet instance.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
		}



        /// <summary>
        /// 通过反射 将对象集合转换成Datatable 
        /// </summary>
        /// <typeparam name="T">要遍历的对象类型</typeparam>
        /// <param name="list">要遍历的集合</param>
        /// <returns></returns>
        public DataTable ConvertToDataTable<T>(IList<T> list)
        {
            DataTable dt = new DataTable(TABLE_PRODUCTOPTIONS);//定义数据集
            if (list == null || list.Count <= 0)
            {
                return dt;
            }//判断列表是否是空列表
            System.Reflection.PropertyInfo[] properties = typeof(T).GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            foreach (T t in list)//循环泛型列表中的t
            {
                if (t == null)
                {
                    continue;
                }//如果不存在,直接跳过此条
                DataRow row = dt.NewRow();//表结构应该是没有改变的,只填值就好
                int columnCount = properties.Length;//循环列表获取列表中t对象属性个数
                for (int i = 0, count = columnCount; i < count; i++)//循环每个属性名
                {
                    System.Reflection.PropertyInfo pi = properties[i];
                    string columnname = pi.Name;//属性名即为表头名
                    if (dt.Columns[columnname] == null)//如果属性名在列表的表头中不存在
                    {
                        // 则创建属性名对应的数据集表头列名
                        DataColumn dc = new DataColumn(columnname, Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType);
                        dt.Columns.Add(dc);
                    }//添加数据表头
                    row[columnname] = pi.GetValue(t, null) ?? DBNull.Value;//将泛型列表中的值填入指定单元
                }
                dt.Rows.Add(row);//当列循环结束,tr添加完毕,添加数据行
            }
            return dt;
        }
	}
}
