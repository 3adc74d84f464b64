/*
 * Declares the database helper operations as abstract members: reading and replacing a
 * ProviderHelper and an Enterprise Library Database, converting a data reader to a DataTable, and
 * cleaning search text. It exposes a configured default implementation plus per-provider instances
 * cached by name.
 */
using System;
using System.Data;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Configuration;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Lanvoza.Common
{
    public abstract class DataHelperProvider
    {
        private const string DataHelperProviderName = "DataHelperProvider";
        private static DataHelperProvider _defaultInstance = null;
        public abstract void RefreshProviderHelper(ProviderHelper providerHelper);

        public abstract void RefreshDatabase(Database database);

        public abstract ProviderHelper ProviderHelper { get; }

        public abstract Database Database { get; }

        public abstract DataTable ConverDataReaderToDataTable(IDataReader reader);

        public abstract string CleanSearchString(string searchString);

        static DataHelperProvider()
        {
            CreateDefaultCommonProvider();
        }

        /// <summary>
        /// Nothing is created lazily here; the value was fixed by the static constructor, so a
        /// failed cast leaves it null for the life of the AppDomain.
        /// </summary>
        public static DataHelperProvider Instance()
        {
            return _defaultInstance;
        }

        /// <summary>
        /// Unlike the parameterless overload, this builds through DataProviders.Invoke and stores
        /// the result in HiCache under the provider's Name.
        /// </summary>
        public static DataHelperProvider Instance(Provider dataProvider)
        {
            if (dataProvider == null)
            {
                throw new ArgumentNullException("dataProvider");
            }
            // The as cast turns a cached object of another type into null, which sends control to
            // the rebuild branch.
            DataHelperProvider instance = HiCache.Get(dataProvider.Name) as DataHelperProvider;
            if (instance == null)
            {
                instance = DataProviders.Invoke(dataProvider) as DataHelperProvider;
                HiCache.Max(dataProvider.Name, instance);
            }
            return instance;
        }

        private static void CreateDefaultCommonProvider()
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider dataProvider = config.Providers[DataHelperProviderName] as Provider;
            _defaultInstance = DataProviders.CreateInstance(dataProvider) as DataHelperProvider;
        }
    }
}
