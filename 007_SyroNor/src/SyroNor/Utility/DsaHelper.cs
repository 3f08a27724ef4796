/*
 * Verifies a DSA signature over a precomputed SHA-1 hash by handing the key and signature to the
 * native CryptoAPI DSS provider. DsaParametersFromXml turns an XML DSAKeyValue into DSAParameters.
 * GetDsaPublicKeyBlob packs those parameters into the provider's public key blob.
 * VerifyDsaSignature then imports that blob, loads the hash and checks the signature. Big-endian
 * .NET values are byte-reversed on the way in because the provider reads them little-endian.
 */
#define CODE_ANALYSIS

using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;

namespace SyroNor.Utility
{
	static class DsaHelper
	{
		internal static Boolean VerifyDsaSignature(DSAParameters dsaPublicKey, Byte[] hash, Byte[] signature)
		{
			// Stays false unless every native step succeeds; a failed key import, hash creation or
			// hash load returns false rather than throwing.
			Boolean verified = false;

			IntPtr provider = NativeDsaApi.IntPtrZero; 
			IntPtr key = NativeDsaApi.IntPtrZero; 
			IntPtr hashObject = NativeDsaApi.IntPtrZero;

			// CAPI is little-endian, .NET is big-endian, so reverse the ordering for the signature value
			signature = FlipBinaryEndianness(signature);

			// A verify-only context needs no key container. Handles are released in reverse order
			// of acquisition, each only after its own acquire succeeded.
			if(NativeDsaApi.AcquireContext(ref provider, null, NativeDsaApi.MS_DEF_DSS_PROV, NativeDsaApi.PROV_DSS, NativeDsaApi.CRYPT_VERIFYCONTEXT))
			{
				Byte[] dsaPublicKeyBlob = GetDsaPublicKeyBlob(dsaPublicKey);

				if (NativeDsaApi.ImportKey(provider, dsaPublicKeyBlob, dsaPublicKeyBlob.Length, IntPtr.Zero, 0, ref key))
				{
					if(NativeDsaApi.CreateHashObject(provider, NativeDsaApi.CALG_SHA1, IntPtr.Zero, 0, ref hashObject))
					{
						// HP_HASHVAL loads the caller's digest as it is, so hash must already be a
						// 20-byte SHA-1 value; no data is hashed here.
						if(NativeDsaApi.SetHashValue(hashObject, NativeDsaApi.HP_HASHVAL, hash, 0))
						{
							verified = NativeDsaApi.VerifySignature(hashObject, signature, signature.Length, key, null, 0);
						}

						NativeDsaApi.DestroyHash(hashObject);
					}

					NativeDsaApi.DestroyKey(key);
				}

				NativeDsaApi.ReleaseContext(provider, 0);
			}
			else
			{
				throw Fail.InvalidOperation(Resources.CouldNotImportDsaParamsFromCapi);
			}

			return verified;
		}

		internal static DSAParameters DsaParametersFromXml(String xmlEncodedParams)
		{
			DSAParameters parameters = new DSAParameters();

			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.LoadXml(xmlEncodedParams);

			XmlNode root = xmlDocument.DocumentElement;
			// A root other than DSAKeyValue yields all-default parameters, and a missing or empty
			// child element leaves its field null.
			if (root.Name.Equals(Xml.DsaKeyValue))
			{
				parameters.P = ExtractValueFromNode(root, Xml.PrimeNodeName);
				parameters.Q = ExtractValueFromNode(root, Xml.PrimeQNodeName);
				parameters.J = ExtractValueFromNode(root, Xml.PrimeJNodeName);
				parameters.G = ExtractValueFromNode(root, Xml.GenNodeName);
				parameters.X = ExtractValueFromNode(root, Xml.PrivateKeyNodeName);
				parameters.Y = ExtractValueFromNode(root, Xml.PublicKeyNodeName);
				parameters.Seed = ExtractValueFromNode(root, Xml.SeedNodeName);

				Byte[] buffer = ExtractValueFromNode(root, Xml.PgenCounterNodeName);
				if (buffer != null)
				{
					parameters.Counter = BufferToCounter(buffer);
				}
			}

			return parameters;
		}

		private static Byte[] ExtractValueFromNode(XmlNode root, String nodeName)
		{
			XmlNode node = root.SelectSingleNode(nodeName);

			if (node != null && !String.IsNullOrEmpty(node.InnerText))
			{
				String content = node.InnerText;
				return Convert.FromBase64String(content);
			}

			return null;
		}

		/// <summary>
		/// Reads the bytes from PgenCounterOffset onward as a big-endian integer: remaining bytes
		/// 0x01, 0x02 give 1 * 256 + 2 = 258.
		/// </summary>
		private static Int32 BufferToCounter(Byte[] buffer)
		{
			const Int32 divisor = 256;
			Int32 counter = NativeDsaApi.IntZero;

			for (Int32 i = NativeDsaApi.PgenCounterOffset; i < buffer.Length; ++i)
			{
				counter *= divisor;
				counter += buffer[i];
			}

			return counter;
		}

		/// <summary>
		/// Writes the header fields, then P, Q, G and Y reversed to little-endian, the counter as a
		/// little-endian Int32 and the reversed seed. The bit length field is fixed at 1024
		/// whatever the size of P.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times", Justification = "Built-in types only, safe to dispose.")]
		private static Byte[] GetDsaPublicKeyBlob(DSAParameters dsaPublicKey)
		{
			using(MemoryStream stream = new MemoryStream())
			{
				using (BinaryWriter writer = new BinaryWriter(stream))
				{
					const Int32 DssMagic = 0x31535344;
					const Int32 DssKeyBitLength = 1024;
					writer.Write((Byte)NativeDsaApi.BLOB_PUBLICKEY);
					writer.Write((Byte)NativeDsaApi.BLOB_DSS_VERSION);
					writer.Write((Int16)NativeDsaApi.BLOB_RESERVED);
					writer.Write(NativeDsaApi.BLOB_DSS_ALGORITHUM);
					writer.Write(DssMagic);
					writer.Write(DssKeyBitLength);

					writer.Write(FlipByteWiseEndianness(dsaPublicKey.P));
					writer.Write(FlipByteWiseEndianness(dsaPublicKey.Q));
					writer.Write(FlipByteWiseEndianness(dsaPublicKey.G));
					writer.Write(FlipByteWiseEndianness(dsaPublicKey.Y));
					writer.Write(dsaPublicKey.Counter);

					writer.Write(FlipByteWiseEndianness(dsaPublicKey.Seed));
					writer.Flush();

					return stream.ToArray();
				}
			}
		}

		/// <summary>
		/// Reverses each 20-byte block on its own, matching a DSA signature laid out as r followed
		/// by s: bytes 0..19 become 19..0 and bytes 20..39 become 39..20. The input length is taken
		/// to be a multiple of 20.
		/// </summary>
		private static Byte[] FlipBinaryEndianness(Byte[] bytes)
		{
			Byte[] flippedBytes = new Byte[bytes.Length];
			for (Int32 groupOffset = 0; groupOffset < bytes.Length; groupOffset += 20)
			{
				for (Int32 positionOffset = 0; positionOffset < 20; ++positionOffset)
				{
					flippedBytes[groupOffset + positionOffset] = bytes[groupOffset + 19 - positionOffset];
				}
			}

			return flippedBytes;
		}

		/// <summary>
		/// Reverses the whole array as one unit, so {1, 2, 3} becomes {3, 2, 1}, unlike the
		/// per-block reversal used for signatures.
		/// </summary>
		private static Byte[] FlipByteWiseEndianness(Byte[] bytes)
		{
			Byte[] flippedBytes = new Byte[bytes.Length];
			for (Int32 wrapPos = bytes.Length; wrapPos > 0; --wrapPos)
			{
				flippedBytes[bytes.Length - wrapPos] = bytes[wrapPos - 1];
			}

			return flippedBytes;
		}
	}
}
