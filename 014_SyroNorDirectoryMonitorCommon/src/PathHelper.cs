using System;
using System.IO;
using System.Security;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Security.AccessControl;
using System.Security.Principal;
using SyroNor.Core.Logging;
using SyroNor.Utility;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace SyroNor.DirectoryMonitor.Common
{
    ///<summary>Ensures configured directories exist with proper permissions.</summary>
    [Export]
    public class PathHelper
    {
        const string myDocumentsSettingsFolder = "DirectoryMonitor";

        private readonly bool writeLogs;

        private readonly string settingsFolderRoot;

        /// <summary>Ensures configured directories exist with proper permissions.</summary>
        /// <param name="settingsInstance">Instance name; invalid path characters in it are replaced.</param>
        public PathHelper(string settingsInstance)
        {
            this.writeLogs = true;

            this.settingsFolderRoot = String.Empty;
            // GetInvalidPathChars does not include the backslash. The next line handles it
            // separately, so "a\\b" becomes "a_b" and stays a single path segment.
            char[] invalids = System.IO.Path.GetInvalidPathChars().ToList().ToArray();
            invalids.ToList().ForEach(c => settingsInstance = settingsInstance.Replace(c, '_'));
            settingsInstance = settingsInstance.Replace('\\', '_');

            // This is a relative path, so it resolves against the process working directory, not
            // the executable folder. Every per-instance path below moves with the working
            // directory. Each instance keeps its settings in its own folder, e.g. Settings/Default.
            this.settingsFolderRoot = Path.Combine("Settings", settingsInstance);

            // The called method is marked Conditional("PORTABLE"), so this call is compiled out
            // unless PORTABLE is defined where this file is compiled. The portable folders are
            // then never pre-created.
            EnsureExecutableIsInPortableMode();
            this.CreateFiles();

            if (writeLogs)
            {
                // GetFullPath logs the working-directory-resolved location, which is where the
                // settings actually land.
                Log.Info("PathHelper: {0}", Path.GetFullPath(this.settingsFolderRoot));
                writeLogs = false;
            }
        }

        /// <summary>Directory that contains configuration files.</summary>
        /// <returns>Full path to XML configuraiton directory.</returns>
        public static string AppSettingsDirectory
        {
            get
            {
                // Relies on GetEntryAssembly returning a managed entry assembly; it returns null
                // when the process was started from unmanaged code.
                return Path.Combine(System.IO.Path.GetDirectoryName(
                    Assembly.GetEntryAssembly().Location), "AppSettings");
            }
        }

        /// <summary>File that indicates secure test mode.</summary>
        /// <returns>Full path to test mode file.</returns>
        public static string TestModeFile
        {
            get
            {
                // This lives under the per-user Documents folder, unlike the Settings paths, which
                // are relative to the working directory.
                return Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                        myDocumentsSettingsFolder, "TestMode.txt");
            }
        }

        /// <summary>File that should be granted write access for activity logging when Windows Vista
        /// Protected Mode is enabled.</summary>
        /// <returns>Full path to LocalLow secured activity log file.</returns>
        public static string ActivityLog
        {
            get
            {
                return Path.Combine(PathHelper.AppSettingsDirectory, "logging", "activity.log");
            }
        }

        /// <summary>File where registered and purchased license keys are stored.</summary>
        /// <returns>Full path to LocalLow secured license key XML file.</returns>
        public static string UnlockKeysFile
        {
            get
            {
                return Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                        myDocumentsSettingsFolder, "licenses.xml");
            }
        }

        /// <summary>File where registered and purchased OEM upgrades are stored.</summary>
        /// <returns>Full path to LocalLow secured OEM upgrade keys XML file.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Oem", Justification = "Acronym")]
        public static string OemKeyFile
        {
            get
            {
                return Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                        myDocumentsSettingsFolder, "oem-keys.xml");
            }
        }

        /// <summary>Directory where plug-in assemblies are located.</summary>
        /// <returns>Full path to plug-ins directory.</returns>
        public static string PluginsDirectory
        {
            get
            {
                return Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Plugins");
            }
        }

        /// <summary>Directory that contains configuration files.</summary>
        public string SettingsDirectory
        {
            get
            {
                return this.settingsFolderRoot;
            }
        }

        /// <summary>Directory that contains snapshots of protected files.</summary>
        public string SnapshotDirectory
        {
            get
            {
                // Like the other per-instance paths, this is relative to the settings root and to
                // the working directory.
                return Path.Combine(this.settingsFolderRoot, "snapshots");
            }
        }

        /// <summary>Directory that contains before and after snapshot files from failure events.</summary>
        public string FailureDirectory
        {
            get
            {
                return Path.Combine(this.settingsFolderRoot, "failures");
            }
        }

        /// <summary>Directory that persistent monitoring events queue is stored.</summary>
        public string QueueDirectory
        {
            get
            {
                return Path.Combine(this.settingsFolderRoot, "queue");
            }
        }

        /// <summary>Directory that contains shared .uploader.exe and .monitor.exe files.</summary>
        public string UploadDirectory
        {
            get
            {
                return Path.Combine(this.settingsFolderRoot, "uploader");
            }
        }

        /// <summary>Internet proxy configuration file.</summary>
        /// <returns>Full path to single LocalLow secured proxy settings XML file.</returns>
        public string ProxySettingsFile
        {
            get
            {
                return Path.Combine(this.settingsFolderRoot, "proxy-settings.xml");
            }
        }

        /// <summary>Protected files and assemblies.</summary>
        /// <returns>Full path to single LocalLow secured file protection settings XML file.</returns>
        public string MonitoringSettingsFile
        {
            get
            {
                return Path.Combine(this.settingsFolderRoot, "protection-settings.xml");
            }
        }

        /// <summary>Monitoring events database.</summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sqlite", Justification = "Product name.")]
        public string SqliteMonitoringEventsDatabase
        {
            get
            {
                return Path.Combine(this.settingsFolderRoot, "MonitoringEvents.sqlite");
            }
        }

        /// <summary>External plugins settings file.</summary>
        public string ExternalPluginSettingsFile
        {
            get
            {
                return Path.Combine(this.settingsFolderRoot, "external-plugins.config");
            }
        }

        /// <summary>External plugins settings file duplicate for use by BackgroundPluginWatcher.</summary>
        public string ExternalPluginSettingsFileFast
        {
            get
            {
                return Path.Combine(this.settingsFolderRoot, "external-plugins.fast.config");
            }
        }

        /// <summary>(Re)creates all needed directories.</summary>
        public void CreateFiles()
        {
            // Only the settings root gets the access-rule update, and only when this call creates
            // it. A root that already exists is never rechecked.
            CreateDirectory(this.settingsFolderRoot, true);
            CreateDirectory(AppSettingsDirectory, false);
            CreateDirectory(SnapshotDirectory, false);
            CreateDirectory(FailureDirectory, false);
            CreateDirectory(QueueDirectory, false);
            CreateDirectory(UploadDirectory, false);
            CreateDirectory(PluginsDirectory, false);
            // Creates zero-byte placeholders only when missing; existing content is never
            // overwritten. ExternalPluginSettingsFile is left out on purpose: an empty file here
            // would make the File.Exists check below skip writing the default XML.
            CreateFile(MonitoringSettingsFile);
            CreateFile(ProxySettingsFile);
            // Created before the default config that points at it, so the referenced path exists
            // when the config is first read.
            CreateFile(ExternalPluginSettingsFileFast);
            
            try
            {
                // Only SQLiteException is caught and logged, so startup continues without a
                // database. Other exception types still propagate to the caller.
                EventsManager.CreateEventsDatabase(SqliteMonitoringEventsDatabase);
            }
            catch (SQLiteException ex)
            {
                Log.Error(ex, "Could not create events database");
            }

            // Written only when absent, so user edits are kept. To restore the default, delete the
            // file.
            if (!File.Exists(ExternalPluginSettingsFile))
            {
                StringBuilder xml = new StringBuilder();
                xml.AppendLine("<?xml version='1.0' encoding='utf-8'?>");
                xml.AppendLine("<configuration>");
                xml.AppendLine(String.Format(
                    "  <externalPlugins path='{0}' refreshIntervalSeconds='30' enabled='true'/>",
                    SecurityElement.Escape(ExternalPluginSettingsFileFast)));
                xml.AppendLine("</configuration>");

                //create a good in case someone brake it and saves, or somehow the plugin monitoring gets confused
                File.WriteAllText(ExternalPluginSettingsFile, xml.ToString());
            }
        }

        #region private methods because we should never call them directly

        static void CreateDirectory(string dirPath, bool hasSecurityCheck)
        {
            // ReSharper disable UnusedCatchClause
            // ReSharper disable HeuristicUnreachableCode
            if (!Directory.Exists(dirPath))
            {
                try
                {
                    Directory.CreateDirectory(dirPath);

                    if (hasSecurityCheck)
                        CheckDirectorySecurity(dirPath);
                }
                catch (IOException) { }
            }
            // ReSharper restore HeuristicUnreachableCode
            // ReSharper restore UnusedCatchClause
        }

        static void CreateFile(string path)
        {
            // ReSharper disable UnusedCatchClause
            // ReSharper disable HeuristicUnreachableCode
            if (!File.Exists(path))
            {
                try
                {
                    // Dispose releases the handle at once, so later opens of the empty file are
                    // not blocked by this process.
                    File.Create(path).Dispose();
                }
                catch (IOException) { }
            }
            // ReSharper restore HeuristicUnreachableCode
            // ReSharper restore UnusedCatchClause
        }

        static void CheckDirectorySecurity(string dirPath)
        {
            // ReSharper disable UnusedCatchClause
            // ReSharper disable HeuristicUnreachableCode
            if (Directory.Exists(dirPath))
            {
                try
                {
                    DirectorySecurity security = Directory.GetAccessControl(dirPath);
                    // A false result is only logged; the Authenticated Users rule below is still
                    // added and saved.
                    if (!security.CanonicalizeDacl())
                    {
                        Log.Error("Directory {0} is a known insecure directory",
                            dirPath);
                    }

                    // This constructor overload sets no inheritance flags, so the rule covers the
                    // directory itself and not the files or subfolders created inside it.
                    security.AddAccessRule(new FileSystemAccessRule(
                        new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null),
                        FileSystemRights.FullControl,
                        AccessControlType.Allow));

                    // The ACL change takes effect only here; AddAccessRule alone changes just the
                    // in-memory copy.
                    Directory.SetAccessControl(dirPath, security);
                }
                catch (UnauthorizedAccessException uaex)
                {
                    Log.Warn(uaex, "You may not have full control permission on {0}",
                        dirPath);
                }
                catch (InvalidOperationException ioex)
                {
                    Log.Warn(ioex, "You may not have full control permission on {0}",
                        dirPath);
                }
                catch (PlatformNotSupportedException pnex)
                {
                    // Folder ACLs are Windows-only; elsewhere the folder is used as created.
                    Log.Warn(pnex, "Folder permissions are not supported here, {0} keeps its default permissions",
                        dirPath);
                }
            }
            // ReSharper restore HeuristicUnreachableCode
            // ReSharper restore UnusedCatchClause
        }

        /// <summary>Pre-creates directories used by portable build if needed.</summary>
        [System.Diagnostics.Conditional("PORTABLE")]
        static void EnsureExecutableIsInPortableMode()
        {
            // ReSharper disable UnusedCatchClause
            try
            {
                string basePath = Path.GetDirectoryName(
                    Assembly.GetEntryAssembly().Location);

                if (!Directory.Exists(Path.Combine(basePath, "logging", "log4Net.xmls")))
                {
                    Directory.CreateDirectory(Path.Combine(
                        basePath, "logging", "log4Net.xmls"));
                }

                if (!Directory.Exists(Path.Combine(basePath, "logging", myDocumentsSettingsFolder)))
                {
                    Directory.CreateDirectory(Path.Combine(
                        basePath, "logging", myDocumentsSettingsFolder));
                }

                // The embedded backslash makes CreateDirectory build both IdentityModel and Cache
                // in one call.
                if (!Directory.Exists(Path.Combine(basePath, "logging", "IdentityModel\\Cache")))
                {
                    DirectoryInfo security = Directory.CreateDirectory(Path.Combine(
                        basePath, "logging", "IdentityModel\\Cache"));
                }


                if (!Directory.Exists(Path.Combine(basePath, "AppSettings")))
                {
                    DirectoryInfo security = Directory.CreateDirectory(Path.Combine(
                        basePath, "AppSettings"));
                }

                if (!Directory.Exists(Path.Combine(basePath, "Plugins")))
                {
                    Directory.CreateDirectory(Path.Combine(
                        basePath, "Plugins"));
                }
            }
            // ReSharper disable UnusedCatchClause
            // ReSharper disable HeuristicUnreachableCode

            catch (IOException ioex)
            {
                // Only IOException is handled here; an UnauthorizedAccessException still
                // propagates out of the constructor.
                Log.Error(ioex, "Your profile directory is inaccessible");
            }
            // ReSharper restore HeuristicUnreachableCode
            // ReSharper restore UnusedCatchClause
        }

        #endregion
    }

    internal static class DirectorySecurityExtensions
    {
        /// <summary>Puts the explicit access rules of <paramref name="security"/> into canonical
        /// order (deny before allow) when they are not.</summary>
        /// <returns><c>true</c> if the rules were canonical already; <c>false</c> if they had to be
        /// reordered.</returns>
        internal static bool CanonicalizeDacl(this DirectorySecurity security)
        {
            if (security.AreAccessRulesCanonical)
            {
                return true;
            }

            var rules = security.GetAccessRules(true, false, typeof(SecurityIdentifier)).Cast<FileSystemAccessRule>().ToList();
            rules.ForEach(rule => security.RemoveAccessRuleSpecific(rule));
            rules.OrderBy(rule => rule.AccessControlType == AccessControlType.Deny ? 0 : 1).ToList()
                .ForEach(rule => security.AddAccessRule(rule));
            return false;
        }
    }
}
