// Stand-in for the outside licensing library: the registry key (full key name, e.g.
// HKEY_CURRENT_USER\Software\...) a licence request's state is kept under; since no licence
// activates here, nothing is stored and the only work is deleting a value. Under Mono the registry
// is Mono's own file-based one.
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
