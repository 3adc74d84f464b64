// Stand-in for Enterprise Library Data Access Application Block's Database (Microsoft.Practices.EnterpriseLibrary.Data):
// the members the project's data providers call, over ADO.NET's DbProviderFactory.
namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    using System;
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// A database reached through one connection string and one ADO.NET provider. Commands run
    /// without a transaction open and close their own connection; commands run with a
    /// transaction use the transaction's connection.
    /// </summary>
    public abstract class Database
    {
        private readonly string connectionString;
        private readonly DbProviderFactory dbProviderFactory;

        protected Database(string connectionString, DbProviderFactory dbProviderFactory)
        {
            if (string.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentException("The connection string is empty.", "connectionString");
            }
            if (dbProviderFactory == null)
            {
                throw new ArgumentNullException("dbProviderFactory");
            }
            this.connectionString = connectionString;
            this.dbProviderFactory = dbProviderFactory;
        }

        public string ConnectionString
        {
            get { return this.connectionString; }
        }

        public DbConnection CreateConnection()
        {
            DbConnection connection = this.dbProviderFactory.CreateConnection();
            connection.ConnectionString = this.connectionString;
            return connection;
        }

        public DbCommand GetSqlStringCommand(string query)
        {
            if (string.IsNullOrEmpty(query))
            {
                throw new ArgumentException("The command text is empty.", "query");
            }
            DbCommand command = this.dbProviderFactory.CreateCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = query;
            return command;
        }

        public DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            if (string.IsNullOrEmpty(storedProcedureName))
            {
                throw new ArgumentException("The stored procedure name is empty.", "storedProcedureName");
            }
            DbCommand command = this.dbProviderFactory.CreateCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = storedProcedureName;
            return command;
        }

        /// <summary>
        /// Turns a bare parameter name into the provider's form (SQL Server: "@Name").
        /// </summary>
        public virtual string BuildParameterName(string name)
        {
            return name;
        }

        public void AddParameter(DbCommand command, string name, DbType dbType, int size, ParameterDirection direction, bool nullable, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }
            DbParameter parameter = this.dbProviderFactory.CreateParameter();
            parameter.ParameterName = this.BuildParameterName(name);
            parameter.DbType = dbType;
            parameter.Size = size;
            parameter.Direction = direction;
            parameter.IsNullable = nullable;
            IDbDataParameter dataParameter = parameter;
            dataParameter.Precision = precision;
            dataParameter.Scale = scale;
            parameter.SourceColumn = sourceColumn;
            parameter.SourceVersion = sourceVersion;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        public void AddParameter(DbCommand command, string name, DbType dbType, ParameterDirection direction, string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            this.AddParameter(command, name, dbType, 0, direction, false, 0, 0, sourceColumn, sourceVersion, value);
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType)
        {
            this.AddParameter(command, name, dbType, ParameterDirection.Input, string.Empty, DataRowVersion.Default, null);
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            this.AddParameter(command, name, dbType, ParameterDirection.Input, string.Empty, DataRowVersion.Default, value);
        }

        public void AddOutParameter(DbCommand command, string name, DbType dbType, int size)
        {
            this.AddParameter(command, name, dbType, size, ParameterDirection.Output, true, 0, 0, string.Empty, DataRowVersion.Default, DBNull.Value);
        }

        public object GetParameterValue(DbCommand command, string name)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }
            return command.Parameters[this.BuildParameterName(name)].Value;
        }

        public void SetParameterValue(DbCommand command, string parameterName, object value)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }
            command.Parameters[this.BuildParameterName(parameterName)].Value = value ?? DBNull.Value;
        }

        /// <summary>
        /// The reader owns the connection it opened: closing the reader closes the connection.
        /// </summary>
        public virtual IDataReader ExecuteReader(DbCommand command)
        {
            DbConnection connection = this.OpenConnection();
            try
            {
                command.Connection = connection;
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Close();
                throw;
            }
        }

        public virtual IDataReader ExecuteReader(DbCommand command, DbTransaction transaction)
        {
            PrepareCommand(command, transaction);
            return command.ExecuteReader();
        }

        public virtual int ExecuteNonQuery(DbCommand command)
        {
            using (DbConnection connection = this.OpenConnection())
            {
                command.Connection = connection;
                return command.ExecuteNonQuery();
            }
        }

        public virtual int ExecuteNonQuery(DbCommand command, DbTransaction transaction)
        {
            PrepareCommand(command, transaction);
            return command.ExecuteNonQuery();
        }

        public virtual object ExecuteScalar(DbCommand command)
        {
            using (DbConnection connection = this.OpenConnection())
            {
                command.Connection = connection;
                return command.ExecuteScalar();
            }
        }

        public virtual object ExecuteScalar(DbCommand command, DbTransaction transaction)
        {
            PrepareCommand(command, transaction);
            return command.ExecuteScalar();
        }

        public virtual DataSet ExecuteDataSet(DbCommand command)
        {
            DataSet dataSet = new DataSet();
            dataSet.Locale = System.Globalization.CultureInfo.InvariantCulture;
            this.LoadDataSet(command, dataSet, "Table");
            return dataSet;
        }

        public virtual DataSet ExecuteDataSet(DbCommand command, DbTransaction transaction)
        {
            DataSet dataSet = new DataSet();
            dataSet.Locale = System.Globalization.CultureInfo.InvariantCulture;
            this.LoadDataSet(command, dataSet, "Table", transaction);
            return dataSet;
        }

        public virtual void LoadDataSet(DbCommand command, DataSet dataSet, string tableName)
        {
            using (DbConnection connection = this.OpenConnection())
            {
                command.Connection = connection;
                this.Fill(command, dataSet, tableName);
            }
        }

        public virtual void LoadDataSet(DbCommand command, DataSet dataSet, string tableName, DbTransaction transaction)
        {
            PrepareCommand(command, transaction);
            this.Fill(command, dataSet, tableName);
        }

        private void Fill(DbCommand command, DataSet dataSet, string tableName)
        {
            if (dataSet == null)
            {
                throw new ArgumentNullException("dataSet");
            }
            DbDataAdapter adapter = this.dbProviderFactory.CreateDataAdapter();
            adapter.SelectCommand = command;
            using (adapter)
            {
                adapter.Fill(dataSet, tableName);
            }
        }

        /// <summary>
        /// Always opens a new connection; the Enterprise Library's Database instead shares one
        /// connection per database among commands run inside an ambient TransactionScope.
        /// </summary>
        private DbConnection OpenConnection()
        {
            DbConnection connection = this.CreateConnection();
            try
            {
                connection.Open();
            }
            catch
            {
                connection.Dispose();
                throw;
            }
            return connection;
        }

        private static void PrepareCommand(DbCommand command, DbTransaction transaction)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }
            if (transaction == null)
            {
                throw new ArgumentNullException("transaction");
            }
            command.Connection = transaction.Connection;
            command.Transaction = transaction;
        }
    }
}
