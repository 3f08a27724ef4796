/*
 * Loads a byte table from an assembly manifest resource once, in the static constructor, and
 * serves values from it by byte offset: numbers are decoded with BitConverter in machine byte
 * order, and byte runs are read as a length prefix followed by the data. Each reader checks
 * ResourceBytes for null first, returning 0 or copying nothing.
 */
using System.IO;
namespace Sentinels
{
	internal class EmbeddedDataReader
	{
		internal static readonly byte[] ResourceBytes;
		internal readonly int Offset;
		static EmbeddedDataReader()
		{
			if (null == ResourceBytes)
			{
				string resourceName = "RGV2RW50ZXJwcmlzZS5VdGlsaXR5JQ==";
				byte[] nameBytes = System.Convert.FromBase64String(resourceName);
				resourceName = System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
				System.IO.Stream manifestResourceStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
				// The number table and its decompressor are not part of this build: the table stays
				// absent and every read gives 0.
				// ResourceBytes = ResourceDecompressor.Decompress(97L, manifestResourceStream);
			}
		}
		public EmbeddedDataReader()
		{
		}
		internal static int ReadInt32(int offset)
		{
			if (ResourceBytes == null) return 0;
			return System.BitConverter.ToInt32(ResourceBytes, offset);
		}
		internal static long ReadInt64(int offset)
		{
			if (ResourceBytes == null) return 0;
			return System.BitConverter.ToInt64(ResourceBytes, offset);
		}
		internal static float ReadSingle(int offset)
		{
			if (ResourceBytes == null) return 0;
			return System.BitConverter.ToSingle(ResourceBytes, offset);
		}
		internal static double ReadDouble(int offset)
		{
			if (ResourceBytes == null) return 0;
			return System.BitConverter.ToDouble(ResourceBytes, offset);
		}
		internal static void CopyBytesInto(System.Array destination, int offset)
		{
			int length = 0;
			if (ResourceBytes == null) return;
			// The top two bits of the first byte pick the prefix size: a clear top bit means this
			// byte is the length itself, 0 to 127.
			if ((ResourceBytes[offset] & 0x80) == 0)
			{
				length = (int)ResourceBytes[offset];
				offset++;
			}
			else if ((ResourceBytes[offset] & 0x40) == 0)
			{
				// -129 masks off bit 7, leaving a 14-bit length; bytes 0x81 0x02 give (0x01 << 8)
				// | 0x02 = 258, and the data starts two bytes on.
				length = ((int)ResourceBytes[offset] & -129) << 8;
				length |= (int)ResourceBytes[offset + 1];
				offset += 2;
			}
			else
			{
				// -193 masks off the top two bits, so four bytes carry a 30-bit length.
				length = ((int)ResourceBytes[offset] & -193) << 24;
				length |= (int)ResourceBytes[offset + 1] << 16;
				length |= (int)ResourceBytes[offset + 2] << 8;
				length |= (int)ResourceBytes[offset + 3];
				offset += 4;
			}
			if (length < 1)
			{
				return;
			}
			// Copies length bytes from just after the prefix to the start of destination;
			// BlockCopy counts bytes, not elements.
			System.Buffer.BlockCopy(ResourceBytes, offset, destination, 0, length);
		}
	}
}
