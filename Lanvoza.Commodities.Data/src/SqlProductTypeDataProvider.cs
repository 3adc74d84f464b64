/*
 * Reads and writes product types, their brand links, attributes and attribute values in a SQL
 * database through the Enterprise Library Database object held in one field. Paged lists go
 * through stored procedures that receive a filter built by SqlGenerator and may return a total
 * count as a trailing result set. The other methods send parameterized SQL text, often several
 * statements in one batch read back as several result sets. Attribute readers first load every
 * value row, then group the values under each attribute by AttributeId. EnsureMapping inserts
 * missing types, then attributes, then values, feeding each stage the ids produced by the one
 * before.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Globalization;
namespace Lanvoza.Commodities.Data
{
	public class SqlProductTypeDataProvider : ProductTypeDataProvider
	{
		/// <summary>
		/// Created once per provider instance and shared by every method; each call builds its own
		/// command from it.
		/// </summary>
		private Database database;

		public SqlProductTypeDataProvider()
		{
			// The parameterless factory call returns the database configured as the default.
			this.database = DatabaseFactory.CreateDatabase();
		}

        /// <summary>
        /// Fills the DataTable from the procedure's first result set; when IsCount is true, a
        /// second result set holding one integer supplies TotalRecords.
        /// </summary>
        public override DbQueryResult GetProductTypes(ProductTypeQuery query)
		{
			DbQueryResult result = new DbQueryResult();

			DbCommand cmd = this.database.GetStoredProcCommand("sp_cc_ProductTypes_Get");

			this.database.AddInParameter(cmd, "PageIndex", DbType.Int32, query.PageIndex);
			this.database.AddInParameter(cmd, "PageSize", DbType.Int32, query.PageSize);
			this.database.AddInParameter(cmd, "IsCount", DbType.Boolean, query.IsCount);
			// SqlPopulate carries query text built from the query object, which the procedure uses
			// to select the rows for this page.
			this.database.AddInParameter(cmd, "SqlPopulate", DbType.String, SqlGenerator.BuildProductTypeQuery(query));

			using (IDataReader reader = this.database.ExecuteReader(cmd))
			{
				result.Data = DataHelper.ConverDataReaderToDataTable(reader);

				// NextResult is checked so that a procedure that sends no count set leaves
				// TotalRecords at its default rather than throwing.
				if (query.IsCount && reader.NextResult())
				{
					reader.Read();
					result.TotalRecords = reader.GetInt32(0);
				}
			}

			return result;
		}

		/// <summary>
		/// Returns every type row with no filtering or paging; an empty table gives an empty list.
		/// </summary>
		public override IList<ProductTypeInfo> GetProductTypes()
		{
			IList<ProductTypeInfo> types = new List<ProductTypeInfo>();

			DbCommand cmd = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_ProductTypes");

			using (IDataReader reader = this.database.ExecuteReader(cmd))
			{
				while (reader.Read())
				{
					ProductTypeInfo item = new ProductTypeInfo();
					item.TypeId = (int)reader["TypeId"];
					item.TypeName = (string)reader["TypeName"];
					// The TypeName cast throws InvalidCastException if it is NULL in the database;
					// a NULL Remark is read as null.
					item.Remark = reader["Remark"] as string;
					types.Add(item);
				}
			}

			return types;
		}

		/// <summary>
		/// 根据商品类型的标识获取商品类型信息
		/// </summary>
		/// <param name="typeId">商品类型的标识</param>
		public override ProductTypeInfo GetProductType(int typeId)
		{
			// If no row matches typeId, the object keeps its default TypeId, TypeName and Remark,
			// and Brands is still set from the second statement.
			ProductTypeInfo type = new ProductTypeInfo();

			// Two statements in one batch: the type row first, then its brand links, read below as
			// two result sets in that order.
			DbCommand cmd = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_ProductTypes WHERE TypeId = @TypeId;"
				+ "SELECT * FROM Lanvoza_ProductTypeBrands WHERE ProductTypeId = @TypeId");
			this.database.AddInParameter(cmd, "TypeId", DbType.Int32, typeId);

			using (IDataReader reader = this.database.ExecuteReader(cmd))
			{
				if (reader.Read())
				{
					type.TypeId = (int)reader["TypeId"];
					type.TypeName = (string)reader["TypeName"];
					type.Remark = reader["Remark"] as string;
				}
				IList<int> brands = new List<int>();
				// Moves to the brand result set; the loop below reads nothing if that set is
				// empty.
				reader.NextResult();
				while (reader.Read())
				{
					brands.Add((int)reader["BrandId"]);
				}
				type.Brands = brands;
			}
			return type;
		}

		public override DataTable GetBrandCategoriesByTypeId(int typeId)
		{
			DataTable bc;
			// Lists the brands linked to the type, highest DisplaySequence first.
			DbCommand cmd = this.database.GetSqlStringCommand("SELECT B.BrandId,B.BrandName FROM Lanvoza_BrandCategories B INNER JOIN Lanvoza_ProductTypeBrands PB ON B.BrandId=PB.BrandId WHERE PB.ProductTypeId=@ProductTypeId ORDER BY B.DisplaySequence DESC");
			this.database.AddInParameter(cmd, "ProductTypeId", DbType.Int32, typeId);
			using (IDataReader reader = this.database.ExecuteReader(cmd))
			{
				bc = DataHelper.ConverDataReaderToDataTable(reader);
			}
			return bc;
		}

		public override int AddProductType(ProductTypeInfo productType)
		{
			// The second statement returns the identity created by the insert, which ExecuteScalar
			// reads back.
			DbCommand cmd = this.database.GetSqlStringCommand(
				"INSERT INTO Lanvoza_ProductTypes(TypeName, Remark) VALUES (@TypeName, @Remark); SELECT @@IDENTITY;");
			this.database.AddInParameter(cmd, "TypeName", DbType.String, productType.TypeName);
			this.database.AddInParameter(cmd, "Remark", DbType.String, productType.Remark);
			// Convert.ToInt32 is used instead of a cast because the scalar comes back as a
			// database numeric type, not necessarily an Int32.
			return Convert.ToInt32(this.database.ExecuteScalar(cmd));
		}

		/// <summary>
		/// Removes every brand link of the type; any exception from the delete is caught and
		/// reported as false, and zero deleted rows still counts as true.
		/// </summary>
		public override bool DeleteProductTypeBrands(int typeId)
		{
			DbCommand cmd = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_ProductTypeBrands WHERE ProductTypeId=@ProductTypeId");
			this.database.AddInParameter(cmd, "ProductTypeId", DbType.Int32, typeId);
			try
			{
				this.database.ExecuteNonQuery(cmd);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// One prepared command is reused: ProductTypeId is fixed once and only BrandId changes per
		/// loop pass, so each brand costs one INSERT round trip; an empty list runs nothing.
		/// </summary>
		public override void AddProductTypeBrands(int typeId, IList<int> brands)
		{
			DbCommand dbCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_ProductTypeBrands(ProductTypeId,BrandId) VALUES(@ProductTypeId,@BrandId)");
			this.database.AddInParameter(dbCommand, "ProductTypeId", DbType.Int32, typeId);
			this.database.AddInParameter(dbCommand, "BrandId", DbType.Int32);
			foreach (int brandId in brands)
			{
				this.database.SetParameterValue(dbCommand, "BrandId", brandId);
				this.database.ExecuteNonQuery(dbCommand);
			}
		}

		public override bool UpdateProductType(ProductTypeInfo productType)
		{
			DbCommand cmd = this.database.GetSqlStringCommand(
				"UPDATE Lanvoza_ProductTypes SET TypeName = @TypeName, Remark = @Remark WHERE TypeId = @TypeId");
			this.database.AddInParameter(cmd, "TypeName", DbType.String, productType.TypeName);
			this.database.AddInParameter(cmd, "Remark", DbType.String, productType.Remark);
			this.database.AddInParameter(cmd, "TypeId", DbType.Int32, productType.TypeId);
			// True when the statement reports at least one affected row, so an unknown TypeId
			// gives false.
			return this.database.ExecuteNonQuery(cmd) > 0;
		}

		public override bool DeleteProducType(int typeId)
		{
			// Values are deleted through a subquery on Lanvoza_Attributes, so that statement must
			// run while the attribute rows still exist, before the last DELETE removes them.
			DbCommand cmd = this.database.GetSqlStringCommand(
				"DELETE FROM Lanvoza_AttributeValues WHERE AttributeId IN (SELECT AttributeId FROM Lanvoza_Attributes WHERE TypeId = @TypeId); "
				+ "DELETE FROM Lanvoza_ProductTypes WHERE TypeId = @TypeId; "
				+ "DELETE FROM Lanvoza_Attributes WHERE TypeId = @TypeId;");
			this.database.AddInParameter(cmd, "TypeId", DbType.Int32, typeId);
			// The result is true if the batch reports any affected rows.
			return this.database.ExecuteNonQuery(cmd) > 0;
		}

        /// <summary>
        /// The procedure returns up to three result sets in order: value rows, attribute rows, and,
        /// when IsCount is set, a single count.
        /// </summary>
        public override DbQueryResult GetAttributes(AttributeQuery query)
		{
			DbQueryResult result = new DbQueryResult();
			IList<AttributeInfo> attributes = new List<AttributeInfo>();

			DbCommand cmd = this.database.GetStoredProcCommand("sp_cc_Attributes_Get");
			this.database.AddInParameter(cmd, "PageIndex", DbType.Int32, query.PageIndex);
			this.database.AddInParameter(cmd, "PageSize", DbType.Int32, query.PageSize);
			this.database.AddInParameter(cmd, "IsCount", DbType.Boolean, query.IsCount);
			this.database.AddInParameter(cmd, "SqlPopulate", DbType.String, SqlGenerator.BuildAttributesQuery(query));

			using (IDataReader reader = this.database.ExecuteReader(cmd))
			{
				IList<AttributeValueInfo> attributeValues = new List<AttributeValueInfo>();
				// All value rows are buffered first because a data reader moves forward only and
				// the attributes arrive after them.
				while (reader.Read())
				{
					AttributeValueInfo attrValue = new AttributeValueInfo();
					attrValue.AttributeId = (int)reader["AttributeId"];
					attrValue.ValueStr = (string)reader["ValueStr"];
					attributeValues.Add(attrValue);
				}

				if (reader.NextResult())
				{
					while (reader.Read())
					{
						IList<AttributeValueInfo> myAttributeValues = new List<AttributeValueInfo>();
						int myAttriubteId = (int)reader["AttributeId"];
						// Each attribute scans the whole buffered value list; with 10 attributes
						// and 50 values that is 500 comparisons, and an attribute with no values
						// gets an empty list.
						foreach (AttributeValueInfo attributeValue in attributeValues)
						{
							if (attributeValue.AttributeId == myAttriubteId)
							{
								myAttributeValues.Add(attributeValue);
							}
						}
						AttributeInfo attribute = new AttributeInfo();
						attribute.AttributeId = myAttriubteId;
						attribute.AttributeName = (string)reader["AttributeName"];
						attribute.DisplaySequence = (int)reader["DisplaySequence"];
						attribute.TypeId = (int)reader["TypeId"];
						attribute.UsageMode = (AttributeUseageMode)(int)reader["UsageMode"];
						// TypeName can come back as DBNull, for example from an outer join with no
						// matching type; it then stays unset.
						if(reader["TypeName"] !=DBNull.Value)
						{
							attribute.TypeName = (string)reader["TypeName"];
						}
						attribute.AttributeValues = myAttributeValues;
						attributes.Add(attribute);
					}
				}

				// Data holds a list of AttributeInfo here, unlike the DataTable the product-type
				// query stores.
				result.Data = attributes;

				if(query.IsCount && reader.NextResult())
				{
					reader.Read();
					result.TotalRecords = reader.GetInt32(0);
				}
			}

			return result;
		}

		/// <summary>
		/// The procedure returns two tables: attribute rows in Tables[0] and value rows in
		/// Tables[1], matched by AttributeId.
		/// </summary>
		public override IList<AttributeInfo> GetSpecFields(int typeId)
		{
			IList<AttributeInfo> attributes = new List<AttributeInfo>();
			DbCommand cmd = this.database.GetStoredProcCommand("sp_cc_SpecFields_GetAllByType");
			this.database.AddInParameter(cmd, "TypeId", DbType.Int32, typeId);

			using (DataSet ds = this.database.ExecuteDataSet(cmd))
			{
				foreach (DataRow dr in ds.Tables[0].Rows)
				{
					AttributeInfo attribute = new AttributeInfo();
					attribute.AttributeId = (int)dr["AttributeId"];
					attribute.AttributeName = (string)dr["AttributeName"];
					attribute.DisplaySequence = (int)dr["DisplaySequence"];
					attribute.TypeId = (int)dr["TypeId"];
					attribute.UsageMode = (AttributeUseageMode)(int)dr["UsageMode"];

					// Skips the Select call when the procedure returned no value rows at all.
					if (ds.Tables[1].Rows.Count > 0)
					{
						// The filter text is built with the invariant culture, so AttributeId 7
						// becomes "AttributeId=7" whatever the thread's culture is.
						DataRow[] drarr = ds.Tables[1].Select("AttributeId=" + attribute.AttributeId.ToString(CultureInfo.InvariantCulture));
						foreach (DataRow ldr in drarr)
						{
							AttributeValueInfo attributeValue = new AttributeValueInfo();
							attributeValue.AttributeId = attribute.AttributeId;
							attributeValue.ValueStr = (string)ldr["ValueStr"];
							// Values are added to the list the AttributeInfo already holds, not to
							// a new list as in the paged reader.
							attribute.AttributeValues.Add(attributeValue);
						}
					}
					attributes.Add(attribute);
				}
			}


			return attributes;
		}

		/// <summary>
		/// Same two-table read and grouping as GetSpecFields, using the attributes-by-type
		/// procedure instead.
		/// </summary>
		public override IList<AttributeInfo> GetAttributes(int typeId)
		{
			IList<AttributeInfo> attributes = new List<AttributeInfo>();
			DbCommand cmd = this.database.GetStoredProcCommand("sp_cc_Attributes_GetAllByType");
			this.database.AddInParameter(cmd, "TypeId", DbType.Int32, typeId);

			using (DataSet ds = this.database.ExecuteDataSet(cmd))
			{
				foreach (DataRow dr in ds.Tables[0].Rows)
				{
					AttributeInfo attribute = new AttributeInfo();
					attribute.AttributeId = (int)dr["AttributeId"];
					attribute.AttributeName = (string)dr["AttributeName"];
					attribute.DisplaySequence = (int)dr["DisplaySequence"];
					attribute.TypeId = (int)dr["TypeId"];
					attribute.UsageMode = (AttributeUseageMode)(int)dr["UsageMode"];

					if (ds.Tables[1].Rows.Count > 0)
					{
						DataRow[] drarr = ds.Tables[1].Select("AttributeId=" + attribute.AttributeId.ToString(CultureInfo.InvariantCulture));
						foreach (DataRow ldr in drarr)
						{
							AttributeValueInfo attributeValue = new AttributeValueInfo();
							attributeValue.AttributeId = attribute.AttributeId;
							attributeValue.ValueStr = (string)ldr["ValueStr"];
							attribute.AttributeValues.Add(attributeValue);
						}
					}
					attributes.Add(attribute);
				}
			}


			return attributes;
		}

		/// <summary>
		/// 根据属性标识来获取属性信息
		/// </summary>
		/// <param name="attributeId">属性标识</param>
		public override AttributeInfo GetAttribute(int attributeId)
		{
			// When no attribute row exists, the empty object is returned and the value rows read
			// first are not attached to it.
			AttributeInfo attribute = new AttributeInfo();

			// Values come first and the attribute row second, matching the order in which the
			// reader below consumes them.
			DbCommand cmd = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_AttributeValues WHERE AttributeId = @AttributeId;"
				+ " SELECT * FROM Lanvoza_Attributes WHERE AttributeId = @AttributeId;");
			this.database.AddInParameter(cmd, "AttributeId", DbType.Int32, attributeId);

			using (IDataReader reader = this.database.ExecuteReader(cmd))
			{
				IList<AttributeValueInfo> attributeValues = new List<AttributeValueInfo>();
				while (reader.Read())
				{
					AttributeValueInfo attrValue = new AttributeValueInfo();
					attrValue.AttributeId = (int)reader["AttributeId"];
					attrValue.ValueStr = (string)reader["ValueStr"];
					attributeValues.Add(attrValue);
				}

				// Both calls must succeed: the second result set must exist and contain a row
				// before the attribute fields are read.
				if (reader.NextResult() && reader.Read())
				{

					attribute.AttributeId = (int)reader["AttributeId"];
					attribute.AttributeName = (string)reader["AttributeName"];
					attribute.DisplaySequence = (int)reader["DisplaySequence"];
					attribute.TypeId = (int)reader["TypeId"];
					attribute.UsageMode = (AttributeUseageMode)(int)reader["UsageMode"];

					attribute.AttributeValues = attributeValues;
				}
			}


			return attribute;
		}

		public override bool AddAttribute(AttributeInfo attribute)
		{
			// Existing rows have DisplaySequence raised by one, then the new attribute is inserted
			// with sequence 1; the final SELECT returns its identity.
			DbCommand cmd = this.database.GetSqlStringCommand(
				"UPDATE Lanvoza_Attributes SET DisplaySequence = DisplaySequence + 1 "
				+ "INSERT INTO Lanvoza_Attributes(AttributeName, DisplaySequence, TypeId, UsageMode) VALUES(@AttributeName, 1, @TypeId, @UsageMode) SELECT @@IDENTITY"
				);
			this.database.AddInParameter(cmd, "AttributeName", DbType.String, attribute.AttributeName);
			this.database.AddInParameter(cmd, "TypeId", DbType.Int32, attribute.TypeId);
			this.database.AddInParameter(cmd, "UsageMode", DbType.Int32, (int)attribute.UsageMode);

			object objId = this.database.ExecuteScalar(cmd);

			// Values are written only if the attribute insert returned an id and there is at least
			// one value to store.
			if (attribute.AttributeValues.Count > 0 && objId != null)
			{
				int i = Globals.SafeInt(objId.ToString(),0);
				StringBuilder builder = new StringBuilder();
				int j = 0;

				// The command starts with a placeholder text; the real batch text is assigned
				// after all numbered parameters are added.
				cmd = this.database.GetSqlStringCommand(" ");

				foreach (AttributeValueInfo attrValue in attribute.AttributeValues)
				{
					// Each value gets its own numbered parameter; two values produce @ValueStr0
					// and @ValueStr1 in two INSERT statements that share @AttributeId.
					builder.Append(" INSERT INTO Lanvoza_AttributeValues(AttributeId, ValueStr) VALUES(@AttributeId, @ValueStr" + j + ");");
					this.database.AddInParameter(cmd, "ValueStr" + j, DbType.String, attrValue.ValueStr);
					j++;
				}
				this.database.AddInParameter(cmd, "AttributeId", DbType.Int32, i);
				cmd.CommandText = builder.ToString();
				this.database.ExecuteNonQuery(cmd);
			}

			// Success depends only on the attribute insert; the outcome of the value batch does
			// not change it.
			return (objId != null);
		}

		/// <summary>
		/// Rewrites the attribute in one batch: update the row, delete all its values, then
		/// reinsert the values passed in, so values missing from the list are removed.
		/// </summary>
		public override bool UpdateAttribute(AttributeInfo attribute)
		{
			DbCommand cmd = this.database.GetSqlStringCommand(" ");
			StringBuilder builder = new StringBuilder();
			builder.Append("UPDATE Lanvoza_Attributes SET AttributeName = @AttributeName, TypeId = @TypeId, UsageMode = @UsageMode WHERE AttributeId = @AttributeId;");
			builder.Append(" DELETE FROM Lanvoza_AttributeValues WHERE AttributeId = @AttributeId;");
			// With an empty value list the batch still deletes every stored value of the
			// attribute.
			if(attribute.AttributeValues.Count>0)
			{
				int i = 0;
				foreach (AttributeValueInfo attrValue in attribute.AttributeValues)
				{
					// Parameters are numbered by position, giving @ValueStr0, @ValueStr1 and so
					// on, in step with the statements appended here.
					builder.Append(" INSERT INTO Lanvoza_AttributeValues(AttributeId, ValueStr) VALUES(@AttributeId, @ValueStr" + i + ");");
					this.database.AddInParameter(cmd, "ValueStr" + i, DbType.String, attrValue.ValueStr);
					i++;
				}
			}
			this.database.AddInParameter(cmd, "AttributeId", DbType.Int32, attribute.AttributeId);
			this.database.AddInParameter(cmd, "AttributeName", DbType.String, attribute.AttributeName);
			this.database.AddInParameter(cmd, "TypeId", DbType.Int32, attribute.TypeId);
			this.database.AddInParameter(cmd, "UsageMode", DbType.Int32, (int)attribute.UsageMode);

			// The text is set last so it holds every statement appended above.
			cmd.CommandText = builder.ToString();
			// The count reported for the batch can include deleted and inserted value rows as well
			// as the updated attribute row.
			return this.database.ExecuteNonQuery(cmd) > 0;
		}

		public override bool DeleteAttribute(int attributeId)
		{
			// The attribute row and its values are removed in one batch; true means the batch
			// reported any affected rows.
			DbCommand cmd = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_Attributes WHERE AttributeId = @AttributeId;"
				+ " DELETE FROM Lanvoza_AttributeValues WHERE AttributeId = @AttributeId");
			this.database.AddInParameter(cmd, "AttributeId", DbType.Int32, attributeId);
			return this.database.ExecuteNonQuery(cmd) > 0;
		}

		/// <summary>
		/// 交换属性排序
		/// </summary>
		public override void SwapAttributeSequence(int attributeId, int replaceAttributeId)
		{
			// Ids of zero or below end the call silently without touching the database.
			if (attributeId <= 0 || replaceAttributeId <= 0)
			{
				return;
			}
			DbCommand cmd = this.database.GetStoredProcCommand("sp_cc_Attribute_SwapDisplaySequence");
			this.database.AddInParameter(cmd, "AttributeId", DbType.Int32, attributeId);
			this.database.AddInParameter(cmd, "ReplaceAttributeId", DbType.Int32, replaceAttributeId);
			this.database.ExecuteNonQuery(cmd);
		}

		/// <summary>
		/// Returns the SKU rows of the product as a DataTable; a product with no SKUs gives a table
		/// with no rows.
		/// </summary>
		public override DataTable GetProductSkuByProductId(int productId)
		{
			DbCommand cmd = this.database.GetSqlStringCommand("select * from Lanvoza_SKUs where productId=@productId");
			this.database.AddInParameter(cmd, "productId", DbType.Int32, productId);
			DataTable dt = new DataTable();
			using (IDataReader reader = this.database.ExecuteReader(cmd))
			{
				dt = DataHelper.ConverDataReaderToDataTable(reader);
			}
			return dt;
		}

		/// <summary>
		/// Expects tables "types", "attributes" and "values"; a zero Selected id marks a row that
		/// has no database counterpart yet and must be inserted.
		/// </summary>
		public override void EnsureMapping(DataSet mappingSet)
		{
			using (DbCommand addTypeCmd = this.database.GetSqlStringCommand(
					"INSERT INTO  Lanvoza_ProductTypes (TypeName, Remark) VALUES(@TypeName, @Remark);"
					+ "SELECT @@IDENTITY;"))
			{
				this.database.AddInParameter(addTypeCmd, "TypeName", DbType.String);
				this.database.AddInParameter(addTypeCmd, "Remark", DbType.String);

				// Each new type's identity is written back into SelectedTypeId so the attribute
				// stage below can find it.
				foreach (DataRow drType in mappingSet.Tables["types"].Select("SelectedTypeId=0"))
				{
					this.database.SetParameterValue(addTypeCmd, "TypeName", drType["TypeName"]);
					this.database.SetParameterValue(addTypeCmd, "Remark", drType["Remark"]);
					drType["SelectedTypeId"] = this.database.ExecuteScalar(addTypeCmd);
				}
			}

			using (DbCommand addAttributeCmd = this.database.GetSqlStringCommand(
					"INSERT INTO Lanvoza_Attributes(AttributeName, DisplaySequence, TypeId, UsageMode) VALUES(@AttributeName, @DisplaySequence, @TypeId, @UsageMode);"
					+ "SELECT @@IDENTITY;"))
			{
				this.database.AddInParameter(addAttributeCmd, "AttributeName", DbType.String);
				this.database.AddInParameter(addAttributeCmd, "DisplaySequence", DbType.Int32);
				this.database.AddInParameter(addAttributeCmd, "TypeId", DbType.Int32);
				this.database.AddInParameter(addAttributeCmd, "UsageMode", DbType.Int32);

				foreach (DataRow drAttriubte in mappingSet.Tables["attributes"].Select("SelectedAttributeId=0"))
				{
					// Finds the type row whose MappedTypeId matches the attribute's; if that type
					// had MappedTypeId 5 and was just inserted as id 12, the attribute is stored
					// with TypeId 12. With no match the [0] index throws.
					int typeId = (int)mappingSet.Tables["types"].Select(
						string.Format("MappedTypeId={0}", drAttriubte["MappedTypeId"]))[0]["SelectedTypeId"];
					this.database.SetParameterValue(addAttributeCmd, "AttributeName", drAttriubte["AttributeName"]);
					// DisplaySequence and UsageMode are parsed from their text form, so the
					// columns may hold strings or numbers but must contain whole numbers.
					this.database.SetParameterValue(addAttributeCmd, "DisplaySequence", int.Parse(drAttriubte["DisplaySequence"].ToString()));
					this.database.SetParameterValue(addAttributeCmd, "TypeId", typeId);
					this.database.SetParameterValue(addAttributeCmd, "UsageMode", int.Parse(drAttriubte["UsageMode"].ToString()));
					// Stores the new attribute id so the value stage can resolve MappedAttributeId
					// to it.
					drAttriubte["SelectedAttributeId"] = this.database.ExecuteScalar(addAttributeCmd);
				}
			}

			using (DbCommand addValueCmd = this.database.GetSqlStringCommand(
					"INSERT INTO Lanvoza_AttributeValues(AttributeId, ValueStr) VALUES(@AttributeId, @ValueStr);"))
			{
				this.database.AddInParameter(addValueCmd, "AttributeId", DbType.Int32);
				this.database.AddInParameter(addValueCmd, "ValueStr", DbType.String);

				// SelectedValueId is compared as the string '0', unlike the numeric filters above.
				foreach (DataRow drValue in mappingSet.Tables["values"].Select("SelectedValueId='0'"))
				{
					// Resolves the parent attribute id through the row updated in the previous
					// stage; that stage must therefore run first.
					int attId = (int)mappingSet.Tables["attributes"].Select(
						string.Format("MappedAttributeId={0}", drValue["MappedAttributeId"]))[0]["SelectedAttributeId"];
					this.database.SetParameterValue(addValueCmd, "AttributeId", attId);
					this.database.SetParameterValue(addValueCmd, "ValueStr", drValue["ValueStr"]);
					this.database.ExecuteNonQuery(addValueCmd);
					// After insertion the row's SelectedValueId holds the value text, so it no
					// longer matches the '0' filter.
					drValue["SelectedValueId"] = drValue["ValueStr"];
				}
			}

			// Commits the written-back ids in the DataSet so the rows no longer show as modified.
			mappingSet.AcceptChanges();
		}

		/// <summary>
		/// 根据类型获取商品类型属性及属性值
		/// </summary>
		/// <param name="typeId">商品类型标识</param>
		public override IList<AttributeInfo> GetAllAttributes(int typeId)
		{
			IList<AttributeInfo> attributes = new List<AttributeInfo>();
			StringBuilder strSql = new StringBuilder();
			// Two statements: the type's attributes, then all values of those attributes through a
			// join, read back as Tables[0] and Tables[1].
			strSql.Append("SELECT * FROM Lanvoza_Attributes where typeId=@typeId;"); 
			strSql.Append("SELECT * FROM Lanvoza_AttributeValues v INNER JOIN Lanvoza_Attributes a ON "+
							"a.attributeId=v.attributeId AND a.typeId=@typeId");
			DbCommand cmd = this.database.GetSqlStringCommand(strSql.ToString());
			this.database.AddInParameter(cmd, "typeId", DbType.Int32, typeId);

			using (DataSet ds = this.database.ExecuteDataSet(cmd))
			{
				foreach (DataRow dr in ds.Tables[0].Rows)
				{
					AttributeInfo attribute = new AttributeInfo();
					attribute.AttributeId = (int)dr["AttributeId"];
					attribute.AttributeName = (string)dr["AttributeName"];
					attribute.DisplaySequence = (int)dr["DisplaySequence"];
					attribute.TypeId = (int)dr["TypeId"];
					attribute.UsageMode = (AttributeUseageMode)(int)dr["UsageMode"];

					if (ds.Tables[1].Rows.Count > 0)
					{
						// Values are grouped by AttributeId with an invariant-culture filter, as
						// in GetSpecFields.
						DataRow[] drarr = ds.Tables[1].Select("AttributeId=" + attribute.AttributeId.ToString(CultureInfo.InvariantCulture));
						foreach (DataRow ldr in drarr)
						{
							AttributeValueInfo attributeValue = new AttributeValueInfo();
							attributeValue.AttributeId = attribute.AttributeId;
							attributeValue.ValueStr = (string)ldr["ValueStr"];
							attribute.AttributeValues.Add(attributeValue);
						}
					}
					attributes.Add(attribute);
				}
			}


			// Attributes come back in the order the first query returns them, since that SELECT
			// has no ORDER BY.
			return attributes;
		}
	}
}
