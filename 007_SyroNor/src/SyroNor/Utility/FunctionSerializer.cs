/*
 * Holds a random source and a key strength, both checked once at construction, so code reading
 * them later can count on a non-null source and a strength no lower than a configured minimum.
 */
using System;
using System.Security.Cryptography;
using SyroNor.Core.Logging;
namespace SyroNor.Utility
{
	internal class FunctionSerializer
	{
		private RNGCryptoServiceProvider random;

		private int strength;

		internal FunctionSerializer(RNGCryptoServiceProvider randomSource, int keyStrength)
		{
			if (randomSource == null)
			{
				throw new ArgumentNullException(TextFileDictionary.GenerateCondition(13390));
			}
			// Strengths below this configured floor are rejected with an ArgumentException.
			if (keyStrength < WindowSettings.GenerateCondition(11868))
			{
				throw new ArgumentException(TextFileDictionary.GenerateCondition(13403), TextFileDictionary.GenerateCondition(13470));
			}
			this.random = randomSource;
			this.strength = keyStrength;
		}

		internal RNGCryptoServiceProvider RandomSource
		{
			get
			{
				return this.random;
			}
		}

		internal int Strength
		{
			get
			{
				return this.strength;
			}
		}
	}
}
