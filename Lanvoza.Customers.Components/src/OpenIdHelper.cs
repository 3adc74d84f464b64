/*
 * Lists trusted-login plugins for administration from two sources: settings rows read through
 * CustomerDataProvider, and concrete OpenIdNotify classes found by reflection in the loaded
 * assemblies. Stored rows become the configured items. Discovered classes whose full names match
 * no stored OpenIdType, ignoring case, become the unconfigured ones.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Lanvoza.API;

namespace Lanvoza.Customers.Components
{
    /// <summary>
    /// 信任登录（OpenId）的配置。信任登录插件是站点程序集中 OpenIdNotify 的实现类，其类型全名即
    /// 配置中的 OpenIdType
    /// </summary>
    public static class OpenIdHelper
    {
        /// <summary>
        /// 已配置的信任登录方式
        /// </summary>
        public static IList<OpenIdSettingsInfo> GetConfigedItem()
        {
            return CustomerDataProvider.Instance().GetOpenIdSettings();
        }

        /// <summary>
        /// 已配置的信任登录插件
        /// </summary>
        public static PluginItemCollection GetConfigedItems()
        {
            PluginItemCollection items = new PluginItemCollection();
            foreach (OpenIdSettingsInfo settings in OpenIdHelper.GetConfigedItem())
            {
                PluginItem item = new PluginItem();
                item.FullName = settings.OpenIdType;
                item.DisplayName = settings.Name;
                item.ShortDescription = settings.Description;
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// 还没有配置的信任登录插件
        /// </summary>
        public static PluginItemCollection GetEmptyItems()
        {
            List<string> configed = new List<string>();
            foreach (OpenIdSettingsInfo settings in OpenIdHelper.GetConfigedItem())
            {
                // Invariant lowercasing on both sides makes the match case-insensitive; for
                // example, a stored name that differs only in letter case still counts as
                // configured.
                configed.Add(settings.OpenIdType.ToLowerInvariant());
            }
            PluginItemCollection items = new PluginItemCollection();
            foreach (Type type in OpenIdHelper.GetPluginTypes())
            {
                if (!configed.Contains(type.FullName.ToLowerInvariant()))
                {
                    PluginItem item = new PluginItem();
                    item.FullName = type.FullName;
                    // An unconfigured plugin has no stored name or description, so the short class
                    // name is shown and ShortDescription stays unset.
                    item.DisplayName = type.Name;
                    items.Add(item);
                }
            }
            return items;
        }

        /// <summary>
        /// 删除一种信任登录方式的配置
        /// </summary>
        public static void DeleteSettings(string openIdType)
        {
            if (string.IsNullOrEmpty(openIdType))
            {
                return;
            }
            CustomerDataProvider.Instance().DeleteOpenIdSettings(openIdType);
        }

        /// <summary>
        /// Only assemblies already loaded into the current AppDomain are searched, so a plugin
        /// assembly that is not yet loaded is not found.
        /// </summary>
        private static IList<Type> GetPluginTypes()
        {
            List<Type> types = new List<Type>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] assemblyTypes;
                try
                {
                    assemblyTypes = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    // When some types fail to load, the exception still holds the loaded ones plus
                    // null entries for the failures, so the other plugins are kept; the check
                    // below skips those nulls.
                    assemblyTypes = ex.Types;
                }
                foreach (Type type in assemblyTypes)
                {
                    if (type != null && type.IsClass && !type.IsAbstract && typeof(OpenIdNotify).IsAssignableFrom(type))
                    {
                        types.Add(type);
                    }
                }
            }
            return types;
        }
    }
}
