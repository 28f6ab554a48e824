using System;
using Microsoft.Win32;

namespace Cyvovo.Beldalio.NPSoundings.Common
{
    /// <summary>
    /// Settings in the registry (on Mono: its file-based registry). Reads give the default when
    /// the key or value is missing or unreadable; writes go to the current user's hive.
    /// </summary>
    public static class WindowsOperation
    {
        private static RegistryKey Root(RegistryHive hive)
        {
            return hive == RegistryHive.LocalMachine ? Registry.LocalMachine : Registry.CurrentUser;
        }

        private static object Read(string path, string key, RegistryHive hive)
        {
            try
            {
                using (RegistryKey k = Root(hive).OpenSubKey(path))
                {
                    return k == null ? null : k.GetValue(key);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string GetRegistryValue(string path, string key, string defaultValue, RegistryHive hive)
        {
            object v = Read(path, key, hive);
            return v == null ? defaultValue : v.ToString();
        }

        /// <summary>The stored value converted to the type of defaultValue (bool, int, ...).</summary>
        public static object GetRegistryValue(string path, string key, object defaultValue, RegistryHive hive)
        {
            object v = Read(path, key, hive);
            if (v == null || defaultValue == null)
            {
                return v ?? defaultValue;
            }
            try
            {
                return Convert.ChangeType(v, defaultValue.GetType(), System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static void SetRegistryValue(string path, string key, object value)
        {
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(path))
            {
                k.SetValue(key, value is bool || value is int ? Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) : (value ?? ""));
            }
        }
    }
}
