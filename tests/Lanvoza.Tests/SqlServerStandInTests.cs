/*
 * Checks, over System.Data.SqlClient, that a server on a local port answers the way SQL Server
 * does, although its tables and procedures are created in MySQL syntax (AUTO_INCREMENT, ENGINE
 * InnoDB, IN/OUT parameters). Each test opens its own connection, drops and recreates the objects
 * it uses, and then sends SQL Server-style text such as TOP, ISNULL, @@IDENTITY, bracketed names
 * and batches without semicolons. It checks both the values and the CLR types that SqlClient hands
 * back. Covered are parameters, procedure outputs and return values, multiple result sets,
 * transactions, errors and creating a database on first login.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Xunit;

namespace Lanvoza.Tests
{
    // Talks to the SQL Server stand-in (stubs/SqlServerStandIn/run.sh must have started it) through System.Data.SqlClient.
    public class SqlServerStandInTests
    {
        private static SqlConnection Open(string database = "Lanvoza")
        {
            // The port comes from LANVOZA_SQL_PORT and falls back to 1433 when that is unset or
            // empty; the database defaults to Lanvoza.
            string port = Environment.GetEnvironmentVariable("LANVOZA_SQL_PORT");
            SqlConnection connection = new SqlConnection("server=127.0.0.1," + (string.IsNullOrEmpty(port) ? "1433" : port)
                + ";uid=lanvoza;pwd=lanvoza;Trusted_Connection=no;database=" + database);
            // Opened before it is returned; the caller owns it and disposes it.
            connection.Open();
            return connection;
        }

        private static void Execute(SqlConnection connection, string sql)
        {
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                command.ExecuteNonQuery();
            }
        }

        [Fact]
        public void ParameterisedValuesComeBackWithTheirTypes()
        {
            using (SqlConnection connection = Open())
            {
                // Dropping first lets the test run again on the same database.
                Execute(connection, "DROP TABLE IF EXISTS StandIn_Values");
                Execute(connection, "CREATE TABLE StandIn_Values (Id INT AUTO_INCREMENT PRIMARY KEY, Name NVARCHAR(50), Price DECIMAL(18,2), Added DATETIME(3)) ENGINE InnoDB");
                // DATETIME(3) keeps milliseconds, so the 120 ms part must round-trip exactly.
                DateTime added = new DateTime(2024, 5, 6, 7, 8, 9, 120);
                // The insert and SELECT @@IDENTITY run as one batch with no separator between
                // them, as SQL Server allows.
                SqlCommand insert = new SqlCommand("INSERT INTO StandIn_Values(Name, Price, Added) VALUES(@Name, @Price, @Added) SELECT @@IDENTITY", connection);
                // A Chinese name with an apostrophe checks Unicode handling and the quoting of
                // parameter values.
                insert.Parameters.AddWithValue("@Name", "商品 O'Neil");
                // Money sent into a DECIMAL(18,2) column must come back as 12.34.
                insert.Parameters.Add("@Price", SqlDbType.Money).Value = 12.34M;
                insert.Parameters.AddWithValue("@Added", added);
                // @@IDENTITY comes back boxed as a decimal, so it is unboxed to decimal before the
                // int conversion; a direct (int) cast of the boxed value would throw.
                int id = (int)(decimal)insert.ExecuteScalar();

                // Uses TOP, a bracketed dbo name, a NOLOCK hint and ISNULL. ISNULL(Id, 0) + 1 must
                // come back as an int, so id 7 gives 8.
                SqlCommand select = new SqlCommand("SELECT TOP 1 Name, Price, Added, ISNULL(Id, 0) + 1 FROM [dbo].[StandIn_Values] WITH (NOLOCK) WHERE Id = @Id AND Name = @Name", connection);
                select.Parameters.AddWithValue("@Id", id);
                select.Parameters.AddWithValue("@Name", "商品 O'Neil");
                using (SqlDataReader reader = select.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    Assert.Equal("商品 O'Neil", reader.GetString(0));
                    Assert.Equal(12.34M, reader.GetDecimal(1));
                    Assert.Equal(added, reader.GetDateTime(2));
                    Assert.Equal(id + 1, reader.GetInt32(3));
                }
            }
        }

        [Fact]
        public void StoredProcedureSetsOutputParametersAndReturnValue()
        {
            using (SqlConnection connection = Open())
            {
                Execute(connection, "DROP PROCEDURE IF EXISTS StandIn_Double");
                // The procedure doubles Amount into Total, appends ! to Note, returns Amount as a
                // one-row result and sets @RETURN_VALUE for the return value.
                Execute(connection, "CREATE PROCEDURE StandIn_Double(IN Amount INT, OUT Total INT, INOUT Note VARCHAR(50))\nBEGIN\n"
                    + " SET Total = Amount * 2;\n SET Note = CONCAT(Note, '!');\n SELECT Amount AS Echo;\n SET @RETURN_VALUE = 3;\nEND");
                SqlCommand command = new SqlCommand("StandIn_Double", connection);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@Amount", 21);
                command.Parameters.Add("@Total", SqlDbType.Int).Direction = ParameterDirection.Output;
                SqlParameter note = command.Parameters.Add("@Note", SqlDbType.NVarChar, 50);
                note.Direction = ParameterDirection.InputOutput;
                note.Value = "好";
                // This parameter's name differs from @RETURN_VALUE, so it can only be matched by
                // its ReturnValue direction.
                command.Parameters.Add("@ReturnValue", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                // ExecuteScalar reads the procedure's SELECT, which must be 21 as an int.
                Assert.Equal(21, command.ExecuteScalar());
                // 21 × 2 = 42 for Total, and Note becomes 好 with ! appended.
                Assert.Equal(42, command.Parameters["@Total"].Value);
                Assert.Equal("好!", command.Parameters["@Note"].Value);
                Assert.Equal(3, command.Parameters["@ReturnValue"].Value);
            }
        }

        [Fact]
        public void BatchWithoutSemicolonsReturnsEachResultSet()
        {
            using (SqlConnection connection = Open())
            {
                // The statements follow one another with only spaces between them. DECLARE and the
                // assignment yield no result set, so exactly three sets come back: 4 × 2 = 8, 'a'
                // + 'b' = ab, and big because 8 > 5.
                SqlCommand command = new SqlCommand("DECLARE @n INT SELECT @n = @Start * 2 SELECT @n AS N SELECT 'a' + @Text AS T IF @n > 5 SELECT 'big' ELSE SELECT 'small'", connection);
                command.Parameters.AddWithValue("@Start", 4);
                command.Parameters.AddWithValue("@Text", "b");
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    // Convert.ToInt64 accepts the 8 whether it arrives as an int or a long.
                    Assert.Equal(8L, Convert.ToInt64(reader[0]));
                    Assert.True(reader.NextResult() && reader.Read());
                    Assert.Equal("ab", reader.GetString(0));
                    Assert.True(reader.NextResult() && reader.Read());
                    Assert.Equal("big", reader.GetString(0));
                    // There must be no fourth result set.
                    Assert.False(reader.NextResult());
                }
            }
        }

        [Fact]
        public void RolledBackTransactionLeavesNoRow()
        {
            using (SqlConnection connection = Open())
            {
                Execute(connection, "DROP TABLE IF EXISTS StandIn_Tx");
                // InnoDB, so that the table takes part in transactions.
                Execute(connection, "CREATE TABLE StandIn_Tx (Id INT) ENGINE InnoDB");
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    new SqlCommand("INSERT INTO StandIn_Tx VALUES (1)", connection, transaction).ExecuteNonQuery();
                    // The row is visible inside the transaction, and COUNT(*) must arrive as an
                    // int for this comparison with a boxed 1 to hold.
                    Assert.Equal(1, new SqlCommand("SELECT COUNT(*) FROM StandIn_Tx", connection, transaction).ExecuteScalar());
                    transaction.Rollback();
                }
                // After the rollback, a command outside the transaction sees no rows.
                Assert.Equal(0, new SqlCommand("SELECT COUNT(*) FROM StandIn_Tx", connection).ExecuteScalar());
            }
        }

        [Fact]
        public void ServerErrorSurfacesAsSqlExceptionAndTheConnectionGoesOn()
        {
            using (SqlConnection connection = Open())
            {
                SqlException error = Assert.Throws<SqlException>(() => Execute(connection, "SELECT * FROM StandIn_NoSuchTable"));
                // 208 is SQL Server's error number for an invalid object name.
                Assert.Equal(208, error.Number);
                // The same connection must still run a query after the error.
                Assert.Equal(5, new SqlCommand("SELECT 5", connection).ExecuteScalar());
            }
        }
    

        [Fact]
        public void ProcedureCallIsMatchedTheWaySqlServerMatchesIt()
        {
            using (SqlConnection connection = Open())
            {
                Execute(connection, "DROP TABLE IF EXISTS StandIn_Users");
                // IsApproved is TINYINT(1) and must be read back as a bool; UserId is CHAR(36) to
                // hold a Guid's text.
                Execute(connection, "CREATE TABLE StandIn_Users (UserId CHAR(36) NOT NULL PRIMARY KEY, IsApproved TINYINT(1) NOT NULL, LastSeen DATETIME) ENGINE InnoDB DEFAULT CHARSET=utf8mb4");
                Execute(connection, "DROP PROCEDURE IF EXISTS StandIn_Touch");
                // The procedure inserts one row, returns it grouped with a count, sets IsValid,
                // and sets the return value to the number of rows whose LastSeen equals a fixed
                // time.
                Execute(connection, "CREATE PROCEDURE StandIn_Touch(IN UserId CHAR(36), IN SeenAt DATETIME, OUT IsValid TINYINT(1))\nBEGIN\n"
                    + " INSERT INTO StandIn_Users VALUES (UserId, 1, SeenAt);\n SELECT UserId, IsApproved, COUNT(*) AS Total FROM StandIn_Users GROUP BY UserId, IsApproved;\n"
                    + " SET IsValid = 1;\n SET @RETURN_VALUE = (SELECT COUNT(*) FROM StandIn_Users WHERE LastSeen = '2026-12-14 23:06:20');\nEND");
                Guid id = Guid.NewGuid();
                // Called with a dbo. prefix that the procedure's own name lacks.
                SqlCommand command = new SqlCommand("dbo.StandIn_Touch", connection);
                command.CommandType = CommandType.StoredProcedure;
                // The parameter names vary in case and one has no @, yet each must bind to the
                // procedure's parameter, as SQL Server matches them.
                command.Parameters.AddWithValue("userid", id);
                // The time is given as month-first text; the return value of 1 below shows that it
                // was stored as the same DATETIME the procedure compares with.
                command.Parameters.AddWithValue("@SEENAT", "12/14/2026 23:06:20");
                command.Parameters.Add("@isValid", SqlDbType.Bit).Direction = ParameterDirection.Output;
                command.Parameters.Add("@ReturnVal", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    // The CHAR(36) column comes back as a Guid, TINYINT(1) as a bool and the count
                    // as an int; the table was just recreated, so the count is 1.
                    Assert.Equal(id, (Guid)reader["UserId"]);
                    Assert.True((bool)reader["IsApproved"]);
                    Assert.Equal(1, (int)reader["Total"]);
                }
                // The Bit output must arrive as the bool true.
                Assert.Equal(true, command.Parameters["@isValid"].Value);
                Assert.Equal(1, command.Parameters["@ReturnVal"].Value);
            }
        }

        [Fact]
        public void SqlPopulateValueIsTranslatedBeforeTheProcedureRunsIt()
        {
            using (SqlConnection connection = Open())
            {
                Execute(connection, "DROP TABLE IF EXISTS StandIn_Paths");
                Execute(connection, "CREATE TABLE StandIn_Paths (Id INT PRIMARY KEY, Path VARCHAR(50), Hits INT) ENGINE InnoDB");
                // Paths 1, 1|2 and 1|3 start with 1, while row 4's path does not. Hits for the
                // first three are NULL, 5 and 7.
                Execute(connection, "INSERT INTO StandIn_Paths VALUES (1, '1', NULL), (2, '1|2', 5), (3, '1|3', 7), (4, '4', 1)");
                Execute(connection, "DROP PROCEDURE IF EXISTS StandIn_Populate");
                // The procedure copies its arguments into session variables and prepares the
                // SqlPopulate text as a statement. That text therefore has to be in the server's
                // own dialect by the time it runs.
                Execute(connection, "CREATE PROCEDURE StandIn_Populate(IN Path VARCHAR(50), IN SqlPopulate LONGTEXT)\nBEGIN\n"
                    + " SET @Path = Path, @s = SqlPopulate;\n PREPARE s FROM @s;\n EXECUTE s;\n DEALLOCATE PREPARE s;\nEND");
                SqlCommand command = new SqlCommand("StandIn_Populate", connection);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@Path", "1");
                // SQL Server-style text (TOP, ISNULL, (nolock), + for concatenation) is passed as
                // a value, and @Path in it is the session variable the procedure set. The
                // parameter name also differs in case from SqlPopulate.
                command.Parameters.AddWithValue("@sqlPopulate", "SELECT TOP 2 Id, ISNULL(Hits, 0) AS Hits FROM StandIn_Paths p (nolock) WHERE Path LIKE @Path + '%' ORDER BY ISNULL(Hits, 0)");
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    // Ordering by ISNULL(Hits, 0) gives 0, 5 and 7 for ids 1, 2 and 3, and TOP 2
                    // keeps ids 1 and 2, with id 1's NULL hits read as 0.
                    Assert.True(reader.Read());
                    Assert.Equal(1, reader.GetInt32(0));
                    Assert.Equal(0, reader.GetInt32(1));
                    Assert.True(reader.Read());
                    Assert.Equal(2, reader.GetInt32(0));
                    Assert.False(reader.Read());
                }
            }
        }

        [Fact]
        public void LoginToAMissingDatabaseCreatesIt()
        {
            // A fresh name of eight hex digits on each run, so the database cannot already exist.
            string database = "StandIn_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Opening must succeed even though no such database was created beforehand; creating a
            // table proves that it is usable.
            using (SqlConnection connection = Open(database))
            {
                Execute(connection, "CREATE TABLE StandIn_Fresh (Id INT) ENGINE InnoDB");
                // Dropped from the connection that is using it, so nothing is left behind.
                Execute(connection, "DROP DATABASE " + database);
            }
        }
    }
}
