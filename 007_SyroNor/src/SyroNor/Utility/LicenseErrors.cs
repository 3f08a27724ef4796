using System;

namespace SyroNor.Utility
{
	/// <summary>
	/// Represents the possible license file errors.
	/// </summary>
	/// <remarks>
	/// Use a bitflags structure.
	/// </remarks>
	[Flags, Serializable]
	public enum LicenseErrors
	{
		/// <summary>
		/// No errors in the license file.
		/// </summary>
		None			= 0,

		/// <summary>
		/// A general read error.
		/// </summary>
		General			= 1,

		/// <summary>
		/// Activation failed because of some network error.
		/// </summary>
		ActivationFailed= 2,

		/// <summary>
		/// The license has been deactivated.
		/// </summary>
		Deactivated		= 4,

		/// <summary>
		/// The license has expired.
		/// </summary>
		Expired			= 8,

		/// <summary>
		/// The license is invalid.
		/// </summary>
		Invalid			= 16
	}
}
