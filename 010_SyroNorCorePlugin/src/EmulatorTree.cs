using System;
using System.Text;
using System.Reflection;
using System.IO;
using System.IO.Compression;
using System.Security;
using System.Security.Cryptography;
using System.Security.Permissions;

namespace SyroNor.Core.Plugin
{
    //----------------------------------------
    // Decrypts and decompresses embedded resource data.
    //----------------------------------------
    class EmulatorTree
    {
        #region "Construction"
        // Private members
        static readonly object syncRoot;
        static readonly int decryptCapacity;
        static readonly int inflateCapacity;
        static readonly MemoryStream decryptBuffer;
        static readonly MemoryStream inflateBuffer;
        static readonly byte reserved;


        /// Initializes the shared buffers.
        static EmulatorTree()
        {
            // The assignments to the buffers and capacities are overwritten a few lines later.
            // After this constructor the buffers are never null, so the capacity branches in
            // ReduceOutline do not run.
            decryptBuffer = SelectionList.fontList;
            inflateBuffer = SelectionList.fontList;
            decryptCapacity = Int32.MaxValue;
            inflateCapacity = Int32.MinValue;
            decryptBuffer = new MemoryStream(0);
            inflateBuffer = new MemoryStream(0);
            syncRoot = new object();
        }
        #endregion

        #region "Stream related methods"
        private static string GetSimpleName(Assembly fontList)
        {
            string fileName = fontList.FullName;

            // Split the assembly name from the rest of the string:
            int index = fileName.IndexOf(',');
            if (index >= 0)
                fileName = fileName.Substring(0, index);
            return fileName;
        }
        private static byte[] GetPublicKeyToken(Assembly fontList)
        {
            try
            {
                string fileName = fontList.FullName;

                // Get the start of the assembly's public key string:
                int index = fileName.IndexOf("PublicKeyToken=");
                if (index < 0)
                    index = fileName.IndexOf("publickeytoken=");
                if (index < 0)
                    return null;
                // No strong name, no public key.
                index += 15;
                if (('n' == fileName[index]) || ('N' == fileName[index]))
                    return null;
                // The assembly is not strongnamed.
                // Each character pair corresponds to one byte of the key token, so
                // read each character pair and convert them numbers to a byte array,
                // which we return.
                string token = fileName.Substring(index, 16);
                // The 16 hex characters parse into one Int64. The bytes are reversed after
                // GetBytes, so the array keeps the token's textual order on a little-endian
                // machine. For example, "0011223344556677" gives 00 11 … 77.
                long numToken = Int64.Parse(token,
                    System.Globalization.NumberStyles.HexNumber);
                byte[] result = BitConverter.GetBytes(numToken);

                Array.Reverse(result);
                return result;
            }
            catch
            {
            }
            return null;
        }
        #endregion

        #region "DeFlate/Decompress related methods"
        internal static byte[] DeployForm(Stream fontList)
        {
            byte[] result;
            // The decrypt and inflate buffers are static and shared, so every decode must hold
            // this lock.
            lock (EmulatorTree.syncRoot)
            {
                result = ReduceOutline(97, fontList);
            }
            return result;
        }


        // Select the appropriate decryption scheme to use dependent on the
        // suplied arguments.
        internal static byte[] DeployForm(long fontList, Stream windowSet)
        {
            try
            {
                // The lock is skipped only when the host forbids it and raises
                // HostProtectionException. In that case decoding runs unsynchronized on the shared
                // buffers.
                return DeployForm(windowSet);
            }
            catch (HostProtectionException)
            {
                return ReduceOutline(97, windowSet);
            }
        }


        internal static byte[] ReduceOutline(long fontList, Stream windowSet)
        {
            Stream source = windowSet;
            MemoryStream output = SelectionList.fontList;

            // Read the flags that tell us how the data is been saved...
            ushort transMethod = (ushort)windowSet.ReadByte();
            // The first byte is stored inverted. After inversion, bit 2 means DES encryption and
            // bit 8 means Deflate compression. The next three header bytes are read and ignored.
            transMethod = (ushort)~transMethod;
            for (int i = 1; i < 4; i++)
            {
                int buffer = windowSet.ReadByte();
            }
            if ((transMethod & 2) != 0)
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();

                // Create the space needed to store the initialization vector...
                byte[] iv = QueueType.DeployForm(8);
                int readed = windowSet.Read(iv, 0, 8);
                des.IV = iv;

                // read the private key we're using to encrypt the stream data...
                byte[] key = QueueType.DeployForm(8);
                int buf = windowSet.Read(key, 0, 8);

                // An all-zero key in the stream means the key is taken from this assembly's public
                // key token instead. An unsigned assembly then yields a null key, and DES throws.
                bool useDefault = true;
                foreach (byte d in key)
                {
                    if (d != 0)
                    {
                        useDefault = false;
                        break;
                    }
                }

                // Use the assembly's public key token if we didn't read a key from the stream ...
                if (useDefault) key = GetPublicKeyToken(Assembly.GetExecutingAssembly());
                des.Key = key;

                // The stream used to store the decrypted data...
                if (decryptBuffer == null)
                {
                    if (decryptCapacity == Int32.MaxValue)
                        decryptBuffer.Capacity = (int)windowSet.Length;
                    else
                        decryptBuffer.Capacity = decryptCapacity;
                }
                // Resetting the position without truncating means leftover bytes from a longer
                // earlier decode could remain past the new data in the shared buffer, and ToArray
                // would include them.
                decryptBuffer.Position = 0;

                // Read all the data from the Input Stream and decrypt the data
                // in blocks
                ICryptoTransform decryptor = des.CreateDecryptor();
                int inBlockSize = decryptor.InputBlockSize;
                int outBlockSize = decryptor.OutputBlockSize;
                byte[] bytesOut = QueueType.DeployForm(decryptor.OutputBlockSize);
                byte[] bytesIn = QueueType.DeployForm(decryptor.InputBlockSize);
                int position = (int)windowSet.Position;

                // Read and Decrypt all Blocks except the last one...
                while (position + inBlockSize < windowSet.Length)
                {
                    int reads = windowSet.Read(bytesIn, 0, inBlockSize);
                    int lChars = decryptor.TransformBlock(bytesIn, 0, inBlockSize, bytesOut, 0);
                    decryptBuffer.Write(bytesOut, 0, lChars);
                    position += inBlockSize;
                }
                // Now the last block...
                int rchars = windowSet.Read(bytesIn, 0, (int)(windowSet.Length - position));
                byte[] last = decryptor.TransformFinalBlock(bytesIn, 0,
                                                            (int)(windowSet.Length - position));
                decryptBuffer.Write(last, 0, last.Length);
                // When compression is also set, the decrypted buffer becomes the inflate input, so
                // decryption must come first.
                source = decryptBuffer;
                source.Position = 0;
                output = decryptBuffer;
            }

            // DeFlate the data in the Stream if compression is set...
            if ((transMethod & 8) != 0)
            {
                if (inflateBuffer == null)
                {
                    if (inflateCapacity == Int32.MinValue)
                        inflateBuffer.Capacity = (int)source.Length * 2;
                    else
                        inflateBuffer.Capacity = inflateCapacity;
                }
                inflateBuffer.Position = 0;
                DeflateStream deflator = new
                    DeflateStream(source, CompressionMode.Decompress);

                int bufferSize = 1000, reads;
                byte[] buffer = QueueType.DeployForm(bufferSize);

                do
                {
                    reads = deflator.Read(buffer, 0, bufferSize);
                    if (reads > 0) inflateBuffer.Write(buffer, 0, reads);
                } while (reads >= bufferSize);
                output = inflateBuffer;
            }

            // Return all the raw data in the data buffer...
            if (output != null) return output.ToArray();

            // or, just get the rest of the data if neither encrypt nor compress was
            // used...
            byte[] ret = QueueType.DeployForm(
                                    (int)(windowSet.Length - windowSet.Position));
            int chars = windowSet.Read(ret, 0, (int)ret.Length);
            return ret;
        }
        #endregion
    }
}
