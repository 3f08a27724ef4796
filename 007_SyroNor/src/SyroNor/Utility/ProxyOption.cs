using System;

namespace SyroNor.Utility
{
	/// <summary>
	/// Signals how the proxy settings should be configured.
	/// </summary>
	[Serializable]
	public enum ProxyOption
	{
		/// <summary>
		/// No proxy.
		/// </summary>
		None		= 0,

		/// <summary>
		/// Auto-configure the proxy settings.
		/// </summary>
		AutoDetect	= 1,

		/// <summary>
		/// Manually configure the proxy settings.
		/// </summary>
		Manual		= 2
	}
}
