/*
 * Wraps RSA key material and moves it between three byte layouts. The first is a blob whose header
 * is checked and whose fields are reversed out of their stored byte order. The second is a private
 * layout written by ToPrivateByteArray and read back by FromByteArray. The third is a public
 * layout holding only two fields. RandomSource is a separate holder pairing a cryptographic
 * generator with a positive size. RsaPrivateKey hands the modulus and private exponent to its SQE
 * base and keeps the other six values in its own read-only fields, so every parse path ends in the
 * same eight-argument constructor.
 */
namespace A
{
	internal class RandomSource
	{
		private System.Security.Cryptography.RNGCryptoServiceProvider _generator;

		private int _size;

		/// <summary>
		/// Both checks run before any field is set, so a rejected call never yields an instance;
		/// size must be at least 1.
		/// </summary>
		internal RandomSource(System.Security.Cryptography.RNGCryptoServiceProvider generator, int size)
		{
			if (generator == null)
			{
				throw new System.ArgumentNullException(LYE.V(17368));
			}
			if (size < 1)
			{
				throw new System.ArgumentException(LYE.V(17381), LYE.V(17448));
			}
			this._generator = generator;
			this._size = size;
		}

		internal System.Security.Cryptography.RNGCryptoServiceProvider Generator
		{
			get
			{
				return this._generator;
			}
		}

		internal int Size
		{
			get
			{
				return this._size;
			}
		}
	}
}
namespace A
{
	internal class RsaPrivateKey : SQE
	{
		private readonly ARE _publicExponent;

		private readonly ARE _prime1;

		private readonly ARE _prime2;

		private readonly ARE _exponent1;

		private readonly ARE _exponent2;

		private readonly ARE _coefficient;

		/// <summary>
		/// The base receives true with the modulus and private exponent; the remaining six values
		/// are stored exactly as given, with no check for null or for consistency between them.
		/// </summary>
		internal RsaPrivateKey(ARE modulus, ARE publicExponent, ARE privateExponent, ARE prime1, ARE prime2, ARE exponent1, ARE exponent2, ARE coefficient) : base(true, modulus, privateExponent)
		{
			this._publicExponent = publicExponent;
			this._prime1 = prime1;
			this._prime2 = prime2;
			this._exponent1 = exponent1;
			this._exponent2 = exponent2;
			this._coefficient = coefficient;
		}

		internal byte[] ToPrivateByteArray()
		{
			byte[] modulusBytes = this.im.afq();
			byte[] exponentBytes = base.O.afq();
			byte[] publicExponentBytes = this._publicExponent.afq();
			byte[] prime1Bytes = this._prime1.afq();
			byte[] prime2Bytes = this._prime2.afq();
			byte[] exponent1Bytes = this._exponent1.afq();
			byte[] exponent2Bytes = this._exponent2.afq();
			byte[] coefficientBytes = this._coefficient.afq();
			// The fixed 19 is the 3-byte header plus 16 more bytes, which works out to two for
			// each of the eight fields that SQE.V appends after it.
			byte[] array = new byte[19 + modulusBytes.Length + exponentBytes.Length + publicExponentBytes.Length + prime1Bytes.Length + prime2Bytes.Length + exponent1Bytes.Length + exponent2Bytes.Length + coefficientBytes.Length];
			// Byte 0 tells the layouts apart: 1 here, 0 in ToPublicByteArray; FromByteArray does
			// not read it.
			array[0] = 1;
			// Bytes 1-2 take the low 16 bits of _prime2.O in BitConverter's platform byte order;
			// FromByteArray skips over them.
			byte[] bytes = System.BitConverter.GetBytes((short)this._prime2.O);
			bytes.CopyTo(array, 1);
			// Each SQE.V call returns the next write offset, so the field order here is the order
			// FromByteArray must read them back in.
			int num = 3;
			num = SQE.V(modulusBytes, array, num);
			num = SQE.V(exponentBytes, array, num);
			num = SQE.V(publicExponentBytes, array, num);
			num = SQE.V(prime1Bytes, array, num);
			num = SQE.V(prime2Bytes, array, num);
			num = SQE.V(exponent1Bytes, array, num);
			num = SQE.V(exponent2Bytes, array, num);
			SQE.V(coefficientBytes, array, num);
			return array;
		}

		internal byte[] ToPublicByteArray()
		{
			byte[] modulusBytes = this.im.afq();
			byte[] exponentBytes = this._publicExponent.afq();
			// 7 is the 3-byte header plus two bytes for each of the two fields.
			byte[] array = new byte[modulusBytes.Length + exponentBytes.Length + 7];
			array[0] = 0;
			byte[] bytes = System.BitConverter.GetBytes((short)this._prime2.O);
			bytes.CopyTo(array, 1);
			int num = 3;
			num = SQE.V(modulusBytes, array, num);
			SQE.V(exponentBytes, array, num);
			return array;
		}

		internal static RsaPrivateKey FromByteArray(byte[] data)
		{
			// Reading starts past the 3-byte header; the second field read is passed on as the
			// private exponent, matching the second slot written by ToPrivateByteArray.
			int num = 3;
			byte[] modulus = SQE.V(data, ref num);
			byte[] privateExponent = SQE.V(data, ref num);
			byte[] publicExponent = SQE.V(data, ref num);
			byte[] prime1 = SQE.V(data, ref num);
			byte[] prime2 = SQE.V(data, ref num);
			byte[] exponent1 = SQE.V(data, ref num);
			byte[] exponent2 = SQE.V(data, ref num);
			byte[] coefficient = SQE.V(data, ref num);
			return new RsaPrivateKey(new ARE(1, modulus), new ARE(1, publicExponent), new ARE(1, privateExponent), new ARE(1, prime1), new ARE(1, prime2), new ARE(1, exponent1), new ARE(1, exponent2), new ARE(1, coefficient));
		}

		/// <summary>
		/// Assembles four bytes with the lowest first, e.g. 00 08 00 00 gives 2048.
		/// </summary>
		private static int ReadInt32(byte[] data, int offset)
		{
			return (int)data[offset + 3] << 24 | (int)data[offset + 2] << 16 | (int)data[offset + 1] << 8 | (int)data[offset];
		}

		private static uint ReadUInt32(byte[] data, int offset)
		{
			return (uint)data[offset + 3] << 24 | (uint)data[offset + 2] << 16 | (uint)data[offset + 1] << 8 | (uint)data[offset];
		}

		/// <summary>
		/// Returns a copy starting at the first non-zero byte, e.g. 00 00 05 01 gives 05 01; an
		/// empty or all-zero array gives null.
		/// </summary>
		private static byte[] TrimLeadingZeros(byte[] data)
		{
			for (int i = 0; i < data.Length; i++)
			{
				if (data[i] != 0)
				{
					byte[] array = new byte[data.Length - i];
					System.Buffer.BlockCopy(data, i, array, 0, array.Length);
					return array;
				}
			}
			return null;
		}

		internal static RsaPrivateKey FromPrivateKeyBlob(byte[] blob, int offset)
		{
			if (blob == null)
			{
				throw new System.ArgumentNullException(LYE.V(17465));
			}
			// Only the start offset is checked here; a blob too short for its fields fails inside
			// the try instead.
			if (offset >= blob.Length)
			{
				throw new System.ArgumentException(LYE.V(17474));
			}
			RsaPrivateKey result;
			// Any failure in this block, including an index past the end and the header mismatch
			// just below, is rethrown as a CryptographicException carrying the original as inner.
			try
			{
				// Four header bytes and a 32-bit marker at offset + 8 must all match before any
				// key data is read.
				if (blob[offset] != 7 || blob[offset + 1] != 2 || blob[offset + 2] != 0 || blob[offset + 3] != 0 || RsaPrivateKey.ReadUInt32(blob, offset + 8) != 843141970u)
				{
					throw new System.Security.Cryptography.CryptographicException(LYE.V(17511));
				}
				int bitLength = RsaPrivateKey.ReadInt32(blob, offset + 12);
				byte[] publicExponent = new byte[4];
				System.Buffer.BlockCopy(blob, offset + 16, publicExponent, 0, 4);
				// Blob fields are stored least significant byte first; each Array.Reverse turns
				// one into the most-significant-first order passed to ARE.
				System.Array.Reverse(publicExponent);
				int position = offset + 20;
				// For a 2048-bit key: modulusLength is 256, halfLength is 128, and the five
				// half-length fields end at offset + 916.
				int modulusLength = bitLength >> 3;
				byte[] modulus = new byte[modulusLength];
				System.Buffer.BlockCopy(blob, position, modulus, 0, modulusLength);
				System.Array.Reverse(modulus);
				position += modulusLength;
				int halfLength = modulusLength >> 1;
				byte[] prime1 = new byte[halfLength];
				System.Buffer.BlockCopy(blob, position, prime1, 0, halfLength);
				System.Array.Reverse(prime1);
				position += halfLength;
				byte[] prime2 = new byte[halfLength];
				System.Buffer.BlockCopy(blob, position, prime2, 0, halfLength);
				System.Array.Reverse(prime2);
				position += halfLength;
				byte[] exponent1 = new byte[halfLength];
				System.Buffer.BlockCopy(blob, position, exponent1, 0, halfLength);
				System.Array.Reverse(exponent1);
				position += halfLength;
				byte[] exponent2 = new byte[halfLength];
				System.Buffer.BlockCopy(blob, position, exponent2, 0, halfLength);
				System.Array.Reverse(exponent2);
				position += halfLength;
				byte[] coefficient = new byte[halfLength];
				System.Buffer.BlockCopy(blob, position, coefficient, 0, halfLength);
				System.Array.Reverse(coefficient);
				position += halfLength;
				// The private exponent is copied only when all modulusLength bytes remain (through
				// offset + 1172 for 2048 bits); otherwise the freshly allocated array is passed on
				// unchanged rather than failing.
				byte[] privateExponent = new byte[modulusLength];
				if (position + modulusLength <= blob.Length)
				{
					System.Buffer.BlockCopy(blob, position, privateExponent, 0, modulusLength);
					System.Array.Reverse(privateExponent);
				}
				result = new RsaPrivateKey(new ARE(1, modulus), new ARE(1, publicExponent), new ARE(1, privateExponent), new ARE(1, prime1), new ARE(1, prime2), new ARE(1, exponent1), new ARE(1, exponent2), new ARE(1, coefficient));
			}
			catch (System.Exception inner)
			{
				throw new System.Security.Cryptography.CryptographicException(LYE.V(17550), inner);
			}
			return result;
		}

		internal ARE PublicExponent
		{
			get
			{
				return this._publicExponent;
			}
		}

		internal ARE Prime1
		{
			get
			{
				return this._prime1;
			}
		}

		internal ARE Prime2
		{
			get
			{
				return this._prime2;
			}
		}

		internal ARE Exponent1
		{
			get
			{
				return this._exponent1;
			}
		}

		internal ARE Exponent2
		{
			get
			{
				return this._exponent2;
			}
		}

		internal ARE Coefficient
		{
			get
			{
				return this._coefficient;
			}
		}
	}
}
