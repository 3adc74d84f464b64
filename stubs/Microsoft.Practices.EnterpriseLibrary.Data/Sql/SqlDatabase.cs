// Stand-in for Enterprise Library's SqlDatabase (Microsoft.Practices.EnterpriseLibrary.Data.Sql): SQL Server through
// System.Data.SqlClient.
namespace Microsoft.Practices.EnterpriseLibrary.Data.Sql
{
    using System.Data.SqlClient;

    public class SqlDatabase : Database
    {
        public SqlDatabase(string connectionString)
            : base(connectionString, SqlClientFactory.Instance)
        {
        }

        /// <summary>
        /// SQL Server names parameters with a leading '@'.
        /// </summary>
        public override string BuildParameterName(string name)
        {
            if (string.IsNullOrEmpty(name) || name[0] == '@')
            {
                return name;
            }
            return "@" + name;
        }
    }
}
