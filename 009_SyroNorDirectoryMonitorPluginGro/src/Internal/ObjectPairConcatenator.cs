namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal {
/// <summary>String concatenation utils.</summary>
internal sealed class ObjectPairConcatenator {
	/// <summary>Concatenates two specified objects. ToString is called for each object and results are concatenated.</summary>
	/// <param name="first">First object to concatenate.</param>
	/// <param name="second">Second object to concatenate.</param>
	/// <returns>Concatenated objects.</returns>
	internal static string Concat(object first, object second) { return string.Concat(first, second); }
}}
