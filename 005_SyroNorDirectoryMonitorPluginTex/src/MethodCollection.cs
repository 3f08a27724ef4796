/*
 * Loads a byte table once from an assembly resource named by Base64 text, and returns interned
 * strings stored in it. FindConfig reads a length prefix at the given offset, then that many bytes
 * of UTF-16 text right after it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
	internal sealed class MethodCollection
	{
		internal static readonly byte[] names;

		static MethodCollection()
		{
			if (names == null)
			{
				string methodNameStream = "RGV2RW50ZXJwcmlzZS5EaXJlY3RvcnlNb25pdG9yLlBsdWdpbi5UZXh0TG9nJA==";
				byte[] getBytes = Convert.FromBase64String(methodNameStream);
				methodNameStream = System.Text.Encoding.UTF8.GetString(getBytes, 0, getBytes.Length);
				Stream getBinaryData = Assembly.GetExecutingAssembly().GetManifestResourceStream(methodNameStream);
				names = DeploymentDictionary.FindConfig(97L, getBinaryData);
			}
		}

		public MethodCollection()
		{
		}

		internal static string FindConfig(int names)
		{
			int num = 0;
			// Bit 7 clear means a one-byte length of 0–127; bit 7 set with bit 6 clear means two
			// bytes; both set means four bytes with those two bits masked off.
			if ((MethodCollection.names[names] & 128) == 0)
			{
				num = (int)MethodCollection.names[names];
				names++;
			}
			else if ((MethodCollection.names[names] & 64) == 0)
			{
				// For example, 0x81 0x02 gives (1 << 8) | 2 = 258 bytes, which decode to 129
				// UTF-16 characters.
				num = ((int)MethodCollection.names[names] & -129) << 8;
				num |= (int)MethodCollection.names[names + 1];
				names += 2;
			}
			else
			{
				num = ((int)MethodCollection.names[names] & -193) << 24;
				num |= (int)MethodCollection.names[names + 1] << 16;
				num |= (int)MethodCollection.names[names + 2] << 8;
				num |= (int)MethodCollection.names[names + 3];
				names += 4;
			}
			if (num < 1)
			{
				return string.Empty;
			}
			string text = Encoding.Unicode.GetString(MethodCollection.names, names, num);
			return string.Intern(text);
		}
	}
}
