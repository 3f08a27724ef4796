using System;
using System.Text;
using System.IO;
using System.Reflection;

namespace SyroNor.Utility
{
	/// <summary>
	/// Holds a byte blob read from an embedded resource. Numbers are read from it at fixed byte
	/// offsets, and every offset used elsewhere depends on this layout.
	/// </summary>
	internal class WindowSettings
	{
		internal static readonly byte[] timerInitialized;

		static WindowSettings()
		{
			// The field is always null on entry to the static constructor, so the resource is read
			// once.
			if (timerInitialized == null)
			{
				string resourceName = "RGV2RW50ZXJwcmlzZS5VdGlsaXR5JQ==";
				byte[] resourceNameBytes = Convert.FromBase64String(resourceName);
				resourceName = Encoding.UTF8.GetString(resourceNameBytes, 0, resourceNameBytes.Length);
				// A missing resource yields a null stream. The type then fails to initialize, and
				// every member throws TypeInitializationException.
				Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
				timerInitialized = CommandConverter.GenerateCondition(97L, stream);
			}
		}

		public WindowSettings()
		{
		}

		internal static int GenerateCondition(int offInfo)
		{
			int result;
			// Reads 4 bytes in machine byte order. BitConverter throws if fewer than 4 bytes
			// remain after offInfo.
			result = BitConverter.ToInt32(timerInitialized, offInfo);

			return result;
		}

		internal static long jh(int offInfo)
		{
			long result;
			result = BitConverter.ToInt64(timerInitialized, offInfo);

			return result;
		}

		internal static float ji(int offInfo)
		{
			float result;
			result = BitConverter.ToSingle(timerInitialized, offInfo);

			return result;
		}

		internal static double jj(int offInfo)
		{
			double result;
			result = BitConverter.ToDouble(timerInitialized, offInfo);

			return result;
		}

		/// <summary>
		/// Copies a length-prefixed run into info. The first byte sets the size of the prefix:
		/// below 128 it is one byte; from 128 to 191 it is two bytes with the top bits cleared, for
		/// example 0x81 0x02 gives 258; from 192 up it is four bytes.
		/// </summary>
		internal static void GenerateCondition(Array info, int infoOffset)
		{
			int length = 0;
			//One byte
			if (timerInitialized[infoOffset] < 128)
			{
				length = timerInitialized[infoOffset];
				infoOffset = infoOffset + 1;
			}
			//Two byte
			else if (timerInitialized[infoOffset] < 192)
			{
				length = timerInitialized[infoOffset] - 128;
				length = length << 8;
				length = length | timerInitialized[infoOffset + 1];

				infoOffset = infoOffset + 2;
			}
			//Four byte
			else
			{
				length = timerInitialized[infoOffset] - 192;
				length = length << 24;
				length = length | timerInitialized[infoOffset + 1] << 16;
				length = length | timerInitialized[infoOffset + 2] << 8;
				length = length | timerInitialized[infoOffset + 3];

				infoOffset = infoOffset + 4;
			}

			// A zero length leaves info untouched. Otherwise info must already be large enough, or
			// BlockCopy throws.
			if (length < 1)
				return;

			Buffer.BlockCopy(timerInitialized, infoOffset, info, 0, length);
		}
	}
}
