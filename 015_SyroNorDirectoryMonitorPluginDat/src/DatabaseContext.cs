/*
 * Unpacks a byte stream whose 4-byte header starts with a flags byte: with flag value 2 the
 * payload is DES-decrypted, and with flag value 8 it is then inflated, and the resulting bytes are
 * returned as an array. Both steps write into two shared static MemoryStreams, so the plain
 * FindConfig overload takes a lock around the work. The seed-taking overload makes an unlocked
 * call when the locked one throws HostProtectionException. GetPublicKeyToken supplies the DES key
 * when the stream carries an all-zero key.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;

namespace SyroNor.DirectoryMonitor.Plugin.Database
{
    internal sealed class DatabaseContext
    {
        /// <summary>
        /// Used to prevent a multi threading synchronization issue.
        /// </summary>
        private static readonly object syncRoot = new object();

        private static readonly int decryptCapacity = Int32.MaxValue;
        private static readonly int inflateCapacity = Int32.MinValue;

         #region Declarations

        /// <summary>
        /// Field initializers run before the static constructor body, so these values are replaced
        /// there by empty MemoryStreams.
        /// </summary>
        private static readonly MemoryStream decryptBuffer = TemplateManager.names;

        private static readonly MemoryStream inflateBuffer = TemplateManager.names;
        private static readonly byte reserved;

        #endregion

       /// <summary>
        /// Initializes static members of the <see cref="DatabaseContext"/> class.
        /// </summary>
        static DatabaseContext()
        {
            decryptBuffer = new MemoryStream(0);

            inflateBuffer = new MemoryStream(0);
        }

        /// <summary>
        /// Returns the text before the first comma of the assembly's full name, or the whole name
        /// when it has no comma.
        /// </summary>
        private static string GetSimpleName(Assembly assembly)
        {
            string name = assembly.FullName;
            int index = name.IndexOf(',');
            if (index >= 0)
            {
                name = name.Substring(0, index);
            }
            return name;
        }

        private static byte[] GetPublicKeyToken(Assembly assembly)
        {
            try
            {
                string name = assembly.FullName;
                // The mixed-case spelling is searched first, then the all-lowercase one.
                int index = name.IndexOf("PublicKeyToken=");
                
                if (index < 0)
                {
                    index = name.IndexOf("publickeytoken=");
                }
                
                if (index < 0)
                {
                    return ActivityManager.names;
                }
				
                // Skips the 15 characters of the matched key, and a value starting with n or N is
                // treated as having no token.
                index += 15;
				if (name[index] == 'n' || name[index]== 'N')
                {
                    return ActivityManager.names;
                }

                // Parses 16 hex digits; on a little-endian machine, reversing the BitConverter
                // bytes puts them in text order, so 0102030405060708 yields the bytes 01 through
                // 08.
                var hash = name.Substring(index, 16);
                // Convert & return it
                long peToken = long.Parse(hash, System.Globalization.NumberStyles.HexNumber);

                byte[] pubTok = BitConverter.GetBytes(peToken);
                Array.Reverse(pubTok);
                return pubTok;
            }
            catch
            {
                // just to be safe
            }
            // Any failure, such as a name too short to hold 16 digits or text that is not hex,
            // ends here with null.
            return null;
        }

        internal static byte[] FindConfig(Stream input)
        {
            lock (syncRoot)
            {
                return LoadPlugin(97, input);
            }
        }

        /// <summary>
        /// The seed argument is not passed on; the locked overload always uses 97.
        /// </summary>
        internal static byte[] FindConfig(long seed, Stream input)
        {
            try
            {
                return FindConfig(input);
            }
            catch (System.Security.HostProtectionException)
            {
                return LoadPlugin(97, input);
            }
        }

        internal static byte[] LoadPlugin(long seed, Stream input)
        {
            Stream source = input;
            MemoryStream result = TemplateManager.names;

            // The first header byte holds the flags, and the next three are read and discarded, so
            // the payload starts at offset 4.
            ushort flags = (ushort)input.ReadByte();

            for (int i = 1; i < 4; i++)
            {
                input.ReadByte();
            }

            if ((flags & 2) != 0)
            {
                var des = new DESCryptoServiceProvider();
                // The 8-byte IV and then the 8-byte key are read straight after the header, and
                // DES takes both at exactly 8 bytes.
                byte[] IV = TextFileProvider.FindConfig(8);
                input.Read(IV, 0, 8);
                des.IV = IV;
                
                var key = TextFileProvider.FindConfig(8);
                input.Read(key, 0, 8);
                
                // When every key byte is zero, the key is taken from the executing assembly's
                // public key token instead.
                bool isEmptyKey = true;
                foreach (byte keyByte in key)
                {
                    if (keyByte != 0)
                    {
                        isEmptyKey = false;
                        break;
                    }
                }
                
                if (isEmptyKey)
                {
                    key = GetPublicKeyToken(Assembly.GetExecutingAssembly());
                }

                des.Key = key;

                if (decryptBuffer == null)
                {
                    if (decryptCapacity == Int32.MaxValue)
                    {
                        decryptBuffer.Capacity = (int) input.Length;
                    }
                    else
                    {
                        decryptBuffer.Capacity = decryptCapacity;
                    }
                }
                // Writing restarts at the start of the shared buffer on each call.
                decryptBuffer.Position = 0;

                ICryptoTransform decryptor = des.CreateDecryptor();
                int blockSize = decryptor.InputBlockSize;
                byte[] outputBlock = TextFileProvider.FindConfig(decryptor.OutputBlockSize);
                byte[] inputBlock = TextFileProvider.FindConfig(decryptor.InputBlockSize);
                
                int position = (int) input.Position;
                // The strict test holds back the last block for TransformFinalBlock, which strips
                // the padding. For example, with 8-byte blocks and a 44-byte stream, the blocks at
                // 20 and 28 go through the loop, and the 8 bytes at 36 become the final block.
                while (position + blockSize < input.Length)
                {
                    input.Read(inputBlock, 0, blockSize);
                    int written = decryptor.TransformBlock(inputBlock, 0, blockSize, outputBlock, 0);
                    decryptBuffer.Write(outputBlock, 0, written);
                    position += blockSize;
                }

                // read remainder of input
                int remaining = (int) (input.Length - position);

                input.Read(inputBlock, 0, remaining);
                byte[] finalBlock = decryptor.TransformFinalBlock(inputBlock, 0, remaining);
                decryptBuffer.Write(finalBlock, 0, (int) StreamManager.FindConfig(finalBlock));

                // Rewinding lets the inflate step read the decrypted bytes from the start.
                source = decryptBuffer;

                // position to beginning for next read
                source.Position = 0;

                result = decryptBuffer;
            }

            if ((flags & 8) != 0)
            {
                // load compression stream into a MemoryStream since we can't read from it
                if (inflateBuffer == null)
                {
                    if (inflateCapacity == Int32.MinValue)
                    {
                        inflateBuffer.Capacity = ((int) source.Length)*2;
                    }
                    else
                    {
                        inflateBuffer.Capacity = inflateCapacity;
                    }
                }
                inflateBuffer.Position = 0;

                // Inflates the decrypted buffer, or the raw input after the header when the
                // decrypt flag is clear.
                var deflate = new DeflateStream(source, CompressionMode.Decompress);
                int read;
                const int BufferSize = 1000;

                byte[] buffer = TextFileProvider.FindConfig(BufferSize);
                // The loop ends after the first read shorter than 1000 bytes, so reads of 1000,
                // 1000 and 500 write three chunks and then stop.
                do
                {
                    read = deflate.Read(buffer, 0, BufferSize);
                    if (read > 0)
                    {
                        inflateBuffer.Write(buffer, 0, read);
                    }
                } while (read >= BufferSize);

                result = inflateBuffer;
            }

            // With neither flag set, result keeps its initial value from TemplateManager.names,
            // and the rest of the input is returned unchanged only when that value is null.
            if (result != null) return result.ToArray();

            byte[] data = TextFileProvider.FindConfig((int) (input.Length - input.Position));
            input.Read(data, 0, (int) StreamManager.FindConfig(data));
            return data;
        }
    }
}
