namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal {
/// <summary>String concatenation utils.</summary>
internal sealed class StringPairConcatenator {
	/// <summary>Concatenates two specified strings.</summary>
	/// <param name="first">First string to concatenate.</param>
	/// <param name="second">Second string to concatenate.</param>
	/// <returns>Concatenated strings.</returns>
	internal static string Concat(string first, string second) { return first + second; }
}}
