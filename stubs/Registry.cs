// Replacement for the Basic4ppc Registry library: each call is handed on to Microsoft.Win32.Registry
// (under Mono the registry is kept in the user's home, ~/.mono/registry).
using Microsoft.Win32;

namespace Registry
{
    public class Registry
    {
        public const int rtCurrentUser = unchecked((int)0x80000001);   // RegistryHive.CurrentUser
        private RegistryKey root;

        public void RootKey(int hive)
        {
            root = RegistryKey.OpenBaseKey((RegistryHive)hive, RegistryView.Default);
        }

        public void CreateSubKey(string parent, string key)
        {
            root.CreateSubKey(parent == "" ? key : parent + "\\" + key).Close();
        }

        public void SetStringValue(string key, string name, string value)
        {
            using (RegistryKey subKey = root.CreateSubKey(key))
            {
                subKey.SetValue(name, value);
            }
        }

        // null when the key or the value is missing
        public object GetValue(string key, string name)
        {
            using (RegistryKey subKey = root.OpenSubKey(key))
            {
                return subKey == null ? null : subKey.GetValue(name);
            }
        }
    }
}
