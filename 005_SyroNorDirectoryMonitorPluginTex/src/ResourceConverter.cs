/*
 * Loads a second byte table through the same DeploymentDictionary.FindConfig call as the string
 * table, then reads numbers or raw blocks out of it by byte offset. The scalar readers use
 * BitConverter, so values follow the machine's byte order. The Array overload of FindConfig copies
 * a length-prefixed block into the caller's array.
 */
using System;
using System.IO;
using System.Reflection;
namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
	internal sealed class ResourceConverter
	{
		internal static readonly byte[] names;

		internal readonly int value;

		static ResourceConverter()
		{
			if (names == null)
			{
				string methodNameStream = "RGV2RW50ZXJwcmlzZS5EaXJlY3RvcnlNb25pdG9yLlBsdWdpbi5UZXh0TG9nJQ==";
				byte[] getBytes = Convert.FromBase64String(methodNameStream);
				methodNameStream = System.Text.Encoding.UTF8.GetString(getBytes, 0, getBytes.Length);
				Stream getBinaryData = Assembly.GetExecutingAssembly().GetManifestResourceStream(methodNameStream);
				names = DeploymentDictionary.FindConfig(97L, getBinaryData);
			}
		}

		public ResourceConverter()
		{
		}

		/// <summary>
		/// The offset must leave at least four bytes in the table, or BitConverter throws.
		/// </summary>
		internal static int FindConfig(int names)
		{
			return BitConverter.ToInt32(ResourceConverter.names, names);
		}

		internal static long GetInt64(int names)
		{
			return BitConverter.ToInt64(ResourceConverter.names, names);
		}

		internal static float GetSingle(int names)
		{
			return BitConverter.ToSingle(ResourceConverter.names, names);
		}

		internal static double GetDouble(int names)
		{
			return BitConverter.ToDouble(ResourceConverter.names, names);
		}

		internal static void FindConfig(Array names, int optionsCount)
		{
			int num = 0;
			// This uses the same prefix scheme as the string table: one, two or four bytes, chosen
			// by bits 7 and 6 of the first byte.
			if ((ResourceConverter.names[optionsCount] & 128) == 0)
			{
				num = (int)ResourceConverter.names[optionsCount];
				optionsCount++;
			}
			else if ((ResourceConverter.names[optionsCount] & 64) == 0)
			{
				num = ((int)ResourceConverter.names[optionsCount] & -129) << 8;
				num |= (int)ResourceConverter.names[optionsCount + 1];
				optionsCount += 2;
			}
			else
			{
				num = ((int)ResourceConverter.names[optionsCount] & -193) << 24;
				num |= (int)ResourceConverter.names[optionsCount + 1] << 16;
				num |= (int)ResourceConverter.names[optionsCount + 2] << 8;
				num |= (int)ResourceConverter.names[optionsCount + 3];
				optionsCount += 4;
			}
			if (num < 1)
			{
				return;
			}
			// Copies num bytes, not elements, to the start of the target, which must be an array
			// of primitive elements holding at least that many bytes.
			Buffer.BlockCopy(ResourceConverter.names, optionsCount, names, 0, num);
		}
	}
}
