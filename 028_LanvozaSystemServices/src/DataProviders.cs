namespace Lanvoza.SystemServices
{
    using System;
    using System.Reflection;
    using Lanvoza.SystemServices.Configuration;

    /// <summary>
    /// Creates the data provider a configuration entry names: the type is loaded from the entry's
    /// type attribute ("Class, Assembly").
    /// </summary>
    public static class DataProviders
    {
        /// <summary>
        /// A new instance made by the type's parameterless constructor; null when there is no entry.
        /// </summary>
        public static object CreateInstance(Provider dataProvider)
        {
            if (dataProvider == null)
            {
                return null;
            }
            Type type = GetProviderType(dataProvider);
            return Activator.CreateInstance(type);
        }

        /// <summary>
        /// A new instance made by the type's constructor taking the entry's connectionStringName
        /// (the connection string the provider opens); the parameterless constructor when the entry
        /// names none.
        /// </summary>
        public static object Invoke(Provider dataProvider)
        {
            if (dataProvider == null)
            {
                return null;
            }
            Type type = GetProviderType(dataProvider);
            string connectionStringName = dataProvider.Attributes["connectionStringName"];
            if (string.IsNullOrEmpty(connectionStringName))
            {
                return Activator.CreateInstance(type);
            }
            ConstructorInfo constructor = type.GetConstructor(new Type[] { typeof(string) });
            if (constructor == null)
            {
                return Activator.CreateInstance(type);
            }
            return constructor.Invoke(new object[] { connectionStringName });
        }

        private static Type GetProviderType(Provider dataProvider)
        {
            Type type = Type.GetType(dataProvider.Type);
            if (type == null)
            {
                throw new HiException(ExceptionType.UnknownError, "Unable to load provider type " + dataProvider.Type);
            }
            return type;
        }
    }
}
