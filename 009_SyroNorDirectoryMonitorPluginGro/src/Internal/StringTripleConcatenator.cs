namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal {
/// <summary>String concatenation utils.</summary>
internal sealed class StringTripleConcatenator {
	/// <summary>Concatenates three specified strings.</summary>
	/// <param name="first">First string to concatenate.</param>
	/// <param name="second">Second string to concatenate.</param>
	/// <param name="third">Third string to concatenate.</param>
	/// <returns>Concatenated string.</returns>
	internal static string Concat(string first, string second, string third) { return first + second + third; }
}}
