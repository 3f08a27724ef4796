using System;
using System.Security;
using System.Diagnostics.CodeAnalysis;

#if CODE_ANALYSIS
[assembly: AssemblyInfoAttribute("Assembly version is used to compare server version with client plugins version. http://en.wikipedia.org/wiki/Software_versioning")]
[SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes")]
#endif

namespace SyroNor.Core.Plugin
{
    class AssemblyInfoAttribute : Attribute { public AssemblyInfoAttribute(string str) { } }
}
