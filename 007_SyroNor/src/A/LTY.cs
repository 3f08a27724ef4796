/*
 * Checks a DSA signature over a precomputed hash through native handle calls wrapped by STY, and
 * reads DSA parameters from an XML key. The verifier turns the parameters into a binary key blob,
 * imports it, attaches the hash and checks the signature. The parser fills a DSAParameters struct
 * from named child elements, taking the counter as an integer built from its bytes. Byte orders
 * are rewritten before the native calls: parameters are fully reversed and the signature is
 * reversed block by block.
 */
namespace A
{
	using System;
	using System.IO;
	using System.Security.Cryptography;
	using System.Xml;
	using System.Diagnostics.CodeAnalysis;
	internal static class LTY
	{
        internal static bool Y(DSAParameters parameters, byte[] hashValue, byte[] signature)
        {
            // Starts from a value in the table; it stays the result unless every native step
            // before the final check succeeds.
            bool verified = JZY.Y(584) != 0;
            IntPtr provider = IntPtr.Zero;
            IntPtr key = IntPtr.Zero;
            IntPtr hashHandle = IntPtr.Zero;
            signature = LTY.ReverseBlocks(signature);
            // Each handle is released only if it was obtained, and in reverse order: hash, then
            // key, then provider.
            if (STY.Y(ref provider, null, NZY.Y(2398), JZY.Y(588), JZY.Y(592)))
            {
                byte[] keyBlob = LTY.ToKeyBlob(parameters);
                if (STY.Y(provider, keyBlob, IYT.Y(keyBlob), IntPtr.Zero, JZY.Y(596), ref key))
                {
                    if (STY.T(provider, JZY.Y(600), IntPtr.Zero, JZY.Y(604), ref hashHandle))
                    {
                        if (STY.Y(hashHandle, JZY.Y(608), hashValue, JZY.Y(612)))
                        {
                            verified = STY.Y(hashHandle, signature, IYT.Y(signature), key, null, JZY.Y(616));
                        }
                        STY.T(hashHandle);
                    }
                    STY.I(key);
                }
                STY.Y(provider, JZY.Y(620));
            }
            else
            {
                // Failing to get a provider throws; every later failure just returns the starting
                // value.
                throw WOY.Y(NZY.Y(2528));
            }
            return verified;
        }
        /// <summary>
        /// A root element whose name does not match leaves every field at the value MYT.Y sets. A
        /// missing child leaves its field null, and a missing counter element leaves Counter
        /// unchanged.
        /// </summary>
        internal static DSAParameters Y(string e)
        {
            DSAParameters result = default;
            MYT.Y(ref result);
            XmlDocument xmlDocument = JOY.Y();
            NOY.Y(xmlDocument, e);
            XmlNode xmlNode = EOY.Y(xmlDocument);
            if (JAY.Y(OOY.Y(xmlNode), NZY.Y(2581)))
            {
                result.P = LTY.ReadBytes(xmlNode, NZY.Y(2219));
                result.Q = LTY.ReadBytes(xmlNode, NZY.Y(2604));
                result.J = LTY.ReadBytes(xmlNode, NZY.Y(2607));
                result.G = LTY.ReadBytes(xmlNode, NZY.Y(2610));
                result.X = LTY.ReadBytes(xmlNode, NZY.Y(2613));
                result.Y = LTY.ReadBytes(xmlNode, NZY.Y(2616));
                result.Seed = LTY.ReadBytes(xmlNode, NZY.Y(2619));
                byte[] counterBytes = LTY.ReadBytes(xmlNode, NZY.Y(2628));
                if (counterBytes != null)
                {
                    result.Counter = LTY.ToInt32(counterBytes);
                }
            }
            return result;
        }
        /// <summary>
        /// Returns null when the child is missing or when ECY.Y rejects its text; otherwise the
        /// text is converted with XOY.Y.
        /// </summary>
        private static byte[] ReadBytes(XmlNode parent, string name)
        {
            XmlNode xmlNode = KOY.Y(parent, name);
            if (xmlNode != null)
            {
                if (!ECY.Y(DOY.Y(xmlNode)))
                {
                    return XOY.Y(DOY.Y(xmlNode));
                }
            }
            return null;
        }
        /// <summary>
        /// Each step multiplies the running total by a table value and adds the next byte, so
        /// earlier bytes carry more weight. Results too big for an int wrap around in the default
        /// unchecked context.
        /// </summary>
        private static int ToInt32(byte[] bytes)
        {
            int num = JZY.Y(624);
            for (int i = JZY.Y(628); i < IYT.Y(bytes); i += JZY.Y(636))
            {
                num *= JZY.Y(632);
                num += (int)bytes[i];
            }
            return num;
        }
        /// <summary>
        /// The blob layout is fixed: two header bytes, a short and three ints from the table, then
        /// P, Q, G and Y reversed, the counter, and the reversed seed. Changing that order breaks
        /// the key import.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times", Justification = "Built-in types only, safe to dispose.")]
        private static byte[] ToKeyBlob(DSAParameters parameters)
        {
            MemoryStream memoryStream = JWY.Y();
            byte[] result;
            try
            {
                BinaryWriter binaryWriter = VOY.Y(memoryStream);
                try
                {
                    ROY.Y(binaryWriter, (byte)JZY.Y(640));
                    ROY.Y(binaryWriter, (byte)JZY.Y(644));
                    BOY.Y(binaryWriter, (short)JZY.Y(648));
                    LOY.Y(binaryWriter, JZY.Y(652));
                    LOY.Y(binaryWriter, JZY.Y(656));
                    LOY.Y(binaryWriter, JZY.Y(660));
                    SOY.Y(binaryWriter, LTY.Reverse(parameters.P));
                    SOY.Y(binaryWriter, LTY.Reverse(parameters.Q));
                    SOY.Y(binaryWriter, LTY.Reverse(parameters.G));
                    SOY.Y(binaryWriter, LTY.Reverse(parameters.Y));
                    LOY.Y(binaryWriter, parameters.Counter);
                    SOY.Y(binaryWriter, LTY.Reverse(parameters.Seed));
                    FOY.Y(binaryWriter);

                    // The bytes are taken before the finally blocks dispose the writer and then
                    // the stream.
                    result = WWY.Y(memoryStream);
                }
                finally
                {
                    if (binaryWriter != null)
                    {
                        ((IDisposable)binaryWriter).Dispose();
                    }
                }
            }
            finally
            {
                if (memoryStream != null)
                {
                    ((IDisposable)memoryStream).Dispose();
                }
            }
            return result;
        }
        /// <summary>
        /// For each block start i, stepping by a table value, byte j of the block is taken from
        /// position i + c - j, which mirrors the bytes inside each block. The loop reads past the
        /// end if the data length is not a whole number of blocks.
        /// </summary>
        private static byte[] ReverseBlocks(byte[] data)
        {
            byte[] array = HYT.Y(IYT.Y(data));
            for (int i = JZY.Y(664); i < IYT.Y(data); i += JZY.Y(684))
            {
                for (int j = JZY.Y(668); j < JZY.Y(680); j += JZY.Y(676))
                {
                    array[i + j] = data[i + JZY.Y(672) - j];
                }
            }
            return array;
        }
        /// <summary>
        /// Writes data into the new array with indexes counted from the opposite end: position
        /// length - i is filled from i minus a table value as i counts down.
        /// </summary>
        private static byte[] Reverse(byte[] data)
        {
            byte[] array = HYT.Y(IYT.Y(data));
            for (int i = IYT.Y(data); i > JZY.Y(696); i -= JZY.Y(692))
            {
                array[IYT.Y(data) - i] = data[i - JZY.Y(688)];
            }
            return array;
        }
    }
}
