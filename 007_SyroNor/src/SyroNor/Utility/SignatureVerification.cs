using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml;

#if !PocketPC
using System.Diagnostics.CodeAnalysis;
#endif

using Debug=System.Diagnostics.Debug;

namespace SyroNor.Utility
{
	static class SignatureVerification
	{
		#region Verify

		internal static bool Verify(DSAParameters key, byte[] toVerify, byte[] signature)
		{
			bool ret = false;
			IntPtr hProv = IntPtr.Zero;
			IntPtr hHash = IntPtr.Zero;
			IntPtr hKey = IntPtr.Zero;
			
			// Reverse signature since we got it w/ little endian encoding
			signature = reverseSig(signature);

			// Obtain the right provider context handle
			if (!NativeEncryption.CryptAcquireContext(ref hProv, null, "Microsoft Enhanced DSS and Diffie-Hellman Cryptographic Provider", 
													  NativeEncryption.PROV_DSS_DH, NativeEncryption.CRYPT_VERIFYCONTEXT))
			{
				throw new LicenseException("Failed acquire cryptographic context for crypto verification.");
			}
			
			// We need a CALG_DSS_SIGN blob
			byte[] dssBlob = ExportBlob(key);

			// Import the public key
			if (NativeEncryption.CryptImportKey(hProv, dssBlob, dssBlob.Length, IntPtr.Zero, 0, out hKey))
			{
				// Create hash object, default is SHA-1
				if (NativeEncryption.CryptCreateHash(hProv, NativeEncryption.CALG_SHA1, IntPtr.Zero, 0, out hHash))
				{
					// Hash the data
					if (NativeEncryption.CryptHashData(hHash, toVerify, toVerify.Length, 0))
					{
						// Verify the hashed data with the public key
						ret = NativeEncryption.CryptVerifySignature(hHash, signature, signature.Length, hKey, null, 0);
					}

					NativeEncryption.CryptDestroyHash(hHash);
				}

				NativeEncryption.CryptDestroyKey(hKey);
			}

			NativeEncryption.CryptReleaseContext(hProv, 0);

			return ret;
		}

		#endregion
		
		internal static DSAParameters ParseKeyValue(string str)
		{
			DSAParameters dp = new DSAParameters();
			DSAKey.Initialize(ref dp);
			
			XmlDocument doc = Factory.XmlDocument();
			Codecs.FromString(doc, str);
			XmlNode keyNode = doc.FirstChild;

			// It must be a DSAKeyValue node
			if (Strings.Equals(keyNode.Name, "DSAKeyValue"))
			{
				dp.P = base64NodeContent(keyNode, "P");  // p
				dp.Q = base64NodeContent(keyNode, "Q");  // q
				dp.J = base64NodeContent(keyNode, "J");  // j
				dp.G = base64NodeContent(keyNode, "G");  // g
				dp.X = base64NodeContent(keyNode, "X");  // x
				dp.Y = base64NodeContent(keyNode, "Y");  // y
				dp.Seed = base64NodeContent(keyNode, "Seed");
				byte[] value = base64NodeContent(keyNode, "PgenCounter");
				if (value != null)
				{
					dp.Counter = bigEndianOffset(value);
				}
			}

			return dp;
		}
		
		static byte[] base64NodeContent(XmlNode parent, string name)
		{
			XmlNode node = XmlUtility.Node(parent, name);
			if (node != null)
			{
				if (!String.IsNullOrEmpty(node.InnerText))
				{
					string base64 = node.InnerText;
					return Codecs.FromBase64String(base64);
				}
			}
			return null;
		}
		
		// Endianness
		
		static int bigEndianOffset(byte[] arr)
		{
			int offset = 0;
			for (int i = 0; i < arr.Length; ++i)
			{
				offset *= 256;
				offset += arr[i];
			}
			return offset;
		}

		static byte[] reverseSig(byte[] arr)
		{
			byte[] ret = new byte[arr.Length];
			for (int i = 0; i < arr.Length; i += 20)
			{
				for (int j = 0; j < 20; ++j)
				{
					ret[i + j] = arr[i + 19 - j];
				}
			}
			return ret;
		}
		
		static byte[] reverseKey(byte[] arr)
		{
			byte[] ret = new byte[arr.Length];
			for (int i = arr.Length; i > 0; i -= 1)
			{
				ret[arr.Length - i] = arr[i - 1];
			}
			return ret;
		}

		// From Microsoft: http://msdn.microsoft.com/msdnmag/issues/02/05/CryptoFAQ/
		/* Import using CryptImportKey
		   To export a key all you have to do is replace CryptImportKey with CryptExportKey */

		#if !PocketPC
		[SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times", Justification = "Built-in types only, safe to dispose.")]
		#endif
		static byte[] ExportBlob(DSAParameters dp)  // CAPI public key blob
		{
			MemoryStream ms = new MemoryStream();
			try
			{
				using (BinaryWriter bw = new BinaryWriter(ms))
				{

					// blob header
					bw.Write((byte)6); // bType
					bw.Write((byte)2); // bVersion
					bw.Write((short)0); // reserved
					bw.Write((int)NativeEncryption.CALG_DSS_SIGN); // aiKeyAlg
					
					// DSS pubkey blob
					bw.Write((int)NativeEncryption.DSS_MAGIC);  // magic
					bw.Write(dp.P.Length * 8);  // bitlen
			
					// DSS public key (PUBLICKEYSTRUC publickeystruc; BYTE rgbP[cbKey]; BYTE rgbQ[20]; BYTE rgbG[cbKey]; BYTE rgbY[cbKey]
					bw.Write(reverseKey(dp.P));
					bw.Write(reverseKey(dp.Q));
					bw.Write(reverseKey(dp.G));
					bw.Write(reverseKey(dp.Y));

					// Counter (DSSSEED)
					bw.Write(dp.Counter);

					// DSS seed
					bw.Write(reverseKey(dp.Seed));

					bw.Close();
					return ms.ToArray();
				}
			}
			finally
			{
				if (ms != null)
				{
					ms.Dispose();
				}
			}
		}
	}
}
