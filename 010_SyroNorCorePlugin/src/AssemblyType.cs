using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using System.Globalization;

namespace SyroNor.Core.Plugin
{
    /// <summary>
    /// This is a special class that allows you to specify the
    /// localized attributes.Essentially it inherits from the
    /// DescriptionAttribute and handles the look up of the localized attributes
    /// in the resources of this assembly.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        readonly string description = string.Empty;
        /// <summary>
        /// Both this attribute and ActivityContext read the same "SyroNor.Core.Plugin.File"
        /// resource set, so a key renamed there affects both.
        /// </summary>
        static readonly ResourceManager Manager = new ResourceManager("SyroNor.Core.Plugin.File", typeof(LocalizedDescriptionAttribute).Assembly);

        /// <summary>
        /// Constructor that takes the resource id as a string 
        /// </summary>
        /// <param name="resourceKey">resource id to search for</param>
        public LocalizedDescriptionAttribute(string resourceKey)
        {
            //get the actual description string
            description = Manager.GetString(resourceKey, CultureInfo.CurrentCulture);
        }
        /// <summary>
        /// Returns the actual value of the attribute
        /// </summary>
        public override string Description
        {
            // Returns the value looked up in the constructor, not the base class's description
            // text.
            get { return description; }
        }
    }
}
