// Stand-in for the .NET Framework's Configuration.Save(ConfigurationSaveMode.Modified) behaviour, which Mono 6.8 does
// not have: .NET writes back the sections nobody changed exactly as they stand in the file. Mono's
// WebConfigurationManager.OpenWebConfiguration hands out the configuration object the running site reads its own
// settings from, and Mono serializes every section read through it; in Modified mode its ConfigurationElement.Unmerge
// leaves out each child element not changed since it was read, so httpModules, <forms>, the role and profile
// providers, appSettings ... vanish from web.config. Just before such a save (Mono's internal Configuration.SaveStart),
// each section that was read but is unchanged (and not newly (un)protected) is turned back into the XML it was read
// from, which Mono then writes as it stands; the section is read again from that XML when next asked for. Where these Mono
// internals are absent (the .NET Framework) nothing is done.
namespace DataProtectionConfiguration
{
    using System;
    using System.Collections;
    using System.Configuration;
    using System.Reflection;
    using System.Xml;

    public static class UnchangedSectionsKeeper
    {
        private static readonly object Gate = new object();
        private static bool registered;

        public static void Register()
        {
            lock (Gate)
            {
                if (registered)
                {
                    return;
                }
                registered = true;
                EventInfo saveStart = typeof(Configuration).GetEvent("SaveStart", BindingFlags.Static | BindingFlags.NonPublic);
                if (saveStart == null || typeof(Configuration).GetField("elementData", BindingFlags.Instance | BindingFlags.NonPublic) == null)
                {
                    return;
                }
                MethodInfo handler = typeof(UnchangedSectionsKeeper).GetMethod("OnSaveStart", BindingFlags.Static | BindingFlags.NonPublic);
                saveStart.GetAddMethod(true).Invoke(null, new object[] { Delegate.CreateDelegate(saveStart.EventHandlerType, handler) });
            }
        }

        // Mono raises SaveStart only when the save writes the file, with the configuration being saved as sender.
        // A section counts as unchanged when it serializes (in full) as a copy read afresh from its XML does: Mono's
        // own modified flags can't tell, as the running site sets some of them on reading (pages, for one).
        private static void OnSaveStart(object sender, object args)
        {
            Configuration configuration = sender as Configuration;
            if (configuration == null)
            {
                return;
            }
            BindingFlags instance = BindingFlags.Instance | BindingFlags.NonPublic;
            Hashtable elementData = (Hashtable)typeof(Configuration).GetField("elementData", instance).GetValue(configuration);
            MethodInfo getSectionInstance = typeof(Configuration).GetMethod("GetSectionInstance", instance);
            MethodInfo serializeSection = typeof(ConfigurationSection).GetMethod("SerializeSection", instance);
            if (getSectionInstance == null || serializeSection == null)
            {
                return;
            }
            lock (elementData.SyncRoot)
            {
                foreach (object key in new ArrayList(elementData.Keys))
                {
                    ConfigurationSection section = elementData[key] as ConfigurationSection;
                    string rawXml = section == null ? null : section.SectionInformation.GetRawXml();
                    if (string.IsNullOrEmpty(rawXml) || section.SectionInformation.IsProtected != IsProtectedIn(rawXml))
                    {
                        continue;
                    }
                    bool unchanged = false;
                    elementData[key] = rawXml;
                    try
                    {
                        ConfigurationSection fresh = (ConfigurationSection)getSectionInstance.Invoke(configuration, new object[] { key, true });
                        object[] full = new object[] { null, "section", ConfigurationSaveMode.Full };
                        unchanged = (string)serializeSection.Invoke(section, full) == (string)serializeSection.Invoke(fresh, full);
                    }
                    catch (TargetInvocationException)
                    {
                    }
                    elementData[key] = unchanged ? (object)rawXml : section;
                }
            }
        }

        private static bool IsProtectedIn(string rawXml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(rawXml);
            return document.DocumentElement.HasAttribute("configProtectionProvider");
        }
    }
}
