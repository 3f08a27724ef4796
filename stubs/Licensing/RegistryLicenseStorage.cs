// Stand-in for the outside licensing library: keeps a licence request's state as values under a
// registry key (full key name, e.g. HKEY_CURRENT_USER\Software\...). Under Mono the registry is
// Mono's own file-based one.
using System;
using System.Security;
using Microsoft.Win32;

namespace Licensing
{
    public class RegistryLicenseStorage
    {
        public RegistryLicenseStorage(string keyName)
        {
            KeyName = keyName;
        }

        public string KeyName { get; private set; }

        /// <summary>The stored value, or null when there is none or the key can't be read.</summary>
        public string Read(string name)
        {
            try
            {
                return Registry.GetValue(KeyName, name, null) as string;
            }
            catch (Exception ex) when (ex is SecurityException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is System.IO.IOException)
            {
                return null;
            }
        }

        public void Write(string name, string value)
        {
            Registry.SetValue(KeyName, name, value);
        }

        public void Delete(string name)
        {
            int split = KeyName.IndexOf('\\');
            RegistryKey root = RootOf(split < 0 ? KeyName : KeyName.Substring(0, split));
            if (root == null || split < 0)
                return;
            using (RegistryKey key = root.OpenSubKey(KeyName.Substring(split + 1), true))
            {
                if (key != null)
                    key.DeleteValue(name, false);
            }
        }

        private static RegistryKey RootOf(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "HKEY_CURRENT_USER": return Registry.CurrentUser;
                case "HKEY_LOCAL_MACHINE": return Registry.LocalMachine;
                default: return null;
            }
        }
    }
}
