using Microsoft.Win32;

namespace Solredex.CC.RegistryHelper
{
    /// <summary>
    /// 注册表读取
    /// </summary>
    public class RegistryProvider
    {
        /// <summary>
        /// The value name under HKEY_CURRENT_USER\subKey, or null where the key or the value is
        /// missing.
        /// </summary>
        public object GetRegValue(string subKey, string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(subKey))
            {
                return key == null ? null : key.GetValue(name);
            }
        }
    }
}
