namespace Lanvoza.SystemServices
{
    using System;
    using System.Diagnostics;
    using System.Reflection;
    using Lanvoza.SystemServices.Configuration;

    /// <summary>
    /// Creates the data provider a configuration entry names: the type is loaded from the entry's
    /// type attribute ("Class, Assembly"). When the entry lists several types (one name used by both
    /// the older and the newer parts), the one deriving from the class that asks (the abstract
    /// provider whose Instance is being made) is created.
    /// </summary>
    public static class DataProviders
    {
        /// <summary>
        /// A new instance of the entry's type, made as Invoke makes it; null when there is no entry.
        /// </summary>
        public static object CreateInstance(Provider dataProvider)
        {
            return Invoke(dataProvider);
        }

        /// <summary>
        /// A new instance made by the type's constructor taking the entry's connectionStringName
        /// (the connection string the provider opens); the parameterless constructor when the entry
        /// names none or the type has no such constructor.
        /// </summary>
        public static object Invoke(Provider dataProvider)
        {
            if (dataProvider == null)
            {
                return null;
            }
            Type type = GetProviderType(dataProvider, GetCallingType());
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

        /// <summary>
        /// The type of the entry that derives from the asking class; the entry's first type when
        /// none does (or the asker is unknown).
        /// </summary>
        public static Type GetProviderType(Provider dataProvider, Type asker)
        {
            Type first = null;
            foreach (string typeName in dataProvider.Types)
            {
                Type type = Type.GetType(typeName, false);
                if (type == null)
                {
                    continue;
                }
                if (first == null)
                {
                    first = type;
                }
                if (asker != null && asker.IsAssignableFrom(type))
                {
                    return type;
                }
            }
            if (first == null)
            {
                throw new HiException(ExceptionType.UnknownError, "Unable to load provider type " + dataProvider.Type);
            }
            return first;
        }

        private static Type GetCallingType()
        {
            StackTrace trace = new StackTrace(false);
            for (int i = 0; i < trace.FrameCount; i++)
            {
                MethodBase method = trace.GetFrame(i).GetMethod();
                if (method == null)
                {
                    continue;
                }
                Type type = method.DeclaringType;
                if (type != null && type != typeof(DataProviders))
                {
                    return type;
                }
            }
            return null;
        }
    }
}
