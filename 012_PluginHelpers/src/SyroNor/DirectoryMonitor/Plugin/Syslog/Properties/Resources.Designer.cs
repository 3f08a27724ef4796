namespace SyroNor.DirectoryMonitor.Plugin.Syslog.Properties {
    using System;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SyroNor.DirectoryMonitor.Plugin.Syslog.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   The pencil image of the macro editor button (a blank placeholder).
        /// </summary>
        internal static System.Drawing.Bitmap edit {
            get { return new System.Drawing.Bitmap(16, 16); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Syslog.
        /// </summary>
        internal static string PLUGIN_NAME {
            get { return ResourceManager.GetString("PLUGIN_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Syslog message could not be sent to {0}:{1}..
        /// </summary>
        internal static string ERROR_SENDING_MESSAGE {
            get { return ResourceManager.GetString("ERROR_SENDING_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server is required..
        /// </summary>
        internal static string MSG_SERVER_REQUIRED {
            get { return ResourceManager.GetString("MSG_SERVER_REQUIRED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        internal static string WARNING {
            get { return ResourceManager.GetString("WARNING", resourceCulture); }
        }
    }
}
