/*
 * Turns a stream with a short header into a byte array. A flag word and three further header
 * values are read through MethodResolver. The rest of the input is then optionally DES-decrypted
 * into a static MemoryStream and/or inflated into a second one, and the bytes of the last buffer
 * used are returned. When neither flag is set, the unread remainder of the input is returned as
 * is. Both buffers are shared by every call, so the single-argument FindConfig holds syncRoot
 * around LoadPlugin.
 */
#region Using Directives

using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Primitives;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Xml.XPath;

using SyroNor.Core.Monitoring.NetworkEnumerators;

using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using SyroNor.Utility;

#endregion

namespace SyroNor.Core.Monitoring
{
    internal sealed class OptionsType
    {
        /// <summary>
        /// Both bits may be set, in which case decryption runs first and decompression reads its
        /// output.
        /// </summary>
        private const Int32 EncryptedFlag = 2;
        private const Int32 CompressedFlag = 8;

        private static readonly Object syncRoot;

        private static readonly Int32 decryptCapacity = Int32.MaxValue;
        private static readonly Int32 decompressCapacity = Int32.MinValue;

        /// <summary>
        /// These two buffers are shared by all calls; each is rewound with PageManager.FindConfig
        /// before it is written.
        /// </summary>
        private static readonly MemoryStream decryptBuffer;
        private static readonly MemoryStream decompressBuffer;

        private static readonly Byte reserved;

        static OptionsType()
        {
            decryptBuffer = new MemoryStream(0);
            decompressBuffer = new MemoryStream(0);

            syncRoot = new Object();
        }

        private static String GetAssemblyName(Assembly assembly)
        {
            String name = assembly.FullName;
            Int32 index = name.IndexOf(',');

            if (index >= 0)
            {
                name = name.Substring(0, index);
            }

            return name;
        }

        /// <summary>
        /// Returns null when the token is missing, is "null" or fails to parse, and swallows any
        /// exception doing so. Parsing reads 16 hex digits into an Int64. BitConverter yields
        /// little-endian bytes on such machines, so the reverse restores text order:
        /// "0011223344556677" becomes 00 11 22 33 44 55 66 77.
        /// </summary>
        private static Byte[] GetPublicKeyToken(Assembly assembly)
        {
            try
            {
                String name = assembly.FullName;

                Int32 index = name.IndexOf("PublicKeyToken=", StringComparison.Ordinal);
                if (index < 0)
                {
                    index = name.IndexOf("publickeytoken=", StringComparison.Ordinal);
                }

                if (index < 0)
                {
                    return null;
                }
                // 15 is the length of "PublicKeyToken=", so index now points at the first token
                // character.
                index += 15;

                // A leading n means the token text is "null", so the assembly is unsigned.
                if ((name[index] == 'n') || (name[index] == 'N'))
                {
                    return null;
                }

                String tokenText = name.Substring(index, 16);
                Int64 tokenValue = Int64.Parse(tokenText, NumberStyles.HexNumber);

                Byte[] token = BitConverter.GetBytes(tokenValue);
                Array.Reverse(token);
                return token;
            }
            catch
            {
            }

            return null;
        }

        internal static Byte[] FindConfig(Stream input)
        {
            Byte[] data;

            lock (syncRoot)
            {
                data = LoadPlugin(97L, input);
            }

            return data;
        }

        /// <summary>
        /// If the locked path throws HostProtectionException, LoadPlugin is called directly without
        /// the lock.
        /// </summary>
        internal static Byte[] FindConfig(Int64 token, Stream input)
        {
            try
            {
                return FindConfig(input);
            }
            catch (HostProtectionException)
            {
                return LoadPlugin(97L, input);
            }
        }

        internal static Byte[] LoadPlugin(Int64 token, Stream input)
        {
            Stream source = input;
            MemoryStream result = null;

            UInt16 flags = (UInt16)MethodResolver.FindConfig(input);
            flags = (UInt16)~flags;
            flags = (UInt16)~flags;

            // Three header values are read and dropped so that the payload starts after them.
            for (Int32 index = 1; index < 4; index++)
            {
                Int32 skipped = MethodResolver.FindConfig(input);
            }

            if ((flags & EncryptedFlag) != 0)
            {
                // An 8-byte key and then an 8-byte IV are read from the stream before the
                // ciphertext.
                DESCryptoServiceProvider provider = new DESCryptoServiceProvider();

                // Key
                Byte[] key = TreeNodeEditor.FindConfig(8);
                Int32 keyRead = AddinEditor.FindConfig(input, key, 0, 8);

                VectorType.FindConfig(provider, key);

                // IV
                Byte[] iv = TreeNodeEditor.FindConfig(8);
                AddinEditor.FindConfig(input, iv, 0, 8);

                // When every IV byte is zero, the public key token of this assembly is used as the
                // IV instead.
                Boolean emptyIv = true;
                foreach (Byte value in iv)
                {
                    if (value != 0)
                    {
                        emptyIv = false;
                        break;
                    }
                }

                if (emptyIv)
                {
                    iv = GetPublicKeyToken(typeof(OptionsType).Assembly);
                }
                ViewLayout.FindConfig(provider, iv);

                if (decryptBuffer == null)
                {
                    if (decryptCapacity == Int32.MaxValue)
                    {
                        MenuContext.FindConfig(decryptBuffer, (Int32)DockingPaneOptions.FindConfig(input));
                    }
                    else
                    {
                        MenuContext.FindConfig(decryptBuffer, decryptCapacity);
                    }
                }

                PageManager.FindConfig(decryptBuffer, 0L);

                ICryptoTransform transform = PackageTable.FindConfig(provider);
                Int32 inputBlockSize = NodeHelper.FindConfig(transform);

                Int32 outputBlockSize = ToolbarFactory.FindConfig(transform);
                Byte[] outputBlock = TreeNodeEditor.FindConfig(outputBlockSize);

                Byte[] inputBlock = TreeNodeEditor.FindConfig(inputBlockSize);

                // Decryption starts at the current stream position, just after the header, key and
                // IV.
                Int32 position = (Int32)SelectionEditor.FindConfig(input);

                // Only blocks with more data after them are decrypted here, so the final block
                // always goes through the final transform, which handles padding. For example,
                // with a length of 40, a position of 24 and 8-byte blocks, one block is decrypted
                // and bytes 32 to 40 are left for the final step.
                while ((position + inputBlockSize) < DockingPaneOptions.FindConfig(input))
                {
                    AddinEditor.FindConfig(input, inputBlock, 0, inputBlockSize);

                    Int32 written = ActionLoader.FindConfig(transform, inputBlock, 0, inputBlockSize, outputBlock, 0);
                    ConditionDictionary.FindConfig(decryptBuffer, outputBlock, 0, written);

                    position += inputBlockSize;
                }

                Int32 lastRead = AddinEditor.FindConfig(input, inputBlock, 0, (Int32)(DockingPaneOptions.FindConfig(input) - position));
                Byte[] finalBlock = AddinSerializer.FindConfig(transform, inputBlock, 0, (Int32)(DockingPaneOptions.FindConfig(input) - position));

                ConditionDictionary.FindConfig(decryptBuffer, finalBlock, 0, finalBlock.Length);
                // Switching source to the rewound decrypted buffer makes decompression below read
                // plaintext rather than the raw input.
                source = decryptBuffer;

                PageManager.FindConfig(source, 0L);

                result = decryptBuffer;
            }

            if ((flags & CompressedFlag) != 0)
            {
                if (decompressBuffer == null)
                {
                    if (decompressCapacity == Int32.MinValue)
                    {
                        MenuContext.FindConfig(decompressBuffer, (Int32)DockingPaneOptions.FindConfig(source) * 2);
                    }
                    else
                    {
                        MenuContext.FindConfig(decompressBuffer, decompressCapacity);
                    }
                }

                PageManager.FindConfig(decompressBuffer, 0L);

                // The deflate stream reads from source's current position: the decrypted buffer's
                // start, or the input just past the header.
                DeflateStream deflate = FunctionTree.FindConfig(source, CompressionMode.Decompress);

                Int32 bufferSize = 1000;
                Byte[] buffer = TreeNodeEditor.FindConfig(bufferSize);
                Int32 read;

                // Data is copied in 1000-byte chunks, and the loop stops at the first read that
                // returns fewer than 1000 bytes.
                do
                {
                    read = AddinEditor.FindConfig(deflate, buffer, 0, bufferSize);
                    if (read > 0)
                    {
                        ConditionDictionary.FindConfig(decompressBuffer, buffer, 0, read);
                    }
                }
                while (read >= bufferSize);

                result = decompressBuffer;
            }

            // When both steps ran, the decompressed buffer is returned, because it was assigned
            // last.
            if (result != null)
            {
                return Template.FindConfig(result);
            }

            // With neither flag set, the array covers exactly the bytes from the current position
            // to the end of the input.
            Byte[] raw = TreeNodeEditor.FindConfig((Int32)checked(DockingPaneOptions.FindConfig(input) - SelectionEditor.FindConfig(input)));
            Int32 rawRead = AddinEditor.FindConfig(input, raw, 0, raw.Length);

            return raw;
        }
    }
}
