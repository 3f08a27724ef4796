/*
 * Decodes strings from a table that the static constructor decompresses once from a manifest
 * resource: each string sits at an offset as a one-, two- or four-byte length prefix followed by
 * that many bytes of UTF-16 text.
 */
using System.Runtime;
namespace Sentinels
{
	internal class EmbeddedStringReader
	{
		internal static readonly byte[] ResourceBytes;
		static EmbeddedStringReader()
		{
			if (null == ResourceBytes)
			{
				string resourceName = "RGV2RW50ZXJwcmlzZS5VdGlsaXR5JA==";
				byte[] nameBytes = System.Convert.FromBase64String(resourceName);
				resourceName = System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
				System.IO.Stream manifestResourceStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
				ResourceBytes = ResourceDecompressor.Decompress(97L, manifestResourceStream);
			}
		}
		public EmbeddedStringReader()
		{
		}
		internal static string ReadString(int offset)
		{
			int length = 0;
			// The prefix layout matches EmbeddedDataReader.CopyBytesInto.
			if ((ResourceBytes[offset] & 0x80) == 0)
			{
				length = (int)ResourceBytes[offset];
				offset++;
			}
			else if ((ResourceBytes[offset] & 0x40) == 0)
			{
				length = ((int)ResourceBytes[offset] & -129) << 8;
				length |= (int)ResourceBytes[offset + 1];
				offset += 2;
			}
			else
			{
				length = ((int)ResourceBytes[offset] & -193) << 24;
				length |= (int)ResourceBytes[offset + 1] << 16;
				length |= (int)ResourceBytes[offset + 2] << 8;
				length |= (int)ResourceBytes[offset + 3];
				offset += 4;
			}
			if (length < 1)
			{
				return string.Empty;
			}
			// The length counts bytes, so a 3-character string has length 6; interning makes
			// repeated reads of one offset return the same instance.
			string @string = System.Text.Encoding.Unicode.GetString(ResourceBytes, offset, length);
			return string.Intern(@string);
		}
	}
}
