/*
 * Builds digests over byte blocks, and checks or produces values from a digest and a key.
 * Verification decodes options.ag and splits it into a data part and a trailing signature part,
 * whose size comes from the key's bit count. It then compares a digest of the data with bytes
 * recovered from the signature using the key; on success the data goes to options.FindSolution.
 * The key's bit count also picks the digest: at or below a threshold the reduced private digest is
 * used, and above it the mode-selected digest. Other helpers fill random buffers and join two byte
 * arrays into a string.
 */
using System;
using System.Security.Cryptography;
using SyroNor.Core.Logging;
namespace SyroNor.Utility
{
	internal class ProcessSite
	{
		public ProcessSite()
		{
		}

		/// <summary>
		/// Returns null when ContextEditor.lh(text) is true. Otherwise the text is turned into
		/// bytes by DatabaseService, using the value from ConfigSettings, and those bytes are
		/// digested under mode.
		/// </summary>
		internal static byte[] GenerateCondition(string text, uint mode)
		{
			if (ContextEditor.lh(text))
			{
				return null;
			}
			byte[] data = DatabaseService.GenerateCondition(ConfigSettings.GenerateCondition(), text);
			return ProcessSite.GenerateCondition(data, mode);
		}

		/// <summary>
		/// Wraps one array into a block array made by IconAttribute, placing data at a configured
		/// slot, so that all hashing runs through the block overload.
		/// </summary>
		internal static byte[] GenerateCondition(byte[] data, uint mode)
		{
			byte[][] blocks;
			blocks = IconAttribute.GenerateCondition(WindowSettings.GenerateCondition(10832));
			blocks[WindowSettings.GenerateCondition(10836)] = data;
			return ProcessSite.GenerateCondition(blocks, mode);
		}

		/// <summary>
		/// Two paths share the output variable. The matching mode feeds the blocks into a
		/// HashAlgorithm from ActivatorSite and finishes with the block at a configured index. Any
		/// other mode feeds them into a PluginDesigner and passes a freshly sized buffer to its lt
		/// call.
		/// </summary>
		internal static byte[] GenerateCondition(byte[][] blocks, uint mode)
		{
			byte[] digest = FileResolver.timerInitialized;
			if (mode == WindowSettings.GenerateCondition(10840))
			{
				HashAlgorithm hashAlgorithm = ActivatorSite.GenerateCondition();
				for (int i = WindowSettings.GenerateCondition(10844); i < (int)DomainProvider.GenerateCondition(blocks); i += WindowSettings.GenerateCondition(10856))
				{
					byte[] block = blocks[i];
					int transformed = ConnectionQueue.GenerateCondition(hashAlgorithm, block, WindowSettings.GenerateCondition(10848), (int)BuilderSerializer.GenerateCondition(block), block, WindowSettings.GenerateCondition(10852));
				}
				byte[] finalBlock = AssemblyManager.GenerateCondition(hashAlgorithm, blocks[WindowSettings.GenerateCondition(10860)], WindowSettings.GenerateCondition(10864), WindowSettings.GenerateCondition(10868));
				// The hash is read only after the final transform has completed the algorithm's
				// state.
				digest = PcitureEditor.GenerateCondition(hashAlgorithm);
			}
			else
			{
				// The loop's start and step come from settings, so which blocks are visited
				// depends on those values.
				PluginDesigner pluginDesigner = new PluginDesigner();
				digest = TemplateDesigner.GenerateCondition(WindowSettings.GenerateCondition(10872));
				for (int i = WindowSettings.GenerateCondition(10876); i < (int)DomainProvider.GenerateCondition(blocks); i += WindowSettings.GenerateCondition(10884))
				{
					byte[] block = blocks[i];
					pluginDesigner.GenerateCondition(block, WindowSettings.GenerateCondition(10880), (int)BuilderSerializer.GenerateCondition(block));
				}
				int written = pluginDesigner.lt(digest, WindowSettings.GenerateCondition(10888));
			}
			return digest;
		}

		/// <summary>
		/// Decodes options.ag, splits it into data and signature, and checks both against key. The
		/// method returns true and passes data to options.FindSolution on success; otherwise it
		/// throws, so it never returns false.
		/// </summary>
		internal static bool GenerateCondition(ResourceOptions options, byte[] key)
		{
			// The key's bit count decides both which decoder is used and how many trailing bytes
			// form the signature.
			int keyBits = ProcessSite.DetachAddin(key);
			byte[] decoded = FileResolver.timerInitialized;
			char lastChar;
			int charIndex;
			try
			{
				// One configured bit count decodes with ContextEditor.lj; every other size goes
				// through EditorSite after the trailing-character check.
				if (keyBits == WindowSettings.GenerateCondition(10892))
				{
					decoded = ContextEditor.lj(options.ag);
				}
				else
				{
					// If TemplateService accepts options.ag against either configured string, the
					// character a fixed distance from the end is looked up in
					// ContextEditor.childManager. Its position must be a multiple of a configured
					// value, or AddinEventArgs supplies the exception that is thrown.
					if (TemplateService.GenerateCondition(options.ag, TextFileDictionary.GenerateCondition(12747)))
					{
						lastChar = ConditionAttribute.GenerateCondition(options.ag, BitmapDesigner.GenerateCondition(options.ag) - WindowSettings.GenerateCondition(10896));
						charIndex = GroupInfo.GenerateCondition(ContextEditor.childManager, lastChar);
						if (charIndex % WindowSettings.GenerateCondition(10900) != 0)
						{
							throw AddinEventArgs.GenerateCondition();
						}
					}
					else if (TemplateService.GenerateCondition(options.ag, TextFileDictionary.GenerateCondition(12462)))
					{
						lastChar = ConditionAttribute.GenerateCondition(options.ag, BitmapDesigner.GenerateCondition(options.ag) - WindowSettings.GenerateCondition(10904));
						charIndex = GroupInfo.GenerateCondition(ContextEditor.childManager, lastChar);
						if (charIndex % WindowSettings.GenerateCondition(10908) != 0)
						{
							throw AddinEventArgs.GenerateCondition();
						}
					}
					decoded = EditorSite.GenerateCondition(options.ag);
				}
			}
			catch (FormatException ex)
			{
				// A FormatException from decoding is wrapped by ImageSet with a configured
				// message, and the original exception is kept as its cause.
				throw ImageSet.GenerateCondition(TextFileDictionary.GenerateCondition(12752), ex);
			}
			// The signature takes the last keyBits / divisor bytes. For example, if that quotient
			// is 128 and decoded holds 160 bytes, data gets the first 32 bytes and signature the
			// remaining 128.
			int dataLength = (int)BuilderSerializer.GenerateCondition(decoded) - keyBits / WindowSettings.GenerateCondition(10912);
			byte[] data = TemplateDesigner.GenerateCondition(dataLength);
			ViewProvider.GenerateCondition(decoded, WindowSettings.GenerateCondition(10916), data, WindowSettings.GenerateCondition(10920), dataLength);
			byte[] signature = TemplateDesigner.GenerateCondition((int)BuilderSerializer.GenerateCondition(decoded) - dataLength);
			ViewProvider.GenerateCondition(decoded, dataLength, signature, WindowSettings.GenerateCondition(10924), (int)BuilderSerializer.GenerateCondition(signature));
			bool result = ProcessSite.GenerateCondition(data, signature, key);
			if (result)
			{
				options.FindSolution(data);
				return result;
			}
			throw ReferenceToken.GenerateCondition(TextFileDictionary.GenerateCondition(12966));
		}

		/// <summary>
		/// Recovers bytes from signature with the key through RegistryEventArgs.DetachAddin.
		/// ContextEditor then judges them against a fresh digest of data, at configured offsets,
		/// over the full length of the digest.
		/// </summary>
		internal static bool GenerateCondition(byte[] data, byte[] signature, byte[] key)
		{
			byte[] recovered = RegistryEventArgs.DetachAddin(signature, key);
			byte[] digest = FileResolver.timerInitialized;
			// Smaller keys use the reduced private digest; larger keys use the mode-selected one.
			if (ProcessSite.DetachAddin(key) <= WindowSettings.GenerateCondition(10928))
			{
				digest = ProcessSite.GenerateCondition(data);
			}
			else
			{
				digest = ProcessSite.GenerateCondition(data, (uint)WindowSettings.GenerateCondition(10932));
			}
			// Leading zero bytes of the digest are overwritten with their index plus a configured
			// offset, stopping at the first nonzero byte. For example, with a step of one, a
			// digest starting 00 00 7F has its first two bytes replaced and the loop stops at 7F.
			// ls applies the same rewrite, so the two must stay identical for checks to match.
			for (int i = WindowSettings.GenerateCondition(10936); i < (int)BuilderSerializer.GenerateCondition(digest); i += WindowSettings.GenerateCondition(10944))
			{
				if (digest[i] != 0)
				{
					break;
				}
				digest[i] = (byte)(i + WindowSettings.GenerateCondition(10940));
			}
			bool result = ContextEditor.GenerateCondition(recovered, WindowSettings.GenerateCondition(10948), digest, WindowSettings.GenerateCondition(10952), (int)BuilderSerializer.GenerateCondition(digest));
			return result;
		}

		/// <summary>
		/// Returns a new buffer of length bytes, filled from an RNGCryptoServiceProvider obtained
		/// through DriveQueue.
		/// </summary>
		internal static byte[] GenerateCondition(int length)
		{
			byte[] buffer = TemplateDesigner.GenerateCondition(length);
			RNGCryptoServiceProvider rngcryptoServiceProvider = DriveQueue.GenerateCondition();
			ContextConverter.GenerateCondition(rngcryptoServiceProvider, buffer);
			return buffer;
		}

		/// <summary>
		/// Scales a value read from key by a configured factor to get the key's bit count, which
		/// verification, ls and the decode split all rely on.
		/// </summary>
		internal static int DetachAddin(byte[] key)
		{
			return DatabaseCollection.GenerateCondition(key, WindowSettings.GenerateCondition(10956)) * WindowSettings.GenerateCondition(10960);
		}

		/// <summary>
		/// Places first at a configured offset and second starting at first's length in one
		/// combined array, then turns the result into a string with CommandLoader.
		/// </summary>
		internal static string GenerateCondition(byte[] first, byte[] second)
		{
			byte[] combined = TemplateDesigner.GenerateCondition((int)BuilderSerializer.GenerateCondition(first) + (int)BuilderSerializer.GenerateCondition(second));
			BuilderOptions.GenerateCondition(first, combined, WindowSettings.GenerateCondition(10964));
			BuilderOptions.GenerateCondition(second, combined, (int)BuilderSerializer.GenerateCondition(first));
			return CommandLoader.GenerateCondition(combined);
		}

		/// <summary>
		/// Builds the same combined array, then passes the ContextEditor.lk text on with width,
		/// flag and a configured string.
		/// </summary>
		internal static string GenerateCondition(byte[] first, byte[] second, int width, bool flag)
		{
			byte[] combined = TemplateDesigner.GenerateCondition((int)BuilderSerializer.GenerateCondition(first) + (int)BuilderSerializer.GenerateCondition(second));
			BuilderOptions.GenerateCondition(first, combined, WindowSettings.GenerateCondition(10968));
			BuilderOptions.GenerateCondition(second, combined, (int)BuilderSerializer.GenerateCondition(first));
			string text = ContextEditor.lk(combined);
			text = ContextEditor.GenerateCondition(text, TextFileDictionary.GenerateCondition(6720), width, flag);
			return text;
		}

		/// <summary>
		/// Digests under a configured mode, then copies bytes into a fixed-size result. Reading
		/// starts at a configured index and stops a configured count before the digest's end, with
		/// separate strides for source and target.
		/// </summary>
		private static byte[] GenerateCondition(byte[] data)
		{
			int mode = WindowSettings.GenerateCondition(10972);
			byte[] digest = ProcessSite.GenerateCondition(data, (uint)mode);
			byte[] result = TemplateDesigner.GenerateCondition(WindowSettings.GenerateCondition(10976));
			int target = WindowSettings.GenerateCondition(10980);
			for (int i = WindowSettings.GenerateCondition(10984); i < (int)BuilderSerializer.GenerateCondition(digest) - WindowSettings.GenerateCondition(10996); i += WindowSettings.GenerateCondition(10992))
			{
				result[target] = digest[i];
				target += WindowSettings.GenerateCondition(10988);
			}
			return result;
		}

		/// <summary>
		/// Mirrors the three-argument check: it picks the digest by key size and applies the same
		/// leading-zero rewrite, then hands digest and key to RegistryEventArgs for the output.
		/// </summary>
		internal static byte[] ls(byte[] key, byte[] data)
		{
			byte[] digest = FileResolver.timerInitialized;
			if (ProcessSite.DetachAddin(key) <= WindowSettings.GenerateCondition(11000))
			{
				digest = ProcessSite.GenerateCondition(data);
			}
			else
			{
				digest = ProcessSite.GenerateCondition(data, (uint)WindowSettings.GenerateCondition(11004));
			}
			for (int i = WindowSettings.GenerateCondition(11008); i < (int)BuilderSerializer.GenerateCondition(digest); i += WindowSettings.GenerateCondition(11016))
			{
				if (digest[i] != 0)
				{
					break;
				}
				digest[i] = (byte)(i + WindowSettings.GenerateCondition(11012));
			}
			byte[] result = RegistryEventArgs.GenerateCondition(digest, key);
			return result;
		}

		/// <summary>
		/// Builds a PackageTree from keyData and returns its DetachAddin result.
		/// </summary>
		internal static byte[] lr(byte[] keyData)
		{
			PackageTree packageTree = PackageTree.GenerateCondition(keyData);
			return packageTree.DetachAddin();
		}
	}
}
