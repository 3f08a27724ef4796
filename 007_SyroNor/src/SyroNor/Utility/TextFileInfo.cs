/*
 * Adds an exponent and a certainty count to the random source and strength. ToolboxDictionary
 * reads these when it generates a QueueTable pair.
 */
using System.Security.Cryptography;
using SyroNor.Core.Logging;
namespace SyroNor.Utility
{
	internal class TextFileInfo : FunctionSerializer
	{
		private readonly LineResolver publicExponent;

		private readonly int certainty;

		internal TextFileInfo(LineResolver exponent, RNGCryptoServiceProvider randomSource, int keyStrength, int primeCertainty) : base(randomSource, keyStrength)
		{
			this.publicExponent = exponent;
			this.certainty = primeCertainty;
		}

		internal LineResolver PublicExponent
		{
			get
			{
				return this.publicExponent;
			}
		}

		internal int Certainty
		{
			get
			{
				return this.certainty;
			}
		}
	}
}
