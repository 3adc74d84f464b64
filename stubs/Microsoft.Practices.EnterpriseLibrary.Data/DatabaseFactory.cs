// Stand-in for Enterprise Library's DatabaseFactory (Microsoft.Practices.EnterpriseLibrary.Data): builds a Database from
// the <connectionStrings> of the application's configuration file.
namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    using System;
    using System.Configuration;
    using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

    public static class DatabaseFactory
    {
        private const string SqlClientProviderName = "System.Data.SqlClient";

        /// <summary>
        /// The default database is the first connection string that the application's own
        /// configuration declares (the ones inherited from machine.config are skipped).
        /// </summary>
        public static Database CreateDatabase()
        {
            foreach (ConnectionStringSettings settings in ConfigurationManager.ConnectionStrings)
            {
                if (!IsFromMachineConfiguration(settings))
                {
                    return Create(settings);
                }
            }
            throw new ConfigurationErrorsException("No connection string is declared in the application's configuration file.");
        }

        public static Database CreateDatabase(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("The database name is empty.", "name");
            }
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[name];
            if (settings == null)
            {
                throw new ConfigurationErrorsException("No connection string named '" + name + "' is declared in the application's configuration file.");
            }
            return Create(settings);
        }

        private static Database Create(ConnectionStringSettings settings)
        {
            string providerName = string.IsNullOrEmpty(settings.ProviderName) ? SqlClientProviderName : settings.ProviderName;
            if (!string.Equals(providerName, SqlClientProviderName, StringComparison.OrdinalIgnoreCase))
            {
                throw new ConfigurationErrorsException("The connection string '" + settings.Name + "' names the provider '" + providerName + "'; only " + SqlClientProviderName + " is supported.");
            }
            return new SqlDatabase(settings.ConnectionString);
        }

        private static bool IsFromMachineConfiguration(ConnectionStringSettings settings)
        {
            // Inherited entries are not present in the application's own file (Mono gives no Source for them).
            string source = settings.ElementInformation.Source;
            return !settings.ElementInformation.IsPresent
                || (!string.IsNullOrEmpty(source) && source.EndsWith("machine.config", StringComparison.OrdinalIgnoreCase));
        }
    }
}
