/*
 * Supplies a description attribute whose text is looked up by id in a shared resource table for
 * the current UI culture, instead of being a literal string given at the point of use.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace SyroNor.Core.Plugin
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    internal sealed class NodeInvoker : DescriptionAttribute
    {
        private readonly string description = string.Empty;

        public NodeInvoker(string id)
        {
            // The lookup runs once, when the attribute is constructed. ResourceManager.GetString
            // returns null when the id is not found, so Description can then be null.
            this.description = s_Manager.GetString(id, CultureInfo.CurrentCulture);
        }

        private static readonly ResourceManager s_Manager = new ResourceManager(BranchTable.s_PictureSerializer_System_Boolean_, typeof(VsPackage).Assembly);

        public override string Description { get { return this.description; } }
    }
}
