/*
 * Loads and saves site settings through SQL Server stored procedures, with the whole settings
 * object kept as one serialized string. When the stored string cannot be turned back into
 * settings, LoadSiteSettings rebuilds a minimal settings object from the row's id, key and
 * application name and saves it over the stored value.
 */
namespace Lanvoza.CoreService.Data
{
    using System;
    using System.Data;
    using System.Data.Common;

    using Lanvoza.SystemServices;

    using Microsoft.Practices.EnterpriseLibrary.Data;

    public class WebSqlProviderHelper : ProviderHelper
    {
        private string providerName;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_providerName">参数为SQL程序设置名称</param>
        public WebSqlProviderHelper(string _providerName)
        {
            this.providerName = _providerName;
        }

        /// <summary>
        /// 实现基类中不带参数的网站配置信息的加载
        /// </summary>
        /// <returns>SiteSettings实体类型对象</returns>
        public override SiteSettings LoadSiteSettings()
        {
            SiteSettings settings = null;
            Database database = DatabaseFactory.CreateDatabase(providerName);
            DbCommand commandWrapper = database.GetStoredProcCommand("sp_SiteSettings_Get");
            using (IDataReader reader = database.ExecuteReader(commandWrapper))
            {
                try
                {
                    // Only the first row is used; with no rows the method returns null.
                    if (reader.Read())
                    {
                        settings = PopulateSiteSettingsFromIDataReader(reader);
                    }
                }
                catch (HiException ex)
                {
                    // Other HiException types are caught as well and leave settings as it was,
                    // which is null when the mapper threw.
                    if (ex.ExceptionType == ExceptionType.SiteSettingSerializationError)
                    {
                        settings = new SiteSettings();

                        settings.SettingsId = (int)reader["SettingsId"];
                        settings.PublicSiteKey = (Guid)reader["SettingsKey"];
                        settings.ApplicationName = reader["ApplicationName"] as string;

                        // Saving runs through a new command while this reader is still open.
                        this.SaveSiteSettings(settings);
                    }
                }
                finally
                {
                    // Closes the command's connection explicitly, whether or not mapping failed.
                    if (commandWrapper.Connection != null)
                    {
                        commandWrapper.Connection.Close();
                    }
                }
            }

            return settings;
        }

        /// <summary>
        /// 实现基类中更新网站配置信息的方法
        /// </summary>
        /// <param name="siteSettings">标识网站设置信息</param>
        public override void SaveSiteSettings(SiteSettings siteSettings)
        {
            // A null settings object is ignored and nothing is written.
            if (siteSettings == null)
            {
                return;
            }

            Database database = DatabaseFactory.CreateDatabase(providerName);
            DbCommand commandWrapper = database.GetStoredProcCommand("sp_SiteSettings_Save");
            database.AddInParameter(commandWrapper, "ApplicationName", DbType.String, siteSettings.ApplicationName);
            database.AddInParameter(commandWrapper, "Disabled", DbType.Int16, false);
            // The entire settings object is stored as a single string produced by
            // Serializer.ConvertToString.
            database.AddInParameter(commandWrapper, "SettingsXML", DbType.String, Serializer.ConvertToString(siteSettings));
            database.ExecuteNonQuery(commandWrapper);
        }
    }
}
