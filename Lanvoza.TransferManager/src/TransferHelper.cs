namespace Lanvoza.TransferManager
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Finds the export and import plug-ins. An adapter is named by its type name, which is the key of
    /// the lists GetExportAdapters and GetImportAdapters give (key to display text).
    /// </summary>
    public static class TransferHelper
    {
        private static readonly Type[] exporters = new Type[] { typeof(LanvozaExporter), typeof(TaobaoExporter), typeof(PaipaiExporter) };
        private static readonly Type[] importers = new Type[] { typeof(LanvozaImporter) };

        /// <summary>
        /// The exporters from the given source site to the program named exportTo.
        /// </summary>
        public static Dictionary<string, string> GetExportAdapters(Target source, string exportTo)
        {
            Dictionary<string, string> list = new Dictionary<string, string>();
            foreach (Type type in exporters)
            {
                ExportAdapter adapter = (ExportAdapter)Activator.CreateInstance(type, new object[] { null, false, false, false });
                if (Matches(adapter.Source, source) && (adapter.Destination.Name == exportTo))
                {
                    list.Add(type.FullName, adapter.Text);
                }
            }
            return list;
        }

        /// <summary>
        /// The importers from the program named importFrom into the given site.
        /// </summary>
        public static Dictionary<string, string> GetImportAdapters(Target destination, string importFrom)
        {
            Dictionary<string, string> list = new Dictionary<string, string>();
            foreach (Type type in importers)
            {
                ImportAdapter adapter = (ImportAdapter)Activator.CreateInstance(type);
                if (Matches(adapter.Destination, destination) && (adapter.Source.Name == importFrom))
                {
                    list.Add(type.FullName, adapter.Text);
                }
            }
            return list;
        }

        public static ExportAdapter GetExporter(string adapterKey, params object[] args)
        {
            Type type = Array.Find(exporters, t => t.FullName == adapterKey);
            if (type == null)
            {
                return null;
            }
            return (ExportAdapter)Activator.CreateInstance(type, args);
        }

        public static ImportAdapter GetImporter(string adapterKey)
        {
            Type type = Array.Find(importers, t => t.FullName == adapterKey);
            if (type == null)
            {
                return null;
            }
            return (ImportAdapter)Activator.CreateInstance(type);
        }

        private static bool Matches(Target adapterTarget, Target site)
        {
            return (adapterTarget.Name == site.Name) && (adapterTarget.Version == site.Version);
        }
    }
}
