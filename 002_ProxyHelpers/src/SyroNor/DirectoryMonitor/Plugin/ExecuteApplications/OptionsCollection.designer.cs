namespace SyroNor.DirectoryMonitor.Plugin.ExecuteApplications
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class OptionsCollection
    {
        #region Static Fields

        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        #endregion Static Fields

        #region Constructors

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal OptionsCollection()
        {
        }

        #endregion Constructors

        #region Internal Properties

        /// <summary>
        /// Gets the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, StoreSerializer.names))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(ConnectionEditor.FindConfig(1254), global::System.Type.GetTypeFromHandle(ProxyHelpers.ResourcesTypeHandle.Get()).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap edit
        {
            get
            {
                object obj = ResourceManager.GetObject(ConnectionEditor.FindConfig(1406), resourceCulture);
                return ProxyHelpers.BitmapConverter.ToBitmap(obj);
            }
        }

        /// <summary>
        /// Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap lock_open
        {
            get
            {
                object obj = ResourceManager.GetObject(ConnectionEditor.FindConfig(1415), resourceCulture);
                return ProxyHelpers.BitmapConverter.ToBitmap(obj);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to WARNING! You have enabled
        /// macros. Take special care to ensure that macros are not invalidated. Invalid
        /// macro definition can lead to data loss or corruption..
        /// </summary>
        internal static string MSG_WARNING_MACROS
        {
            get
            {
                return ResourceManager.GetString(ConnectionEditor.FindConfig(1434), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to None.
        /// </summary>
        internal static string NONE
        {
            get
            {
                return ResourceManager.GetString(ConnectionEditor.FindConfig(1471), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Execute Applications.
        /// </summary>
        internal static string PLUGIN_NAME
        {
            get
            {
                return ResourceManager.GetString(ConnectionEditor.FindConfig(1480), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to WARNING.
        /// </summary>
        internal static string WARNING_MACROS
        {
            get
            {
                return ResourceManager.GetString(ConnectionEditor.FindConfig(1503), resourceCulture);
            }
        }
        #endregion Internal Properties
    }
    // End of Class
}
