/*
 * Loads a second assembly carried as a manifest resource of this one, and serves later assembly
 * and resource lookups from it. The static constructor hooks both AppDomain resolve events, then
 * loads the assembly named by GetResourceName. OnAssemblyResolve answers that load by reading the
 * resource of the same name into bytes. The loaded assembly is kept in embeddedAssembly, which
 * OnResourceResolve then searches.
 */
using System;
using System.Reflection;
using System.IO;

namespace DebugDetection
{
 internal class AssemblyInfoAttribute : System.Attribute
 {
  public AssemblyInfoAttribute(string str) { }
 }

 internal sealed class AssemblyBootstrap
 {
  private static readonly System.Reflection.Assembly embeddedAssembly;
  static AssemblyBootstrap()
  {
   // Both handlers are hooked before the Load below, since only AssemblyResolve can supply that
   // assembly.
   System.AppDomain.CurrentDomain.ResourceResolve += new System.ResolveEventHandler(OnResourceResolve);
   System.AppDomain.CurrentDomain.AssemblyResolve += new System.ResolveEventHandler(OnAssemblyResolve);
   System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
   string resourceName = GetResourceName(executingAssembly);
   embeddedAssembly = System.Reflection.Assembly.Load(resourceName);
  }
  
  public AssemblyBootstrap() { }

  /// <summary>
  /// The body is empty, but any call first runs the static constructor once.
  /// </summary>
  internal static void EnsureInitialized() { }
  
  private static System.Reflection.Assembly OnAssemblyResolve(object sender, System.ResolveEventArgs args)
  {
   System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
   string resourceName = GetResourceName(executingAssembly);
   // Only requests whose name starts with the resource name are served; all others get null, so
   // other handlers or normal probing can answer them.
   if (args.Name.StartsWith(resourceName))
   {
    System.IO.Stream stream = executingAssembly.GetManifestResourceStream(resourceName);
    byte[] bytes = StreamBytes.ReadAll(97L, stream);
    return System.Reflection.Assembly.Load(bytes);
   }
   return null;
  }
  
  private static string GetResourceName(System.Reflection.Assembly assembly)
  {
   string name = assembly.FullName;
   int commaIndex = name.IndexOf(',');
   if (commaIndex >= 0) name = name.Substring(0, commaIndex);
   return PluginHelpers.ObjectConcatenator.Concat(name, (object)'&');
  }
  
  private static System.Reflection.Assembly OnResourceResolve(object sender, System.ResolveEventArgs args)
  {
   string name;
   // This is null until the static constructor's load completes, so resource lookups before then
   // return null.
   if ((object)embeddedAssembly != null)
   {
    string[] resourceNames = embeddedAssembly.GetManifestResourceNames();
    for (int index = 0; (nuint)index < PluginHelpers.StringArrayLength.Get(resourceNames); ++index)
     if (PluginHelpers.StringEquality.AreEqual(name = resourceNames[index], args.Name)) return embeddedAssembly;
    return null;
   }
   return embeddedAssembly;
  }
 }
}
