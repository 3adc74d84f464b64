// Stands in for Microsoft SQL Server: a TDS 7.4 listener on 127.0.0.1 (port LANVOZA_SQL_PORT, default 1433) that
// Mono's System.Data.SqlClient talks to unchanged. It keeps the data in a local MariaDB (LANVOZA_MARIADB_HOST /
// LANVOZA_MARIADB_PORT, default 127.0.0.1:3306) through MySqlConnector, logging in there with the client's own
// user name, password and database. Text batches and sp_executesql are rewritten from the T-SQL forms the shop uses
// (SqlTranslator.cs); stored-procedure calls become CALL.
using System.Net;
using System.Net.Sockets;

namespace Lanvoza.Stubs.SqlServerStandIn
{
    internal static class Program
    {
        public static string MariaDbHost = "127.0.0.1";
        public static int MariaDbPort = 3306;
        public static bool Trace = Environment.GetEnvironmentVariable("LANVOZA_SQL_TRACE") == "1";

        private static async Task<int> Main(string[] args)
        {
            int port = 1433;
            string setting = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("LANVOZA_SQL_PORT");
            if (!string.IsNullOrEmpty(setting)) port = int.Parse(setting);
            MariaDbHost = Environment.GetEnvironmentVariable("LANVOZA_MARIADB_HOST") ?? MariaDbHost;
            string myPort = Environment.GetEnvironmentVariable("LANVOZA_MARIADB_PORT");
            if (!string.IsNullOrEmpty(myPort)) MariaDbPort = int.Parse(myPort);

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port + ", MariaDB at " + MariaDbHost + ":" + MariaDbPort);
            while (true)
            {
                TcpClient client = await listener.AcceptTcpClientAsync();
                client.NoDelay = true;
                _ = Task.Run(async () =>
                {
                    try
                    {
                        await new Session(client).RunAsync();
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine("session ended: " + ex.GetType().Name + ": " + ex.Message);
                    }
                    finally
                    {
                        client.Dispose();
                    }
                });
            }
        }
    }
}
