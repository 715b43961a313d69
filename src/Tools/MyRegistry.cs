using Microsoft.Win32;
using LanvoLia.Controller;

namespace LanvoLia.Tools
{
    public class MyRegistry
    {
        /// <summary>
        /// the string value name under HKEY_CURRENT_USER\Software\AppName, null when missing
        /// </summary>
        public string Read(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\" + UpdateConfig.Instance.AppName))
            {
                return key == null ? null : key.GetValue(name) as string;
            }
        }
    }
}
