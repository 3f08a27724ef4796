namespace SyroNor.DirectoryMonitor.Plugin.Growl.Properties {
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
                    resourceMan = new global::System.Resources.ResourceManager("SyroNor.DirectoryMonitor.Plugin.Growl.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   The open lock image of the Unlock button (a blank placeholder).
        /// </summary>
        internal static System.Drawing.Bitmap lock_open {
            get { return new System.Drawing.Bitmap(16, 16); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Growl.
        /// </summary>
        internal static string PLUGIN_NAME {
            get { return ResourceManager.GetString("PLUGIN_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Growl is not configured yet: set the Growl server in Options, or no notification is sent..
        /// </summary>
        internal static string MSG_GROWL_NOT_CONFIGURED {
            get { return ResourceManager.GetString("MSG_GROWL_NOT_CONFIGURED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        internal static string WARNING {
            get { return ResourceManager.GetString("WARNING", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Other events.
        /// </summary>
        internal static string OTHER_EVENTS {
            get { return ResourceManager.GetString("OTHER_EVENTS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Growl server {0}:{1} answered error {2}: {3}.
        /// </summary>
        internal static string ERROR_GROWL_ANSWER {
            get { return ResourceManager.GetString("ERROR_GROWL_ANSWER", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Growl notification could not be sent to {0}:{1}..
        /// </summary>
        internal static string ERROR_SENDING_NOTIFICATION {
            get { return ResourceManager.GetString("ERROR_SENDING_NOTIFICATION", resourceCulture); }
        }
    }
}
