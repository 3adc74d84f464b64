using System;
using System.Data;
using System.Data.SqlClient;

namespace Lanvoza.Integration.DiscuzNTPlugin
{
    /// <summary>
    /// Data Object Class (SQL Data Access Object)
    /// </summary>
    public class SqlServerProvider
    {
        #region Properties
        /// <summary>
        /// Connection string. 
        /// </summary>
        private string _connectionString = string.Empty;
        /// <summary>
        /// Error String. 
        /// </summary>
        private string _errorString = string.Empty;
        /// <summary>
        /// ErrorString(Read Only). 
        /// </summary>
        public string vErrorResultString
        {
            get
            {
                return this._errorString;
            }
        }
        /// <summary>
        /// DataBaseConnectionstring. 
        /// </summary>
        public string vDataBaseConnectionString
        {
            set
            {
                this._connectionString = value;
            }
            get
            {
                return this._connectionString;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Initialize Constructor with end user Database Connectionstring.
        /// </summary>
        /// <param name="vDBaseConnectionString">Pass Database Connection String.</param>
        public SqlServerProvider(string vDBaseConnectionString)
        {
            this._connectionString = vDBaseConnectionString;
        }
        /// <summary>
        /// Initialize Constructor with Base class..
        /// </summary>
        public SqlServerProvider()
        {
        }
        /// <summary>
        /// Retrieve the DataTable from Database.
        /// </summary>
        /// <param name="_vParameters">Store Procedure variable name and value</param>
        /// <param name="_vCommandText">Query or Stored Procedure Name</param>
        /// <param name="_vStoredProcedure">True if using SQL Server Stored Procedures or False for Query String</param>
        /// <returns>Type of System.Data.DataTable</returns>
        public DataTable vDataTable(object[,] _vParameters, string _vCommandText, bool _vStoredProcedure)
        {
            DataSet _vDataSetResult = this.vDataSet(_vParameters, _vCommandText, _vStoredProcedure);

            if (object.Equals(_vDataSetResult, null) || _vDataSetResult.Tables.Count <= 0)
            {
                return null;
            }
            return _vDataSetResult.Tables[0].Copy();
        }
        /// <summary>
        /// Retrieve the DataTable from database row by query string - Select Query.
        /// </summary>
        /// <param name="_vCommandText">Query string</param>
        /// <returns>Type of System.Data.DataTable</returns>
        public DataTable vDataTable(string _vCommandText)
        {
            return vDataTable(null, _vCommandText, false);
        }
        /// <summary>
        /// Retrieve the DataSet from Database.
        /// </summary>
        /// <param name="_vParameters">Store Procedure variable name and value</param>
        /// <param name="_vCommandText">Query or Stored Procedure Name</param>
        /// <param name="_vStoredProcedure">True if using SQL Server Stored Procedures or False for Query String</param>
        /// <returns>Type of System.Data.DataSet</returns>
        public DataSet vDataSet(object[,] _vParameters, string _vCommandText, bool _vStoredProcedure)
        {

            DataSet _vDataSetResult = new DataSet();
            try
            {
                SqlCommand _vCommand = (SqlCommand)this.vCommand(_vParameters, _vCommandText, _vStoredProcedure);
                _vCommand.Connection.Open();
                try
                {
                    SqlDataAdapter _vAdapter = new SqlDataAdapter(_vCommand);
                    _vAdapter.Fill(_vDataSetResult);
                    this._errorString = string.Empty;
                }
                catch (Exception exFillData)
                {
                    _vDataSetResult = null;
                    this._errorString = exFillData.Message;
                }
                try
                {
                    _vCommand.Connection.Close();
                    _vCommand.Parameters.Clear();
                }
                catch
                {
                }
            }
            catch (Exception exConnectionOpen)
            {
                _vDataSetResult = null;
                this._errorString = exConnectionOpen.Message;
            }
            return _vDataSetResult;
        }
        /// <summary>
        /// Retrieve the DataSet from Database.
        /// </summary>
        /// <param name="_vCommandText">Query string</param>
        /// <returns>Type of System.Data.DataSet</returns>
        public DataSet vDataSet(string _vCommandText)
        {
            return this.vDataSet(null, _vCommandText, false);
        }
        /// <summary>
        /// Retrieve the Object value only one row and column from database.
        /// </summary>
        /// <param name="_vParameters">Store Procedure variable name and value</param>
        /// <param name="_vCommandText">Query or Stored Procedure Name</param>
        /// <param name="_vStoredProcedure">True if using SQL Server Stored Procedures or False for Query String</param>
        /// <returns>Type of System.Object</returns>
        public Object vExecuteScalar(object[,] _vParameters, string _vCommandText, bool _vStoredProcedure)
        {
            object _vObjectResult;
            try
            {
                SqlCommand _vCommand = (SqlCommand)this.vCommand(_vParameters, _vCommandText, _vStoredProcedure);
                _vCommand.Connection.Open();
                try
                {
                    _vObjectResult = _vCommand.ExecuteScalar();
                    this._errorString = string.Empty;
                }
                catch (Exception exExecuteScalar)
                {
                    _vObjectResult = null;
                    this._errorString = exExecuteScalar.Message;
                }
                try
                {
                    _vCommand.Connection.Close();
                    _vCommand.Parameters.Clear();
                }
                catch
                {
                }
            }
            catch (Exception exConnectionOpen)
            {
                _vObjectResult = null;
                this._errorString = exConnectionOpen.Message;
            }
            return _vObjectResult;
        }
        /// <summary>
        /// Retrieve the Object value only one row and column from database.
        /// </summary>
        /// <param name="_vCommandText">Query string</param>
        /// <returns>Type of System.Object</returns>
        public Object vExecuteScalar(string _vCommandText)
        {
            return vExecuteScalar(null, _vCommandText, false);
        }
        /// <summary>
        /// Returns the number of affected rows for Create,Update or Delete operation, or -1 on error. 
        /// </summary>
        /// <param name="_vParameters">Store Procedure variable name and value</param>
        /// <param name="_vCommandText">Query or Stored Procedure Name</param>
        /// <param name="_vStoredProcedure">True if using SQL Server Stored Procedures or False for Query String</param>
        /// <returns>Type of System.Int32</returns>
        public int vExecuteNonQuery(object[,] _vParameters, string _vCommandText, bool _vStoredProcedure)
        {
            Int32 _vintResult;
            try
            {
                SqlCommand _vCommand = (SqlCommand)this.vCommand(_vParameters, _vCommandText, _vStoredProcedure);
                _vCommand.Connection.Open();
                try
                {
                    _vintResult = _vCommand.ExecuteNonQuery();
                    this._errorString = string.Empty;
                }
                catch (Exception exExecuteNonQuery)
                {
                    _vintResult = -1;
                    this._errorString = exExecuteNonQuery.Message;
                }
                try
                {
                    _vCommand.Connection.Close();
                    _vCommand.Parameters.Clear();
                }
                catch
                {
                }
            }
            catch (Exception exConnectionOpen)
            {
                _vintResult = -1;
                this._errorString = exConnectionOpen.Message;
            }
            return _vintResult;
        }
        /// <summary>
        /// Returns the number of affected rows for Create,Update or Delete operation, or -1 on error. 
        /// </summary>
        /// <param name="_vCommandText">Query string</param>
        /// <returns></returns>
        public int vExecuteNonQuery(string _vCommandText)
        {
            return vExecuteNonQuery(null, _vCommandText, false);
        }

        /// <summary>
        /// 执行语句，并返回新增记录的ID
        /// </summary>
        /// <param name="_vParameters"></param>
        /// <param name="_vCommandText"></param>
        /// <param name="_vStoredProcedure"></param>
        /// <param name="id">该记录的ID</param>
        /// <returns></returns>
        public int vExecuteNonQuery(object[,] _vParameters, string _vCommandText, bool _vStoredProcedure, out int id)
        {
            int _vintResult;
            try
            {
                SqlCommand _vCommand = (SqlCommand)this.vCommand(_vParameters, _vCommandText, _vStoredProcedure);
                _vCommand.Connection.Open();
                try
                {
                    this._errorString = string.Empty;
                    _vintResult = _vCommand.ExecuteNonQuery();
                    _vCommand.Parameters.Clear();
                    _vCommand.CommandType = CommandType.Text;
                    _vCommand.CommandText = "SELECT @@IDENTITY;";
                    int.TryParse(_vCommand.ExecuteScalar().ToString(), out  id);
                }
                catch (Exception exExecuteNonQuery)
                {
                    _vintResult = id = -1;
                    this._errorString = exExecuteNonQuery.Message;
                }
                _vCommand.Connection.Close();
            }
            catch (Exception exConnectionOpen)
            {
                _vintResult = id = -1;
                this._errorString = exConnectionOpen.Message;
            }
            return _vintResult;

        }

        /// <summary>
        /// 执行语句，并返回新增记录的ID
        /// </summary>
        /// <param name="_vCommandText"></param>
        /// <param name="id">该记录的ID</param>
        /// <returns></returns>
        public int vExecuteNonQuery(string _vCommandText, out  int id)
        {
            return vExecuteNonQuery(null, _vCommandText, false, out  id);
        }

        /// <summary>
        /// Gets Command object for other use.
        /// </summary>
        /// <param name="_vParameters">Store Procedure variable name and value</param>
        /// <param name="_vCommandText">Query or Stored Procedure Name</param>
        /// <param name="_vStoredProcedure">True if using SQL Server Stored Procedures or False for Query String</param>
        /// <returns>Type of System.Object</returns>
        public Object vCommand(object[,] _vParameters, string _vCommandText, bool _vStoredProcedure)
        {
            SqlCommand _vCommand = new SqlCommand();
            _vCommand.Connection = new SqlConnection(this.vDataBaseConnectionString);
            _vCommand.CommandText = _vCommandText;
            if (_vStoredProcedure)
            {
                _vCommand.CommandType = CommandType.StoredProcedure;
            }
            else
            {
                _vCommand.CommandType = CommandType.Text;
            }
            if (!object.Equals(_vParameters, null))
            {
                if ((_vParameters.GetUpperBound(0) == 1) & (_vParameters.Rank == 2))
                {
                    for (int i = 0; i <= _vParameters.GetUpperBound(1); i++)
                    {
                        if (!object.Equals(_vParameters[0, i], null))
                        {
                            _vCommand.Parameters.AddWithValue(_vParameters[0, i].ToString(), _vParameters[1, i]);
                        }
                    }
                }
            }
            return _vCommand;
        }
        #endregion
    }
}
