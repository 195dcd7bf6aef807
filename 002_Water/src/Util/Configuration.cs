/*
 * Reads connection strings and appSettings values through ConfigurationManager, and throws
 * ArgumentNullException for a null or empty name before any lookup. The two-argument GetAppSetting
 * instead opens the file at exePath plus ".config", so a class library can read its own settings
 * rather than those of the hosting application.
 */
using System;
using System.Configuration;

namespace Water.Util
{
    /// <summary>
    /// 用于获取Web.config或App.Config中的配置文件
    /// </summary>
    public static class Configuration
    {
        /// <summary>   
        /// 从配置文件中获取数据库连接(使用name标示)   
        /// </summary>   
        /// <param name="name">配置文件中的连接数据库名称</param>   
        /// <returns>数据库连接串对象</returns>   
        public static ConnectionStringSettings GetConnectionString(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name", "根据ConnectionString的名称得到ConnectionString时ConnectionString的名称出现错误");
            // The indexer returns null when no entry has this name.
            return ConfigurationManager.ConnectionStrings[name];
        }

        /// <summary>   
        /// 从配置文件中获取索引为1的数据库连接   
        /// </summary>   
        /// <returns>数据库连接串对象</returns>   
        public static ConnectionStringSettings GetConnectionString()
        {
            // The collection index is zero-based, so this returns the second entry of the merged
            // connection strings, not the first.
            return ConfigurationManager.ConnectionStrings[1];
        }

        /// <summary>
        /// 读取配置信息
        /// </summary>
        /// <param name="name">配置文件中的属性的名称</param>
        /// <returns>属性的值</returns>
        public static string GetAppSetting(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name", "根据AppSetting的Name得到其Value时出现错误");

            // A missing key yields null rather than an exception.
            return ConfigurationManager.AppSettings[name];
        }

        /// <summary>
        /// 读取配置信息（该方法用于读取classlibrary中的配置文件，否则不要使用该方法，而使用GetAppSetting(string name)）
        /// </summary>
        /// <param name="exePath">AppDomain.CurrentDomain.BaseDirectory</param>
        /// <param name="name">配置文件中的属性的名称</param>
        /// <returns></returns>
        public static string GetAppSetting(string exePath, string name)
        {
            if (string.IsNullOrEmpty(exePath) || string.IsNullOrEmpty(name))
                throw new ArgumentNullException("exePath或name", "在指定的配置文件内（exePath）根据AppSetting的Name得到其Value时出现错误");

            // All three file levels point at the same path, so for exePath "bin\Lib.dll" each
            // level reads "bin\Lib.dll.config".
            ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
            fileMap.LocalUserConfigFilename = exePath + ".config";
            fileMap.RoamingUserConfigFilename = exePath + ".config";
            fileMap.ExeConfigFilename = exePath + ".config";

            // PerUserRoamingAndLocal merges the exe, roaming and local levels; since they share
            // one file, the result holds that file's settings.
            System.Configuration.Configuration config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.PerUserRoamingAndLocal);
            KeyValueConfigurationElement setting = config.AppSettings.Settings[name];
            // An absent key gives a null element, which is returned as null.
            return setting == null ? null : setting.Value;
        }
    }
}
