/*
 * Generates RSA key pairs and moves their JTQ parts between several forms: a generated EUQ pair, a
 * 3-byte header followed by length-prefixed blocks, a little-endian private key blob, and chunked
 * encryption or decryption. RsaEngine.GenerateKeyPair passes plain KeyGenerationParameters to
 * RsaKeyPairGenerator.Init, which adds the default exponent and certainty before GenerateKeyPair
 * draws p and q. RsaPrivateCrtKeyParameters writes the header-and-blocks layout, and ReadPublicKey
 * and ReadPrivateKey read it back. RsaEngine.Encrypt and Decrypt choose the reader from the first
 * header byte and then send the data in chunks through an RsaCoreEngine. That engine keeps the
 * key, the direction and bitSize from its Init until the next Init.
 */
using System;
using System.Collections;
using System.Security.Cryptography;

namespace A
{
    /// <summary>
    /// GenerateKeyPair reads the parameters field that Init sets, so Init must run first; until
    /// then the field is null.
    /// </summary>
    class RsaKeyPairGenerator
    {
        /// <summary>
        /// Certainty that Init uses when it gets plain KeyGenerationParameters; GenerateKeyPair
        /// passes it to M for each candidate.
        /// </summary>
        private const int DefaultTests = 12;

        private RsaKeyGenerationParameters parameters;

        /// <summary>
        /// Built once from 65537 with JTQ.C and shared by every generator that Init gives no
        /// RsaKeyGenerationParameters.
        /// </summary>
        private static readonly JTQ DefaultPublicExponent = JTQ.C(65537L);

        public RsaKeyPairGenerator()
        {
        }

        /// <summary>
        /// RsaKeyGenerationParameters are stored unchanged; any other parameters keep their Random
        /// and Strength and get the default exponent and certainty. A null argument fails the type
        /// test and then throws NullReferenceException when parameters.Random is read.
        /// </summary>
        internal void Init(KeyGenerationParameters parameters)
        {
            if (parameters is RsaKeyGenerationParameters)
            {
                this.parameters = (RsaKeyGenerationParameters)parameters;
                return;
            }
            this.parameters = new RsaKeyGenerationParameters(RsaKeyPairGenerator.DefaultPublicExponent, parameters.Random, parameters.Strength, DefaultTests);
        }

        /// <summary>
        /// Builds p and q by rejection sampling, orders them, derives d, dP, dQ and qInv from them,
        /// and returns both keys wrapped in one EUQ.
        /// </summary>
        internal EUQ GenerateKeyPair()
        {
            JTQ p;

            JTQ q;

            JTQ n;

            JTQ d;

            JTQ e;

            JTQ pSub1;

            JTQ qSub1;

            JTQ phi;

            // p gets the larger half of Strength: 1024 gives 512 and 512, and 1025 gives 513 for p
            // and 512 for q.
            int pBitLength = (this.parameters.Strength + 1) / 2;

            int qBitLength = this.parameters.Strength - pBitLength;

            e = this.parameters.PublicExponent;

            // A fresh candidate is drawn on every pass, and it is kept only when all three nested
            // checks succeed; there is no limit on the number of tries.
            while (true)
            {
                p = new JTQ(pBitLength, 1, this.parameters.Random);
                if (!p.N(e).Equals(JTQ.m))
                {
                    if (p.M(this.parameters.Certainty))
                    {
                        if (e.U(p.O(JTQ.m)).Equals(JTQ.m))
                        {
                            break;
                        }
                    }
                }
            }

            // q is drawn with qBitLength and must differ from p and pass the same three checks
            // that p passed.
            while (true)
            {
                q = new JTQ(qBitLength, 1, this.parameters.Random);
                if (!q.Equals(p))
                {
                    if (!q.N(e).Equals(JTQ.m))
                    {
                        if (q.M(this.parameters.Certainty))
                        {
                            if (e.U(q.O(JTQ.m)).Equals(JTQ.m))
                            {
                                n = p.E(q);
                                // The pair is accepted only when the C of their product matches
                                // the requested Strength exactly; otherwise another q is drawn.
                                if (n.C == this.parameters.Strength)
                                {
                                    break;
                                }
                                // On a C mismatch p itself is replaced by p.V(q), so the next q is
                                // combined with this new p.
                                p = p.V(q);
                            }
                        }
                    }
                }
            }
            // When p.afm(q) is negative the two values swap, with phi briefly holding the old p,
            // so every later step and both keys use the swapped order.
            if (p.afm(q) < 0)
            {
                phi = p;
                p = q;
                q = phi;
            }
            pSub1 = p.O(JTQ.m);

            qSub1 = q.O(JTQ.m);

            // phi is overwritten here after its use as a swap temporary, and then d is derived
            // from e and phi.
            phi = pSub1.E(qSub1);
            d = e.A(phi);

            JTQ dP = d.Z(pSub1);

            JTQ dQ = d.Z(qSub1);
            // qInv is computed after the swap, so it matches the p and q that are stored in the
            // private key.
            JTQ qInv = q.A(p);
            // The public key gets e as its exponent, and the private key passes d to its base, so
            // Exponent means different values in the two keys.
            RsaKeyParameters publicKey = new RsaKeyParameters(false, n, e);
            RsaPrivateCrtKeyParameters privateKey = new RsaPrivateCrtKeyParameters(n, e, d, p, q, dP, dQ, qInv);
            EUQ keyPair = new EUQ(publicKey, privateKey);
            return keyPair;
        }
    }
    /// <summary>
    /// Carries the random source and the requested strength that RsaKeyPairGenerator reads.
    /// </summary>
    class KeyGenerationParameters
    {
        private RNGCryptoServiceProvider random;
        private int strength;

        /// <summary>
        /// A null random source or a strength below 1 throws before any field is set.
        /// </summary>
        internal KeyGenerationParameters(RNGCryptoServiceProvider random, int strength)
        {
            if (random == null)
            {
                throw new ArgumentNullException(DAQ.M(17368));
            }
            if (strength < 1)
            {
                throw new ArgumentException(DAQ.M(17381), DAQ.M(17448));
            }
            this.random = random;
            this.strength = strength;
        }

        internal RNGCryptoServiceProvider Random { get { return this.random; } }

        internal int Strength { get { return strength; } }

    }
    /// <summary>
    /// Adds a public exponent and a certainty and checks neither of them; only the base checks run.
    /// </summary>
    class RsaKeyGenerationParameters : KeyGenerationParameters
    {
        private readonly JTQ publicExponent;
        private readonly int certainty;

        internal RsaKeyGenerationParameters(JTQ publicExponent, RNGCryptoServiceProvider random, int strength, int certainty) : base(random, strength)
        {
            this.publicExponent = publicExponent;
            this.certainty = certainty;
        }

        internal JTQ PublicExponent { get { return publicExponent; } }

        internal int Certainty { get { return certainty; } }
    }
    /// <summary>
    /// Modulus and exponent pair; the subclass stores its private exponent in the exponent field.
    /// </summary>
    class RsaKeyParameters : FUQ
    {
        internal readonly JTQ modulus;

        internal readonly JTQ exponent;

        internal RsaKeyParameters(bool isPrivate, JTQ modulus, JTQ exponent) : base(isPrivate)
        {
            this.modulus = modulus;
            this.exponent = exponent;
        }

        internal JTQ Modulus { get { return this.modulus; } }

        internal JTQ Exponent { get { return this.exponent; } }

        /// <summary>
        /// Writes a 2-byte length in BitConverter's machine byte order, then the block, and returns
        /// the offset just past it. The length is cast to short, so it must stay within 32767 to
        /// read back unchanged.
        /// </summary>
        internal static int WriteBlock(byte[] block, byte[] buffer, int offset)
        {
            byte[] length = BitConverter.GetBytes((short)block.Length);
            length.CopyTo(buffer, offset);
            offset += 2;
            block.CopyTo(buffer, offset);
            offset += block.Length;
            return offset;
        }

        /// <summary>
        /// Mirror of WriteBlock: it reads the 2-byte length, copies that many bytes, and moves the
        /// ref offset past both, so consecutive calls walk through the blocks in order.
        /// </summary>
        internal static byte[] ReadBlock(byte[] buffer, ref int offset)
        {
            int length = BitConverter.ToInt16(buffer, offset);
            offset += 2;
            byte[] block = new byte[length];
            Array.Copy(buffer, offset, block, 0, length);
            offset += length;
            return block;
        }

        /// <summary>
        /// Skips the 3-byte header written by GetPublicKeyBytes and reads the modulus block
        /// followed by the exponent block.
        /// </summary>
        internal static RsaKeyParameters ReadPublicKey(byte[] data)
        {
            int offset = 3;

            byte[] modulusBytes = RsaKeyParameters.ReadBlock(data, ref offset);
            byte[] exponentBytes = RsaKeyParameters.ReadBlock(data, ref offset);
            return new RsaKeyParameters(false, new JTQ(1, modulusBytes), new JTQ(1, exponentBytes));
        }
    }
    /// <summary>
    /// Keeps the public exponent and the CRT values next to the modulus and private exponent that
    /// the base holds.
    /// </summary>
    class RsaPrivateCrtKeyParameters : RsaKeyParameters
    {
        private readonly JTQ publicExponent;

        private readonly JTQ p;

        private readonly JTQ q;

        private readonly JTQ dP;

        private readonly JTQ dQ;

        private readonly JTQ qInv;

        internal RsaPrivateCrtKeyParameters(JTQ modulus, JTQ publicExponent, JTQ privateExponent, JTQ p, JTQ q, JTQ dP, JTQ dQ, JTQ qInv)
            : base(true, modulus, privateExponent)
        {
            this.publicExponent = publicExponent;
            this.p = p;
            this.q = q;
            this.dP = dP;
            this.dQ = dQ;
            this.qInv = qInv;
        }

        /// <summary>
        /// Serializes eight blocks in a fixed order behind a header whose first byte is 1, which
        /// Encrypt and Decrypt use to choose ReadPrivateKey.
        /// </summary>
        internal byte[] GetPrivateKeyBytes()
        {
            byte[] modulusBytes = modulus.afq();
            byte[] exponentBytes = exponent.afq();
            byte[] publicExponentBytes = publicExponent.afq();
            byte[] pBytes = p.afq();
            byte[] qBytes = q.afq();
            byte[] dPBytes = dP.afq();
            byte[] dQBytes = dQ.afq();
            byte[] qInvBytes = qInv.afq();

            // 19 is the 3 header bytes plus 2 length bytes for each of the 8 blocks.
            int length = 19 + modulusBytes.Length + exponentBytes.Length + publicExponentBytes.Length + pBytes.Length + qBytes.Length + dPBytes.Length
                + dQBytes.Length + qInvBytes.Length;

            byte[] result = new byte[length];
            result[0] = 1;
            // Bytes 1 and 2 hold q.C as a short; the readers skip them.
            byte[] header = BitConverter.GetBytes((short)this.q.C);
            header.CopyTo(result, 1);
            int offset = 3;
            offset = RsaKeyParameters.WriteBlock(modulusBytes, result, offset);
            offset = RsaKeyParameters.WriteBlock(exponentBytes, result, offset);
            offset = RsaKeyParameters.WriteBlock(publicExponentBytes, result, offset);
            offset = RsaKeyParameters.WriteBlock(pBytes, result, offset);
            offset = RsaKeyParameters.WriteBlock(qBytes, result, offset);
            offset = RsaKeyParameters.WriteBlock(dPBytes, result, offset);
            offset = RsaKeyParameters.WriteBlock(dQBytes, result, offset);
            offset = RsaKeyParameters.WriteBlock(qInvBytes, result, offset);

            return result;
        }

        internal byte[] GetPublicKeyBytes()
        {
            byte[] modulusBytes = this.modulus.afq();
            byte[] exponentBytes = this.publicExponent.afq();

            // 7 is the 3 header bytes plus 2 length bytes for each of the 2 blocks; the first byte
            // stays 0 to mark a public key.
            byte[] result = new byte[modulusBytes.Length + exponentBytes.Length + 7];
            result[0] = 0;
            byte[] header = BitConverter.GetBytes((short)this.q.C);
            header.CopyTo(result, 1);
            int offset = 3;
            offset = RsaKeyParameters.WriteBlock(modulusBytes, result, offset);
            offset = RsaKeyParameters.WriteBlock(exponentBytes, result, offset);

            return result;
        }

        /// <summary>
        /// The stored order is modulus, private exponent, public exponent, so the second and third
        /// blocks swap places to match the constructor's parameter order.
        /// </summary>
        internal static RsaPrivateCrtKeyParameters ReadPrivateKey(byte[] data)
        {
            int offset = 3;
            byte[] modulusBytes = RsaKeyParameters.ReadBlock(data, ref offset);
            byte[] exponentBytes = RsaKeyParameters.ReadBlock(data, ref offset);
            byte[] publicExponentBytes = RsaKeyParameters.ReadBlock(data, ref offset);
            byte[] pBytes = RsaKeyParameters.ReadBlock(data, ref offset);
            byte[] qBytes = RsaKeyParameters.ReadBlock(data, ref offset);
            byte[] dPBytes = RsaKeyParameters.ReadBlock(data, ref offset);
            byte[] dQBytes = RsaKeyParameters.ReadBlock(data, ref offset);
            byte[] qInvBytes = RsaKeyParameters.ReadBlock(data, ref offset);
            return new RsaPrivateCrtKeyParameters(new JTQ(1, modulusBytes), new JTQ(1, publicExponentBytes), new JTQ(1, exponentBytes), new JTQ(1, pBytes), new JTQ(1, qBytes), new JTQ(1, dPBytes), new JTQ(1, dQBytes), new JTQ(1, qInvBytes));
        }

        /// <summary>
        /// Assembles a little-endian value: bytes 00 08 00 00 give 2048.
        /// </summary>
        private static int ReadInt32(byte[] buffer, int offset)
        {
            int value = buffer[offset + 3] << 24
                    | buffer[offset + 2] << 16
                    | buffer[offset + 1] << 8
                    | buffer[offset];
            return value;
        }

        private static uint ReadUInt32(byte[] buffer, int offset)
        {
            uint value = (uint)buffer[offset + 3] << 24
                    | (uint)buffer[offset + 2] << 16
                    | (uint)buffer[offset + 1] << 8
                    | buffer[offset];
            return value;
        }

        /// <summary>
        /// Copies the bytes from the first nonzero byte onward; an empty or all-zero array returns
        /// null.
        /// </summary>
        private static byte[] TrimLeadingZeros(byte[] data)
        {
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] != 0)
                {
                    byte[] trimmed = new byte[data.Length - i];
                    Buffer.BlockCopy(data, i, trimmed, 0, trimmed.Length);
                    return trimmed;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads a little-endian blob: the header, the C of the modulus in bits, a 4-byte public
        /// exponent, then modulus, p, q, dP, dQ and qInv, with the private exponent last. Each
        /// field is reversed to big-endian before it becomes a JTQ.
        /// </summary>
        internal static RsaPrivateCrtKeyParameters FromPrivateKeyBlob(byte[] blob, int offset)
        {
            if (blob == null)
            {
                throw new ArgumentNullException(DAQ.M(17465));
            }
            // Only an offset past the end is rejected here; a blob too short for its fields fails
            // inside the try block instead.
            if (offset >= blob.Length)
            {
                throw new ArgumentException(DAQ.M(17474));
            }
            try
            {
                // PRIVATEKEYBLOB header, version 2, magic "RSA2"
                if (blob[offset] != 7 || blob[offset + 1] != 2 || blob[offset + 2] != 0 || blob[offset + 3] != 0 || ReadUInt32(blob, offset + 8) != 0x32415352u)
                {
                    throw new CryptographicException(DAQ.M(17511));
                }
                // The declared bit length fixes every field size that follows; it is trusted as
                // read, with no check against the blob's length.
                int bitLength = ReadInt32(blob, offset + 12);
                byte[] publicExponentBytes = new byte[4];
                Buffer.BlockCopy(blob, offset + 16, publicExponentBytes, 0, 4);
                // The exponent is always taken as 4 bytes, so an exponent of 65537 becomes 00 01
                // 00 01 after the reversal.
                Array.Reverse(publicExponentBytes);
                int position = offset + 20;
                // With 2048 bits the modulus takes 256 bytes and each CRT field takes 128.
                int modulusLength = bitLength >> 3;
                byte[] modulusBytes = new byte[modulusLength];
                Buffer.BlockCopy(blob, position, modulusBytes, 0, modulusLength);
                Array.Reverse(modulusBytes);
                position += modulusLength;
                int halfLength = modulusLength >> 1;
                byte[] pBytes = new byte[halfLength];
                Buffer.BlockCopy(blob, position, pBytes, 0, halfLength);
                Array.Reverse(pBytes);
                position += halfLength;
                byte[] qBytes = new byte[halfLength];
                Buffer.BlockCopy(blob, position, qBytes, 0, halfLength);
                Array.Reverse(qBytes);
                position += halfLength;
                byte[] dPBytes = new byte[halfLength];
                Buffer.BlockCopy(blob, position, dPBytes, 0, halfLength);
                Array.Reverse(dPBytes);
                position += halfLength;
                byte[] dQBytes = new byte[halfLength];
                Buffer.BlockCopy(blob, position, dQBytes, 0, halfLength);
                Array.Reverse(dQBytes);
                position += halfLength;
                byte[] qInvBytes = new byte[halfLength];
                Buffer.BlockCopy(blob, position, qInvBytes, 0, halfLength);
                Array.Reverse(qInvBytes);
                position += halfLength;
                byte[] privateExponentBytes = new byte[modulusLength];
                // When the blob stops before the private exponent, the array keeps its zero bytes
                // instead of causing an error.
                if (position + modulusLength <= blob.Length)
                {
                    Buffer.BlockCopy(blob, position, privateExponentBytes, 0, modulusLength);
                    Array.Reverse(privateExponentBytes);
                }
                return new RsaPrivateCrtKeyParameters(new JTQ(1, modulusBytes), new JTQ(1, publicExponentBytes), new JTQ(1, privateExponentBytes), new JTQ(1, pBytes), new JTQ(1, qBytes), new JTQ(1, dPBytes), new JTQ(1, dQBytes), new JTQ(1, qInvBytes));
            }
            catch (Exception e)
            {
                // Every failure is rethrown as a CryptographicException with the cause kept,
                // including the header check's own exception and any out-of-range copy.
                throw new CryptographicException(DAQ.M(17550), e);
            }
        }

        internal JTQ PublicExponent
        {
            get
            {
                return this.publicExponent;
            }
        }

        internal JTQ P
        {
            get
            {
                return this.p;
            }
        }

        internal JTQ Q
        {
            get
            {
                return this.q;
            }
        }

        internal JTQ DP
        {
            get
            {
                return this.dP;
            }
        }

        internal JTQ DQ
        {
            get
            {
                return this.dQ;
            }
        }

        internal JTQ QInv
        {
            get
            {
                return this.qInv;
            }
        }
    }
    /// <summary>
    /// A wrapper that creates one RsaCoreEngine on first Init and reuses it, plus static helpers
    /// for generation and chunked encryption and decryption.
    /// </summary>
    class RsaEngine
    {
        private RsaCoreEngine core;

        public RsaEngine()
        {
        }

        internal string AlgorithmName
        {
            get
            {
                return DAQ.M(17577);
            }
        }

        /// <summary>
        /// Later calls re-initialize the same core instance, so each Init replaces the key and the
        /// direction for all following blocks.
        /// </summary>
        internal void Init(bool forEncryption, WUQ key)
        {
            if (core == null)
            {
                core = new RsaCoreEngine();
            }
            core.Init(forEncryption, key);
        }

        internal int GetInputBlockSize()
        {
            return core.GetInputBlockSize();
        }

        internal int GetOutputBlockSize()
        {
            return core.GetOutputBlockSize();
        }

        /// <summary>
        /// The block moves through ConvertInput, the core's ProcessBlock and ConvertOutput in that
        /// order, and this check makes a call before Init fail.
        /// </summary>
        internal byte[] ProcessBlock(byte[] inBuf, int inOff, int inLen)
        {
            if (core == null)
            {
                throw new InvalidOperationException(DAQ.M(17584));
            }
            byte[] output = core.ConvertOutput(core.ProcessBlock(core.ConvertInput(inBuf, inOff, inLen)));
            return output;
        }

        /// <summary>
        /// Uses a new RNGCryptoServiceProvider on each call, with the default exponent and
        /// certainty that Init adds.
        /// </summary>
        internal static EUQ GenerateKeyPair(int strength)
        {
            RsaKeyPairGenerator generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(new RNGCryptoServiceProvider(), strength));
            EUQ keyPair = generator.GenerateKeyPair();
            return keyPair;
        }

        /// <summary>
        /// A first key byte of 0 selects the public key reader and any other value selects the
        /// private reader; the engine runs in the encryption direction either way.
        /// </summary>
        internal static byte[] Encrypt(byte[] data, byte[] keyData)
        {
            RsaEngine engine = new RsaEngine();
            WUQ key;
            if (keyData[0] == 0)
            {
                key = RsaKeyParameters.ReadPublicKey(keyData);
            }
            else
            {
                key = RsaPrivateCrtKeyParameters.ReadPrivateKey(keyData);
            }
            engine.Init(true, key);
            int blockSize = engine.GetInputBlockSize();
            ArrayList output = new ArrayList();
            int position = 0;
            // Chunks are at most one input block: with a 1024-bit modulus the block is 127 bytes,
            // so 300 bytes give chunks of 127, 127 and 46. Empty data returns an empty array.
            while (position < data.Length)
            {
                int length = Math.Min(blockSize, data.Length - position);
                output.AddRange(engine.ProcessBlock(data, position, length));
                position += blockSize;
            }
            return (byte[])output.ToArray(typeof(byte));
        }

        /// <summary>
        /// Same key choice and chunking as Encrypt, but the engine runs in the decryption
        /// direction, where the input block is the full (C + 7) / 8 bytes.
        /// </summary>
        internal static byte[] Decrypt(byte[] data, byte[] keyData)
        {
            RsaEngine engine = new RsaEngine();
            WUQ key;
            if (keyData[0] == 0)
            {
                key = RsaKeyParameters.ReadPublicKey(keyData);
            }
            else
            {
                key = RsaPrivateCrtKeyParameters.ReadPrivateKey(keyData);
            }
            engine.Init(false, key);
            int blockSize = engine.GetInputBlockSize();
            ArrayList output = new ArrayList();
            int position = 0;
            while (position < data.Length)
            {
                int length = Math.Min(blockSize, data.Length - position);
                output.AddRange(engine.ProcessBlock(data, position, length));
                position += blockSize;
            }
            return (byte[])output.ToArray(typeof(byte));
        }
    }
    /// <summary>
    /// Holds the key, the direction and bitSize between Init and each later call; its block sizes
    /// and padding depend on both of the last two.
    /// </summary>
    class RsaCoreEngine
    {
        private RsaKeyParameters key;

        private bool forEncryption;

        private int bitSize;

        public RsaCoreEngine()
        {
        }

        /// <summary>
        /// The cast throws InvalidCastException when key is not an RsaKeyParameters; bitSize is
        /// read from the modulus once per Init.
        /// </summary>
        internal void Init(bool forEncryption, WUQ key)
        {
            this.key = (RsaKeyParameters)key;
            this.forEncryption = forEncryption;
            this.bitSize = this.key.Modulus.C;
        }

        /// <summary>
        /// With bitSize 1024, encryption reads 127 bytes per block and decryption reads 128.
        /// </summary>
        internal int GetInputBlockSize()
        {
            if (this.forEncryption)
            {
                return (this.bitSize - 1) / 8;
            }
            return (this.bitSize + 7) / 8;
        }

        internal int GetOutputBlockSize()
        {
            if (this.forEncryption)
            {
                return (this.bitSize + 7) / 8;
            }
            return (this.bitSize - 1) / 8;
        }

        /// <summary>
        /// The input array is used directly only when the slice covers all of it; otherwise the
        /// slice is copied into a new array first.
        /// </summary>
        internal JTQ ConvertInput(byte[] inBytes, int inOff, int inLen)
        {
            byte[] inBlock;
            if (inOff != 0 || inLen != inBytes.Length)
            {
                inBlock = new byte[inLen];
                Array.Copy(inBytes, inOff, inBlock, 0, inLen);
            }
            else
            {
                inBlock = inBytes;
            }
            JTQ input = new JTQ(1, inBlock);
            return input;
        }

        /// <summary>
        /// Only encryption output is left-padded with zeros to the output block size: with bitSize
        /// 1024, a 126-byte result becomes 128 bytes with two leading zeros. Decryption output
        /// keeps the length that afq returns.
        /// </summary>
        internal byte[] ConvertOutput(JTQ result)
        {
            byte[] output = result.afq();

            if (this.forEncryption)
            {
                int outSize = GetOutputBlockSize();
                if (output.Length < outSize)
                {
                    byte[] padded = new byte[outSize];
                    output.CopyTo(padded, padded.Length - output.Length);
                    output = padded;
                }
            }
            return output;
        }

        /// <summary>
        /// A CRT private key takes the branch built from p, q, dP, dQ and qInv and never reads
        /// Exponent; any other key uses one call to T with its exponent and modulus.
        /// </summary>
        internal JTQ ProcessBlock(JTQ input)
        {
            if (key is RsaPrivateCrtKeyParameters)
            {
                RsaPrivateCrtKeyParameters crtKey = (RsaPrivateCrtKeyParameters)key;
                JTQ p = crtKey.P;
                JTQ q = crtKey.Q;
                JTQ dP = crtKey.DP;
                JTQ dQ = crtKey.DQ;
                JTQ qInv = crtKey.QInv;
                // Each prime gets its own reduced calculation with its own exponent, and the two
                // results are joined through qInv and q below.
                JTQ mP = input.Z(p).T(dP, p);
                JTQ mQ = input.Z(q).T(dQ, q);
                JTQ h = mP.O(mQ);
                h = h.E(qInv);
                h = h.N(p);
                JTQ m = h.E(q);
                m = m.M(mQ);
                return m;
            }
            JTQ exponent = key.Exponent;
            JTQ modulus = key.Modulus;
            JTQ output = input.T(exponent, modulus);
            return output;
        }
    }
}
