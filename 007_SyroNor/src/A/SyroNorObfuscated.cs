/*
 * Generates RSA-style key pairs and runs byte arrays through a block engine one chunk at a time.
 * RsaCipher.GenerateKeyPair gives RsaKeyPairGenerator a cryptographic random source and a
 * strength, then returns the ZRD pair it builds. Encrypt and Decrypt each choose a key type from
 * the key's first byte, set up a new RsaCipher, and join the outputs of every block. Initialize
 * must run before block sizes are read or blocks are processed.
 */
namespace A {
    internal class RsaKeyPairGenerator
    {
        /// <summary>
        /// Certainty is used only when Initialize wraps parameters that are not already an ORD.
        /// </summary>
        private const int Certainty = 12;
        private ORD parameters;
        private static readonly MPD PublicExponent = MPD.W(65537L);

        public RsaKeyPairGenerator()
            : base()
        {
        }

        /// <summary>
        /// An ORD argument is stored as it is; any other MRD is wrapped with the fixed exponent
        /// 65537, Certainty and two values read through get_I().
        /// </summary>
        internal void Initialize(MRD generationParameters)
        {
            if (generationParameters is ORD)
            {
                parameters = (ORD)generationParameters;
                return;
            }
            parameters = new ORD(PublicExponent, generationParameters.get_I(), generationParameters.get_I(), Certainty);
        }

        internal ZRD GenerateKeyPair()
        {
            MPD p, q, modulus, privateExponent, exponent, pSub1, qSub1, phi;
            // The strength is split so that p takes the extra bit when it is odd: 2048 gives 1024
            // and 1024, and 1025 gives 513 and 512.
            int pLength = (((MRD)parameters).get_I() + 1) / 2;
            int qLength = ((MRD)parameters).get_I() - pLength;
            exponent = parameters.get_I();
            // A fresh candidate is drawn until one passes all three nested checks against the
            // exponent; a failed check just loops again.
            while (true)
            {
                p = new MPD(pLength, 1, ((MRD)parameters).get_I());
                if (!p.S(exponent).Equals(MPD.m))
                {
                    if (p.I(parameters.get_I()))
                    {
                        if (exponent.L(p.O(MPD.m)).Equals(MPD.m))
                        {
                            break;
                        }
                    }
                }
            }
            while (true)
            {
                q = new MPD(qLength, 1, ((MRD)parameters).get_I());
                // A q equal to p is rejected before any other check.
                if (!q.Equals(p))
                {
                    if (!q.S(exponent).Equals(MPD.m))
                    {
                        if (q.I(parameters.get_I()))
                        {
                            if (exponent.L(q.O(MPD.m)).Equals(MPD.m))
                            {
                                modulus = p.Z(q);
                                // The pair is accepted only when the modulus measures exactly the
                                // requested strength; otherwise p is replaced by p.A(q) and a new
                                // q is drawn.
                                if (modulus.get_W() == ((MRD)parameters).get_I())
                                {
                                    break;
                                }
                                p = p.A(q);
                            }
                        }
                    }
                }
            }
            // When p.afm(q) is negative, p and q are swapped, with phi as the temporary before it
            // gets its real value.
            if (p.afm(q) < 0)
            {
                phi = p;
                p = q;
                q = phi;
            }
            pSub1 = p.O(MPD.m);
            qSub1 = q.O(MPD.m);
            phi = pSub1.Z(qSub1);
            privateExponent = exponent.E(phi);
            MPD dP = privateExponent.C(pSub1);
            MPD dQ = privateExponent.C(qSub1);
            MPD qInv = q.E(p);
            // The first object holds only the modulus and exponent; the second also carries
            // privateExponent, both primes, dP, dQ and qInv.
            return new ZRD(new YRD(false, modulus, exponent), new HRD(modulus, exponent, privateExponent, p, q, dP, dQ, qInv));
        }
    }
    internal class RsaCipher
    {
        private VRD engine;

        public RsaCipher()
            : base()
        {
        }

        internal string AlgorithmName
        {
            get
            {
                return PND.I(17577);
            }
        }

        /// <summary>
        /// The engine is created on the first call and reused, so a later call reconfigures the
        /// same VRD.
        /// </summary>
        internal void Initialize(bool forEncryption, QRD key)
        {
            if (engine == null)
            {
                engine = new VRD();
            }
            engine.I(forEncryption, key);
        }

        internal int GetInputBlockSize()
        {
            return engine.I();
        }

        internal int GetOutputBlockSize()
        {
            return engine.W();
        }

        /// <summary>
        /// Throws when Initialize has not run; otherwise the block passes through three engine
        /// steps, innermost first.
        /// </summary>
        internal byte[] ProcessBlock(byte[] input, int offset, int length)
        {
            if (engine == null)
            {
                throw new System.InvalidOperationException(PND.I(17584));
            }
            return engine.W(engine.I(engine.I(input, offset, length)));
        }

        internal static ZRD GenerateKeyPair(int strength)
        {
            RsaKeyPairGenerator generator = new RsaKeyPairGenerator();
            generator.Initialize(new MRD(new System.Security.Cryptography.RNGCryptoServiceProvider(), strength));
            ZRD keyPair = generator.GenerateKeyPair();
            return keyPair;
        }

        internal static byte[] Encrypt(byte[] data, byte[] key)
        {
            RsaCipher cipher = new RsaCipher();
            QRD keyParameter;
            // A leading zero byte selects YRD parsing; any other first byte is parsed as an HRD.
            if (key[0] == 0)
            {
                keyParameter = YRD.I(key);
            }
            else
            {
                keyParameter = HRD.I(key);
            }
            cipher.Initialize(true, keyParameter);
            int blockSize = cipher.GetInputBlockSize();
            System.Collections.ArrayList result = new System.Collections.ArrayList();
            int offset = 0;
            // Input is cut into blockSize chunks, the last one shorter: 250 bytes with a block
            // size of 100 give 100, 100 and 50.
            while (offset < data.Length)
            {
                int length = System.Math.Min(blockSize, data.Length - offset);
                result.AddRange(cipher.ProcessBlock(data, offset, length));
                offset += blockSize;
            }
            return (byte[])result.ToArray(typeof(byte));
        }

        internal static byte[] Decrypt(byte[] data, byte[] key)
        {
            RsaCipher cipher = new RsaCipher();
            QRD keyParameter;
            if (key[0] == 0)
            {
                keyParameter = YRD.I(key);
            }
            else
            {
                keyParameter = HRD.I(key);
            }
            cipher.Initialize(false, keyParameter);
            // The chunk size again comes from GetInputBlockSize, now read from the engine set up
            // for decryption.
            int blockSize = cipher.GetInputBlockSize();
            System.Collections.ArrayList result = new System.Collections.ArrayList();
            int offset = 0;
            while (offset < data.Length)
            {
                int length = System.Math.Min(blockSize, data.Length - offset);
                result.AddRange(cipher.ProcessBlock(data, offset, length));
                offset += blockSize;
            }
            return (byte[])result.ToArray(typeof(byte));
        }
    }
}
